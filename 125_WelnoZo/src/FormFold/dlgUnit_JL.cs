/*
 * Adds a supervising unit (BIZ_RWY_JIANLI): dlgUnit's form and Save on another table.
 */
using System.Windows.Forms;

namespace WelnoZo.FormFold
{
    public class dlgUnit_JL : dlgUnit
    {
        /// <summary>
        /// The inherited Save builds its insert from tblName, so this dialog adds rows to
        /// BIZ_RWY_JIANLI.
        /// </summary>
        protected override string tblName
        {
            get { return "BIZ_RWY_JIANLI"; }
        }

        public dlgUnit_JL()
        {
            // Every constructor calls this after the base constructor has built the form, so these
            // captions replace the base ones.
            SetCaption();
        }
        public dlgUnit_JL(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {
            SetCaption();
        }
        public dlgUnit_JL(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {
            SetCaption();
        }

        private void SetCaption()
        {
            this.label1.Text = "监理单位编号";
            this.label2.Text = "监理单位名称";
            this.Text = "监理单位";
        }
    }
}
