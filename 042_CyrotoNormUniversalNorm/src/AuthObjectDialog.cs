/*
 * Lets the user pick an authorization target from a tree loaded under the "AUTHOBJ" key, then
 * writes field-level view and edit rights for that target through a remote service. On load the
 * tree is filled and its top node expanded, and clicking a node copies its image and text into the
 * Info label. SaveColumnAuth acts on whichever node is selected: it first deletes that target's
 * existing rights and then writes one entry per tagger, so calling it again replaces the rights
 * rather than adding to them. Closing with OK is refused unless a node other than the top
 * placeholder is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class AuthObjectDialog : Cyroto.Bases.CyrotoForm
    {
        public AuthObjectDialog()
        {
            InitializeComponent();
        }

        private void AuthObjectDialog_Load(object sender, EventArgs e)
        {
            Client.BizUIS.BizUIS ctrl = new Cyroto.Client.BizUIS.BizUIS();
            ctrl.LoadTrees(this.treeView1, "AUTHOBJ", "授权对象列表");
            this.treeView1.TopNode.Expand();
        }

         private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.TreeView.ImageList != null && e.Node.ImageIndex != -1)
            {
                this.Info.Image = e.Node.TreeView.ImageList.Images[e.Node.ImageIndex];
            }
            else
            {
                this.Info.Image = null;
            }
            // The leading spaces leave room for the node image, which the designer aligns to the
            // label's middle left.
            this.Info.Text = "     " + e.Node.Text;
        }

        /// <summary>
        /// Does nothing unless the selected node's Tag is a Selection. The delete must succeed (any
        /// result other than -1) before any update is sent, so a failed delete writes nothing. A
        /// failed update sets res to -1 but the loop keeps going, so later fields are still written
        /// and a single failure message covers them all. Any exception shows the same failure
        /// message.
        /// </summary>
        public void SaveColumnAuth(List<INormTager> NormTagers)
        {
            try
            {
                if (this.SelectedNode.Tag is Client.Selection)
                {
                    //删除原有的
                    Client.Selection sel = this.SelectedNode.Tag as Client.Selection;

                    object ok = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteTreeAuth",
                        sel.TypeFlag, sel.Value, TreeDataKey);
                    if (Convert.ToInt32(ok) == -1)
                    {
                        Bases.ClassBases.MessageBoxs.ShowWarningMessage("删除原有的权限失败！");
                        return;
                    }

                    int res = 1;
                    foreach (INormTager tager in NormTagers)
                    {
                        // The column goes out as TABLENAME.COLNAME from GetTableDotColumn; for
                        // example, table ORDERS and column QTY give ORDERS.QTY.
                        ok = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateTreeAuth",
                                 sel.TypeFlag, sel.Value, tager.TypeFlag, GetTableDotColumn(tager), TreeDataKey,
                                tager.CANBIZEDIT.ToString(), tager.CANBIZSEE.ToString());
                        if (Convert.ToInt32(ok) == -1)
                            res = -1;
                    }
                    if (res != -1)
                    {
                        Bases.ClassBases.MessageBoxs.ShowInfoMessage("对 '" + this.SelectedNode.Text + "' 的授权成功！");
                    }
                    else
                    {
                        Bases.ClassBases.MessageBoxs.ShowInfoMessage("对 '" + this.SelectedNode.Text + "' 的授权失败！");
                    }
                }
            }
            catch
            {
                Bases.ClassBases.MessageBoxs.ShowInfoMessage("对 '" + this.SelectedNode.Text + "' 的授权失败！");
            }

        }

        private string GetTableDotColumn(INormTager NorTager)
        {
            return NorTager.TABLENAME + "." + NorTager.COLNAME;
        }
        public TreeNode SelectedNode
        {
            get
            {
                return this.treeView1.SelectedNode;
            }
        }

        /// <summary>
        /// The same fixed key goes to both the delete and the update calls, so both work on the
        /// same tree data.
        /// </summary>
        private string TreeDataKey
        {
            get
            {
                return "B1EA3B17-22B6-4E12-B0B3-32B2AECB756E";
            }
        }

        private void AuthObjectDialog_FormClosing(object sender, FormClosingEventArgs e)
        {

            //授权时，是OK 就必须选择一个授权对象
            if (this.DialogResult == DialogResult.OK)
            {
                if (this.SelectedNode != null)
                {
                    //选择了授权对象，必须是部件子节点才能被授权
                    Cyroto.Client.Selection selection = this.SelectedNode.Tag as Cyroto.Client.Selection;
                    if (selection.TypeFlag.ToUpper() == "@TOPNODE")
                    {
                        Bases.ClassBases.MessageBoxs.ShowMessage("没有选中授权对象，无法保存！");
                        e.Cancel = true;
                    }
                }

                else
                {
                    Bases.ClassBases.MessageBoxs.ShowMessage("没有选中授权对象，无法保存！");
                    e.Cancel = true;
                }
            }
        }
    }
}
