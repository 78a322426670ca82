/*
 * Adds a builder-side responsible person by inheriting dlgFZR's Save and GetParentID unchanged.
 * Only the table differs, so the parent recorded is still the nearest "@UNIT" node's ID.
 */
using System.Windows.Forms;

namespace WelnoZo.FormFold
{
    public partial class dlgFZR_SG : dlgFZR
    {
        /// <summary>
        /// 对应表名
        /// </summary>
        protected override string tblName
        {
            get { return "BIZ_RWY_SHIGONGREN"; }
        }


        public dlgFZR_SG()
        {
            InitializeComponent();
        }

        public dlgFZR_SG(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {
            InitializeComponent();
        }
        public dlgFZR_SG(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {
            InitializeComponent();
        }
    }
}
