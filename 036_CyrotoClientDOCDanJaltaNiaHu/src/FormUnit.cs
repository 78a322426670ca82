// The unit dialog: adds one construction or supervision unit to BIZ_CDR_ORGINFO and links it to the
// project through the server's InsertUnit. TabOder "1" starts on supervision units, "2" on
// construction units, as 新建监理单位 and 新建施工单位 pass them. The relation dialogs
// (UnitBasic.ShowUnit) reload their lists after it closes; the resource manager (017) opens it for
// the unit settings.
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    /// <summary>
    /// 单位设置
    /// </summary>
    public class FormUnit : Form
    {
        private string _TabOder = "1";
        /// <summary>
        /// 单位类型：1 监理单位，2 施工单位
        /// </summary>
        public string TabOder
        {
            get { return _TabOder; }
            set { _TabOder = value; }
        }

        private string _ProCode = "";
        /// <summary>
        /// 单位所属项目
        /// </summary>
        public string ProCode
        {
            get { return _ProCode; }
            set { _ProCode = value; }
        }

        private ComboBox cbType;
        private TextBox txtDEPNAME;
        private Button btnOK;
        private Button btnCancel;

        public FormUnit()
        {
            InitializeComponent();
        }

        private void FormUnit_Load(object sender, EventArgs e)
        {
            // TabOder "1" selects item 1 (监理单位), and any other value, "2" included, selects item 0
            // (施工单位). This runs on Load, so a TabOder set after construction but before showing
            // still takes effect.
            cbType.SelectedIndex = TabOder == "1" ? 1 : 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string DEPNAME = txtDEPNAME.Text.Trim();
            if (DEPNAME == "")
            {
                FrameManager.ShowWarning("请输入单位名称");
                return;
            }
            bool Leaf = false;
            // Gets the next free CODE of BIZ_CDR_ORGINFO under an empty parent code. Leaf is
            // required by the ref signature, and its result is not used here.
            string DEPCODE = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_CDR_ORGINFO", "CODE", "", ref Leaf);
            // InsertUnit receives, in order: the project code, a new GUID for the unit, the unit
            // type as its display text (施工单位 or 监理单位), the trimmed name, the new code, and two
            // empty strings.
            object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", ProCode, Guid.NewGuid().ToString(), cbType.Text, DEPNAME, DEPCODE, "", "");
            // Only a result whose text is exactly "1" counts as success. A null or any other
            // result keeps the dialog open so the user can try again.
            if (o == null || o.ToString() != "1")
            {
                FrameManager.ShowWarning("单位添加失败");
                return;
            }
            // The OK result lets a ShowDialog caller tell a saved unit apart from a cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            Label lbType = new Label();
            Label lbName = new Label();
            this.cbType = new ComboBox();
            this.txtDEPNAME = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            lbType.Text = "单位类型";
            lbType.SetBounds(12, 18, 60, 20);
            lbName.Text = "单位名称";
            lbName.SetBounds(12, 50, 60, 20);
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.Items.AddRange(new object[] { "施工单位", "监理单位" });
            this.cbType.SetBounds(78, 15, 200, 20);
            // 
            // txtDEPNAME
            // 
            this.txtDEPNAME.SetBounds(78, 47, 200, 21);
            // 
            // btnOK
            // 
            this.btnOK.Text = "确定";
            this.btnOK.SetBounds(122, 84, 75, 25);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(203, 84, 75, 25);
            // 
            // FormUnit
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(292, 121);
            this.Controls.AddRange(new Control[] { lbType, lbName, this.cbType, this.txtDEPNAME, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUnit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "单位设置";
            this.Load += new EventHandler(this.FormUnit_Load);
            this.ResumeLayout(false);
        }
    }
}
