/*
 * Dialog for designing one menu entry: a description plus a function type (action, business,
 * program or formula) and the argument that type needs. Choosing a type in cmbFunction enables
 * only that type's panel, and OK runs CheckCanReturn and closes with DialogResult.OK only when the
 * entry passes. Callers preload the form by setting ReturnDesc and ReturnInvokes and read the
 * result back from the same properties, which translate between the combo's FunctionTag codes and
 * Invokes. The browse buttons fill the business and formula fields from picker dialogs.
 */
using System;
using System.Windows.Forms;
using Cyroto.Interfaces;
using Cyroto.LangueHelper.FormularEditor;

namespace Cyroto.Client.CardInputDesigner
{
    public partial class frmMenuDesign : Form
    {
        public frmMenuDesign()
        {
            InitializeComponent();

            // The insertion order fixes the indexes 0 to 3 that the ReturnInvokes setter selects,
            // so reordering these lines would break that mapping.
            cmbFunction.Items.Add(new FunctionTag("@ACTION", "动作"));
            cmbFunction.Items.Add(new FunctionTag("@BIZ", "业务"));
            cmbFunction.Items.Add(new FunctionTag("@DLL", "程序"));
            cmbFunction.Items.Add(new FunctionTag("@FORMULAR", "公式"));
        }

        private void frmMenuDesign_Load(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        /// <summary>
        /// 检查菜单数据是否完整
        /// true:菜单功能设计已经完整
        /// false:菜单功能设计不完整
        /// </summary>
        /// <returns></returns>
        private bool CheckCanReturn()
        {
            try
            {
                // Checks run in field order and stop at the first problem, which is reported and
                // given focus so the user can correct it.
                if (string.IsNullOrEmpty(txtDesc.Text))
                {
                    MessageEx.InfoMsg("请设置菜单描述");

                    txtDesc.Focus();

                    return false;
                }

                // A description of "-" is accepted before any other check, with no function type
                // or argument required.
                if (txtDesc.Text == "-")
                    return true;

                if (cmbFunction.SelectedIndex < 0)
                {
                    MessageEx.InfoMsg("请选择功能类型");

                    cmbFunction.Focus();

                    return false;
                }

                FunctionTag ft = (FunctionTag)cmbFunction.SelectedItem;

                // Only the argument of the selected type is required; for example, with "@BIZ"
                // selected an empty txtFormula is not checked.
                switch (ft.Value)
                {
                    case "@ACTION":
                        // The text is tested because cmbAction keeps the default DropDown style,
                        // so a tag may be typed as well as picked from the list.
                        if (string.IsNullOrEmpty(cmbAction.Text))
                        {
                            MessageEx.InfoMsg("请设置动作标记");

                            cmbAction.Focus();

                            return false;
                        }
                        break;
                    case "@BIZ":
                        if (string.IsNullOrEmpty(txtBiz.Text))
                        {
                            MessageEx.InfoMsg("请设置关联业务");

                            txtBiz.Focus();

                            return false;
                        }
                        break;
                    case "@DLL":
                        if (string.IsNullOrEmpty(txtDll.Text))
                        {
                            MessageEx.InfoMsg("请设置关联程序");

                            txtDll.Focus();

                            return false;
                        }
                        break;
                    case "@FORMULAR":
                        if (string.IsNullOrEmpty(txtFormula.Text))
                        {
                            MessageEx.InfoMsg("请设置关联公式");

                            txtFormula.Focus();

                            return false;
                        }
                        break;
                }

                return true;
            }
            catch (Exception ec)
            {
                MessageEx.WaringMsg(ec.Message);

                return false;
            }
        }

        public string ReturnDesc
        {
            get { return this.txtDesc.Text; }
            set { this.txtDesc.Text = value; }
        }
        public Invokes ReturnInvokes
        {
            get
            {
                Invokes invoke = new Invokes();

                FunctionTag ft = (FunctionTag)cmbFunction.SelectedItem;

                switch (ft.Value)
                {
                    case "@ACTION":
                        invoke.InvokeType = InvokeType.INVOKE_ACTION;
                        invoke.InvokeValue = cmbAction.Text;
                        break;
                    case "@BIZ":
                        invoke.InvokeType = InvokeType.INVOKE_BIZ;
                        invoke.InvokeValue = txtBiz.Text;
                        break;
                    case "@DLL":
                        invoke.InvokeType = InvokeType.INVOKE_DLL;
                        invoke.InvokeValue = txtDll.Text;
                        break;
                    case "@FORMULAR":
                        invoke.InvokeType = InvokeType.INVOKE_FORMULA;
                        invoke.InvokeValue = txtFormula.Text;
                        break;
                }


                return invoke;
            }
            set
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which enables the matching
                // panel before its field is filled; an InvokeType without a case leaves the form
                // unchanged.
                switch (value.InvokeType)
                {
                    case InvokeType.INVOKE_ACTION:
                        cmbFunction.SelectedIndex = 0;
                        cmbAction.Text = value.InvokeValue;
                        break;
                    case InvokeType.INVOKE_BIZ:
                        cmbFunction.SelectedIndex =1;
                        txtBiz.Text = value.InvokeValue;
                        break;
                    case InvokeType.INVOKE_DLL:
                        cmbFunction.SelectedIndex =2;
                        txtDll.Text = value.InvokeValue;
                        break;
                    case InvokeType.INVOKE_FORMULA:
                        cmbFunction.SelectedIndex = 3;
                        txtFormula.Text = value.InvokeValue;
                        break;
                }
            }
        }

