/*
 * Permission designer control for the 资产基本权限设置 action tree. Outside the designer, its load
 * override runs the base load, points the right tree at key 00000003 with that caption, disables
 * buttons and calls LoadTree. CreateActionTree builds six nodes: a 修改 root with 新增, 删除, 查询, 打印 and
 * 预览 as its children. Each node is tagged with a Selection whose TypeFlag and Value hold the same
 * code.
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
    public class ErpAssetsauth : CommandsAuth
    {
        /// <summary>
        /// Allocated by InitializeComponent in the constructor and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造一个权限设计器对象
        /// </summary>
        public ErpAssetsauth()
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
            // Keeps the base load and tree loading from running while the control is shown in a
            // forms designer.
            if (!DesignMode)
            {
                base.CommandsAuthDesigner_Load(sender, e);
                base.SetRightTree("00000003", "资产基本权限设置");
                // Replaces the ButtonEnabled = true set by FrmAssetsAuth, because this runs after
                // the control is constructed.
                base.ButtonEnabled = false;
                base.LoadTree();
            }
        }

        /// <summary>
        /// 创建功能菜单树
        /// </summary>
        public override void CreateActionTree()
        {

            // Removing the old nodes lets the method be called again without duplicating the tree.
            this.BizTree.Nodes.Clear();


            // Node names join the caption and the node text, e.g. 资产基本权限设置-修改, using the same
            // caption given to SetRightTree.
            TreeNode node_修改 = new System.Windows.Forms.TreeNode("修改");
            node_修改.Name = "资产基本权限设置-修改";
            Cyroto.Client.Selection selTag_修改 = new Cyroto.Client.Selection();
            selTag_修改.TypeFlag = @"@MODIFY";
            selTag_修改.Value = @"@MODIFY";
            node_修改.Tag = selTag_修改;

            TreeNode node_新增 = new System.Windows.Forms.TreeNode("新增");
            node_新增.Name = "资产基本权限设置-新增";
            Cyroto.Client.Selection selTag_新增 = new Cyroto.Client.Selection();
            selTag_新增.TypeFlag = @"@ADD";
            selTag_新增.Value = @"@ADD";
            node_新增.Tag = selTag_新增;

            TreeNode node_删除 = new System.Windows.Forms.TreeNode("删除");
            node_删除.Name = "资产基本权限设置-删除";
            Cyroto.Client.Selection selTag_删除 = new Cyroto.Client.Selection();
            selTag_删除.TypeFlag = @"@DEL";
            selTag_删除.Value = @"@DEL";
            node_删除.Tag = selTag_删除;

            TreeNode node_查询 = new System.Windows.Forms.TreeNode("查询");
            node_查询.Name = "资产基本权限设置-查询";
            Cyroto.Client.Selection selTag_查询 = new Cyroto.Client.Selection();
            selTag_查询.TypeFlag = @"@SEL";
            selTag_查询.Value = @"@SEL";
            node_查询.Tag = selTag_查询;

            TreeNode node_打印 = new System.Windows.Forms.TreeNode("打印");
            node_打印.Name = "资产基本权限设置-打印";
            Cyroto.Client.Selection selTag_打印 = new Cyroto.Client.Selection();
            selTag_打印.TypeFlag = @"@PRT";
            selTag_打印.Value = @"@PRT";
            node_打印.Tag = selTag_打印;

            TreeNode node_预览 = new System.Windows.Forms.TreeNode("预览");
            node_预览.Name = "资产基本权限设置-预览";
            Cyroto.Client.Selection selTag_预览 = new Cyroto.Client.Selection();
            // 预览 carries @PRTT, distinct from the @PRT on 打印, so the two nodes have different
            // codes.
            selTag_预览.TypeFlag = @"@PRTT";
            selTag_预览.Value = @"@PRTT";
            node_预览.Tag = selTag_预览;

            // The root goes into BizTree first and the five leaves are added under it in display
            // order.
            this.BizTree.Nodes.Add(node_修改);
            node_修改.Nodes.Add(node_新增);
            node_修改.Nodes.Add(node_删除);
            node_修改.Nodes.Add(node_查询);
            node_修改.Nodes.Add(node_打印);
            node_修改.Nodes.Add(node_预览);
        }
        /// <summary>
        /// Releases the container only on explicit disposal, then lets the base class dispose the
        /// control.
        /// </summary>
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
    }


}
