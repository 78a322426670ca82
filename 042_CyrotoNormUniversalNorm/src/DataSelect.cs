/*
 * Builds a query screen whose controls are only created when LoadUI runs, since the constructor
 * does nothing. LoadUI calls InitializeComponent to create the panels, tab strips and tree views,
 * then hands the two outer panels to AddDockControl. The organization and indicator trees end up
 * docked on the right under a titled, iconed pane. The query area with its result, tree and detail
 * tabs fills the rest.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using Cyroto.Common.ContextCache;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client.Controls;

namespace Cyroto.Norm.UniversalNorm
{
	public class DataSelect : Cyroto.Bases.ControlStandard
	{
		private System.Windows.Forms.Panel panel_Input;
        private Cyroto.Client.Controls.Tab.SmartTabControl TabControl_List;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_Dep;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_Norm;
        private System.Windows.Forms.GroupBox groupBox1;
        protected System.Windows.Forms.TreeView treeView_Dep;
        protected System.Windows.Forms.TreeView TreeView_Norm;
        private Cyroto.Client.Controls.Tab.SmartTabControl smartTabControl1;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_SelectEnd;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_SelectTree;
        protected System.Windows.Forms.TreeView treeView_Select;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_SelectTreeItem;
        protected System.Windows.Forms.TreeView treeView_SelectItem;
        private System.Windows.Forms.Panel panel_List;


		/// <summary>
		/// All fields stay null after construction until LoadUI runs InitializeComponent, so
		/// nothing may touch them earlier.
		/// </summary>
		public DataSelect()
		{
		}

        private void InitializeComponent()
        {
            this.panel_List = new System.Windows.Forms.Panel();
            this.TabControl_List = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_Dep = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.treeView_Dep = new System.Windows.Forms.TreeView();
            this.TabPage_Norm = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.TreeView_Norm = new System.Windows.Forms.TreeView();
            this.panel_Input = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.smartTabControl1 = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_SelectEnd = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.TabPage_SelectTree = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.treeView_Select = new System.Windows.Forms.TreeView();
            this.TabPage_SelectTreeItem = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.treeView_SelectItem = new System.Windows.Forms.TreeView();
            this.Panel_Main.SuspendLayout();
            this.panel_List.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_List)).BeginInit();
            this.TabControl_List.SuspendLayout();
            this.TabPage_Dep.SuspendLayout();
            this.TabPage_Norm.SuspendLayout();
            this.panel_Input.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).BeginInit();
            this.smartTabControl1.SuspendLayout();
            this.TabPage_SelectTree.SuspendLayout();
            this.TabPage_SelectTreeItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel_Input);
            this.Panel_Main.Controls.Add(this.panel_List);
            // 
            // panel_List
            // 
            this.panel_List.Controls.Add(this.TabControl_List);
            this.panel_List.Location = new System.Drawing.Point(385, 13);
            this.panel_List.Name = "panel_List";
            this.panel_List.Size = new System.Drawing.Size(200, 322);
            this.panel_List.TabIndex = 4;
            // 
            // TabControl_List
            // 
            this.TabControl_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_List.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.TabControl_List.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_Dep,
            this.TabPage_Norm});
            this.TabControl_List.Location = new System.Drawing.Point(0, 0);
            this.TabControl_List.Name = "TabControl_List";
            this.TabControl_List.SelectedItem = this.TabPage_Dep;
            this.TabControl_List.Size = new System.Drawing.Size(200, 322);
            this.TabControl_List.TabIndex = 0;
            // 
            // TabPage_Dep
            // 
            this.TabPage_Dep.Controls.Add(this.treeView_Dep);
            this.TabPage_Dep.IsDrawn = true;
            this.TabPage_Dep.Name = "TabPage_Dep";
            this.TabPage_Dep.Selected = true;
            this.TabPage_Dep.TabIndex = 0;
            this.TabPage_Dep.Title = "组织导航";
            // 
            // treeView_Dep
            // 
            this.treeView_Dep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Dep.Location = new System.Drawing.Point(0, 0);
            this.treeView_Dep.Name = "treeView_Dep";
            this.treeView_Dep.Size = new System.Drawing.Size(198, 301);
            this.treeView_Dep.TabIndex = 3;
            // 
            // TabPage_Norm
            // 
            this.TabPage_Norm.Controls.Add(this.TreeView_Norm);
            this.TabPage_Norm.IsDrawn = true;
            this.TabPage_Norm.Name = "TabPage_Norm";
            this.TabPage_Norm.TabIndex = 1;
            this.TabPage_Norm.Title = "指标导航";
            // 
            // TreeView_Norm
            // 
            this.TreeView_Norm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView_Norm.Location = new System.Drawing.Point(0, 0);
            this.TreeView_Norm.Name = "TreeView_Norm";
            this.TreeView_Norm.Size = new System.Drawing.Size(198, 301);
            this.TreeView_Norm.TabIndex = 2;
            // 
            // panel_Input
            // 
            this.panel_Input.Controls.Add(this.groupBox1);
            this.panel_Input.Location = new System.Drawing.Point(15, 13);
            this.panel_Input.Name = "panel_Input";
            this.panel_Input.Size = new System.Drawing.Size(364, 322);
            this.panel_Input.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.smartTabControl1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(364, 322);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询";
            // 
            // smartTabControl1
            // 
            this.smartTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.smartTabControl1.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_SelectEnd,
            this.TabPage_SelectTree,
            this.TabPage_SelectTreeItem});
            this.smartTabControl1.Location = new System.Drawing.Point(3, 17);
            this.smartTabControl1.Name = "smartTabControl1";
            this.smartTabControl1.SelectedItem = this.TabPage_SelectTreeItem;
            this.smartTabControl1.Size = new System.Drawing.Size(358, 302);
            this.smartTabControl1.TabIndex = 1;
            // 
            // TabPage_SelectEnd
            // 
            this.TabPage_SelectEnd.IsDrawn = true;
            this.TabPage_SelectEnd.Name = "TabPage_SelectEnd";
            this.TabPage_SelectEnd.TabIndex = 0;
            this.TabPage_SelectEnd.Title = "查询结果";
            // 
            // TabPage_SelectTree
            // 
            this.TabPage_SelectTree.Controls.Add(this.treeView_Select);
            this.TabPage_SelectTree.IsDrawn = true;
            this.TabPage_SelectTree.Name = "TabPage_SelectTree";
            this.TabPage_SelectTree.TabIndex = 1;
            this.TabPage_SelectTree.Title = "树形显示";
            // 
            // treeView_Select
            // 
            this.treeView_Select.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Select.Location = new System.Drawing.Point(0, 0);
            this.treeView_Select.Name = "treeView_Select";
            this.treeView_Select.Size = new System.Drawing.Size(356, 281);
            this.treeView_Select.TabIndex = 2;
            // 
            // TabPage_SelectTreeItem
            // 
            this.TabPage_SelectTreeItem.Controls.Add(this.treeView_SelectItem);
            this.TabPage_SelectTreeItem.IsDrawn = true;
            this.TabPage_SelectTreeItem.Name = "TabPage_SelectTreeItem";
            this.TabPage_SelectTreeItem.Selected = true;
            this.TabPage_SelectTreeItem.TabIndex = 2;
            this.TabPage_SelectTreeItem.Title = "明细显示";
            // 
            // treeView_SelectItem
            // 
            this.treeView_SelectItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_SelectItem.Location = new System.Drawing.Point(0, 0);
            this.treeView_SelectItem.Name = "treeView_SelectItem";
            this.treeView_SelectItem.Size = new System.Drawing.Size(356, 281);
            this.treeView_SelectItem.TabIndex = 4;
            // 
            // DataSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "DataSelect";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel_List.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_List)).EndInit();
            this.TabControl_List.ResumeLayout(false);
            this.TabPage_Dep.ResumeLayout(false);
            this.TabPage_Norm.ResumeLayout(false);
            this.panel_Input.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).EndInit();
            this.smartTabControl1.ResumeLayout(false);
            this.TabPage_SelectTree.ResumeLayout(false);
            this.TabPage_SelectTreeItem.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// InitializeComponent must run first, because both AddDockControl calls need panel_List
        /// and panel_Input to exist.
        /// </summary>
        protected override void LoadUI()
        {
            this.InitializeComponent();

            this.AddDockControl(this.panel_List, "视图", DockStyle.Right, Cyroto.Client.Resources.IcoResource.Tools);
            // An empty caption and no icon are passed here, so the fill pane only uses the other
            // overload.
            this.AddDockControl(this.panel_Input, "", DockStyle.Fill);
        }
    }
}
