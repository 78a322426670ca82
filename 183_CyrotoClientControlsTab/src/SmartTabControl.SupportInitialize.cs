/*
 * The designers' InitializeComponent brackets the tab strip's setup with BeginInit/EndInit through
 * ISupportInitialize; the strip needs nothing done at either point.
 */
using System.ComponentModel;

namespace Cyroto.Client.Controls.Tab
{
    public partial class SmartTabControl : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