        /// <summary>
        /// The dialog stays open when validation fails, so DialogResult.OK is set only after
        /// CheckCanReturn passes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!CheckCanReturn())
                return;
            this.DialogResult = DialogResult.OK;

            this.Close();

        }

        private void btnBiz_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the tree picker on a fixed tree name and type flag; on OK the chosen
                // node's Tag is read as a Selection and its Value becomes the business reference.
                Cyroto.Client.NewBizUIS.TreeDialog dlg = new Cyroto.Client.NewBizUIS.TreeDialog();

                dlg.TreeName = "NEWSOLUTION";
                dlg.TypeFlag = "@SOLCONTENT";
                dlg.TypeFlagDesc = "业务";
                dlg.StartPosition = FormStartPosition.CenterScreen;

                dlg.ShowDialog();

                if (dlg.DialogResult == DialogResult.OK)
                {
                    // A Tag that is not a Selection makes this cast throw, and the catch below
                    // shows that as a warning.
                    var setSelection = (Selection)dlg.ReturnNode.Tag;
                    txtBiz.Text = setSelection.Value;
                }
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void btnFormula_Click(object sender, EventArgs e)
        {
            try
            {
                // The formula editor's ReturnValue is stored as text, and nothing is written when
                // the dialog is cancelled.
                FoumularDialog fd = new FoumularDialog();

                fd.ShowDialog();

                if (fd.DialogResult == DialogResult.OK)
                {
                    this.txtFormula.Text = fd.ReturnValue.ToString();
                }
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

        private void cmbFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                FunctionTag ft = (FunctionTag)cmbFunction.SelectedItem;

                // All four panels are disabled first so that only the panel for the new type is
                // left enabled; a tag with no case leaves all four disabled.
                pnlAction.Enabled = false;
                pnlBiz.Enabled = false;
                pnlDll.Enabled = false;
                pnlFormula.Enabled = false;

                switch (ft.Value)
                {
                    case "@ACTION":
                        pnlAction.Enabled = true;
                        break;
                    case "@BIZ":
                        pnlBiz.Enabled = true;
                        break;
                    case "@DLL":
                        pnlDll.Enabled = true;
                        break;
                    case "@FORMULAR":
                        pnlFormula.Enabled = true;
                        break;

                }
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);
            }
        }

    }
}
