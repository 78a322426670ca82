/*
 * Permission designer control for the 报表编辑 tree. Outside the designer, its load override runs the
 * base load, sets the right tree key and caption, turns buttons off and loads the tree.
 * CreateActionTree rebuilds BizTree with 保存 as the root and 新增 and 删除 beneath it, each node tagged
 * with its action code.
 */
using Cyroto.Bases.ControlBases;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Common.ContextCache;
using Cyroto.Results;
using ERPService;
using ERPService.Service;
using Cyroto.Bases;
using Cyroto.Auths;
using Cyroto.Client;
using Cyroto.Bases.MetaDataPool;
using Cyroto.Services.IBizs;
using Cyroto.DataAccess;
using Cyroto.DataAccess.DBHelper;

namespace tt1
{
    /// <summary>
    /// 提供权限设计器接口
    /// </summary>
    public class ReprotEditAuth : CommandsAuth
    {
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
        /// <summary>
        /// Created by InitializeComponent and released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造一个权限设计器对象
        /// </summary>
        public ReprotEditAuth()
        {            
            InitializeComponent();
        }
        /// <summary>
        /// 权限设计器加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void CommandsAuthDesigner_Load(object sender, EventArgs e)
        {
            // DesignMode is true while the control is hosted in a forms designer, and then the
            // base load, the right tree setup and LoadTree are all skipped.
            if (!DesignMode)
            {
                base.CommandsAuthDesigner_Load(sender, e);
                base.SetRightTree("00000002", "报表编辑");
                // Replaces the ButtonEnabled = true that FrmReportAuth assigns during
                // construction.
                base.ButtonEnabled = false;
                base.LoadTree();
            }
        }

        /// <summary>
        /// 创建功能菜单树
        /// </summary>
        public override void CreateActionTree()
        {

            // Clearing first means repeated calls replace the tree instead of appending a second
            // copy.
            this.BizTree.Nodes.Clear();            

			
			// Each node's Name is the SetRightTree caption, a hyphen and the node text, e.g.
			// 报表编辑-保存, and its Selection holds the same code in both TypeFlag and Value.
			TreeNode node_保存 = new System.Windows.Forms.TreeNode("保存");
			node_保存.Name = "报表编辑-保存";
			Cyroto.Client.Selection selTag_保存 = new Cyroto.Client.Selection();
			 selTag_保存.TypeFlag = @"@SAVE";
			 selTag_保存.Value = @"@SAVE";
			 node_保存.Tag = selTag_保存;
			
			TreeNode node_新增 = new System.Windows.Forms.TreeNode("新增");
			node_新增.Name = "报表编辑-新增";
			Cyroto.Client.Selection selTag_新增 = new Cyroto.Client.Selection();
			 selTag_新增.TypeFlag = @"@ADD";
			 selTag_新增.Value = @"@ADD";
			 node_新增.Tag = selTag_新增;
			
			TreeNode node_删除 = new System.Windows.Forms.TreeNode("删除");
			node_删除.Name = "报表编辑-删除";
			Cyroto.Client.Selection selTag_删除 = new Cyroto.Client.Selection();
			 selTag_删除.TypeFlag = @"@DEL";
			 selTag_删除.Value = @"@DEL";
			 node_删除.Tag = selTag_删除;

            // Only 保存 is a top-level node; 新增 and 删除 become its children, giving one root and two
            // leaves.
            this.BizTree.Nodes.Add(node_保存);
            node_保存.Nodes.Add(node_新增);
            node_保存.Nodes.Add(node_删除);
        }

    }


}
