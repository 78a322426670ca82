/*
 * A Windows Forms control built on CommandsAuth whose load handler, outside the designer, runs the
 * base load, calls SetRightTree with a fixed id and caption, turns buttons off and calls LoadTree.
 * CreateActionTree rebuilds BizTree as a fixed four-node menu hierarchy, tagging each node with a
 * Selection.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Auths.AuthDesigner {
    public class NewCommandsAuth : CommandsAuth {
        /// <summary>
        /// The container is disposed only on an explicit Dispose call, when disposing is true, and
        /// the base class always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private System.ComponentModel.IContainer components = null;
        public NewCommandsAuth() {
            InitializeComponent();
        }

        protected override void CommandsAuthDesigner_Load(object sender, EventArgs e) {
            // The DesignMode check keeps the forms designer from running the base load and tree
            // loading.
            if (!DesignMode) {
                base.CommandsAuthDesigner_Load(sender, e);
                SetRightTree("297419284721934", "菜单树");
                ButtonEnabled = false;
                LoadTree();
            }
        }

        public override void CreateActionTree() {
            this.BizTree.Nodes.Clear();
            TreeNode menuNode1 = new TreeNode("菜单1");
            menuNode1.Name = "1";
            Cyroto.Client.Selection menuSelection1 = new Cyroto.Client.Selection();
            menuSelection1.TypeFlag = "@1";
            menuNode1.Tag = menuSelection1;
            TreeNode menuNode2 = new TreeNode("菜单2");
            menuNode2.Name = "2";
            Cyroto.Client.Selection menuSelection2 = new Cyroto.Client.Selection();
            menuSelection2.TypeFlag = "@2";
            menuNode2.Tag = menuSelection2;
            TreeNode menuNode3 = new TreeNode("菜单3");
            menuNode3.Name = "3";
            Cyroto.Client.Selection menuSelection3 = new Cyroto.Client.Selection();
            menuSelection3.TypeFlag = "@3";
            menuNode3.Tag = menuSelection3;
            TreeNode menuNode4 = new TreeNode("菜单4");
            menuNode4.Name = "4";
            Cyroto.Client.Selection menuSelection4 = new Cyroto.Client.Selection();
            menuSelection4.TypeFlag = "@4";
            menuNode4.Tag = menuSelection4;

            // Only menuNode1 is a root, with menuNode2 and menuNode3 as its children and menuNode4
            // under menuNode2.
            this.BizTree.Nodes.Add(menuNode1);
            menuNode1.Nodes.Add(menuNode2);
            menuNode1.Nodes.Add(menuNode3);
            menuNode2.Nodes.Add(menuNode4);
        }
    }
}
