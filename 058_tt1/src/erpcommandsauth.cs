/*
 * Permission designer control for the 人员基本信息 action tree. When loaded outside the designer, it
 * runs the base load, points the right tree at key 00000001 with that caption, disables buttons
 * and loads the tree. CreateActionTree rebuilds BizTree with nine nodes: 保存 as the root and eight
 * actions under it, from 新增 to 双击弹出信息. Each node is tagged with a Selection whose TypeFlag and
 * Value hold one code.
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
    public class ErpCommandsauth : CommandsAuth
    {
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on explicit disposal, not from a finalizer, and always
            // calls the base dispose afterwards.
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
            this.SuspendLayout();
            // 
            // Erpcommandsauth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ErpCommandsauth";
            this.Size = new System.Drawing.Size(572, 454);
            this.ResumeLayout(false);
        }

        #endregion
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造一个权限设计器对象
        /// </summary>
        public ErpCommandsauth()
        {            
            // InitializeComponent sets only the name, the 572x454 size and font scaling; the tree
            // contents are built separately in CreateActionTree.
            InitializeComponent();
        }
        /// <summary>
        /// 权限设计器加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void CommandsAuthDesigner_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, so no base loading or tree loading happens at design time.
            if (!DesignMode)
            {
                base.CommandsAuthDesigner_Load(sender, e);
                base.SetRightTree("00000001", "人员基本信息");
                // Buttons are turned off after the base load has run, so any value set earlier is
                // replaced.
                base.ButtonEnabled = false;
                base.LoadTree();
            }
        }

        /// <summary>
        /// 创建功能菜单树
        /// </summary>
        public override void CreateActionTree()
        {

            // Clearing first keeps repeated calls from stacking duplicate nodes.
            this.BizTree.Nodes.Clear();            

			
			// Every node follows one pattern: Name is 人员基本信息- plus the node text, and the Tag's
			// TypeFlag and Value are the same code, e.g. @SAVE for 保存.
			TreeNode node_保存 = new System.Windows.Forms.TreeNode("保存");
			node_保存.Name = "人员基本信息-保存";
			Cyroto.Client.Selection selTag_保存 = new Cyroto.Client.Selection();
			 selTag_保存.TypeFlag = @"@SAVE";
			 selTag_保存.Value = @"@SAVE";
			 node_保存.Tag = selTag_保存;
			
			TreeNode node_新增 = new System.Windows.Forms.TreeNode("新增");
			node_新增.Name = "人员基本信息-新增";
			Cyroto.Client.Selection selTag_新增 = new Cyroto.Client.Selection();
			 selTag_新增.TypeFlag = @"@ADD";
			 selTag_新增.Value = @"@ADD";
			 node_新增.Tag = selTag_新增;
			
			TreeNode node_删除 = new System.Windows.Forms.TreeNode("删除");
			node_删除.Name = "人员基本信息-删除";
			Cyroto.Client.Selection selTag_删除 = new Cyroto.Client.Selection();
			 selTag_删除.TypeFlag = @"@DEL";
			 selTag_删除.Value = @"@DEL";
			 node_删除.Tag = selTag_删除;
			
			// Besides the add, delete and query codes that the other shown trees also use, this
			// tree has its own codes: @GZBB, @DEPT, @RYDJ, @KQT and @OPEN.
			TreeNode node_工资报表 = new System.Windows.Forms.TreeNode("工资报表");
			node_工资报表.Name = "人员基本信息-工资报表";
			Cyroto.Client.Selection selTag_工资报表 = new Cyroto.Client.Selection();
			 selTag_工资报表.TypeFlag = @"@GZBB";
			 selTag_工资报表.Value = @"@GZBB";
			 node_工资报表.Tag = selTag_工资报表;
			
			TreeNode node_部门表 = new System.Windows.Forms.TreeNode("部门表");
			node_部门表.Name = "人员基本信息-部门表";
			Cyroto.Client.Selection selTag_部门表 = new Cyroto.Client.Selection();
			 selTag_部门表.TypeFlag = @"@DEPT";
			 selTag_部门表.Value = @"@DEPT";
			 node_部门表.Tag = selTag_部门表;
			
			TreeNode node_查询 = new System.Windows.Forms.TreeNode("查询");
			node_查询.Name = "人员基本信息-查询";
			Cyroto.Client.Selection selTag_查询 = new Cyroto.Client.Selection();
			 selTag_查询.TypeFlag = @"@SEL";
			 selTag_查询.Value = @"@SEL";
			 node_查询.Tag = selTag_查询;
			
			TreeNode node_人员登记 = new System.Windows.Forms.TreeNode("人员登记");
			node_人员登记.Name = "人员基本信息-人员登记";
			Cyroto.Client.Selection selTag_人员登记 = new Cyroto.Client.Selection();
			 selTag_人员登记.TypeFlag = @"@RYDJ";
			 selTag_人员登记.Value = @"@RYDJ";
			 node_人员登记.Tag = selTag_人员登记;
			
			TreeNode node_考勤表 = new System.Windows.Forms.TreeNode("考勤表");
			node_考勤表.Name = "人员基本信息-考勤表";
			Cyroto.Client.Selection selTag_考勤表 = new Cyroto.Client.Selection();
			 selTag_考勤表.TypeFlag = @"@KQT";
			 selTag_考勤表.Value = @"@KQT";
			 node_考勤表.Tag = selTag_考勤表;
			
			TreeNode node_双击弹出信息 = new System.Windows.Forms.TreeNode("双击弹出信息");
			node_双击弹出信息.Name = "人员基本信息-双击弹出信息";
			Cyroto.Client.Selection selTag_双击弹出信息 = new Cyroto.Client.Selection();
			 selTag_双击弹出信息.TypeFlag = @"@OPEN";
			 selTag_双击弹出信息.Value = @"@OPEN";
			 node_双击弹出信息.Tag = selTag_双击弹出信息;

            // Only 保存 sits at the top; the other eight nodes are its direct children, added in
            // display order.
            this.BizTree.Nodes.Add(node_保存);
            node_保存.Nodes.Add(node_新增);
            node_保存.Nodes.Add(node_删除);
            node_保存.Nodes.Add(node_工资报表);
            node_保存.Nodes.Add(node_部门表);
            node_保存.Nodes.Add(node_查询);
            node_保存.Nodes.Add(node_人员登记);
            node_保存.Nodes.Add(node_考勤表);
            node_保存.Nodes.Add(node_双击弹出信息);
        }

    }


}
