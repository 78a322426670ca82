/*
 * Picks records of a main or reference table, or, with ISLoadSheetControl, shows one record on its
 * form sheet (REFSelectorCtlNew) instead of the list. The list is REFSelector's: OpenSheets opens the
 * table in it, FromCols narrows its columns, and once the dialog is closed with OK, ReturnValue
 * holds the selected rows (DataRow[]) and DataID the ID of the focused row. The report runtime
 * also shows it modeless, without its buttons, as a live row list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 主表或引用表数据选择
    /// </summary>
    public class MainOrREFTblDataSelect : Cyroto.Bases.CyrotoForm
    {
        public Panel panel_Container;
        public Panel panel_Buttons;
        public Button button_OK;
        public Button button_Cancel;
        public REFSelector REFSelectorCtl;

        public MainOrREFTblDataSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 以表的描述为标题
        /// </summary>
        public MainOrREFTblDataSelect(string TableDesc)
            : this()
        {
            this.Text = TableDesc;
        }

        /// <summary>
        /// 是否装载单据（此窗体只显示数据列表）
        /// </summary>
        public bool ISLoadSheetControl
        {
            get { return REFSelectorCtlNew != null; }
            set
            {
                if (value == ISLoadSheetControl) return;
                panel_Container.Controls.Clear();
                REFSelectorCtlNew = value ? new REFSelectorNew() : null;
                Control shown = value ? (Control)REFSelectorCtlNew : REFSelectorCtl;
                shown.Dock = DockStyle.Fill;
                panel_Container.Controls.Add(shown);
            }
        }

        /// <summary>
        /// 装载单据时显示记录的表单
        /// </summary>
        public REFSelectorNew REFSelectorCtlNew;

        /// <summary>
        /// 显示的列
        /// </summary>
        public List<string> FromCols
        {
            get { return REFSelectorCtl.FromCols; }
            set { REFSelectorCtl.FromCols = value; }
        }

        /// <summary>
        /// 打开表的数据
        /// </summary>
        public void OpenSheets(string TableName)
        {
            REFSelectorCtl.OpenSheets(TableName);
        }

        /// <summary>
        /// 选中的行（DataRow[]）
        /// </summary>
        public override object ReturnValue
        {
            get { return REFSelectorCtl.ReturnValue; }
            set { }
        }

        /// <summary>
        /// 当前行的ID
        /// </summary>
        public string DataID
        {
            get { return REFSelectorCtl.DataID; }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // An OKing handler that sets Handled keeps the dialog open.
            Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
            args.sender = this;
            this.OnOKing(args);
            if (args.Handled)
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.panel_Container = new Panel();
            this.panel_Buttons = new Panel();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.REFSelectorCtl = new REFSelector();
            this.panel_Container.SuspendLayout();
            this.panel_Buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // REFSelectorCtl
            // 
            this.REFSelectorCtl.Dock = DockStyle.Fill;
            this.REFSelectorCtl.Name = "REFSelectorCtl";
            // 
            // panel_Container
            // 
            this.panel_Container.Controls.Add(this.REFSelectorCtl);
            this.panel_Container.Dock = DockStyle.Fill;
            this.panel_Container.Name = "panel_Container";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_OK.Location = new System.Drawing.Point(330, 8);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "确定";
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_Cancel.Location = new System.Drawing.Point(411, 8);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "取消";
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.Controls.Add(this.button_OK);
            this.panel_Buttons.Controls.Add(this.button_Cancel);
            this.panel_Buttons.Dock = DockStyle.Bottom;
            this.panel_Buttons.Height = 40;
            this.panel_Buttons.Name = "panel_Buttons";
            // 
            // MainOrREFTblDataSelect
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(496, 420);
            this.Controls.Add(this.panel_Container);
            this.Controls.Add(this.panel_Buttons);
            this.Name = "MainOrREFTblDataSelect";
            this.StartPosition = FormStartPosition.CenterParent;
            this.panel_Container.ResumeLayout(false);
            this.panel_Buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
