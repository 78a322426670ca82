/*
 * Panel whose designer-built fields are each tied by ModifyColName to a BIZ_RWY_UNITPRJ column.
 */
using System.Windows.Forms;

namespace WelnoZo.Controls
{
    public partial class ctlProperty_Unit : ctlBase_Property
    {
        public ctlProperty_Unit()
        {
            InitializeComponent();

            base.TableName = "BIZ_RWY_UNITPRJ";
        }
    }
}
