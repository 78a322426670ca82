/*
 * Drives a WinForms data-management screen built on DataManager for a hierarchy of project nodes
 * (@TOPNODE, @PRJ, @CONTANCT, @SPECIAL, @UNIT, @DEPT, @ITEM) held in MainListTree. A mouse-up on a
 * node runs OpenThread, which enables the matching commands, shows a property control, fills two
 * cell sheets from the node's children and lists the node's report templates in lv_Report.
 * Double-clicking a template loads its data into the grid. Menu tags reach ExcuteLeftMainTree for
 * tree edits and ExcuteToolsTree for everything else, and each branch runs SQL strings or opens
 * editors, services and the invEx helper. LoadMainMenu must run before any node is clicked,
 * because OpenThread looks up NewMenu items by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using IS.VELVETO.WinUI.DataExpress;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;
using Cyroto.Client;
using Cyroto.Auths.Runtime;
using System.Data;
using Cyroto.Common.BizCommon;
using Cyroto.Services;
using Cyroto.Interfaces;
using Cyroto.Projects.CellUtility.Controls;
using Cyroto.Projects.CellUtility;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using System.Data.SqlClient;
using Cyroto.Projects.RailWay;
using WelnoZo.Controls;

namespace WelnoZo
{
    /// <summary>
    /// Keeps two views of the current node: the SelectedNode field, set only by a mouse-up on
    /// MainListTree, and MainListTree.SelectedNode, which the context menu also moves. OpenThread
    /// and GetReportHeader read the field, while the command handlers read the tree's own
    /// selection, so the two can differ after a right-click.
    /// </summary>
    public class clsMain : DataManager
    {
        /// <summary>
        /// Typed handle to the helper object that the constructor also stores in the base's inv
        /// field. Code here reaches ReportHeader, DelTemlate, DelMode, NewTemplate and the
        /// lv_Report drag handlers through it without a cast.
        /// </summary>
        protected  WelnoZo.Classes.ExcuteInvokeEx invEx = null;
        /// <summary>
        /// The top-level function menu built by LoadMainMenu. Its drop-down items are found by
        /// Name, so OpenThread and lv_Report_SelectedIndexChanged depend on CreateMainMenuItem
        /// setting Name equal to the command tag.
        /// </summary>
        private ToolStripMenuItem NewMenu;
        /// <summary>
        /// Node under the pointer at the last MainListTree mouse-up. It becomes null when the
        /// release lands on empty space, and MainListTree_MouseUp then stops before OpenThread
        /// runs.
        /// </summary>
        private TreeNode SelectedNode;
        /// <summary>
        /// Lists the report templates of the current node. Each item's Tag is the
        /// BIZ_RWY_PROJECT_USEDREPORT DataRow it came from, and New, lv_Report_AfterLabelEdit,
        /// lv_Report_DoubleClick and DelTemlate all read ID or Mode from that row.
        /// </summary>
        private ListView lv_Report = new ListView();
        /// <summary>
        /// Centre tab control whose pages LoadControl adds in a fixed order: page 0 holds
        /// gridControl1, page 1 the two cell sheets and page 2 the property control. OpenThread and
        /// lv_Report_DoubleClick address the pages by these indexes.
        /// </summary>
        private TabControl tc_Middle = new TabControl();
        /// <summary>
        /// Right-click menu of lv_Report, filled in LoadControl and suppressed by lv_Menu_Opening
        /// when no template is selected.
        /// </summary>
        private ContextMenuStrip lv_Menu = new ContextMenuStrip();
        /// <summary>
        /// Sheet on the first inner tab. OpenThread reopens a per-level .cell file into it for each
        /// node, and LoadList then writes one child per row starting at row 1.
        /// </summary>
        private WelnoZo.Controls.CellControlEx CellList = new WelnoZo.Controls.CellControlEx();
        /// <summary>
        /// Sheet on the second inner tab. It is opened once from Detail.cell in LoadControl; each
        /// node click changes its title and header, and LoadList writes rows from row 3 down.
        /// </summary>
        private WelnoZo.Controls.CellControlEx CellDetail = new WelnoZo.Controls.CellControlEx();

        /// <summary>
        /// The constructor runs before any instance method, so invEx already exists when
        /// LoadControl builds delegates to its lv_Report drag handlers.
        /// </summary>
        public clsMain()
        {
            //报表列表的拖放、模板的新建打开删除都经由它，作用于工程树和表单树
            invEx = new WelnoZo.Classes.ExcuteInvokeEx(this.MainListTree, this.SheetTree);
            //工程树的拖放由 DataManager.LoadTree 挂在 inv 上，用它的重写
            inv = invEx;
        }

        #region 构建菜单
        /// <summary>
        /// Adds a captioned item to the base's LeftConMenu and returns it so callers can chain
        /// Visible or add sub-items. Name is the key LeftConMenu_Opening uses to find the item, and
        /// Tag is the command string. On failure it shows the message and returns null, and a
        /// chained member access on that null then throws into the caller's catch.
        /// </summary>
        private ToolStripMenuItem CreateContextMenuItem(string Caption, string Name, string tag)
        {
            try
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Caption);
                item.Name = Name;
                item.Tag = tag;
                LeftConMenu.Items.Add(item);
                return item;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return null;
            }
          
        }
        /// <summary>
        /// Same as CreateContextMenuItem, but the item goes into lv_Menu, the report list's
        /// right-click menu.
        /// </summary>
        private ToolStripMenuItem CreateContextMenuItem_lv(string Caption, string Name, string tag)
        {
            try
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Caption);
                item.Name = Name;
                item.Tag = tag;
                lv_Menu.Items.Add(item);
                return item;
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return null;
            }

        }
        private ToolStripMenuItem CreateMainMenuItem(ToolStripMenuItem Parent,string Caption, string tag)
        {
            try
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Caption);
                item.Name = tag;
                item.Tag = tag;
                Parent.DropDownItems.Add(item);
                return item;
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return null;
            }
        }
        #endregion
        #region 增加树节点
        private bool NewPrj()
        { 
            try
            {
                if (MainListTree.SelectedNode == null)
                    return false;
                // A node whose Tag is not a Selection gives null here, so the TypeFlag read throws
                // and the catch reports it as a warning.
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                if (selet.TypeFlag != "@TOPNODE")
                    return false;
                WelnoZo.FormFold.frmNewPrj frm =new WelnoZo.FormFold.frmNewPrj(MainListTree.SelectedNode);
                frm.ShowDialog();

                BizUIS biz = new BizUIS();
                this.MainListTree.Nodes.Clear();
                biz.LoadTrees(this.MainListTree, "RAILWAYMG","建设项目列表");
                MainListTree.Nodes[0].ExpandAll();
                return true;

            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return false;
            }
        }
        private bool NewContact()
        { 
            try
            {
                if (MainListTree.SelectedNode == null)
                    return false;
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                if (selet.TypeFlag != "@PRJ")
                    return false;
                string tjlb = GetTLJB(MainListTree.SelectedNode);
                WelnoZo.FormFold.frmNewContact frm = new WelnoZo.FormFold.frmNewContact(tjlb, MainListTree.SelectedNode);
                frm.ShowDialog();
                return true;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return false;            
            }
        }
        private string GetTLJB(TreeNode nd)
        { 
            try
            {
                TreeNode tempnd = GetParentTo(nd, "@PRJ");
                Selection selet = (Selection)tempnd.Tag;
                string strSql = "select * from BIZ_RWY_PROJECT where Code='"+selet.Code+"' ";
                DataSet ds = SQL.GetDataSet(strSql);
                if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                    return "";
                return Convert.ToString(ds.Tables[0].Rows[0]["TLJB"]);
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return "";
            }
        }
        private bool NewSpecial()
        { 
            try
            {
                if (MainListTree.SelectedNode == null)
                    return false;
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                if (selet.TypeFlag != "@CONTANCT")
                    return false;
                string tjlb = GetTLJB(MainListTree.SelectedNode);
                WelnoZo.FormFold.frmNewSpecial frm = new WelnoZo.FormFold.frmNewSpecial(tjlb, MainListTree.SelectedNode);
                frm.ShowDialog();
                return true;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return false;
            }
        }
        private bool NewUnit()
        {
            try
            {
                if (MainListTree.SelectedNode == null)
                    return false;
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                if (selet.TypeFlag != "@SPECIAL")
                    return false;
                string tjlb = GetTLJB(MainListTree.SelectedNode);
                WelnoZo.FormFold.frmNewUnit frm = new WelnoZo.FormFold.frmNewUnit(tjlb, MainListTree.SelectedNode);
                frm.ShowDialog();
                return true;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return false;
            }
        }
        private bool NewSubUnit()
        { 
            try
            {
                if (MainListTree.SelectedNode == null)
                    return false;
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                if (selet.TypeFlag != "@UNIT")
                    return false;
                string tjlb = GetTLJB(MainListTree.SelectedNode);
                WelnoZo.FormFold.frmNewSubUnit frm = new WelnoZo.FormFold.frmNewSubUnit(tjlb, MainListTree.SelectedNode);
                frm.ShowDialog();
                return true;
            }
            catch(Exception error)
            {

                MessageEx.WaringMsg(error.Message);
                return false;
            }
        }
        private bool NewDept()
        { 
            try
            {
                if (MainListTree.SelectedNode == null)
                    return false;
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                if (selet.TypeFlag != "@UNIT")
                    return false;
                string tjlb = GetTLJB(MainListTree.SelectedNode);
                WelnoZo.FormFold.frmNewDept frm = new WelnoZo.FormFold.frmNewDept(tjlb, MainListTree.SelectedNode);
                frm.ShowDialog();
                return true;
            }
            catch(Exception error)
            {

                MessageEx.WaringMsg(error.Message);
                return false;
            }
        }
        private bool NewItem()
        { 
            try
            {
                if (MainListTree.SelectedNode == null)
                    return false;
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                if (selet.TypeFlag != "@DEPT")
                    return false;
                string tjlb = GetTLJB(MainListTree.SelectedNode);
                WelnoZo.FormFold.frmNewItem frm = new WelnoZo.FormFold.frmNewItem(tjlb, MainListTree.SelectedNode);
                frm.ShowDialog();
                return true;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return false;
            }
        }
        #endregion
        #region 修改树节点
        /// <summary>
        /// Works on whichever control has focus. For MainListTree it renames the node's database
        /// row. For lv_Report it only starts label editing and leaves the database write to
        /// lv_Report_AfterLabelEdit. With neither control focused it returns false.
        /// </summary>
        private bool Rename()
        { 
            try
            {
                Selection selet;
                if (MainListTree.Focused)
                {
                    if (MainListTree.SelectedNode == null)
                        return false;
                    selet = MainListTree.SelectedNode.Tag as Selection;

                }
                else if(this.lv_Report.Focused)
                {
                    if (this.lv_Report.SelectedItems.Count < 1)
                        return false;

                    this.lv_Report.SelectedItems[0].BeginEdit();
                    return true;
                }
                else
                    return false;
                // colName defaults to Description, and only @PRJ rows keep their name in GCMC.
                // @TOPNODE or any other flag leaves tableName empty, which ends the method before
                // the rename dialog opens.
                string tableName = "";
                string colName = "Description";
                switch (selet.TypeFlag)
                {
                    case "@PRJ":
                        tableName="BIZ_RWY_PROJECT";
                        colName = "GCMC";
                        break;
                    case "@CONTANCT":
                        tableName="BIZ_RWY_CONTANCT";
                        break;
                    case "@SPECIAL":
                        tableName="BIZ_RWY_SPECIAL";
                        break;
                    case "@UNIT":
                        tableName = "BIZ_RWY_UNITPRJ";
                        break;
                    case "@DEPT":
                        tableName="BIZ_RWY_DEPT";
                        break;
                    case "@ITEM":
                        tableName="BIZ_RWY_ITEM";
                        break;                    
                }
                if (String.IsNullOrEmpty(tableName))
                    return false;
                // The dialog starts from the current Description. Single quotes in the new name
                // are doubled before going into the SQL literal, e.g. a'b becomes a''b, and a null
                // result is written as an empty string.
                string nm=WelnoZo.FormFold.dlgRename.Rename(selet.Description);
                string strSql = "Update " + tableName + " Set " + colName + " ='" + (nm ?? "").Replace("'", "''") + "'  where ID='" + selet.ID + "' ";
                // ExecSql receives the table and the row filter along with the statement. The node
                // text and cached Description change only when it reports success, so a failed
                // update leaves the tree showing the old name.
                if (!SQL.ExecSql(strSql, SQL.ExecType.Modify, tableName, "ID='" + selet.ID + "' "))
                    return false;
                MainListTree.SelectedNode.Text = nm;
                selet.Description = nm;
                return true;
            }
           catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return false;
            }
        }
        #endregion
        #region 界面加载,store选中，search ,Copy 
        /// <summary>
        /// Uses the node under the release point, not the tree's selection. A release on blank
        /// space sets SelectedNode to null and does nothing. A release of any button, including the
        /// right one, reloads the node's views.
        /// </summary>
        private void MainListTree_MouseUp(object sender, MouseEventArgs e)
        {
            this.SelectedNode = this.MainListTree.GetNodeAt(e.X, e.Y);
            if (this.SelectedNode == null)
                return;
            this.OpenThread();

        }
        private void OpenThread()
        {
            try
            {
                if (this.SelectedNode == null)
                    return;
                Selection sel = this.SelectedNode.Tag as Selection;
                if (sel == null)
                    return;
                string typeFlag = sel.TypeFlag;
                // Every key used below must exist in NewMenu, which LoadMainMenu creates; if
                // NewMenu or a key is missing, the lookup fails and the catch ends the refresh.
                ToolStripItemCollection items = this.NewMenu.DropDownItems;
                switch (typeFlag)
                {
                    // The root only allows creating projects and downloading. Its property page is
                    // emptied, but no template is opened, so both cell sheets keep whatever the
                    // previous node left in them.
                    case "@TOPNODE":
                        items["@NewPrj"].Enabled = true;
                        items["@NewCompact"].Enabled = false;
                        items["@NewZYGC"].Enabled = false;
                        items["@NewUnitPrj"].Enabled = false;
                        items["@NewChildUnitPrj"].Enabled = false;
                        items["@NewDeptPrj"].Enabled = false;
                        items["@NewItemPrj"].Enabled = false;
                        items["@NewTEMPLET"].Enabled = false;
                        items["@Copy"].Enabled = false;
                        items["@Paste"].Enabled = false;
                        items["@ReName"].Enabled = false;
                        items["@DeleteProject"].Enabled = false;
                        items["@DelTemlate"].Enabled = false;
                        items["@DataUpdataDown_Up"].Enabled = false;
                        items["@DataUpdataDown_Down"].Enabled = true;
                        this.tc_Middle.TabPages[2].Controls.Clear();
                        break;
                    // Each lower level swaps in its own property control, bound to the node
                    // through RelationNode, and reopens CellList from that level's .cell file
                    // before LoadList writes into it. The CellDetail title is the node's
                    // Description plus a fixed suffix.
                    case "@PRJ":
                        items["@NewPrj"].Enabled = false;
                        items["@NewCompact"].Enabled = true;
                        items["@NewZYGC"].Enabled = false;
                        items["@NewUnitPrj"].Enabled = false;
                        items["@NewChildUnitPrj"].Enabled = false;
                        items["@NewDeptPrj"].Enabled = false;
                        items["@NewItemPrj"].Enabled = false;
                        items["@NewTEMPLET"].Enabled = false;
                        items["@Copy"].Enabled = true;
                        items["@Paste"].Enabled = true;
                        items["@ReName"].Enabled = true;
                        items["@DeleteProject"].Enabled = true;
                        items["@DelTemlate"].Enabled = false;
                        items["@DataUpdataDown_Up"].Enabled = true;
                        items["@DataUpdataDown_Down"].Enabled = true;
                        // A new control is created on every click. Controls.Clear removes the
                        // previous one from the page before this one is added and docked to fill
                        // it.
                        WelnoZo.Controls.ctlProperty_JSXM prjProperty = new WelnoZo.Controls.ctlProperty_JSXM();
                        this.tc_Middle.TabPages[2].Controls.Clear();
                        prjProperty.RelationNode = this.SelectedNode;
                        this.tc_Middle.TabPages[2].Controls.Add(prjProperty);
                        prjProperty.Dock = DockStyle.Fill;
                        this.CellList.OpenCellFile(".\\CellData\\Prj.cell");
                        this.CellDetail.ReportTitle = sel.Description + "工程量清单";
                        break;
                    case "@CONTANCT":
                        items["@NewPrj"].Enabled = false;
                        items["@NewCompact"].Enabled = false;
                        items["@NewZYGC"].Enabled = true;
                        items["@NewUnitPrj"].Enabled = false;
                        items["@NewChildUnitPrj"].Enabled = false;
                        items["@NewDeptPrj"].Enabled = false;
                        items["@NewItemPrj"].Enabled = false;
                        items["@NewTEMPLET"].Enabled = false;
                        items["@Copy"].Enabled = true;
                        items["@Paste"].Enabled = true;
                        items["@ReName"].Enabled = true;
                        items["@DeleteProject"].Enabled = true;
                        items["@DelTemlate"].Enabled = false;
                        items["@DataUpdataDown_Up"].Enabled = true;
                        items["@DataUpdataDown_Down"].Enabled = true;
                        WelnoZo.Controls.ctlProperty_Contanct contanctProperty = new WelnoZo.Controls.ctlProperty_Contanct();
                        this.tc_Middle.TabPages[2].Controls.Clear();
                        contanctProperty.RelationNode = this.SelectedNode;
                        this.tc_Middle.TabPages[2].Controls.Add(contanctProperty);
                        contanctProperty.Dock = DockStyle.Fill;
                        this.CellList.OpenCellFile(".\\CellData\\Contanct.cell");
                        this.CellDetail.ReportTitle = sel.Description + "工程量清单";
                        break;
                    case "@SPECIAL":
                        items["@NewPrj"].Enabled = false;
                        items["@NewCompact"].Enabled = false;
                        items["@NewZYGC"].Enabled = false;
                        items["@NewUnitPrj"].Enabled = true;
                        items["@NewChildUnitPrj"].Enabled = false;
                        items["@NewDeptPrj"].Enabled = false;
                        items["@NewItemPrj"].Enabled = false;
                        items["@NewTEMPLET"].Enabled = false;
                        items["@Copy"].Enabled = true;
                        items["@Paste"].Enabled = true;
                        items["@ReName"].Enabled = true;
                        items["@DeleteProject"].Enabled = true;
                        items["@DelTemlate"].Enabled = false;
                        items["@DataUpdataDown_Up"].Enabled = true;
                        items["@DataUpdataDown_Down"].Enabled = true;
                        WelnoZo.Controls.ctlProperty_Special specialProperty = new WelnoZo.Controls.ctlProperty_Special();
                        this.tc_Middle.TabPages[2].Controls.Clear();
                        specialProperty.RelationNode = this.SelectedNode;
                        this.tc_Middle.TabPages[2].Controls.Add(specialProperty);
                        specialProperty.Dock = DockStyle.Fill;
                        this.CellList.OpenCellFile(".\\CellData\\Special.cell");
                        this.CellDetail.ReportTitle = sel.Description + "工程量清单";
                        break;
                    case "@UNIT":
                        items["@NewPrj"].Enabled = false;
                        items["@NewCompact"].Enabled = false;
                        items["@NewZYGC"].Enabled = false;
                        items["@NewUnitPrj"].Enabled = false;
                        items["@NewChildUnitPrj"].Enabled = true;
                        items["@NewDeptPrj"].Enabled = true;
                        items["@NewItemPrj"].Enabled = false;
                        items["@NewTEMPLET"].Enabled = false;
                        items["@Copy"].Enabled = true;
                        items["@Paste"].Enabled = true;
                        items["@ReName"].Enabled = true;
                        items["@DeleteProject"].Enabled = true;
                        items["@DelTemlate"].Enabled = false;
                        items["@DataUpdataDown_Up"].Enabled = true;
                        items["@DataUpdataDown_Down"].Enabled = true;
                        WelnoZo.Controls.ctlProperty_Unit unitProperty = new WelnoZo.Controls.ctlProperty_Unit();
                        this.tc_Middle.TabPages[2].Controls.Clear();
                        unitProperty.RelationNode = this.SelectedNode;
                        this.tc_Middle.TabPages[2].Controls.Add(unitProperty);
                        unitProperty.Dock = DockStyle.Fill;
                        this.CellList.OpenCellFile(".\\CellData\\Unit.cell");
                        this.CellDetail.ReportTitle = sel.Description + "工程量清单";
                        break;
                    case "@DEPT":
                        items["@NewPrj"].Enabled = false;
                        items["@NewCompact"].Enabled = false;
                        items["@NewZYGC"].Enabled = false;
                        items["@NewUnitPrj"].Enabled = false;
                        items["@NewChildUnitPrj"].Enabled = false;
                        items["@NewDeptPrj"].Enabled = false;
                        items["@NewItemPrj"].Enabled = true;
                        items["@NewTEMPLET"].Enabled = false;
                        items["@Copy"].Enabled = true;
                        items["@Paste"].Enabled = true;
                        items["@ReName"].Enabled = true;
                        items["@DeleteProject"].Enabled = true;
                        items["@DelTemlate"].Enabled = false;
                        items["@DataUpdataDown_Up"].Enabled = true;
                        items["@DataUpdataDown_Down"].Enabled = true;
                        WelnoZo.Controls.ctlProperty_Dept deptProperty = new WelnoZo.Controls.ctlProperty_Dept();
                        this.tc_Middle.TabPages[2].Controls.Clear();
                        deptProperty.RelationNode = this.SelectedNode;
                        this.tc_Middle.TabPages[2].Controls.Add(deptProperty);
                        deptProperty.Dock = DockStyle.Fill;
                        this.CellList.OpenCellFile(".\\CellData\\Depart.cell");
                        // The @DEPT and @ITEM levels use title suffixes that differ from the other
                        // levels.
                        this.CellDetail.ReportTitle = sel.Description + "分部工程量清单";
                        break;
                    // Enables no creation command, since nothing sits below an item. LoadList has
                    // no @ITEM case, so it writes no child rows into the freshly opened Item.cell.
                    case "@ITEM":
                        items["@NewPrj"].Enabled = false;
                        items["@NewCompact"].Enabled = false;
                        items["@NewZYGC"].Enabled = false;
                        items["@NewUnitPrj"].Enabled = false;
                        items["@NewChildUnitPrj"].Enabled = false;
                        items["@NewDeptPrj"].Enabled = false;
                        items["@NewItemPrj"].Enabled = false;
                        items["@NewTEMPLET"].Enabled = false;
                        items["@Copy"].Enabled = true;
                        items["@Paste"].Enabled = true;
                        items["@ReName"].Enabled = true;
                        items["@DeleteProject"].Enabled = true;
                        items["@DelTemlate"].Enabled = false;
                        items["@DataUpdataDown_Up"].Enabled = true;
                        items["@DataUpdataDown_Down"].Enabled = true;
                        WelnoZo.Controls.ctlProperty_Item itemProperty = new WelnoZo.Controls.ctlProperty_Item();
                        this.tc_Middle.TabPages[2].Controls.Clear();
                        itemProperty.RelationNode = this.SelectedNode;
                        this.tc_Middle.TabPages[2].Controls.Add(itemProperty);
                        itemProperty.Dock = DockStyle.Fill;
                        this.CellList.OpenCellFile(".\\CellData\\Item.cell");
                        this.CellDetail.ReportTitle = sel.Description + "分项工程量清单";
                        break;
                }
                // LoadList must follow the OpenCellFile calls above so its rows land on the
                // template that was just opened. GetReportHeader reads the SelectedNode field set
                // by the mouse-up that led here.
                this.LoadList(sel);
                this.CellDetail.ReportHeader = this.GetReportHeader();
                // 加载当前节点的报表模板
                string strSql = "Select * from BIZ_RWY_PROJECT_USEDREPORT where TypeFlag='" + typeFlag + "' and PRJSORT='" + sel.ID + "' ";
                // Templates are matched on both the node's TypeFlag and its ID in PRJSORT. The
                // list is cleared after the query, so an empty result leaves lv_Report empty
                // rather than showing the previous node's templates.
                DataSet ds = SQL.GetDataSet(strSql);
                this.lv_Report.Items.Clear();
                if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                    return;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Each row shows its Mode text, keeps the DataRow itself as Tag and uses image
                    // 2 of the tree's image list, which LoadControl shares with the list.
                    ListViewItem lvItem = this.lv_Report.Items.Add(Convert.ToString(dr["Mode"]));
                    lvItem.Tag = dr;
                    lvItem.ImageIndex = 2;
                }
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Builds the parts this screen adds to the base layout: the template list, the tab pages
        /// and the two cell sheets. It subscribes handlers and adds menu items every time it runs,
        /// so it is meant to run once. It also performs the first tree load, so MainListTree has
        /// nodes only after this method has run.
        /// </summary>
        private void LoadControl()
        {
            try
            {

                //生成报表模板
                GroupBox gbox2 = new GroupBox();
                gbox2.Text = "报表模板";
                gbox2.Dock = DockStyle.Bottom;
                // The splitter is added before the group box. WinForms docks controls from the
                // back of the collection first, so the box takes the bottom edge and the splitter
                // sits just above it, which lets the user resize the template list.
                Splitter sp = new Splitter();
                sp.BorderStyle =  BorderStyle.Fixed3D;
                sp.BackColor = Color.AliceBlue;
                sp.Height = 8;
                sp.Dock = DockStyle.Bottom;
                this.LeftPanel.Controls.Add(sp);
                this.LeftPanel.Controls.Add(gbox2);
                this.lv_Report.View = System.Windows.Forms.View.Details;
                this.lv_Report.Dock = DockStyle.Fill;
                this.lv_Report.Columns.Add("报表名称").Width= 100;
                this.lv_Report.HideSelection = false;
                this.lv_Report.FullRowSelect = true;
                gbox2.Controls.Add(this.lv_Report);
                gbox2.Height = 250;
                this.lv_Report.AllowDrop = true;
                this.lv_Report.LabelEdit = true;
                // The list reuses the tree's image list, which is why the ImageIndex 2 used in
                // OpenThread refers to an image of MainListTree.
                this.lv_Report.LargeImageList = this.MainListTree.ImageList;
                this.lv_Report.SmallImageList = this.MainListTree.ImageList;
                this.lv_Report.StateImageList = this.MainListTree.ImageList;
                this.lv_Report.MultiSelect = false;
                // Drag-and-drop onto the template list is handled by invEx, not by this class.
                this.lv_Report.DragEnter += new DragEventHandler(invEx.lv_Report_DragEnter);
                this.lv_Report.DragDrop += new DragEventHandler(invEx.lv_Report_DragDrop);
                this.lv_Report.AfterLabelEdit +=new LabelEditEventHandler(lv_Report_AfterLabelEdit);
                this.lv_Report.DoubleClick +=new EventHandler(lv_Report_DoubleClick);
                this.lv_Report.SelectedIndexChanged +=new EventHandler(lv_Report_SelectedIndexChanged);
                // lv_Menu_Opening cancels this menu when no template is selected, so its items
                // always act on a selected row.
                this.lv_Report.ContextMenuStrip =this.lv_Menu;
                this.lv_Menu.Opening +=new System.ComponentModel.CancelEventHandler(lv_Menu_Opening);
                // 查询
                this.CreateContextMenuItem_lv("查询", "@SelectData", "@SelectData");
                this.lv_Menu.Items.Add(new ToolStripSeparator());
                // 新建
                 this.CreateContextMenuItem_lv("新建资料", "@NewTEMPLET", "@NewTEMPLET");
                this.lv_Menu.Items.Add(new ToolStripSeparator());
                // 重命名
                this.CreateContextMenuItem_lv("重命名", "@ReName", "@ReName");
                // 删除
                this.CreateContextMenuItem_lv("删除", "@DelTemlate", "@DelTemlate");
                this.lv_Menu.Items.Add(new ToolStripSeparator());
                // The upload and download entries only open sub-menus. The data and structure
                // leaves carry the tags @DataUpdate, @StructureUpdate, @DataDownLoad and
                // @StructureDownLoad, which ExcuteToolsTree maps to the four transfer methods.
                ToolStripMenuItem upload = this.CreateContextMenuItem_lv("上传", "@DataUpdataDown_Up", "@DataUpdataDown_Up");
                ToolStripMenuItem download = this.CreateContextMenuItem_lv("下载", "@DataUpdataDown_Down", "@DataUpdataDown_Down");
                ToolStripMenuItem item=new ToolStripMenuItem("数据");
                item.Name="@DataUpdate";
                item.Tag="@DataUpdate";
                item.Enabled=true;
                upload.DropDownItems.Add(item);
                ToolStripMenuItem sitem=new ToolStripMenuItem("结构");
                sitem.Name="@StructureUpdate";
                sitem.Tag="@StructureUpdate";
                sitem.Enabled=true;
                upload.DropDownItems.Add(sitem);

                ToolStripMenuItem Ditem=new ToolStripMenuItem("数据");
                Ditem.Name="@DataDownLoad";
                Ditem.Tag="@DataDownLoad";
                Ditem.Enabled=true;
                download.DropDownItems.Add(Ditem);
                ToolStripMenuItem Dsitem=new ToolStripMenuItem("结构");
                Dsitem.Name="@StructureDownLoad";
                Dsitem.Tag="@StructureDownLoad";
                Ditem.Enabled=true;
                download.DropDownItems.Add(Dsitem);

                //报表列表右键菜单的项也作为命令发出
                this.LoadEvents(this.lv_Report);
                //点选工程树节点时载入其属性、清单和报表模板
                this.MainListTree.MouseUp += new MouseEventHandler(MainListTree_MouseUp);
                //工程树载入建设项目列表
                BizUIS biz = new BizUIS();
                // The tree is cleared before LoadTrees so nodes are not duplicated, and Nodes[0]
                // must exist afterwards. An empty load throws on the next line, and the catch then
                // skips the rest of the layout: tabs, grid placement and sheets.
                this.MainListTree.Nodes.Clear();
                biz.LoadTrees(this.MainListTree, "RAILWAYMG","建设项目列表");
                MainListTree.Nodes[0].ExpandAll();

                // Page order fixes the indexes used elsewhere: TabPages[0] holds the data grid,
                // [1] the sheets and [2] the properties that OpenThread fills.
                TabPage page_ReportData = new TabPage("报表数据");
                TabPage page_List = new TabPage("工程量清单");
                TabPage page_Property = new TabPage("工程属性");
                this.tc_Middle.TabPages.Add(page_ReportData);
                this.tc_Middle.TabPages.Add(page_List);
                this.tc_Middle.TabPages.Add(page_Property);
                this.MiddlePanel.Controls.Add(this.tc_Middle);
                // Setting Parent moves the base's gridControl1 from wherever it was onto the data
                // page.
                this.gridControl1.Parent=page_ReportData;
                this.tc_Middle.Dock=DockStyle.Fill;
                //工程量清单
                TabControl tcl = new System.Windows.Forms.TabControl();
                page_List.Controls.Add(tcl);
                tcl.Dock = DockStyle.Fill;
                tcl.Appearance = TabAppearance.FlatButtons;
                TabPage page_contanct = new TabPage("工程列表");
                TabPage page_contanct2 = new TabPage("工程量清单报表");
                tcl.TabPages.Clear();
                tcl.TabPages.Add(page_contanct);
                tcl.TabPages.Add(page_contanct2);
                page_contanct.Controls.Add(this.CellList);
                this.CellList.Dock = DockStyle.Fill;
                // Hiding the Owner of the save and underline buttons hides the whole tool strip
                // that holds them, not just those two buttons.
                this.CellList.t_Save.Owner.Visible = false;
                this.CellList.t_Underline.Owner.Visible = false;
                page_contanct2.Controls.Add(this.CellDetail);
                this.CellDetail.Dock = DockStyle.Fill;
                // Detail.cell is opened only here. Later node clicks change its title, header and
                // rows but never reopen it, whereas CellList is reopened for every level.
                this.CellDetail.OpenCellFile(".\\CellData\\Detail.cell");
                this.CellDetail.t_Save.Owner.Visible = false;
                this.CellDetail.t_Underline.Owner.Visible = false;
             }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        } 
        /// <summary>
        /// Fetches the rows of the next level down, where each level's parent key is a different
        /// column, and writes them to both sheets. In CellList, row 0 is left for headings and
        /// child i goes to row i+1. In CellDetail, child i goes to row i+3 with serial number i+1
        /// in column 0. For example, two contracts under a project fill CellList rows 1 and 2 and
        /// CellDetail rows 3 and 4, numbered 1 and 2.
        /// </summary>
        private void LoadList(Selection Sel)
        { 
            try
            {
                string strSql="";
                switch(Sel.TypeFlag)
                {
                    case "@PRJ":
                        strSql="Select * from BIZ_RWY_CONTANCT where JSXMID='"+Sel.ID+"' ";
                        break;
                    case "@CONTANCT":
                        strSql="Select * from BIZ_RWY_SPECIAL where HTID='"+Sel.ID+"' ";
                        break;
                    case "@SPECIAL":
                        strSql="Select * from BIZ_RWY_UNITPRJ where ZYGCID='"+Sel.ID+"' ";
                        break;
                    case "@UNIT":
                        strSql="Select * from BIZ_RWY_DEPT where DWGCID='"+Sel.ID+"' ";
                        break;
                    case "@DEPT":
                        strSql="Select * from BIZ_RWY_ITEM where FBGCID='"+Sel.ID+"' ";
                        break;
                }
                // @ITEM and @TOPNODE produce no query, so nothing is written. An empty result
                // returns before CellDetail is cleared, so its earlier rows stay in place.
                if(!string.IsNullOrEmpty(strSql))
                {
                    DataSet ds=SQL.GetDataSet(strSql);
                    if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                        return;
                    // The row count only grows, to max(current, n+1). A template with 20 rows and
                    // 5 children keeps 20 rows; 30 children raise it to 31, one heading row plus
                    // 30.
                    this.CellList.Cell.ActiveSheet.RowCount = Math.Max(this.CellList.Cell.ActiveSheet.RowCount,ds.Tables[0].Rows.Count+1);
                    // Clears from row 3 down across every column, keeping rows 0 to 2 for the
                    // template's heading. The last argument, true, clears only data, so the
                    // sheet's formatting stays.
                    this.CellDetail.Cell.ActiveSheet.ClearRange(3, 0, this.CellDetail.Cell.ActiveSheet.RowCount, this.CellDetail.Cell.ActiveSheet.ColumnCount, true);
                    for (int i = 0; i < ds.Tables[0].Rows.Count;i++ )
                    {
                        int rowIndex = i + 1;
                        DataRow dr = ds.Tables[0].Rows[i];
                        // Which fields go to which columns depends on the level. CellList mirrors
                        // each table's own fields. CellDetail keeps Description in column 1, LCZH
                        // in 2, Unit in 3, GCL in 4 and Memo in 5, and leaves the columns a level
                        // lacks empty.
                        switch (Sel.TypeFlag)
                        {
                            case "@PRJ":
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 0].Value = dr["Code"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 1].Value = dr["Description"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 2].Value = dr["LCZH"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 3].Value = dr["Memo"];

                                CellDetail.Cell.ActiveSheet.Cells[rowIndex+2, 0].Value = rowIndex;
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 1].Value = dr["Description"];
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 2].Value = dr["LCZH"];
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 5].Value = dr["Memo"];
                                break;
                            case "@CONTANCT":
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 0].Value = dr["Code"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 1].Value = dr["Description"];

                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 0].Value = rowIndex;
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 1].Value = dr["Description"];
                                break;
                            case "@SPECIAL":
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 0].Value = dr["Code"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 1].Value = dr["Description"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 2].Value = dr["LCZH"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 3].Value = dr["Unit"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 4].Value = dr["GCL"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 5].Value = dr["Memo"];

                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 0].Value = rowIndex;
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 1].Value = dr["Description"];
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 2].Value = dr["LCZH"];
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 3].Value = dr["Unit"];
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 4].Value = dr["GCL"];

                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 5].Value = dr["Memo"];
                                break;
                            case "@UNIT":
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 0].Value = dr["Code"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 1].Value = dr["Description"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 2].Value = dr["Memo"];

                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 0].Value = rowIndex;
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 1].Value = dr["Description"];
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 5].Value = dr["Memo"];
                                break;
                            case "@DEPT":
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 0].Value = dr["Code"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 1].Value = dr["Description"];
                                CellList.Cell.ActiveSheet.Cells[rowIndex, 2].Value = dr["Memo"];

                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 0].Value = rowIndex;
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 1].Value = dr["Description"];
                                CellDetail.Cell.ActiveSheet.Cells[rowIndex + 2, 5].Value = dr["Memo"];
                                break;
                        }
                    }
                }

            }
            catch (Exception error)
            {
                
                MessageEx.WaringMsg(error.Message);
            }
        }
        private string GetReportHeader()
        { 
            try
            {
                if(SelectedNode==null)
                    return "";
                TreeNode nd = GetParentTo(SelectedNode, "@PRJ");
                Selection selet = (Selection)nd.Tag;
                // This check is needed because GetParentTo returns the root itself when it finds
                // no @PRJ, e.g. for the @TOPNODE node. Unlike GetTLJB, the project row is found by
                // ID here, not by Code.
                if (selet.TypeFlag == "@PRJ")
                {
                    string strSql = "Select * from BIZ_RWY_PROJECT where ID='" + selet.ID + "' ";
                    DataSet ds = SQL.GetDataSet(strSql);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        return Convert.ToString(ds.Tables[0].Rows[0]["ReportHeader"]);
                    }
                }
                return "";
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return "";
            }
        }
        /// <summary>
        /// base.LoadUI runs first; LoadControl then adds the report list, tabs and cell sheets to
        /// the base's panels. A failure in either step is shown and the rest is skipped.
        /// </summary>
        protected override void LoadUI()
        {
            try
            {
                base.LoadUI();
                LoadControl();
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Overriding with an empty body means the base's tool loading never runs for this screen.
        /// </summary>
        protected override void LoadTool()
        {


        }
        #endregion
        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        protected void PrintData(string DataID)
        {
            try
            {
                // Prints only when the pointer is over the grid's rows. A position over the group
                // panel, a group column, the column header panel or outside the grid returns
                // without printing. The test uses the current mouse position, so when PrintData()
                // calls this for each selected row, every row is skipped if the pointer is
                // elsewhere.
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo.GridHitInfo gridHitInfo = this.gridView1.CalcHitInfo(this.gridControl1.PointToClient(Control.MousePosition));
                if (!gridHitInfo.IsValid || gridHitInfo.InGroupPanel || gridHitInfo.InGroupColumn || gridHitInfo.InColumnPanel)
                    return;
                // A negative FocusedRowHandle, such as when no row is focused, skips printing. The
                // DataID argument, not the focused row, decides which record is printed.
                int index = gridView1.FocusedRowHandle;
                if (index > -1)
                {
                    //判断资料是否被删除
                    string sql = "select ID,DATANAME,PRJSORT,PRJMODE,SCPT,OFPRJITEM,OFDEP,CTNUM FROM BIZ_CDR_PRJDATA  WHERE ID ='" + DataID + "'";
                    // The data row is re-read by ID so that a record deleted since the grid was
                    // filled is reported instead of opened.
                    DataTable dt = DACClient.GetDataTable(sql);
                    if (dt.Rows.Count == 0)
                    {
                        this.ShowWarningMessage("数据已经删除,无法打开!");
                        return;
                    }
                    DataRow dr = dt.Rows[0];
                    //判断资料的是否被删除
                    string useMode = dr["PRJMODE"].ToString();
                    // The record's PRJMODE points at a BIZ_CDR_PRJMODE row whose VIEWTYPE picks
                    // the editor: "1" uses SuperActionRuntime, and any other value, including
                    // empty, uses DataEditorEx.
                    string str = " select VIEWDLL, VIEWCLASS,VIEWTYPE from BIZ_CDR_PRJMODE where ID = '" + useMode + "'";
                    dt = Cyroto.Services.Agent.CallService(
                     "CYROTO.BO.BoBase.dll",
                     "GetDataTable",
                     str) as DataTable;
                    if (dt.Rows.Count == 0)
                    {
                        MessageBoxs.ShowWarningMessage("相关数据已经删除，无法打开表格！");
                        return;
                    }
                    string VIEWTYPE = dt.Rows[0]["VIEWTYPE"].ToString();
                    //报表
                    if (VIEWTYPE != "1")
                    {
                        // The editor is loaded but never shown. Every sheet is recalculated first
                        // so formulas are current in the printout, and recalculation errors are
                        // ignored so printing still happens.
                        DataEditorEx fsc = new DataEditorEx();
                        fsc.OpenSheetData(DataID);
                        try
                        {
                            for (int j = 0, gj = fsc.Cell.Cell.Sheets.Count; j < gj; j++)
                            {
                                fsc.Cell.Cell.Sheets[j].RecalculateAll();
                            }
                        }
                        catch
                        {
                        }
                        fsc.Cell.PrintAll();
                    }
                    else
                    {
                        SuperActionRuntime fsc = new SuperActionRuntime();
                        fsc.OpenReportData(DataID);
                        try
                        {
                            for (int j = 0, gj = fsc.Cell.Cell.Sheets.Count; j < gj; j++)
                            {
                                fsc.Cell.Cell.Sheets[j].RecalculateAll();
                            }
                        }
                        catch
                        {
                        }
                        fsc.Cell.PrintAll();
                    }               
                }
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Prints the selected grid rows one at a time, passing each row's ID column to
        /// PrintData(string). No selection means nothing happens. Each call repeats the existence
        /// and view-type lookups for its record.
        /// </summary>
        protected void PrintData()
        { 
            try
            {
                if (this.gridView1.GetSelectedRows() == null || this.gridView1.GetSelectedRows().Length == 0)
                {

                    return;
                }
                // GetSelectedRows returns row handles, and GetDataRow turns each handle into the
                // bound DataRow.
                int[] rows = this.gridView1.GetSelectedRows();
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRow dr = this.gridView1.GetDataRow(rows[i]);
                    string DataID = dr["ID"].ToString();
                    PrintData(DataID);
                }
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        #endregion
        #region 内外网数据同步
        /// <summary>
        /// Focus decides the target: the selected tree node when MainListTree has focus, or the
        /// selected template item when lv_Report has it. With neither focused, or nothing selected
        /// in the focused control, it does nothing. A fresh UpDownLoaderClassEx is created for each
        /// call.
        /// </summary>
        protected void UpLoadData()
        {
            try
            {
                WelnoZo.Classes.UpDownLoaderClassEx l = new WelnoZo.Classes.UpDownLoaderClassEx();
                if (this.MainListTree.Focused)
                {
                    if (this.MainListTree.SelectedNode != null)
                        l.ManyLiftUpTable(this.MainListTree.SelectedNode);
                }
                else if (this.lv_Report.Focused)
                {
                    if (this.lv_Report.SelectedItems.Count > 0)
                        l.ManyLiftUpTable(this.lv_Report.SelectedItems[0]);
                }
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }

        /// <summary>
        /// Mirror of UpLoadData: the same focus rules pick the tree node or the template item, and
        /// ManyLiftDownTable performs the transfer.
        /// </summary>
        protected void DownLoadData()
        {
            try
            {
                WelnoZo.Classes.UpDownLoaderClassEx l = new WelnoZo.Classes.UpDownLoaderClassEx();
                if (this.MainListTree.Focused)
                {
                    if (this.MainListTree.SelectedNode != null)
                        l.ManyLiftDownTable(this.MainListTree.SelectedNode);
                }
                else if (this.lv_Report.Focused)
                {
                    if (this.lv_Report.SelectedItems.Count > 0)
                        l.ManyLiftDownTable(this.lv_Report.SelectedItems[0]);
                }
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }

        /// <summary>
        /// For a template item the structure upload also passes MainListTree.SelectedNode, which
        /// the data upload does not. That node is null if nothing is selected in the tree.
        /// </summary>
        protected void UpLoadStruct()
        {
            try
            {
                WelnoZo.Classes.UpDownLoaderClassEx l = new WelnoZo.Classes.UpDownLoaderClassEx();
                if (this.MainListTree.Focused)
                {
                    if (this.MainListTree.SelectedNode != null)
                        l.LiftStructUpTable(this.MainListTree.SelectedNode);
                }
                else if (this.lv_Report.Focused)
                {
                    if (this.lv_Report.SelectedItems.Count > 0)
                        l.LiftStructUpTable(this.MainListTree.SelectedNode,this.lv_Report.SelectedItems[0]);
                }

            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }

        }
        /// <summary>
        /// After a structure download on the root node, the tree is cleared and reloaded so the
        /// downloaded structure shows. Unlike LoadControl and NewPrj, the tree is not expanded
        /// afterwards. Downloads on lower nodes or on templates reload nothing.
        /// </summary>
        protected void DownLoadStruct()
        {
            try
            {
                WelnoZo.Classes.UpDownLoaderClassEx l = new WelnoZo.Classes.UpDownLoaderClassEx();
                if (this.MainListTree.Focused)
                {
                    if (this.MainListTree.SelectedNode != null)
                    {
                        l.LiftStructDownTable(this.MainListTree.SelectedNode);
                        Selection selet =(Selection) this.MainListTree.SelectedNode.Tag;
                        if (selet.TypeFlag == "@TOPNODE")
                        {
                            BizUIS biz = new BizUIS();
                            this.MainListTree.Nodes.Clear();
                            biz.LoadTrees(this.MainListTree, "RAILWAYMG", "建设项目列表");
                        }
                    }
                }
                else if (this.lv_Report.Focused)
                {
                    if (this.lv_Report.SelectedItems.Count > 0)
                        l.LiftStructDownTable(this.MainListTree.SelectedNode,this.lv_Report.SelectedItems[0]);
                }
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        #endregion
        #region 几个公用方法，查表，查找Parent
        /// <summary>
        /// Returns a parenthesised subquery, not an ID. The subquery selects the
        /// BIZ_RWY_PROJECT_USEDREPORT IDs whose PrjSort is the node or any node below it, built by
        /// OR-ing one nested IN chain per lower level. DeleteProject appends the result after "SCPT
        /// in ". An unknown flag returns "", and errors show a message and also return "".
        /// </summary>
        public static string GetReportDataIDOfNode(TreeNode node)
        { 
            try
            {
                Selection selet = (Selection)node.Tag;
                string strSql = "";
                switch(selet.TypeFlag)
                {
                    // For @PRJ the chains run project, contract, special, unit, dept, item, each
                    // table linked by its parent-key column (JSXMID, HTID, ZYGCID, DWGCID,
                    // FBGCID). A final term matches PrjSort equal to the project's own ID.
                    case "@PRJ":
                        strSql = "(Select ID from BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' )))))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' ))))) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' )))) or PrjSort in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' ))) or PrjSort in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' )) or PrjSort ='" + selet.ID + "' )";
                        break;
                    case "@CONTANCT":
                        strSql = "(Select ID from BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' ))))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' )))) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' ))) or PrjSort in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' )) or PrjSort ='" + selet.ID + "' )";
                        break;
                    case "@SPECIAL":
                        strSql = "(Select ID from BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='" + selet.ID + "' )))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='" + selet.ID + "' ))) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='" + selet.ID + "' )) or PrjSort ='" + selet.ID + "' )";
                        break;
                    case "@UNIT":
                        // @UNIT matches units by Code prefix instead of ID, so units whose Code
                        // starts with this unit's Code are included, with their depts and items.
                        // For example, Code '0102' takes in '0102' and '010201'.
                        strSql = "(Select ID from BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' ))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' )) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' ) )";
                        break;
                    case "@DEPT":
                        strSql = "(Select ID from BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where ID='"+selet.ID+"' )) or PrjSort ='" + selet.ID + "' )";
                        break;
                    case "@ITEM":
                        // @ITEM has no lower level, so only templates attached to the item itself
                        // match.
                        strSql = "(Select ID from BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where ID='" + selet.ID + "' ))";
                        break;
                }
                return strSql;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return "";
            }
        }
        public static TreeNode GetParentTo(TreeNode node, string Flag)
        { 
            try
            {
                Selection selet = (Selection)node.Tag;
                // A node whose Tag is not a Selection makes the TypeFlag read throw, and the catch
                // returns that node unchanged.
                if (selet.TypeFlag == Flag || node.Parent == null)
                    return node;
                return GetParentTo(node.Parent, Flag);
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return node;
            }
        }
        /// <summary>
        /// Returns the ID of the ancestor found by GetParentTo. With no match this is the root's
        /// ID, not an empty string.
        /// </summary>
        public static string GetParentIDTo(TreeNode node, string Flag)
        { 
            try
            {
                TreeNode nd = GetParentTo(node, Flag);
                Selection selet = (Selection)nd.Tag;
                return selet.ID;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
                return "";
            }
        }
        #endregion 
        #region 报表模板布局
        /// <summary>
        /// Selecting a template switches NewMenu to template commands: new data, rename, template
        /// deletion and transfer are on, while node creation, copy/paste and project deletion are
        /// off. Nothing is restored when the selection is cleared, because the count check returns
        /// early; the next node click resets these items in OpenThread.
        /// </summary>
        private void lv_Report_SelectedIndexChanged(object sender, EventArgs e)
        { 
            try
            {
                if (this.lv_Report.SelectedItems.Count < 1)
                    return;
                ToolStripItemCollection items=this.NewMenu.DropDownItems;
                items["@NewPrj"].Enabled = false;
                items["@NewCompact"].Enabled=false;
                items["@NewZYGC"].Enabled = false;
                items["@NewUnitPrj"].Enabled=false;
                items["@NewChildUnitPrj"].Enabled=false;
                items["@NewDeptPrj"].Enabled=false;
                items["@NewItemPrj"].Enabled=false;
                items["@NewTEMPLET"].Enabled=true;
                items["@Copy"].Enabled=false;
                items["@Paste"].Enabled=false;
                items["@ReName"].Enabled=true;
                items["@DeleteProject"].Enabled=false;
                items["@DelTemlate"].Enabled=true;
                items["@DataUpdataDown_Up"].Enabled = true;
                items["@DataUpdataDown_Down"].Enabled = true;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Switches to the data-grid page first, then lets the base FirstPage load data for the
        /// template's ID with an empty filter. SelectData calls the same method with an empty ID
        /// and a filter instead.
        /// </summary>
        private void lv_Report_DoubleClick(object sender, EventArgs e)
        { 
            try
            {
                if (this.lv_Report.SelectedItems.Count < 1)
                    return;
                this.tc_Middle.SelectedTab = tc_Middle.TabPages[0];
                DataRow dr = (DataRow)this.lv_Report.SelectedItems[0].Tag;
                this.FirstPage(Convert.ToString(dr["ID"]), "");

            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Cancelling here keeps the menu closed on an empty selection, so its commands never run
        /// without a template row.
        /// </summary>
        private void lv_Menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        { 
            try
            {
                if(this.lv_Report.SelectedItems.Count<1)
                    e.Cancel=true;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// e.Label is null when the user leaves the label unchanged or cancels, and empty when they
        /// clear it; both cases cancel the edit so the item keeps its text. The new text goes to
        /// the mode column with quotes doubled, and a failed ExecSql restores the old label through
        /// CancelEdit. The DataRow in Tag keeps its earlier Mode value until the list is reloaded.
        /// </summary>
        private void lv_Report_AfterLabelEdit(object sender, LabelEditEventArgs e)
        { 
            try
            {
                if(string.IsNullOrEmpty(e.Label))
                {
                    e.CancelEdit = true;
                    return;
                }
                ListViewItem item=this.lv_Report.Items[e.Item];
                DataRow dr=(DataRow)item.Tag;
                string strSql="Update BIZ_RWY_PROJECT_USEDREPORT Set mode='"+e.Label.Replace("'", "''")+"' where ID='"+Convert.ToString(dr["ID"])+"' ";
                if(!SQL.ExecSql(strSql,SQL.ExecType.Modify,"BIZ_RWY_PROJECT_USEDREPORT","ID='"+Convert.ToString(dr["ID"])+"' "))
                    e.CancelEdit=true;

            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        #endregion
        #region 增加右击菜单
        /// <summary>
        /// 树节点的控制
        /// </summary>
        public override void SetLeftMainTreeContextMenu(TreeView Tree)
        {
            try
            {
                // The menu built here is LeftConMenu, which LeftConMenu_Opening later enables item
                // by item through the Names given below. The copy, paste, import and export
                // entries are created but hidden.
                Tree.ContextMenuStrip = this.LeftConMenu;
                // 查询
                this.CreateContextMenuItem("查询", "@SelectData", "@SelectData");
                this.LeftConMenu.Items.Add(new ToolStripSeparator());
                // 新建建设项目
                this.CreateContextMenuItem("新建建设项目", "@NewPrj", "@NewPrj");
                // 新建合同段
                this.CreateContextMenuItem("新建合同段", "@NewCompact", "@NewCompact");
                // 新建专业工程
                this.CreateContextMenuItem("新建专业工程", "@NewZYGC", "@NewZYGC");
                // 新建单位工程
                this.CreateContextMenuItem("新建单位工程", "@NewUnitPrj", "@NewUnitPrj");
                // 新建子单位工程
                this.CreateContextMenuItem("新建子单位工程", "@NewChildUnitPrj", "@NewChildUnitPrj");
                // 新建分部工程
                this.CreateContextMenuItem("新建分部工程", "@NewDeptPrj", "@NewDeptPrj");
                // 新建分项工程

                this.CreateContextMenuItem("新建分项工程", "@NewItemPrj", "@NewItemPrj");
                this.LeftConMenu.Items.Add(new ToolStripSeparator());
                // 复制
                this.CreateContextMenuItem("复制(&C)", "@Copy", "@Copy").Visible=false;
                // 粘贴
                this.CreateContextMenuItem("粘贴(&P)", "@Paste", "@Paste").Visible =false;
                // 重命名
                this.CreateContextMenuItem("重命名", "@ReName", "@ReName");
                // 删除
                this.CreateContextMenuItem("删除", "@DeleteProject", "@DeleteProject");
                this.LeftConMenu.Items.Add(new ToolStripSeparator());

                // Same upload and download structure as in the main and template menus, with the
                // same leaf tags, so all three menus reach the same transfer methods.
                ToolStripMenuItem upload= this.CreateContextMenuItem("上传", "@DataUpdataDown_Up", "@DataUpdataDown_Up");
                ToolStripMenuItem download=this.CreateContextMenuItem("下载", "@DataUpdataDown_Down", "@DataUpdataDown_Down");


                ToolStripMenuItem item=new ToolStripMenuItem("数据");
                item.Name="@DataUpdate";
                item.Tag="@DataUpdate";
                item.Enabled=true;
                upload.DropDownItems.Add(item);
                ToolStripMenuItem sitem=new ToolStripMenuItem("结构");
                sitem.Name="@StructureUpdate";
                sitem.Tag="@StructureUpdate";
                sitem.Enabled=true;
                upload.DropDownItems.Add(sitem);

                ToolStripMenuItem Ditem=new ToolStripMenuItem("数据");
                Ditem.Name="@DataDownLoad";
                Ditem.Tag="@DataDownLoad";
                Ditem.Enabled=true;
                download.DropDownItems.Add(Ditem);
                ToolStripMenuItem Dsitem=new ToolStripMenuItem("结构");
                Dsitem.Name="@StructureDownLoad";
                Dsitem.Tag="@StructureDownLoad";
                Ditem.Enabled=true;
                download.DropDownItems.Add(Dsitem);

                // 导入工程
                this.CreateContextMenuItem("导入工程", "@AdmitPro", "@AdmitPro").Visible = false;
                // 导出工程
                this.CreateContextMenuItem("导出工程", "@ExportPro", "@ExportPro").Visible = false;
                // 注册菜单



                this.LeftConMenu.Opening += new CancelEventHandler(this.LeftConMenu_Opening);

            }
            catch(Exception error)
            {
                
                MessageEx.WaringMsg(error.Message);
            }



        }
        /// <summary>
        /// A right-click does not select a tree node by itself, so this selects the node under the
        /// pointer before deciding what to enable. No node, or a node without a Selection, cancels
        /// the menu. It sets only MainListTree.SelectedNode, not the SelectedNode field.
        /// </summary>
        public override void LeftConMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                Point pt = Control.MousePosition;
                Point clientPoint = this.MainListTree.PointToClient(pt);

                TreeNode newTreeNode = this.MainListTree.GetNodeAt(clientPoint);

                this.MainListTree.SelectedNode = newTreeNode;
                if (this.MainListTree.SelectedNode == null)
                {
                    e.Cancel = true;
                    return;
                }

                Selection olds = this.MainListTree.SelectedNode.Tag as Selection;

                if (olds == null)
                {
                    e.Cancel = true;
                    return;
                }

                // The enable pattern matches OpenThread's for the same flags, except for the
                // template items, which this menu does not contain.
                switch (olds.TypeFlag)
                {
                    case "@TOPNODE":
                        this.LeftConMenu.Items["@NewPrj"].Enabled = true;
                        this.LeftConMenu.Items["@NewCompact"].Enabled=false;
                        this.LeftConMenu.Items["@NewZYGC"].Enabled = false;
                        this.LeftConMenu.Items["@NewUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewChildUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewDeptPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewItemPrj"].Enabled = false;
                        this.LeftConMenu.Items["@Copy"].Enabled = false;
                        this.LeftConMenu.Items["@Paste"].Enabled = false;
                        this.LeftConMenu.Items["@ReName"].Enabled = false;
                        this.LeftConMenu.Items["@DeleteProject"].Enabled = false;
                        this.LeftConMenu.Items["@DataUpdataDown_Up"].Enabled = false;
                        this.LeftConMenu.Items["@DataUpdataDown_Down"].Enabled = true;
                        break;
                    case "@PRJ":
                        this.LeftConMenu.Items["@NewPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewCompact"].Enabled = true;
                        this.LeftConMenu.Items["@NewZYGC"].Enabled = false;
                        this.LeftConMenu.Items["@NewUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewChildUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewDeptPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewItemPrj"].Enabled = false;
                        this.LeftConMenu.Items["@Copy"].Enabled = true;
                        this.LeftConMenu.Items["@Paste"].Enabled = true;
                        this.LeftConMenu.Items["@ReName"].Enabled = true;
                        this.LeftConMenu.Items["@DeleteProject"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Up"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Down"].Enabled = true;
                        break;
                    case "@CONTANCT":
                        this.LeftConMenu.Items["@NewPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewCompact"].Enabled = false;
                        this.LeftConMenu.Items["@NewZYGC"].Enabled = true;
                        this.LeftConMenu.Items["@NewUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewChildUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewDeptPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewItemPrj"].Enabled = false;
                        this.LeftConMenu.Items["@Copy"].Enabled = true;
                        this.LeftConMenu.Items["@Paste"].Enabled = true;
                        this.LeftConMenu.Items["@ReName"].Enabled = true;
                        this.LeftConMenu.Items["@DeleteProject"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Up"].Enabled = true;
                       this.LeftConMenu.Items["@DataUpdataDown_Down"].Enabled = true;
                        break;
                    case "@SPECIAL":
                        this.LeftConMenu.Items["@NewPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewCompact"].Enabled = false;
                        this.LeftConMenu.Items["@NewZYGC"].Enabled = false;
                        this.LeftConMenu.Items["@NewUnitPrj"].Enabled = true;
                        this.LeftConMenu.Items["@NewChildUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewDeptPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewItemPrj"].Enabled = false;
                        this.LeftConMenu.Items["@Copy"].Enabled = true;
                        this.LeftConMenu.Items["@Paste"].Enabled = true;
                        this.LeftConMenu.Items["@ReName"].Enabled = true;
                        this.LeftConMenu.Items["@DeleteProject"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Up"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Down"].Enabled = true;
                        break;
                    case "@UNIT":
                        this.LeftConMenu.Items["@NewPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewCompact"].Enabled = false;
                        this.LeftConMenu.Items["@NewZYGC"].Enabled = false;
                        this.LeftConMenu.Items["@NewUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewChildUnitPrj"].Enabled = true;
                        this.LeftConMenu.Items["@NewDeptPrj"].Enabled = true;
                        this.LeftConMenu.Items["@NewItemPrj"].Enabled = false;
                        this.LeftConMenu.Items["@Copy"].Enabled = true;
                        this.LeftConMenu.Items["@Paste"].Enabled = true;
                        this.LeftConMenu.Items["@ReName"].Enabled = true;
                        this.LeftConMenu.Items["@DeleteProject"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Up"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Down"].Enabled = true;
                        break;
                    case "@DEPT":
                        this.LeftConMenu.Items["@NewPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewCompact"].Enabled = false;
                        this.LeftConMenu.Items["@NewZYGC"].Enabled = false;
                        this.LeftConMenu.Items["@NewUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewChildUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewDeptPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewItemPrj"].Enabled = true;
                        this.LeftConMenu.Items["@Copy"].Enabled = true;
                        this.LeftConMenu.Items["@Paste"].Enabled = true;
                        this.LeftConMenu.Items["@ReName"].Enabled = true;
                        this.LeftConMenu.Items["@DeleteProject"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Up"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Down"].Enabled = true;
                        break;
                    case "@ITEM":
                        this.LeftConMenu.Items["@NewPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewCompact"].Enabled = false;
                        this.LeftConMenu.Items["@NewZYGC"].Enabled = false;
                        this.LeftConMenu.Items["@NewUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewChildUnitPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewDeptPrj"].Enabled = false;
                        this.LeftConMenu.Items["@NewItemPrj"].Enabled = false;
                        this.LeftConMenu.Items["@Copy"].Enabled = true;
                        this.LeftConMenu.Items["@Paste"].Enabled = true;
                        this.LeftConMenu.Items["@ReName"].Enabled = true;
                        this.LeftConMenu.Items["@DeleteProject"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Up"].Enabled = true;
                        this.LeftConMenu.Items["@DataUpdataDown_Down"].Enabled = true;
                        break;
                }
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);

            }

        }
        #endregion
        #region 工程操作
        /// <summary>
        /// 增加工程树节点
        /// </summary>
        protected override void ExcuteLeftMainTree(string Tager)
        {
            try
            {
                if (MainListTree.SelectedNode == null)
                {
                    return;
                }

                // The first root node is exempt from the permission check. For any other node,
                // NodeHaveAuth with the "RAILWAYMG" key must pass, or SetNoAuth runs and a warning
                // refuses the command.
                if (this.MainListTree.SelectedNode != this.MainListTree.Nodes[0])
                {
                    bool b = AuthCommonRuntime.NodeHaveAuth("RAILWAYMG", this.MainListTree.SelectedNode);
                    if (!b)
                    {
                        this.SetNoAuth();
                        this.ShowWarningMessage("您没有在左树当前选中节点上使用数据的权限");
                        return;
                    }
                }
                // Each creation method re-checks the node's level itself, so a tag that arrives
                // for the wrong level returns false without opening a dialog.
                switch (Tager)
                {
                    // 新增
                    case "@NewPrj":
                        this.NewPrj();
                        break;
                    case "@NewCompact":
                        this.NewContact();
                        break;
                    case "@NewZYGC":
                        this.NewSpecial();
                        break;
                    case "@NewUnitPrj":
                        this.NewUnit();
                        break;
                    case "@NewChildUnitPrj":
                        this.NewSubUnit();
                        break;
                    case "@NewDeptPrj":
                        this.NewDept();
                        break;
                    case "@NewItemPrj":
                        this.NewItem();
                        break;
                    case "@DeleteProject":
                        this.DeleteProject();
                        break;
                    case "@Copy":
                        // Copy and Paste both compute the node's "@PCT" code through BizCommon.
                        // Copy writes the copied ID into the base's CopyDataID field through its
                        // out parameter.
                        string code = BizCommon.GetNodeCode(MainListTree.SelectedNode, "@PCT");
                        inv.Copy(MainListTree.SelectedNode,out CopyDataID,code);
                        break;
                    case "@Paste":
                        string code2 = BizCommon.GetNodeCode(MainListTree.SelectedNode, "@PCT");
                        inv.Paste(MainListTree.SelectedNode, code2);
                        break;
                }
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);

            }
        }
       
        /// <summary>
        /// Builds one multi-statement batch that removes a node's data and its whole subtree, then
        /// runs it in a single ExecSql call. The node leaves the tree only if the call succeeds.
        /// The confirmation must return OK, and the wait cursor is reset on every path after it is
        /// set, including errors.
        /// </summary>
        protected override void DeleteProject()
        {
            try
            {
                if (MainListTree.SelectedNode == null)
                    return;
                if (!(MessageEx.AskMsg("您真的要删除该工程及全部数据吗？") == DialogResult.OK))
                    return;
                Cursor.Current = Cursors.WaitCursor;
                Selection selet = MainListTree.SelectedNode.Tag as Selection;
                string strsql = "";
                string dataSql = "";
                switch(selet.TypeFlag)
                {
                    case "@PRJ":
                        // Statement order matters because dataSql and the template subquery are
                        // re-evaluated by each statement. Sheet cells, signatures and outer-view
                        // values are deleted while their BIZ_CDR_PRJDATA rows still exist. The
                        // data rows go before the template rows they are found through, and the
                        // templates go before the hierarchy rows their subquery walks.
                        dataSql = "Select ID from BIZ_CDR_PRJDATA where SCPT in " + GetReportDataIDOfNode(MainListTree.SelectedNode);
                        strsql = strsql + "Delete BIZ_SYS_SHEETCELL where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_DATASIGN where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_OUTVIEWDATA where DATAID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_PRJDATA where ID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' )))))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' ))))) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' )))) or PrjSort in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' ))) or PrjSort in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where ID='" + selet.ID + "' )) or PrjSort ='" + selet.ID + "' \r\n";
                        // Hierarchy tables are removed bottom-up (item, dept, unit, special,
                        // contract, project) because each statement finds its rows through the
                        // parent tables above it. These statements use Code prefixes, e.g. '01%'
                        // matches '01' and '0103', whereas the data and template statements go by
                        // ID.
                        strsql += "Delete BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where Code like '" + selet.Code + "%' ))))) \r\n ";
                        strsql += "Delete BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where Code like '" + selet.Code + "%' )))) \r\n ";
                        strsql += "Delete BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where Code like '" + selet.Code + "%' ))) \r\n ";
                        strsql += "Delete BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where Code like '" + selet.Code + "%' )) \r\n ";
                        strsql += "Delete BIZ_RWY_CONTANCT where JSXMID in (Select ID from BIZ_RWY_PROJECT where Code like '" + selet.Code + "%' ) \r\n ";
                        strsql += "Delete BIZ_RWY_PROJECT where Code like '" + selet.Code + "%' ";
                        break;
                    // Same batch shape started one level lower. The subtree is rooted at the
                    // contract, and the project row is left as it is.
                    case "@CONTANCT":
                        dataSql = "Select ID from BIZ_CDR_PRJDATA where SCPT in " + GetReportDataIDOfNode(MainListTree.SelectedNode);
                        strsql = strsql + "Delete BIZ_SYS_SHEETCELL where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_DATASIGN where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_OUTVIEWDATA where DATAID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_PRJDATA where ID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' ))))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' )))) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' ))) or PrjSort in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where ID='" + selet.ID + "' )) or PrjSort ='" + selet.ID + "' \r\n";
                        strsql += "Delete BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where Code like '" + selet.Code + "%' )))) \r\n ";
                        strsql += "Delete BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where Code like '" + selet.Code + "%' ))) \r\n ";
                        strsql += "Delete BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where Code like '" + selet.Code + "%' )) \r\n ";
                        strsql += "Delete BIZ_RWY_SPECIAL where HTID in (Select ID from BIZ_RWY_CONTANCT where Code like '" + selet.Code + "%' ) \r\n ";
                        strsql += "Delete BIZ_RWY_CONTANCT where Code like '" + selet.Code + "%' ";
                        break;
                    case "@SPECIAL":
                        dataSql = "Select ID from BIZ_CDR_PRJDATA where SCPT in " + GetReportDataIDOfNode(MainListTree.SelectedNode);
                        strsql = strsql + "Delete BIZ_SYS_SHEETCELL where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_DATASIGN where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_OUTVIEWDATA where DATAID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_PRJDATA where ID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='" + selet.ID + "' )))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='" + selet.ID + "' ))) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where ID='" + selet.ID + "' )) or PrjSort ='" + selet.ID + "' \r\n";
                        strsql += "Delete BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where Code like '" + selet.Code + "%' ))) \r\n ";
                        strsql += "Delete BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where Code like '" + selet.Code + "%' )) \r\n ";

                        strsql += "Delete BIZ_RWY_UNITPRJ where ZYGCID in (Select ID from BIZ_RWY_SPECIAL where Code like '" + selet.Code + "%' ) \r\n ";
                        strsql += "Delete BIZ_RWY_SPECIAL where Code like '" + selet.Code + "%' ";
                        break;
                    // For @UNIT the template statement also matches by Code prefix, the same rule
                    // GetReportDataIDOfNode uses for this level, so the data and template
                    // statements cover the same units.
                    case "@UNIT":
                        //删除数据
                        dataSql = "Select ID from BIZ_CDR_PRJDATA where SCPT in " + GetReportDataIDOfNode(MainListTree.SelectedNode);
                        strsql = strsql + "Delete BIZ_SYS_SHEETCELL where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_DATASIGN where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_OUTVIEWDATA where DATAID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_PRJDATA where ID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' ))) or PrjSort in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' )) or PrjSort in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' ) \r\n";
                        strsql += "Delete BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' )) \r\n ";
                        strsql += "Delete BIZ_RWY_DEPT where DWGCID in (Select ID from BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' ) \r\n ";
                        strsql += "Delete BIZ_RWY_UNITPRJ where Code like '" + selet.Code + "%' ";
                        break;
                    case "@DEPT":
                        //删除数据
                        dataSql = "Select ID from BIZ_CDR_PRJDATA where SCPT in " + GetReportDataIDOfNode(MainListTree.SelectedNode);
                        strsql = strsql + "Delete BIZ_SYS_SHEETCELL where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_DATASIGN where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_OUTVIEWDATA where DATAID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_PRJDATA where ID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where ID='" + selet.ID + "' )) or PrjSort ='" + selet.ID + "' \r\n";
                        strsql += "Delete BIZ_RWY_ITEM where FBGCID in (Select ID from BIZ_RWY_DEPT where Code like '" + selet.Code + "%' ) \r\n ";
                        strsql += "Delete BIZ_RWY_DEPT where Code like '" + selet.Code + "%' ";
                        break;
                    // For @ITEM only the item's own data and templates are deleted, plus item rows
                    // whose Code starts with its Code.
                    case "@ITEM":
                        //删除数据
                        dataSql = "Select ID from BIZ_CDR_PRJDATA where SCPT in " + GetReportDataIDOfNode(MainListTree.SelectedNode);
                        strsql = strsql + "Delete BIZ_SYS_SHEETCELL where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_DATASIGN where OFDATA in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_OUTVIEWDATA where DATAID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_CDR_PRJDATA where ID in (" + dataSql + ") \r\n";
                        strsql = strsql + "Delete BIZ_RWY_PROJECT_USEDREPORT where PrjSort in (Select ID from BIZ_RWY_ITEM where ID='" + selet.ID + "' ) \r\n";
                        strsql += "Delete BIZ_RWY_ITEM where Code like '" + selet.Code + "%' ";
                        break;
                }
                // @TOPNODE and unknown flags build no SQL, so the method ends here without
                // deleting anything.
                if(string.IsNullOrEmpty(strsql))
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // ExecSql gets empty table and filter arguments for this batch, unlike the
                // single-table update in Rename.
                if(!SQL.ExecSql(strsql,SQL.ExecType.Delete, "", ""))
                {
                    MessageEx.InfoMsg("删除失败!");
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // The node is removed and the grid unbound only after success, since the grid may
                // be showing rows that were just deleted.
                MainListTree.SelectedNode.Remove();
                this.gridControl1.DataSource = null;
                Cursor.Current = Cursors.Default;
                MessageEx.InfoMsg("删除成功!");
            }
            catch(Exception error)
            {
                Cursor.Current = Cursors.Default;
                MessageEx.WaringMsg(error.Message);
            }
        
        }
        #endregion
        #region 加工具栏菜单
        /// <summary>
        /// Builds the function menu held in NewMenu and a system menu, then appends both to
        /// MenuStrip_Main. Every node and template command starts disabled and is switched on only
        /// by OpenThread or lv_Report_SelectedIndexChanged; the system commands and transfer
        /// parents stay enabled. OpenThread depends on this method having run.
        /// </summary>
        public override void LoadMainMenu()
        {
            try
            {
                this.NewMenu = new ToolStripMenuItem("功能");
                this.NewMenu.Name = "@Function";
                // 查询
                this.CreateMainMenuItem(this.NewMenu, "查询", "@SelectData").Enabled = false;
                this.NewMenu.DropDownItems.Add(new ToolStripSeparator());
                // 新建
                this.CreateMainMenuItem(this.NewMenu, "新建资料", "@NewTEMPLET").Enabled = false;
                this.NewMenu.DropDownItems.Add(new ToolStripSeparator());
                //创建工程
                this.CreateMainMenuItem(this.NewMenu, "新建建设项目", "@NewPrj").Enabled = false;
                this.CreateMainMenuItem(this.NewMenu, "新建合同段", "@NewCompact").Enabled = false;
                this.CreateMainMenuItem(this.NewMenu, "新建专业工程", "@NewZYGC").Enabled = false;
                this.CreateMainMenuItem(this.NewMenu, "新建单位工程", "@NewUnitPrj").Enabled = false;
                this.CreateMainMenuItem(this.NewMenu, "新建子单位工程", "@NewChildUnitPrj").Enabled = false;
                this.CreateMainMenuItem(this.NewMenu, "新建分部工程", "@NewDeptPrj").Enabled = false;
                this.CreateMainMenuItem(this.NewMenu, "新建分项工程", "@NewItemPrj").Enabled = false;
                this.NewMenu.DropDownItems.Add(new ToolStripSeparator());
                //复制 粘贴
                this.CreateMainMenuItem(this.NewMenu, "复制(&C)", "@Copy").Visible = false;
                this.CreateMainMenuItem(this.NewMenu, "粘贴(&P)", "@Paste").Visible = false;
                //重命名等 工程节点
                
                 this.CreateMainMenuItem(this.NewMenu, "重命名", "@ReName").Enabled = false;
                 this.CreateMainMenuItem(this.NewMenu, "删除工程", "@DeleteProject").Enabled = false;
                 this.CreateMainMenuItem(this.NewMenu, "删除报表模板", "@DelTemlate").Enabled = false;
                this.NewMenu.DropDownItems.Add(new ToolStripSeparator());
                // Same upload and download sub-menus as the context menus, so these leaves also
                // end in ExcuteToolsTree.
                ToolStripMenuItem upload = this.CreateMainMenuItem(this.NewMenu, "上传", "@DataUpdataDown_Up");
                ToolStripMenuItem download = this.CreateMainMenuItem(this.NewMenu, "下载", "@DataUpdataDown_Down");


                ToolStripMenuItem item = new ToolStripMenuItem("数据");
                item.Name = "@DataUpdate";
                item.Tag = "@DataUpdate";
                item.Enabled = true;
                upload.DropDownItems.Add(item);
                ToolStripMenuItem sitem = new ToolStripMenuItem("结构");
                sitem.Name = "@StructureUpdate";
                sitem.Tag = "@StructureUpdate";
                sitem.Enabled = true;
                upload.DropDownItems.Add(sitem);

                ToolStripMenuItem Ditem = new ToolStripMenuItem("数据");
                Ditem.Name = "@DataDownLoad";
                Ditem.Tag = "@DataDownLoad";
                Ditem.Enabled = true;
                download.DropDownItems.Add(Ditem);
                ToolStripMenuItem Dsitem = new ToolStripMenuItem("结构");
                Dsitem.Name = "@StructureDownLoad";
                Dsitem.Tag = "@StructureDownLoad";
                Ditem.Enabled = true;
                download.DropDownItems.Add(Dsitem);

                // 导入工程
                this.CreateMainMenuItem(this.NewMenu, "导入工程", "@AdmitPro").Visible = false;
                // 导出工程
                this.CreateMainMenuItem(this.NewMenu, "导出工程", "@ExportPro").Visible = false;
                // 系统菜单
                ToolStripMenuItem SystemMenu = new ToolStripMenuItem("系统");
                //   //签名设置
                this.CreateMainMenuItem(SystemMenu, "签名设置", "@NameDesign");
                //   //公式设置
                this.CreateMainMenuItem(SystemMenu, "公式维护", "@FormulaVindicate");
                SystemMenu.DropDownItems.Add(new ToolStripSeparator());
                //   //建设单位
                this.CreateMainMenuItem(SystemMenu, "建设单位", "@JSDW");
                //   //建设单位负责人
                this.CreateMainMenuItem(SystemMenu, "建设单位负责人", "@JSDWFZR");
                //   //勘察设计单位 
                this.CreateMainMenuItem(SystemMenu, "勘察设计单位", "@KCSJDW");
                //   //勘察设计单位负责人
                this.CreateMainMenuItem(SystemMenu, "勘察设计单位负责人", "@KCSJDWFZR");
                //   //施工单位
                this.CreateMainMenuItem(SystemMenu, "施工单位", "@SGDW");
                //   //施工单位负责人
                this.CreateMainMenuItem(SystemMenu, "施工单位负责人", "@SGDWFZR");
                //   //监理单位
                this.CreateMainMenuItem(SystemMenu, "监理单位", "@JLDW");
                //   //监理工程师
                this.CreateMainMenuItem(SystemMenu, "监理工程师", "@JLDWFZR");
                SystemMenu.DropDownItems.Add(new ToolStripSeparator());
                //   //工程划分维护
                this.CreateMainMenuItem(SystemMenu, "工程划分维护", "@GCHFWH");
                SystemMenu.DropDownItems.Add(new ToolStripSeparator());
                // Permission transfer, backup and restore tags, like the signature and formula
                // tags above, are not in the ExcuteToolsTree switch; they reach only its
                // base.ExcuteToolsTree call.
                this.CreateMainMenuItem(SystemMenu, "权限下载", "@AuthorDownload");
                this.CreateMainMenuItem(SystemMenu, "权限上传", "@AuthorUpload");
                SystemMenu.DropDownItems.Add(new ToolStripSeparator());
                this.CreateMainMenuItem(SystemMenu, "数据备份", "@DataBackup");
                this.CreateMainMenuItem(SystemMenu, "数据恢复", "@DataComeback");

                // Both menus are appended after whatever MenuStrip_Main already holds.
                this.MenuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { NewMenu, SystemMenu});
                int count=this.MenuStrip_Main.Items.Count;
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        
        /// <summary>
        /// 查询
        /// </summary>
        public override void SelectData()
        {
            try
            {
                TreeNode nd=this.MainListTree.SelectedNode;
                // The dialog gets the tree's selection. When lv_Report has focus it is rebuilt
                // with the selected template's row as well, and with no template selected the
                // query is abandoned.
                WelnoZo.FormFold.dlgSelect dlg=new WelnoZo.FormFold.dlgSelect(nd);
                if (this.lv_Report.Focused)
                {
                    if (this.lv_Report.SelectedItems.Count < 1)
                        return;
                    DataRow dr = (DataRow)this.lv_Report.SelectedItems[0].Tag;
                    dlg = new WelnoZo.FormFold.dlgSelect(nd,dr);

                }
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string strFilter = dlg.ReturnValue;
                   
                    // An empty filter becomes "1=1", so FirstPage always receives a condition,
                    // here one that matches every row. The empty first argument means no single
                    // template is chosen.
                    if (strFilter == "")
                    {
                        strFilter += "1=1";
                    }
                    this.FirstPage("", strFilter);
                }
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        protected override void ExcuteToolsTree(string Tager)
        {
            try
            {
                // The base handler runs first for every tag, then the switch below adds this
                // screen's commands; a tag known to both runs in both.
                base.ExcuteToolsTree(Tager);
                Form frm;
                switch (Tager)
                {
                        //单位
                    case "@JSDW":
                        // Each management dialog is modal and created fresh, and nothing here is
                        // refreshed after it closes.
                        frm=new WelnoZo.FormFold.frmUnit_Manage();
                        frm.ShowDialog();
                        break;
                    case "@JSDWFZR":
                        frm = new WelnoZo.FormFold.frmFZR_Manage();
                        frm.ShowDialog();
                        break;
                    case "@KCSJDW":
                        frm = new WelnoZo.FormFold.frmUnit_Manage_KC();
                        frm.ShowDialog();
                        break;
                    case "@KCSJDWFZR":
                        frm = new WelnoZo.FormFold.frmFZR_Manage_KC();
                        frm.ShowDialog();
                        break;
                    case "@SGDW":
                        frm = new WelnoZo.FormFold.frmUnit_Manage_SG();
                        frm.ShowDialog();
                        break;
                    case "@SGDWFZR":
                        frm = new WelnoZo.FormFold.frmFZR_Manage_SG();
                        frm.ShowDialog();
                        break;
                    case "@JLDW":
                        frm = new WelnoZo.FormFold.frmUnit_Manage_JL();
                        frm.ShowDialog();
                        break;
                    case "@JLDWFZR":
                        frm = new WelnoZo.FormFold.frmFZR_Manage_JL();
                        frm.ShowDialog();
                        break;
                    case "@GCHFWH":
                        frm = new WelnoZo.FormFold.frmPrjType();
                        frm.ShowDialog();
                        break;
                    // The template and transfer commands call methods that check focus and
                    // selection themselves, so a tag arriving with the wrong control focused does
                    // nothing.
                    case "@NewTEMPLET":
                        this.New();
                        break;
                    case "@DelTemlate":
                        this.DelTemlate();
                        break;
                    case "@ReName":
                        this.Rename();
                        break;
                    case "@DataUpdate":
                        this.UpLoadData();
                        break;
                    case "@DataDownLoad":
                        this.DownLoadData();
                        break;
                    case "@StructureUpdate":
                        this.UpLoadStruct();
                        break;
                    case "@StructureDownLoad":
                        this.DownLoadStruct();
                        break;
                    // "@Print" comes from the item SetMiddleContextMenu adds, and it prints every
                    // selected grid row.
                    case "@Print":
                        this.PrintData();
                        break;

                }
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Creates a new data record from the selected template for the selected tree node and
        /// opens it in an editor. It needs a template selected in lv_Report and a selected tree
        /// node. The node's ID goes into ofPrjItem and the template's Mode text into ofDep, while
        /// prjSort, fileSort and scPrj stay empty, and a new GUID is passed as toFileID.
        /// </summary>
        public override void New()
        {
            string ModeID, outViewMode, prjSort, fileSort, scPrj, ofPrjItem, ofDep;
            TreeNode pNode = this.MainListTree.SelectedNode;
            try
            {
                if (this.lv_Report.SelectedItems.Count < 1)
                    return;
                DataRow t = (DataRow)this.lv_Report.SelectedItems[0].Tag;
                Selection sel = (Selection)pNode.Tag;
                ModeID = Convert.ToString(t["ID"]);
                outViewMode = "";
                string toFileID = System.Guid.NewGuid().ToString();
                 prjSort = "";
                fileSort = "";
                scPrj = "";
                ofPrjItem = sel.ID;
                ofDep = Convert.ToString(t["Mode"]);
                // The template row is re-read to get PRJMODE, so a template deleted since the list
                // was filled is reported instead of used. PRJMODE then selects the BIZ_CDR_PRJMODE
                // row whose VIEWTYPE picks the editor: "1" for SuperActionRuntime, anything else
                // for DataEditorEx.
                string useMode = "  select  PRJMODE from  BIZ_RWY_PROJECT_USEDREPORT where  ID = '" + ModeID + "'";
                object retObj = DACClient.ExcuteScalar(useMode);
                if (retObj == null || retObj.ToString() == "")
                {
                    this.ShowWarningMessage("相关数据已经意外删除,不能新建数据!");
                    return;
                }
                outViewMode = retObj.ToString();

                string str = " select VIEWDLL, VIEWCLASS,VIEWTYPE from BIZ_CDR_PRJMODE where ID = '" + outViewMode + "'";
                DataTable dt = Cyroto.Services.Agent.CallService(
                    "CYROTO.BO.BoBase.dll",
                    "GetDataTable",
                    str) as DataTable;
                if (dt.Rows.Count == 0)
                {
                    MessageBoxs.ShowWarningMessage("相关数据已经意外删除，无法打开表格！");
                    return;
                }
                string VIEWTYPE = dt.Rows[0]["VIEWTYPE"].ToString();

                //报表

                if (VIEWTYPE != "1")
                {
                    // DataEditorEx path: a sign level of -1 from GetUserSignLevel stops the
                    // creation with a warning before any editor opens.
                    int ClientDateLimit = BizCommon.GetUserSignLevel(ClientLoginInfos.ClientLoginInfo.UserName);
                    if (ClientDateLimit == -1)
                    {
                        MessageBoxs.ShowWarningMessage("该用户所属角色还没有设置签名级别，请设置当前用户所属角色的签名级别。"); //防止用户所有权限中没有签名级别
                        return;
                    }

                    //为公式库提供必要的参数
                    if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE"))
                    {
                        // Add would throw on an existing key, so the key is added only when absent
                        // and otherwise overwritten through the indexer; either way it ends as
                        // null before the editor opens.
                        Cyroto.Common.ContextCache.Cache.CustomCache.Add("ZLGLMAINTREENODE", null);
                    }
                    else
                    {
                        Cyroto.Common.ContextCache.Cache.CustomCache["ZLGLMAINTREENODE"] = null;
                    }

                    DataEditorEx fsc = new DataEditorEx();

                    // The editor is shown first and its sheets recalculated afterwards.
                    // Recalculation errors are swallowed so the window stays open.
                    fsc.NewSheetData(ModeID, outViewMode, toFileID, prjSort, fileSort, scPrj, ofPrjItem, ofDep, this.GetReportHeader());
                    fsc.Show();

                    try
                    {
                        for (int j = 0, gj = fsc.Cell.Cell.Sheets.Count; j < gj; j++)
                        {
                            fsc.Cell.Cell.Sheets[j].RecalculateAll();
                        }
                    }
                    catch
                    {
                    }

                }
                else
                {
                    // SuperActionRuntime path: FormSelect is shown with five of its inputs
                    // disabled, and its ReturnValue becomes the code passed to NewRunReport.
                    // Cancelling the dialog creates nothing.
                    FormSelect frm = new FormSelect();
                    frm.btnEditor_Prj.Enabled = false;
                    frm.btnEditor_Dep.Enabled = false;
                    frm.btnEditor_Sort.Enabled = false;
                    frm.btnEditor_Subsct.Enabled = false;
                    frm.txb_Name.Enabled = false;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE"))
                        {
                            Cyroto.Common.ContextCache.Cache.CustomCache.Add("ZLGLMAINTREENODE", null);
                        }
                        else
                        {
                            Cyroto.Common.ContextCache.Cache.CustomCache["ZLGLMAINTREENODE"] = null;
                        }
                        string code = frm.ReturnValue;
                        SuperActionRuntime fsc = new SuperActionRuntime();
                        fsc.NewRunReport(ModeID, outViewMode, toFileID, prjSort, fileSort, scPrj, ofPrjItem, ofDep, code);
                        // BeforeNewData is subscribed to the base's dataEditor_BeforeNewData after
                        // NewRunReport returns and before the window is shown.
                        fsc.BeforeNewData += new BeforeNew(this.dataEditor_BeforeNewData);
                        fsc.Show();

                        try
                        {
                            for (int j = 0, gj = fsc.Cell.Cell.Sheets.Count; j < gj; j++)
                            {
                                fsc.Cell.Cell.Sheets[j].RecalculateAll();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Needs lv_Report focus and a selected template. invEx.DelTemlate performs the deletion,
        /// and only when it returns true is the grid unbound and the item removed from the list.
        /// </summary>
        protected override void DelTemlate()
        {
            try
            {
                if (!this.lv_Report.Focused)
                    return;
                if (this.lv_Report.SelectedItems.Count < 1)
                    return;
                DataRow t = (DataRow)this.lv_Report.SelectedItems[0].Tag;
                if (!this.invEx.DelTemlate(t))
                    return;
                this.gridControl1.DataSource = null;
                this.lv_Report.SelectedItems[0].Remove();

            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        #endregion
        #region 打开资料
        /// <summary>
        /// Fills gridControl1 with the given records of one template, combining three sources: true
        /// columns read from BIZ_CDR_PRJDATA, outer columns from BIZ_CDR_OUTVIEWDATA matched by
        /// COLNAME, and sheet-cell columns from the same table matched by sheet, row and column.
        /// Column definitions come from the base's GetGridView for the template's PRJMODE.
        /// Afterwards the grid is rebound, editors are attached and edits are routed to the base's
        /// column-change handlers.
        /// </summary>
        public virtual void OpenOneData(string UseModeID, List<string> IDS)
        {
            try
            {
                string strWhere = "";
                for (int i = 0; i < IDS.Count; i++)
                {
                    strWhere += " ID = '" + IDS[i] + "' OR ";
                }
                // Builds "ID = 'x' OR" terms and then trims any trailing O and R characters. IDs a
                // and b give " ID = 'a' OR  ID = 'b' OR ", which becomes "ID = 'a' OR  ID = 'b' ",
                // and the closing quote stops the trim there. An empty list yields "", which is
                // replaced by "1<>1", a condition that matches nothing.
                strWhere = strWhere.Trim().TrimEnd("OR".ToCharArray());
                if (string.IsNullOrEmpty(strWhere))
                {
                    strWhere = "1<>1";
                }
                string outerWhere = "";
                for (int i = 0; i < IDS.Count; i++)
                {
                    outerWhere += " DATAID = '" + IDS[i] + "' OR ";
                }
                // Same trimming on DATAID terms, for the two BIZ_CDR_OUTVIEWDATA queries below.
                outerWhere = outerWhere.Trim().TrimEnd("OR".ToCharArray());
                if (string.IsNullOrEmpty(outerWhere))
                {
                    outerWhere = "1<>1";
                }
                string str = " select VIEWDLL, VIEWCLASS,PRJMODE from BIZ_RWY_PROJECT_USEDREPORT  where ID = '" + UseModeID + "'";
                DataTable dt = Cyroto.Services.Agent.CallService(
                    "CYROTO.BO.BoBase.dll",
                    "GetDataTable",
                    str) as DataTable;
                // If the template row is gone, the grid is emptied and no data query runs.
                if (dt.Rows.Count == 0)
                {
                    this.gridControl1.DataSource = null;
                    this.gridView1.Columns.Clear();
                    return;
                }
                string useMode = dt.Rows[0]["PRJMODE"].ToString();
                //得到的字段类别
                GridViewSet = this.GetGridView(useMode);
                // GridViewSet.Tables[1] holds the column definitions, split by COLTYPE into true,
                // outer and sheet-cell columns, each sorted by INDEX. That order decides the order
                // in which columns appear.
                DataRow[] isCellRows = this.GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'", "INDEX");
                DataRow[] isOuterCol = this.GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                DataRow[] isCellCol = this.GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");
                string strcol = "";
                for (int i = 0; i < isCellRows.Length; i++)
                {
                    strcol += " " + isCellRows[i]["COLLONGEXP"].ToString() + ",";
                }
                strcol = strcol.Trim();
                strcol = strcol.TrimEnd(",".ToCharArray());
                int trueColOffset = 0;
                // DATANAME is put first in the select list when it is missing, and trueColOffset
                // shifts the caption loop below by one. True columns A and B give "select
                // BIZ_CDR_PRJDATA.DATANAME,A, B", and A's caption then goes on column 1.
                if (strcol.IndexOf("BIZ_CDR_PRJDATA.DATANAME") == -1)
                {
                    strcol = "BIZ_CDR_PRJDATA.DATANAME," + strcol;
                    trueColOffset = 1;
                }
                strcol = "select " + strcol;
                // The true-column expressions must include ID and ISCORRECT, because the fill loop
                // and the grid set-up below read both by name. Without them the method stops in
                // its outer catch.
                strcol += " from BIZ_CDR_PRJDATA where " + strWhere;
                //排序，最近的数据排在最前头
                strcol += " ORDER BY SCTS DESC";
                DataSet tempDs = DACClient.GetDataSet(strcol);

                //固定列数据,即外部集合表中的COLVALUE列
                string strcol2 = " select BIZ_CDR_OUTVIEWDATA.COLNAME,BIZ_CDR_OUTVIEWDATA.COLVALUE,BIZ_CDR_OUTVIEWDATA.DATAID"
                       + " from BIZ_CDR_OUTVIEWDATA";

                string tempWhere = outerWhere;

                strcol2 += " where " + tempWhere;
                // Both outer queries use the same DATAID filter. outCol1 serves the outer columns
                // by COLNAME, and outCol2 carries the sheet, row and column needed to match
                // sheet-cell columns.
                DataSet outCol1 = DACClient.GetDataSet(strcol2);

                //固定列数据,OUTCOLVALUE列
                string strcol3 = "select COLNAME,COLVALUE,OFMODE,OFSHEET,DATAID,CELLROW,CELLCOLUMN from BIZ_CDR_OUTVIEWDATA where " + tempWhere;
                DataSet outCol2 = DACClient.GetDataSet(strcol3);

                //处理列类型
                for (int j = 0; j < tempDs.Tables[0].Columns.Count; j++)
                {
                    // TYPEFLAG marks each column's origin in ExtendedProperties: @TRUECOL here,
                    // and @OUTERCOL or @CELLCOL on the columns added below.
                    tempDs.Tables[0].Columns[j].ExtendedProperties.Add("TYPEFLAG", "@TRUECOL");
                }

                //处理固定列
                for (int i = 0; i < isOuterCol.Length; i++)
                {
                    System.Data.DataColumn DC = new System.Data.DataColumn();
                    string colName = isOuterCol[i]["COLLONGEXP"].ToString();
                    string colDesc = isOuterCol[i]["COLDESC"].ToString();
                    // Each added column starts as string and is replaced by the DATATYPE type when
                    // one is given. If the name does not resolve, GetType returns null, the
                    // DataColumn constructor throws, and the empty catch keeps the string column.
                    DC = new System.Data.DataColumn(colName, typeof(string));
                    try
                    {
                        string dataType = isOuterCol[i]["DATATYPE"].ToString();
                        if (dataType != "")
                        {
                            System.Type dataTp = System.Type.GetType(dataType);
                            DC = new System.Data.DataColumn(colName, dataTp);
                        }
                    }
                    catch
                    {
                    }
                    DC.Caption = colDesc;
                    tempDs.Tables[0].Columns.Add(DC);
                    DC.ExtendedProperties.Add("TYPEFLAG", "@OUTERCOL");
                }
                for (int i = 0; i < isCellCol.Length; i++)
                {
                    System.Data.DataColumn DC = new System.Data.DataColumn();
                    string colName = isCellCol[i]["COLLONGEXP"].ToString();
                    string colDesc = isCellCol[i]["COLDESC"].ToString();
                    DC = new System.Data.DataColumn(colName, typeof(string));
                    try
                    {
                        string dataType = isCellCol[i]["DATATYPE"].ToString();
                        if (dataType != "")
                        {
                            System.Type dataTp = System.Type.GetType(dataType);
                            DC = new System.Data.DataColumn(colName, dataTp);
                        }
                    }
                    catch
                    {
                    }
                    DC.Caption = colDesc;
                    tempDs.Tables[0].Columns.Add(DC);
                    // Sheet-cell columns get @CELLCOL here, although their definitions carry
                    // COLTYPE @XYSHEET.
                    DC.ExtendedProperties.Add("TYPEFLAG", "@CELLCOL");
                }
                //把外部集合表中的值写到固定字段上面去
                for (int m = 0; m < tempDs.Tables[0].Rows.Count; m++)
                {
                    // For every data row, a blank ISCORRECT becomes 0, then outer and sheet-cell
                    // values are copied into the row.
                    string DataID = tempDs.Tables[0].Rows[m]["ID"].ToString();
                    if (tempDs.Tables[0].Rows[m]["ISCORRECT"].ToString() == "")
                    {
                        tempDs.Tables[0].Rows[m]["ISCORRECT"] = 0;
                    }
                    // Outer values are matched to the row by DATAID and to a column by COLNAME,
                    // and names with no matching column are skipped. Double and DateTime columns
                    // get parsed values, an empty string leaves the cell as it is, and DBNull
                    // clears it. A parse failure is swallowed for that cell only.
                    DataRow[] rows2 = outCol1.Tables[0].Select(" DATAID = '" + DataID + "'");
                    for (int n = 0; n < rows2.Length; n++)
                    {
                        string colName = rows2[n]["COLNAME"].ToString();
                        object colValue = rows2[n]["COLVALUE"];
                        if (tempDs.Tables[0].Columns.Contains(colName))
                        {
                            try
                            {
                                if (colValue != null && colValue != System.DBNull.Value)
                                {
                                    if (colValue.ToString() != "")
                                    {
                                        if (tempDs.Tables[0].Columns[colName].DataType == typeof(double))
                                        {
                                            tempDs.Tables[0].Rows[m][colName] = double.Parse(colValue.ToString().Trim());
                                        }
                                        else if (tempDs.Tables[0].Columns[colName].DataType == typeof(DateTime))
                                        {
                                            tempDs.Tables[0].Rows[m][colName] = DateTime.Parse(colValue.ToString().Trim());
                                        }
                                        else
                                        {
                                            tempDs.Tables[0].Rows[m][colName] = colValue;
                                        }
                                    }
                                }
                                else
                                {
                                    tempDs.Tables[0].Rows[m][colName] = System.DBNull.Value;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    for (int s = 0; s < isCellCol.Length; s++)
                    {
                        string colName = isCellCol[s]["COLLONGEXP"].ToString();
                        string colDesc = isCellCol[s]["COLDESC"].ToString();
                        // X and Y from the definition are matched against CELLROW and CELLCOLUMN,
                        // and SHEETID against OFSHEET, and only the first matching value is used.
                        // X and Y are parsed outside the inner try, so a non-numeric one aborts
                        // the whole method.
                        int sheetRow = int.Parse(isCellCol[s]["X"].ToString());
                        int sheetColumn = int.Parse(isCellCol[s]["Y"].ToString());
                        string shtName = isCellCol[s]["SHEETID"].ToString();
                        DataRow[] rows = outCol2.Tables[0].Select("CELLROW=" + sheetRow
                            + " AND CELLCOLUMN=" + sheetColumn + " AND DATAID = '" + DataID + "' AND OFSHEET = '" + shtName + "'");
                        if (rows.Length > 0)
                        {
                            object colValue = rows[0]["COLVALUE"];
                            try
                            {
                                if (colValue != null && colValue != System.DBNull.Value)
                                {
                                    if (colValue.ToString() != "")
                                    {
                                        if (tempDs.Tables[0].Columns[colName].DataType == typeof(double))
                                        {
                                            tempDs.Tables[0].Rows[m][colName] = double.Parse(colValue.ToString().Trim());
                                        }
                                        else if (tempDs.Tables[0].Columns[colName].DataType == typeof(DateTime))
                                        {
                                            tempDs.Tables[0].Rows[m][colName] = DateTime.Parse(colValue.ToString().Trim());
                                        }
                                        else
                                        {
                                            tempDs.Tables[0].Rows[m][colName] = colValue;
                                        }
                                    }
                                }
                                else
                                {
                                    tempDs.Tables[0].Rows[m][colName] = System.DBNull.Value;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                //处理字段标题
                for (int i = 0; i < isCellRows.Length; i++)
                {
                    // Captions follow the same INDEX order as the select list, shifted by
                    // trueColOffset when DATANAME was prepended.
                    string colDesc = isCellRows[i]["COLDESC"].ToString();
                    tempDs.Tables[0].Columns[i + trueColOffset].Caption = colDesc;
                }
                // DataSource is set to null and the columns cleared first, so the grid builds its
                // columns from the new table instead of keeping those of the previous template.
                this.gridControl1.DataSource = null;
                this.gridView1.Columns.Clear();
                this.gridControl1.DataSource = tempDs.Tables[0];
                //质检 复选框
                if (this.gridView1.Columns.ColumnByFieldName("ISCORRECT") != null)
                {
                    // The checkbox stores 1 and 0 converted to the column's own type, so checking
                    // a box writes a value of the same type the table column holds.
                    RepositoryItemCheckEdit ritem3 = new RepositoryItemCheckEdit();
                    ritem3.ValueChecked = System.Convert.ChangeType(1, this.gridView1.Columns["ISCORRECT"].ColumnType);
                    ritem3.ValueUnchecked = System.Convert.ChangeType(0, this.gridView1.Columns["ISCORRECT"].ColumnType);
                    ritem3.CheckStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.CheckStyles.UserDefined;
                    this.gridView1.Columns["ISCORRECT"].ColumnEdit = ritem3;
                }
                if (this.gridView1.Columns.ColumnByFieldName("TRYTYPE") != null)
                {
                    // TRYTYPE, PRJSORT and PRJMODE each get a GridEditor configured with a
                    // "table|column" string naming BIZ_CDR_PRJDATA and that column.
                    Cyroto.Client.BizUI.TreeListEdit.GridEditor grideditor = new Cyroto.Client.BizUI.TreeListEdit.GridEditor();
                    grideditor.TableNameAndColName = "BIZ_CDR_PRJDATA|TRYTYPE";
                    grideditor.SourceView = this.gridView1;
                    this.gridView1.Columns["TRYTYPE"].ColumnEdit = grideditor;
                }
                if (this.gridView1.Columns.ColumnByFieldName("PRJSORT") != null)
                {
                    Cyroto.Client.BizUI.TreeListEdit.GridEditor grideditor = new Cyroto.Client.BizUI.TreeListEdit.GridEditor();
                    grideditor.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJSORT";
                    grideditor.SourceView = this.gridView1;
                    this.gridView1.Columns["PRJSORT"].ColumnEdit = grideditor;
                }
                if (this.gridView1.Columns.ColumnByFieldName("PRJMODE") != null)
                {
                    Cyroto.Client.BizUI.TreeListEdit.GridEditor grideditor = new Cyroto.Client.BizUI.TreeListEdit.GridEditor();
                    grideditor.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJMODE";
                    grideditor.SourceView = this.gridView1;
                    this.gridView1.Columns["PRJMODE"].ColumnEdit = grideditor;
                }
                // Auto width is turned off so every column can be fixed at width 120. ID is then
                // collapsed to zero width, so it stays in the data but is not visible.
                this.gridView1.OptionsView.ColumnAutoWidth = false;
                for (int i = 0; i < this.gridView1.Columns.Count; i++)
                {
                    this.gridView1.Columns[i].Width = 120;
                }
                this.gridView1.Columns["ID"].MinWidth = 0;
                this.gridView1.Columns["ID"].Width = 0;
                //修改数据自动更新数据库
                tempDs.Tables[0].ColumnChanging += new System.Data.DataColumnChangeEventHandler(this.DataManageBasic_ColumnChanging);
                tempDs.Tables[0].ColumnChanged += new System.Data.DataColumnChangeEventHandler(this.DataManageBasic_ColumnChanged);
                // Unsubscribing before subscribing keeps exactly one CustomDrawCell handler
                // however many times this method runs. Each new table gets its own ColumnChanging
                // and ColumnChanged subscriptions.
                gridView1.CustomDrawCell -= new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
                gridView1.CustomDrawCell += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// Opens the focused grid record in an editor, with the same pointer hit test, existence
        /// check and VIEWTYPE choice as PrintData(string). It shows the window, then writes
        /// GetReportHeader into cell [0,0] of every sheet after recalculating it. A failure on any
        /// sheet silently skips the remaining sheets.
        /// </summary>
        protected override void OpenData()
        {
            try
            {
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo.GridHitInfo gridHitInfo = this.gridView1.CalcHitInfo(this.gridControl1.PointToClient(System.Windows.Forms.Control.MousePosition));
                if (!gridHitInfo.IsValid || gridHitInfo.InGroupPanel || gridHitInfo.InGroupColumn || gridHitInfo.InColumnPanel)
                    return;
                int index = gridView1.FocusedRowHandle;
                if(index > -1)
                {
                    // The ID comes from the focused row here, whereas PrintData(string) receives
                    // it as an argument.
                    string DataID = this.gridView1.GetDataRow(index)["ID"].ToString();
                    //判断资料是否被删除
                    string sql = "select ID,DATANAME,PRJSORT,PRJMODE,SCPT,OFPRJITEM,OFDEP,CTNUM FROM BIZ_CDR_PRJDATA  WHERE ID ='" + DataID + "'";
                    DataTable dt = DACClient.GetDataTable(sql);
                    if (dt.Rows.Count == 0)
                    {
                        this.ShowWarningMessage("数据已经删除,无法打开!");
                        return;
                    }
                    DataRow dr = dt.Rows[0];
                    //判断资料的是否被删除
                    string useMode = dr["PRJMODE"].ToString();
                    string str = " select VIEWDLL, VIEWCLASS,VIEWTYPE from BIZ_CDR_PRJMODE where ID = '" + useMode + "'";
                    dt = Cyroto.Services.Agent.CallService(
                     "CYROTO.BO.BoBase.dll",
                     "GetDataTable",
                     str) as DataTable;
                    if (dt.Rows.Count == 0)
                    {
                        MessageBoxs.ShowWarningMessage("相关数据已经删除，无法打开表格！");
                        return;
                    }
                    string VIEWTYPE = dt.Rows[0]["VIEWTYPE"].ToString();
                    //报表
                    if (VIEWTYPE != "1")
                    {
                        DataEditorEx fsc = new DataEditorEx();
                        fsc.OpenSheetData(DataID);
                        fsc.Show();
                        try
                        {
                            for (int j = 0, gj = fsc.Cell.Cell.Sheets.Count; j < gj; j++)
                            {
                                fsc.Cell.Cell.Sheets[j].RecalculateAll();
                                fsc.Cell.Cell.Sheets[j].Cells[0, 0].Value = this.GetReportHeader();
                            }
                        }
                        catch
                        {
                        }

                    }
                    else
                    {
                        SuperActionRuntime fsc = new SuperActionRuntime();
                        fsc.OpenReportData(DataID);
                        fsc.Show();
                        try
                        {
                            for (int j = 0, gj = fsc.Cell.Cell.Sheets.Count; j < gj; j++)
                            {
                                fsc.Cell.Cell.Sheets[j].RecalculateAll();
                                fsc.Cell.Cell.Sheets[j].Cells[0, 0].Value = this.GetReportHeader();
                            }
                        }
                        catch
                        {
                        }

                    }
                }

            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }

        }

        #endregion
        #region  提供设置主树右击菜单

        /// <summary>
        /// Pastes the record whose ID is in the base's CopiedGridDataID by calling the
        /// PasteTemplet_RWY service with the next free CODE of biz_cdr_prjdata. A result of 1
        /// counts as success, and CopiedGridDataID is then cleared, so one copy is pasted once. The
        /// grid is not refreshed; the message tells the user the record appears on the next query.
        /// </summary>
        protected override void PasteGridData()
        {
            bool isAllCorrect = new bool();
            try
            {
                //先取得设置格子的编码

                string code = BizCommon.GetCodeColNextCode("biz_cdr_prjdata", "CODE", "", ref isAllCorrect);
                string str = "";
                object ret = Cyroto.Services.Agent.CallService(
                   "Cyroto.BO.LoginBO.dll",
                   "PasteTemplet_RWY",
                   CopiedGridDataID, code);
                if (ret == null)
                    return;
                // A non-numeric result makes int.Parse throw, and the catch reports it; a null
                // result returns silently.
                if (int.Parse(ret.ToString()) == 1)
                {
                    str = "SELECT SCPT  FROM BIZ_CDR_PRJDATA WHERE ID = '" + CopiedGridDataID + "'";
                    DataTable dtTemp = Cyroto.Services.Agent.CallService(
                                      "Cyroto.BO.LoginBO.dll",
                                      "GetDataTable",
                                     str) as DataTable;
                    if (dtTemp == null)
                        return;
                    if (dtTemp.Rows.Count == 0) { return; }
                    string rootScpt = dtTemp.Rows[0][0].ToString();
                    CopiedGridDataID = "";
                    this.ShowInfoMessage("粘贴成功,下次查询数据时可以看到。");
                }
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        } 
        /// <summary>
        /// 删除数据模型
        /// </summary>
        protected override void DelMode(TreeView tv)
        {
            // Deletion of the data model is delegated to invEx, which works on the tree it is
            // given.
            try
            {
                this.invEx.DelMode(tv);
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
          
        }
        #endregion
        #region SheetTreeContext
        /// <summary>
        /// 建立工作表
        /// </summary>
        public override void NewSheet()
        {
            try
            {
                // The sheet's scope follows the selected SheetTree folder. A folder flagged
                // @SHEETPUBLICMODE gives a PUBLIC sheet with empty codes. Any other folder gives
                // PRIVATE, with the codes BizCommon.GetNodeCode returns for @SHEETPRIVATPRJ and
                // @SHEETPRIVATPCT. prvCode stays empty in both cases.
                string prvCode = "";
                string prjCode = "";
                string pctCode = "";
                Cyroto.Projects.RailwayCell.PublicEnum temp = new Cyroto.Projects.RailwayCell.PublicEnum();
                if (this.SheetTree.SelectedNode == null)
                {
                    return;
                }
                Selection toSel = this.SheetTree.SelectedNode.Tag as Selection;
                // A selected node whose Tag is not a Selection makes this read throw, and the
                // catch reports it before any designer opens.
                if (toSel.TypeFlag == "@SHEETPUBLICMODE")
                {
                    temp = Cyroto.Projects.RailwayCell.PublicEnum.PUBLIC;
                }
                else
                {
                    temp = Cyroto.Projects.RailwayCell.PublicEnum.PRIVATE;
                    prjCode = Cyroto.Client.BizCommon.GetNodeCode(this.SheetTree.SelectedNode, "@SHEETPRIVATPRJ");
                    pctCode = Cyroto.Client.BizCommon.GetNodeCode(this.SheetTree.SelectedNode, "@SHEETPRIVATPCT");
                }
                WelnoZo.Controls.SheetDesignControlEx fsc = new WelnoZo.Controls.SheetDesignControlEx();
                // PublicEnumType is set after NewSheet and before Show.
                fsc.NewSheet(prjCode, pctCode, prvCode);
                fsc.PublicEnumType = temp;
                fsc.Show();
                //设计器不是模态的：它关闭（表单已保存）之后再刷新表单目录、选中新表单
                TreeNode folder = this.SheetTree.SelectedNode;
                // folder is captured before the handler, so it still points at the folder the
                // sheet was created in even if the selection changes while the designer is open.
                // The new sheet is selected only if a child keyed by its SheetID exists after
                // RefreshNode.
                fsc.Disposed += delegate
                {
                    this.RefreshNode(folder);
                    string sheetId = fsc.SheetID;
                    if (folder.Nodes.ContainsKey(sheetId))
                    {
                        this.SheetTree.SelectedNode = folder.Nodes[sheetId];
                    }
                };
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// 打开工作表设计窗口
        /// </summary>
        public override void OpenSheet(string SheetID)
        {
            // Opens the sheet designer non-modally, with the report header of the clicked project
            // set after OpenSheet and before Show.
            try
            {
                WelnoZo.Controls.SheetDesignControlEx frm = new WelnoZo.Controls.SheetDesignControlEx();
                frm.OpenSheet(SheetID);
                frm.ReportHeader = this.GetReportHeader();
                frm.Show();
            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        public override void SetMiddleContextMenu()
        {
            base.SetMiddleContextMenu();
            this.MiddleConMenu.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem item=new ToolStripMenuItem("打印");
            item.Name="@Print";
            item.Tag="@Print";
            this.MiddleConMenu.Items.Add(item);
        }
        #endregion
        #region Template
        /// <summary>
        /// The header is set on invEx before the base opens the template through it, so the
        /// template receives the current project's header.
        /// </summary>
        protected override void OpenTemplate()
        {
            try
            {
                this.invEx.ReportHeader = GetReportHeader();
                this.OpenTemplate(this.invEx);

            }
            catch (Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// 新建数据模型
        /// </summary>
        protected override void NewTemplate(TreeView tv)
        {
            // Creation is delegated to invEx; errors are shown as warnings.
            try
            {
                this.invEx.NewTemplate(tv); 
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        
        #endregion
        #region DataBackUp & Renew
        /// <summary>
        /// 数据备份
        /// </summary>
        protected override void BackUp()
        {
            // Backup is delegated to a fresh UpDownLoaderClassEx.
            try
            {
                WelnoZo.Classes.UpDownLoaderClassEx c = new WelnoZo.Classes.UpDownLoaderClassEx();
                c.BackUp();
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        /// <summary>
        /// 数据恢复
        /// </summary>
        protected override void Renew()
        {
            // Restore is delegated to a fresh UpDownLoaderClassEx, the same helper class that
            // performs backup.
            try
            {
                WelnoZo.Classes.UpDownLoaderClassEx c = new WelnoZo.Classes.UpDownLoaderClassEx();
                c.Renew();
            }
            catch(Exception error)
            {
                MessageEx.WaringMsg(error.Message);
            }
        }
        #endregion

        /// <summary>
        /// Turns the selected sheet in SheetTree into a template row of BIZ_CDR_PRJMODE, named
        /// through a dialog prefilled with the node text. A public parent folder gives SCDF 1 and
        /// null OFPRJITEM and CTNUM. Otherwise SCDF is 2, OFPRJITEM is the grandparent's Code and
        /// CTNUM is the parent's Code. When the service returns 1, the node's text gets the prefix
        /// "h_".
        /// </summary>
        protected override void SheetTranMode()
        {
            try
            {
                Selection secSel = this.SheetTree.SelectedNode.Tag as Selection;
                string newName = this.SheetTree.SelectedNode.Text;//获得名字
                string sheetID = secSel.ID.Trim();
                string NewID = System.Guid.NewGuid().ToString();
                //获得父节点的项目段和区间的编号
                Selection fatherSel = this.SheetTree.SelectedNode.Parent.Tag as Selection;
                #region 获得表头
                // The "where 1<>1" query returns no rows, only the column schema, so NewRow below
                // builds a row shaped like BIZ_CDR_PRJMODE.
                string sql = " SELECT ID,SCTS,SCUS,SCDF,SCAP,SCCT,CODE,MODE, SHEETID,DISPORDER,VIEWDLL,VIEWCLASS,OFPRJITEM,CTNUM " 
                             + "  FROM  BIZ_CDR_PRJMODE where 1<>1 ";

                DataTable dtVslue = Cyroto.Services.Agent.CallService(
                    "Cyroto.BO.LoginBO.dll",
                    "GetDataTable",
                    sql) as DataTable;
                #endregion
                if (fatherSel.TypeFlag == "@SHEETPUBLICMODE")
                {
                    #region 公用数据模型
                    //弹出输入名字的对话框
                    NameDialog dlg = new NameDialog();
                    dlg.HereValueType = NameDialog.ValueType.modeName;
                    dlg.Value = newName;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // A null or blank name ends the conversion without writing anything.
                        if (dlg.Value == null || dlg.Value.ToString().Trim() == "")
                            return;
                        string name = dlg.Value.ToString();
                        System.Data.DataRow modeRow = dtVslue.NewRow();
                        modeRow["ID"] = NewID;
                        modeRow["SCTS"] = System.DateTime.Now;
                        modeRow["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                        modeRow["SCDF"] = 1;
                        modeRow["SCAP"] = "1.0000";
                        modeRow["SCCT"] = 1; 
                        bool temp = new bool(); modeRow["CODE"] =BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODEUSE","CODE","", ref temp);
                        modeRow["MODE"] = name;
                        modeRow["SHEETID"] = sheetID;
                        modeRow["DISPORDER"] = 0;
                        modeRow["VIEWDLL"] = "Cyroto.Client.Doc.DataManage.dll";
                        modeRow["VIEWCLASS"] = "Cyroto.Client.Doc.DataManage.TemplateHeiway";
                        modeRow["OFPRJITEM"] = System.DBNull.Value;
                        modeRow["CTNUM"] = System.DBNull.Value;
                        dtVslue.Rows.Add(modeRow);
                        // The whole one-row table goes to the Update service. Only a return value
                        // of 1 counts as success, and the node prefix is added only then.
                        object returnObj = Cyroto.Services.Agent.CallService(
                        "Cyroto.BO.LoginBO.dll",
                        "Update",
                        dtVslue);
                        if (System.Convert.ToInt16(returnObj) == 1)
                        {
                            System.Windows.Forms.MessageBox.Show("表单转化模板成功！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                            this.SheetTree.SelectedNode.Text = "h_" + this.SheetTree.SelectedNode.Text;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("表单转化模板失败！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                    }
                    #endregion
                }
                else
                {
                    #region 特有数据模型
                    //获得项目段和区间的编码
                    Selection prjFatherSel = this.SheetTree.SelectedNode.Parent.Parent.Tag as Selection;
                    // The private branch reads parent and grandparent Selections; a sheet without
                    // a grandparent makes the Code read throw into the catch before any dialog
                    // opens.
                    string dupCode = fatherSel.Code;
                    string pctCode = prjFatherSel.Code;
                    //弹出输入名字的对话框
                    NameDialog dlg = new NameDialog();
                    dlg.HereValueType = NameDialog.ValueType.modeName;
                    dlg.Value = newName;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (dlg.Value == null || dlg.Value.ToString().Trim() == "")
                            return;
                        System.Data.DataRow modeRow = dtVslue.NewRow();
                        modeRow["ID"] = NewID;
                        modeRow["SCTS"] = System.DateTime.Now;
                        modeRow["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                        modeRow["SCDF"] = 2;
                        modeRow["SCAP"] = "1.0000";
                        modeRow["SCCT"] = 1;
                        bool temp = new bool();
                        modeRow["CODE"] =BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODEUSE","CODE","", ref temp);
                        modeRow["MODE"] = dlg.Value.ToString();
                        modeRow["SHEETID"] = sheetID;
                        modeRow["DISPORDER"] = 0;
                        modeRow["VIEWDLL"] = "Cyroto.Client.Doc.DataManage.dll";
                        modeRow["VIEWCLASS"] = "Cyroto.Client.Doc.DataManage.TemplateHeiway";
                        modeRow["OFPRJITEM"] = pctCode.ToString();
                        modeRow["CTNUM"] = dupCode.ToString();
      
                        dtVslue.Rows.Add(modeRow);
                        object returnObj = Cyroto.Services.Agent.CallService(
                        "Cyroto.BO.LoginBO.dll",
                        "Update",
                        dtVslue);
                        if (System.Convert.ToInt16(returnObj) == 1)
                        {
                            System.Windows.Forms.MessageBox.Show("表单转化模板成功！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                            this.SheetTree.SelectedNode.Text = "h_" + this.SheetTree.SelectedNode.Text;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("表单转化模板失败！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception error)
            {
               MessageEx.WaringMsg(error.Message);
            }
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.LeftPanel.SuspendLayout();
            this.MiddlePanel.SuspendLayout();
            this.Panel_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridControl1.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridControl1.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridControl1.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowFooter = true;
            // 
            // SheetTree
            // 
            this.SheetTree.LineColor = System.Drawing.Color.Black;
            this.SheetTree.Size = new System.Drawing.Size(142, 297);
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.SetChildIndex(this.MiddlePanel, 0);
            // 
            // clsMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "clsMain";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.LeftPanel.ResumeLayout(false);
            this.MiddlePanel.ResumeLayout(false);
            this.Panel_Main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
