/*
 * Shows a project's work-list rows in a grid and links them to the project tree, an item-picking
 * dialog and attached documents. Single clicks are only remembered: a tree click stores the node
 * that ShowAdd uses, and a grid row click stores the row ID that the two document buttons use.
 * Double-clicking a project node filters the grid to that project. The document buttons fetch a
 * stored file for the remembered row, unwrap it into a name and bytes, write it to a temporary
 * file, and open it either in a WordBaseForm or with the shell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Services;
using System.Collections.Specialized;
using System.Diagnostics;
using Cyroto.Client.BizUIS.Classes;
using WinWordBase;


namespace WorkListManage
{
    public class WorkListManage : ListMainForm
    {
        public WorkListManage()
        {
            //工程工序清单
            this.GUID = "9C3C607D-5764-4419-85F6-AC9B4D31B51B";
            // TableName is also handed to the edit form in UpdateData.
            this.TableName = "BIZ_PRJ_WORKMANAG";
            this.Text = "清单管理";
        }



        private void gridView1_Click(object sender, EventArgs e)
        {
            try
            {
                // Hit-tests the current mouse position in grid coordinates, so clicks on headers
                // or empty space are ignored and leave currentID unchanged.
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo.GridHitInfo hit = gridView1.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));
                if (!hit.InRow) return;
                // Only non-negative row handles are read. Any exception is swallowed, which also
                // keeps the previous ID.
                int curentRowHandle = gridView1.FocusedRowHandle;
                if (curentRowHandle > -1)
                {
                    DataRow dr = gridView1.GetDataRow(curentRowHandle);
                    currentID = dr["ID"].ToString();
                }
            }
            catch { }
        }
        /// <summary>
        /// ID of the last clicked grid row. It is null until a row is clicked, and nothing in this
        /// class clears it, so the document buttons act on whichever row was clicked last.
        /// </summary>
        string currentID;
        protected override void OnLoad(EventArgs e)
        {
            // The handlers are attached only after the base load and LoadUI have run.
            base.OnLoad(e);

            LoadUI();
            gridView1.Click += new EventHandler(gridView1_Click);
            this.treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseClick);

        }

        void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every single click records the node, so ShowAdd acts on the last clicked node even
            // if it was never double-clicked.
            this.ClickedNode = e.Node;
        }

        /// <summary>
        /// 添加工具栏按钮
        /// </summary>
        public override void LoadToolBar() 
        {
            ToolStripSeparator separator = new ToolStripSeparator();

            // Buttons appear on the toolbar in the order they are added here.
            ToolStripButton insert_button = new ToolStripButton(TreeMainFormResources.New);
            insert_button.ToolTipText = "添加";
            insert_button.Text = "添加";
            insert_button.Click += new System.EventHandler(this.add_Click);
            this.MyToolStrip.Items.Add(insert_button);

            ToolStripButton update_button = new ToolStripButton(TreeMainFormResources.Update);
            update_button.ToolTipText = "修改";
            update_button.Text = "修改";
            update_button.Click += new System.EventHandler(this.update_Click);
            this.MyToolStrip.Items.Add(update_button);

            ToolStripButton delete_button = new ToolStripButton(TreeMainFormResources.Delete);
            delete_button.ToolTipText = "删除";
            delete_button.Text = "删除";
            delete_button.Click += new System.EventHandler(this.delete_Click);
            this.MyToolStrip.Items.Add(delete_button);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            ToolStripButton savedata_button = new ToolStripButton(TreeMainFormResources.SaveData);
            savedata_button.ToolTipText = "保存列表数据";
            savedata_button.Text = "保存列表数据";
            savedata_button.Click += new System.EventHandler(this.saveData_Click);
            this.MyToolStrip.Items.Add(savedata_button);

         
            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            ToolStripButton loadall_button = new ToolStripButton(TreeMainFormResources.LoadAll);
            loadall_button.ToolTipText = "显示全部数据";
            loadall_button.Text = "显示全部数据";
            loadall_button.Click += new System.EventHandler(this.loadall_Click);
            this.MyToolStrip.Items.Add(loadall_button);

            ToolStripButton select_button = new ToolStripButton(TreeMainFormResources.Select);
            select_button.ToolTipText = "查询";
            select_button.Text = "查询";
            select_button.Click += new System.EventHandler(this.select_Click);
            this.MyToolStrip.Items.Add(select_button);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());
            ToolStripButton export_button = new ToolStripButton(TreeMainFormResources.ExpandToExcell);
            export_button.ToolTipText = "导出到Excel";
            export_button.Text = "导出到Excel";
            export_button.Click += new System.EventHandler(this.export_Click);
            this.MyToolStrip.Items.Add(export_button);

            // Reuses the Update icon, and the rule button below reuses the Select icon.
            ToolStripButton select_standard = new ToolStripButton(TreeMainFormResources.Update);
            select_standard.ToolTipText = "依据标准";
            select_standard.Text = "依据标准";
            select_standard.Click += new EventHandler(standard_Click);
            this.MyToolStrip.Items.Add(select_standard);

            ToolStripButton select_rule = new ToolStripButton(TreeMainFormResources.Select);
            select_rule.ToolTipText = "监理规则";
            select_rule.Text = "监理规则";
            select_rule.Click += new EventHandler(rule_Click);
            this.MyToolStrip.Items.Add(select_rule);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            ToolStripButton close_button = new ToolStripButton(TreeMainFormResources.Close);
            close_button.ToolTipText = "关闭窗体";
            close_button.Text = "关闭窗体";
            close_button.Click += new EventHandler(this.close_Click);
            this.MyToolStrip.Items.Add(close_button);
        }

        private void rule_Click(object sender, EventArgs e) 
        {
            string filename = null;
            byte[] data = null;
            try
            {
                // An empty array means either that no rule document exists or that the lookup
                // failed, because GetRuleFileData swallows errors.
                byte[] wrapData = GetRuleFileData(currentID);
                if (wrapData.Length == 0)
                {
                    Cyroto.Client.BizUIS.Notify f = new Cyroto.Client.BizUIS.Notify();
                    f.OriginWidht = 250;
                    f.OriginHeight = 80;
                    f.ContentRectangle = new Rectangle(0, 10, 240, 50);
                    f.Show("提示", "  当前清单不存在“监理规则”文件！", 200, 3000, 200);
                    return;
                }
                // Splits the stored bytes into the file content and its original file name.
                WordUtility.unWrapFileData(wrapData, ref data, ref filename);
                // The temporary file name is the row ID followed by the original name, e.g. ID abc
                // and report.doc give abcreport.doc.
                string fileName = WordUtility.WriteFileToTem(data, this.currentID + filename);
                // Whether the file suits the Word form is judged by its original name. Other files
                // go to the shell, which opens them with their associated program.
                if (WordUtility.CanOpenInWord(filename))
                {
                    WinWordBase.WordBaseForm frm = new WinWordBase.WordBaseForm();
                    // The form is shown before the document is loaded into it.
                    frm.Show();

                    frm.LoadDocument(fileName);
                }
                else
                {
                    Process.Start(fileName);
                }
            }
            catch (Exception ex)
            {
                // Failures in unwrapping, writing or opening end here, with the full exception
                // text.
                MessageBox.Show("出现未处理的错误：" + ex.ToString());
            }
        }
        private void standard_Click(object sender, System.EventArgs e)
        {
            string filename = null;
            byte[] data = null;
            try
            {
                // Same flow as rule_Click, but the document code comes from the STANDARD column
                // instead of RULES.
                byte[] wrapData = GetStandardFileData(currentID);
                if (wrapData.Length == 0)
                {
                    Cyroto.Client.BizUIS.Notify f = new Cyroto.Client.BizUIS.Notify();
                    f.OriginWidht = 250;
                    f.OriginHeight = 80;
                    f.ContentRectangle = new Rectangle(0, 10, 240, 50);
                    f.Show("提示", "  当前清单不存在“依据标准”文件！", 200, 3000, 200);
                    return;
                }
                WordUtility.unWrapFileData(wrapData, ref data, ref filename);
                string fileName = WordUtility.WriteFileToTem(data, this.currentID+filename);
                if (WordUtility.CanOpenInWord(filename))
                {
                    WinWordBase.WordBaseForm frm = new WinWordBase.WordBaseForm();
                    frm.Show();

                    frm.LoadDocument(fileName);
                }
                else
                {
                    Process.Start(fileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("出现未处理的错误：" + ex.ToString());
            }
        }
        public byte[] GetRuleFileData( string id)
        {
            try 
            {
                // The subquery finds the work-structure row whose LISTCODE matches the list row
                // with this ID and takes its RULES value as the document code. Quotes in the ID
                // are doubled, e.g. a'b becomes 'a''b'.
                string sqlWhere = " where code =(select a.RULES from BIZ_PRJ_WORKSTRUST a right join BIZ_PRJ_WORKMANAG b on b.LISTCODE =a.LISTCODE where b.ID='" + (id ?? "").Replace("'", "''") + "')";

                // The file is read from the Expression column of BIZ_DOC_CLGTDOC. Any exception
                // yields an empty array, which callers treat as no file.
                return DataUtility.GetBinaryData("BIZ_DOC_CLGTDOC", "Expression", sqlWhere, 10240);
            }
            catch { return new byte[0]; }
        }

        public byte[] GetStandardFileData(string id)
        {
            try 
            {
                // Same lookup as GetRuleFileData, but the document code comes from the STANDARD
                // column.
                string sqlWhere = " where code =(select a.STANDARD from BIZ_PRJ_WORKSTRUST a right join BIZ_PRJ_WORKMANAG b on b.LISTCODE =a.LISTCODE where b.ID='" + (id ?? "").Replace("'", "''") + "')";
                    

                return DataUtility.GetBinaryData("BIZ_DOC_CLGTDOC","Expression",sqlWhere,10240);
            }
            catch { return new byte[0]; }
        }

        public override void LoadLeftTree()
        {
            // The base tree loading runs first. The project tree is then loaded into treeView1
            // with the WORKMANAG key.
            base.LoadLeftTree();

            // 加载项目树
            Cyroto.Client.BizUIS.BizUIS bizUIs = new Cyroto.Client.BizUIS.BizUIS();
            bizUIs.TopNodeText = "示例公司项目部";
            bizUIs.LoadTrees(this.treeView1, "WORKMANAG");
            gridControl1.UseEmbeddedNavigator = false; // 隐藏GRID导航条
        }

        /// <summary>
        /// 树双击后加载清单列表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A double click also records the node, just as a single click does.
            this.ClickedNode = e.Node;
            Selection select = this.ClickedNode.Tag as Selection;
            if (select != null)
            {
                string Code = select.Code;
                // Only project nodes with a non-empty code reload the grid. Other nodes leave the
                // current rows on screen.
                if (select.TypeFlag == "@PRJINFO")
                {
                    if (Code != null && Code.Length > 0)
                    {
                        //加载清单列表数据
                        this.Where = "BIZ_PRJ_WORKMANAG.OFPROJECT" + " = " + "'" + Code.Replace("'", "''") + "'";
                        this.OrderByColumn = "BIZ_PRJ_WORKMANAG.LISTCODE";
                        this.BindGrid(); //执行查询把数据加载到GRID
                    }
                }
            }
        }

        public override void ShowAdd()
        {
            // Needs a clicked project node that has a code. Any other node does nothing.
            if (this.ClickedNode == null) return;
            Selection select = this.ClickedNode.Tag as Selection;
            if (select == null || string.IsNullOrEmpty(select.Code)) return;
            if (select.TypeFlag != "@PRJINFO") return;
            // The dialog is modeless, so this returns at once and the grid is not rebound here.
            new SelectForm(select.Code).Show();//打开新窗口
        }

        public override void UpdateData()
        {
            // Nothing happens without a selected grid row, and only the first selected row is
            // edited.
            if (this.gridView1.GetSelectedRows() == null || this.gridView1.GetSelectedRows().Length == 0)
            {
                return;
            }
            int row = this.gridView1.GetSelectedRows()[0];// 表中已选择的行
            // The row's ID is read as the key, and an empty ID skips the edit.
            string codeStr = this.gridView1.GetRowCellValue(row, this.gridView1.Columns["ID"]).ToString();

            if (codeStr.Length > 0)
            {
                FrmInsertOrUpdate form = new FrmInsertOrUpdate();
                form.TableName = TableName;
                int[] selRows = this.gridView1.GetSelectedRows();
                if (selRows == null || selRows.Length == 0)
                {
                    MessageBox.Show("没有选中要修改的数据行!");
                }
                else
                {
                    // ClickedGuid is filled from the row only while it is still null. Whatever it
                    // holds becomes the key of the row to update.
                    if (ClickedGuid == null)
                    {
                        ClickedGuid = codeStr;
                    }
                    
                    form.UpdateBy = ClickedGuid;
                    ClickedGuid = null;
                    StringCollection c = new StringCollection();
                    // DisplayColumns lists the fields the edit form works with, in this order.
                    c.AddRange(new string[] { "LISTCODE", 
                                                    "OFPROJECT", //权限代码
                                                    "LISTNAME",//清单名称
                                                    "LISTNUM",
                                                    "FIRSTDATE",//开工日期
                                                    "PERIOD",   //工期
                                                        "AHEADOF",  //提前
                                                        "FILESCORE", //拍档
                                                    "LISTDEP",   //清单负责人
                                                    "LISTAMOUNT", //设计工程量
                                                    "CONTROLAMOUNT", //实际工程量
                                                    "MONTHFINISH",  //本月完成量
                                                    "ALLFINISH",     //累计完成投资
                                                        "OFDEP",    //监理负责人
                        "OFTYPECODE"        //清单类型代码
                                                });
                    form.DisplayColumns = c;
                    this.UpdateForm = form;
                    AddOrUpdateEventArgs e = new AddOrUpdateEventArgs();
                    e.Form = form;
                    this.InitUpdateForm(form, e);
                    // ShowDialog blocks until the edit form closes, so UpdateFormClosed runs only
                    // after editing ends.
                    form.ShowDialog();
                    UpdateFormClosed(form, e);
                }
            }
        }

    }
}
