/*
 * Adds a responsible person of a survey and design unit (BIZ_RWY_KANCHASHEJI_FZR): dlgFZR's form
 * and Save on another table.
 */
using System.Windows.Forms;

namespace WelnoZo.FormFold
{
    public class dlgFZR_KC : dlgFZR
    {
        protected override string tblName
        {
            get { return "BIZ_RWY_KANCHASHEJI_FZR"; }
        }

        public dlgFZR_KC()
        {
            this.Text = "勘察设计单位负责人";
        }
        public dlgFZR_KC(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {
            this.Text = "勘察设计单位负责人";
        }
        public dlgFZR_KC(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {
            this.Text = "勘察设计单位负责人";
        }
    }
}
