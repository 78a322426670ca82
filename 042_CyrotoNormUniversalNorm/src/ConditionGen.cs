/*
 * User control that pairs a combo box and a panel with Append and Remove buttons; their click
 * handlers run no code.
 */
using System;
using System.Windows.Forms;
 using Cyroto;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class ConditionGen : UserControl
    {
        public ConditionGen()
        {
            InitializeComponent();
        }

        private void button_Append_Click(object sender, EventArgs e)
        {

        }

        private void button_Remove_Click(object sender, EventArgs e)
        {

        }
    }
}
