namespace Cyroto.Auths.AuthDesigner
{
    partial class CommandsAuth
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.BizTree = new System.Windows.Forms.TreeView();
            this.AUTHOBJ = new System.Windows.Forms.TreeView();
            this.BtnEditTreeList = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.TreeNodeName = new System.Windows.Forms.Label();
            this.cBoxMode = new System.Windows.Forms.ComboBox();
            this.Panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnEditTreeList.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.cBoxMode);
            this.Panel_Main.Controls.Add(this.BizTree);
            this.Panel_Main.Controls.Add(this.AUTHOBJ);
            this.Panel_Main.Controls.Add(this.BtnEditTreeList);
            this.Panel_Main.Controls.Add(this.TreeNodeName);
            this.Panel_Main.Size = new System.Drawing.Size(608, 313);
            // 
            // BizTree
            // 
            this.BizTree.CheckBoxes = true;
            this.BizTree.FullRowSelect = true;
            this.BizTree.HideSelection = false;
            this.BizTree.Location = new System.Drawing.Point(259, 41);
            this.BizTree.Name = "BizTree";
            this.BizTree.Size = new System.Drawing.Size(336, 233);
            this.BizTree.TabIndex = 17;
            this.BizTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.BizTree_NodeMouseClick);
            // 
            // AUTHOBJ
            // 
            this.AUTHOBJ.FullRowSelect = true;
            this.AUTHOBJ.HideSelection = false;
            this.AUTHOBJ.Location = new System.Drawing.Point(13, 41);
            this.AUTHOBJ.Name = "AUTHOBJ";
            this.AUTHOBJ.Size = new System.Drawing.Size(223, 233);
            this.AUTHOBJ.TabIndex = 16;
            this.AUTHOBJ.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.AUTHOBJ_NodeMouseClick);
            // 
            // BtnEditTreeList
            // 
            this.BtnEditTreeList.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.BtnEditTreeList.EditValue = valueObject1;
            this.BtnEditTreeList.Location = new System.Drawing.Point(259, 9);
            this.BtnEditTreeList.Name = "BtnEditTreeList";
            this.BtnEditTreeList.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.BtnEditTreeList.Properties.ReadOnly = true;
            this.BtnEditTreeList.Size = new System.Drawing.Size(255, 21);
            this.BtnEditTreeList.TabIndex = 15;
            this.BtnEditTreeList.Value = "";
            this.BtnEditTreeList.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.BtnEditTreeList_ButtonClick);
            // 
            // TreeNodeName
            // 
            this.TreeNodeName.BackColor = System.Drawing.Color.LightGray;
            this.TreeNodeName.Location = new System.Drawing.Point(13, 9);
            this.TreeNodeName.Name = "TreeNodeName";
            this.TreeNodeName.Size = new System.Drawing.Size(223, 21);
            this.TreeNodeName.TabIndex = 12;
            this.TreeNodeName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cBoxMode
            // 
            this.cBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxMode.Enabled = false;
            this.cBoxMode.FormattingEnabled = true;
            this.cBoxMode.Location = new System.Drawing.Point(520, 10);
            this.cBoxMode.Name = "cBoxMode";
            this.cBoxMode.Size = new System.Drawing.Size(75, 20);
            this.cBoxMode.TabIndex = 18;
            this.cBoxMode.SelectedIndexChanged += new System.EventHandler(this.cBoxMode_SelectedIndexChanged);
            // 
            // CommandsAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CommandsAuth";
            this.Size = new System.Drawing.Size(608, 362);
            this.Load += new System.EventHandler(this.CommandsAuthDesigner_Load);
            this.Resize += new System.EventHandler(this.CommandsAuthDesigner_Resize);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BtnEditTreeList.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView AUTHOBJ;
        private IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit BtnEditTreeList;
        private System.Windows.Forms.Label TreeNodeName;
        private System.Windows.Forms.ComboBox cBoxMode;
        protected System.Windows.Forms.TreeView BizTree;
    }
}
