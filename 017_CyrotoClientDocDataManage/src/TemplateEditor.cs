/*
 * Edits a multi-sheet template in a spreadsheet control and stores it as a record in
 * BIZ_CDR_PRJMODE through the remote service agent. Sheets enter the control in one of two ways:
 * in bulk through AddTemplet, or one at a time by double-clicking sheet nodes in the tree. Each
 * sheet carries its source ID in an @SheetID tag at cell 0,0. GetSheetsID builds the stored record
 * from those tags, so every sheet needs its tag before saving. New must run first to set
 * MyLoadedCell and the current ID. A null ID sends the toolbar save to FirstSave, which records
 * the returned ID so that later saves update the same row.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using FarPoint.Win.Spread;

using System.Diagnostics;
using SheetDesign;
using SheetDesign.Dialog;

using Cyroto.Clinet.DOC.DesignSheetEx;
using PublicEnum = Cyroto.Projects.RailwayCell.PublicEnum;

using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;

using Cyroto.Services;
using Cyroto.Common.BizCommon;
using static Cyroto.Common.ContextCache.ClientLoginInfos;


namespace Cyroto.Client.Doc.DataManage
{
    public class TemplateEditor : MultiTempletBasicForm
    {

        /// <summary>
        /// Control whose sheets are read when building sheet IDs, scanning formulas and saving. It
        /// is assigned in New and AddTemplet, so CurrentSheetID and the save paths need one of them
        /// to have run first.
        /// </summary>
        protected CellControl MyLoadedCell;
        private System.ComponentModel.IContainer components;
        private string _ProjectCode = "";
        private string _DepartmentCode = "";
        private string _CTCode = "";
        /// <summary>
        /// Holds the enum's default value until New sets it. FirstSave stores it as an integer in
        /// SCDF.
        /// </summary>
        private PublicEnum _PublicEnumType = default(PublicEnum);

        public TemplateEditor()
        {
            TitleImageClass.TitleImage(this);
            this.Load += new EventHandler(TemplateEditor_Load);
        }

        void TemplateEditor_Load(object sender, EventArgs e)
        {

        }

        public override void LoadDockBase()
        {
            //电子表格设计器需要判断是用于对话框调用还是用于直接调用（独立）：
            //1. 对话框调用时和普通的等同，用于设计数据表单（简单查询或者是复杂分类）。
            //2. 直接调用(独立)：是用于重新设计数据表单的权限和数据收集表单。
            if (DialogUI)
            {
                //不需要加载,只使用其Rightmenu
            }
            else
            {
                base.LoadDockBase();
            }
        }

        /// <summary>
        /// Returning at once leaves the tree empty at this stage; OnLoad fills it instead through
        /// SheetTreeClass.
        /// </summary>
        public override void InitializeTreeView()
        {
            return;
        }

        public override void Cell_SheetTabClick(object sender, SheetTabClickEventArgs e)
        {
            return;
        }

        public override string CurrentSheetID
        {
            get
            {
                // Any failure yields an empty string instead of an exception, including
                // MyLoadedCell still being null before New or AddTemplet has run.
                try
                {
                    return cellUtility.GetSheetTagItemContent(MyLoadedCell.CellActiveSheet, 0, 0, "@SheetID");
                }
                catch
                {
                    return "";
                }


            }
            // Assignments are ignored; the value always comes from the active sheet's tag.
            set
            {

            }
        }

        #region IUserForm 成员

        public virtual void New(PublicEnum PublicEnumType, string SheetID, string PrjCode, string DepCode, string CTCode)
        {
            MyLoadedCell = Cell;
            // Clearing and then setting the ID means a null SheetID leaves the form in first-save
            // mode, so ToolBarSaveMethod will call FirstSave.
            cureentID = null;

            cureentID = SheetID;
            this.PublicEnumType = PublicEnumType;
            this.ProjectCode = PrjCode;
            this.DepartmentCode = DepCode;
            this.CTCode = CTCode;
        }

        #endregion

        public override void AddTemplet(CellControl Cell, DataTable DtSheetNames, string currentID, ref XmlDocument XMLDOC)
        {
            MyLoadedCell = Cell;
            this.Cell = Cell;
            // Each row must supply ID and MODE columns: ID loads the sheet bytes and becomes the
            // @SheetID tag, and MODE becomes the sheet tab name.
            for (int i = 0; i < DtSheetNames.Rows.Count; i++)
            {
                CellControl cell = new CellControl();
                cell.CellData = GetSheetExperssion(DtSheetNames.Rows[i]["ID"].ToString());

                cellUtility.AddSheetTagItem(cell.Cell.Sheets[0], 0, 0, "@SheetID", DtSheetNames.Rows[i]["ID"].ToString());
                cell.Cell.Sheets[0].SheetName = DtSheetNames.Rows[i]["MODE"].ToString();

                // Only the first sheet of the temporary control is moved into Cell.
                Cell.Cell.Sheets.Add(cell.Cell.Sheets[0]);

                // After each sheet is added, the formulas recorded in XMLDOC for currentID and the
                // static special-cell layout are applied to the sheet just appended.
                SetFormula(Cell.Cell.Sheets[Cell.Cell.Sheets.Count - 1], currentID, ref XMLDOC);

                LayoutBase.SetSpecialCellsStatic(Cell.Cell.Sheets[Cell.Cell.Sheets.Count - 1]);
            }
        }

        protected override void Cell_ActiveSheetChanged(object sender, EventArgs e)
        {
            //不用设定更改

        }

        protected override void TreeViewRight_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only nodes tagged as private or public sheets with a non-empty ID are opened;
            // right-button clicks and all other nodes do nothing.
            if (e.Button == MouseButtons.Right) return;

            ClickNode = e.Node;
            Selection selected = ClickNode.Tag as Selection;
            if (selected == null || (selected.TypeFlag != "@PRIVATESHEET" && selected.TypeFlag != "@PUBLICSHEET") || string.IsNullOrEmpty(selected.ID))
                return;

            // A sheet is never opened twice: a tab already named like the node stops here, which
            // also means two different sheets with the same name cannot both be open.
            foreach (SheetView sheet in Cell.Cell.Sheets)
            {
                if (sheet.SheetName == ClickNode.Text)
                {
                    return;
                }
            }

            string id = selected.ID;
            byte[] bytesData = GetSheetExperssion(id);

            CellControl cell = new CellControl();
            cell.CellData = bytesData;
            cell.Cell.Sheets[0].SheetName = ClickNode.Text;
            cellUtility.AddSheetTagItem(cell.Cell.Sheets[0], 0, 0, "@SheetID", selected.ID);
            // A first sheet whose Tag is not a string is replaced by the new sheet; otherwise the
            // new sheet is appended after the existing ones.
            if (!(MyLoadedCell.Cell.Sheets[0].Tag is string))
            {
                MyLoadedCell.Cell.Sheets[0] = cell.Cell.Sheets[0];
            }
            else
            {
                MyLoadedCell.Cell.Sheets.Add(cell.Cell.Sheets[0]);
            }
            // The sheet's ID is added to dtSheetNames only if no row has it yet, so opening the
            // same sheet again leaves a single row.
            if (dtSheetNames != null)
            {
                DataRow[] rowFinded = dtSheetNames.Select("ID ='" + selected.ID + "'");
                if (rowFinded.Length == 0)
                {
                    DataRow dr = dtSheetNames.NewRow();
                    dr["ID"] = selected.ID;
                    dtSheetNames.Rows.Add(dr);
                }
            }

            // Marks the template as unsaved after a sheet is added.
            _isSave = false;
        }

        public override byte[] GetSheetExperssion(string SheetID)
        {
            // Reads the EXPRESSION column of the BIZ_CDR_PRJSHEET row whose ID matches; callers
            // assign the returned bytes to a control's CellData.
            return Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", SheetID, "EXPRESSION", 1024 * 10);
        }

        public string ProjectCode
        {
            get
            {
                return _ProjectCode;
            }
            set
            {
                _ProjectCode = value;
            }
        }
        public string DepartmentCode
        {
            get
            {
                return _DepartmentCode;
            }
            set
            {
                _DepartmentCode = value;
            }
        }
        public string CTCode
        {
            get
            {
                return _CTCode;
            }
            set
            {
                _CTCode = value;
            }
        }

        public PublicEnum PublicEnumType
        {
            get
            {
                return _PublicEnumType;
            }
            set
            {
                _PublicEnumType = value;
            }
        }

        public override void Save()
        {

            try
            {
                #region 保存

                // Single quotes in the ID are doubled so the value stays inside the SQL literal. A
                // null ID becomes an empty string, which finds no row and so leads to FirstSave.
                string SQL = "select ID,SHEETID,CROSHSFML,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJMODE where ID='" + (cureentID ?? "").Replace("'", "''") + "'";
                string strDLLFile = "Cyroto.BO.LoginBO.dll";
                string strMethod = "GetDataTable";
                object[] args = { SQL };

                DataTable dtPrjMode = (DataTable)Cyroto.Services.Agent.CallService(strDLLFile, strMethod, args);
                if (dtPrjMode.Rows.Count == 0)
                {
                    FirstSave();
                    return;
                }
                // The existing row is rewritten from the current sheets: sheet IDs, cross-sheet
                // formulas, SCCT set to 2 (FirstSave writes 1), an incremented SCAP and a fresh
                // SCTS timestamp.
                dtPrjMode.Rows[0]["SHEETID"] = GetSheetsID();
                dtPrjMode.Rows[0]["CROSHSFML"] = GetFormular();
                dtPrjMode.Rows[0]["SCCT"] = 2;
                double ver = 1.0;
                // SCAP rises by 0.0001 on each save, so 1.0003 becomes 1.0004. If the stored value
                // cannot be parsed, the exception is swallowed and 1.0 is written.
                try
                {
                    ver = double.Parse(dtPrjMode.Rows[0]["SCAP"].ToString());
                    ver = ver + 0.0001;
                }
                catch
                {
                }
                dtPrjMode.Rows[0]["SCAP"] = ver;
                dtPrjMode.Rows[0]["SCTS"] = DateTime.Now;

                strDLLFile = "Cyroto.BO.LoginBO.dll";
                strMethod = "Update";

                args = new object[] { dtPrjMode };
                int n = (int)Cyroto.Services.Agent.CallService(strDLLFile, strMethod, args);
                // The service reports failure as -1; only other results mark the form saved and
                // clear the sheet-changed flag.
                if (n == -1)
                {
                    MessageBox.Show("保存不成功，请检查您输入的数据！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    dtPrjMode.AcceptChanges();
                    _isSave = true;
                    _isSheetChanged = false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception from either service call or from casting its result is shown as a
                // warning, and the saved flags stay unchanged.
                MessageBox.Show("保存不成功，原因是：\n\r" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        public override void FirstSave()
        {
            //保存PrjMode
            DlgSaveBasic dlgSave = new DlgSaveBasic();
            dlgSave.IsRunDialog = true;
            dlgSave.TableName = "BIZ_CDR_PRJMODE";
            StringCollection DisplayColumnName = new StringCollection();
            // The dialog shows only Code and Mode. Code is prefilled with the value
            // BizCommon.GetCodeColNextCode returns for the CODE column, and Mode starts empty.
            DisplayColumnName.AddRange(new string[] { "Code", "Mode" });
            dlgSave.DisplayColumns = DisplayColumnName;
            StringCollection ColValues = new StringCollection();
            //显示用默认值
            bool dispData = false;
            string gencode = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODE", "CODE", "", ref dispData);
            ColValues.AddRange(new string[] { gencode, "" });
            dlgSave.ColumnValues = ColValues;

            // Columns stored without being shown: a new GUID as ID, the login user and site, SCSV
            // 0, the sheet IDs and cross-sheet formulas, SCCT 1, SCAP 1.0 as the starting version,
            // the type as an integer, and the project, department and contract codes.
            Hashtable NotDispData = new Hashtable();
            NotDispData.Add("ID", Guid.NewGuid().ToString());
            NotDispData.Add("SCUS", ClientLoginInfo.UserName);
            NotDispData.Add("SCST", BizCommon.GetLocalSite());
            NotDispData.Add("SCSV", 0);

            NotDispData.Add("SHEETID", GetSheetsID());
            NotDispData.Add("CROSHSFML", GetFormular());
            NotDispData.Add("SCCT", 1);
            NotDispData.Add("SCTS", DateTime.Now);
            double ver = 1.0;
            NotDispData.Add("SCAP", ver);
            
            NotDispData.Add("SCDF", (int)(PublicEnumType));
            NotDispData.Add("OFPRJITEM", ProjectCode);
            NotDispData.Add("OFDEP", DepartmentCode);
            NotDispData.Add("CTNUM", CTCode);
            
            // VIEWDLL and VIEWCLASS name the assembly and class stored with the record.
            NotDispData.Add("VIEWDLL", "Cyroto.Client.Doc.DataManage.dll");
            NotDispData.Add("VIEWCLASS", "Cyroto.Client.Doc.DataManage.TemplateHeiway");
            dlgSave.NotDispColNameAndValue = NotDispData;

            DataTable dtCustomization = new DataTable();
            dtCustomization.Columns.Add("ColName", typeof(string));
            dtCustomization.Columns.Add("DislayText", typeof(string));
            dtCustomization.Columns.Add("Value", typeof(string));

            // The returned ID is kept only when the dialog returns OK, so later saves take the
            // update path in Save; cancelling leaves the form in first-save mode.
            if (dlgSave.ShowDialogEx(dtCustomization) == DialogResult.OK)
            {
                cureentID = dlgSave.SaveOrderByID;

                _isSave = true;
            }
        }

        /// <summary>
        /// 保存Formular和SheetsID时应该删除不会用到的
        /// </summary>
        public override int SaveSheet(string SheetID)
        {
            // A copy of the active sheet is put into the first slot of a new control, which is
            // then passed to SaveSheetToFile under SheetID.
            CellControl cell = new CellControl();
            cell.Cell.Sheets[0] = (SheetView)FarPoint.Win.Serializer.LoadObjectXml(typeof(SheetView), FarPoint.Win.Serializer.GetObjectXml(MyLoadedCell.Cell.ActiveSheet, "CopySheet"), "CopySheet");
            try
            {
                // Every cell is scanned. A formula containing '!' refers to another sheet and is
                // removed together with its value and text, so =Sheet2!A1 is cleared while =A1+B1
                // stays.
                for (int i = 0; i < cell.Cell.Sheets[0].Rows.Count; i++)
                {
                    for (int j = 0; j < cell.Cell.Sheets[0].Columns.Count; j++)
                    {
                        // Errors are swallowed per cell, so one failing cell does not stop the
                        // scan.
                        try
                        {
                            string Formula = cell.Cell.Sheets[0].Cells[i, j].Formula;
                            if (Formula != "" && Formula != null)
                            {
                                if (Formula.IndexOf("!") != -1)
                                {
                                    try
                                    {
                                        cell.Cell.Sheets[0].SetFormula(i, j, null);
                                        cell.Cell.Sheets[0].SetValue(i, j, DBNull.Value);
                                        cell.Cell.Sheets[0].SetText(i, j, "");
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            //去掉全部跨表/跨行公式，判别公式中是否有"!"，有的话去除


            FormDesignSheet.SaveSheetToFile(SheetID, cell);
            // Always returns 1, even when some cells could not be cleared.
            return 1;
        }

        public override void ToolBarSaveMethod()
        {
            // A null ID means the template has never been stored. Save also falls back to
            // FirstSave when the ID matches no row.
            if (cureentID == null)
                FirstSave();
            else
                Save();
        }

        public override void LoadToolBar()
        {
            // The base toolbar is built only in standalone mode, but the New button is hidden in
            // both modes, so btnNew must exist either way.
            if (!DialogUI)
            {
                base.LoadToolBar();
            }
            //不允许出现“新建”按钮
            btnNew.Visible = false;
        }

        public override void LoadUI()
        {
            // In dialog mode none of the standalone UI is built.
            if (!DialogUI)
            {
                base.LoadDockBase();
                this.LoadMainMenu();
                base.LoadToolBar();
                this.LoadTree();
                this.LoadTabControl();
                this.SetPagesText();
                this.SetCellContextMenu();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.LoadUI();

                // The tab control is reset to a single tab holding the sheet tree, whose
                // double-clicks open sheets into the template.
                tabControl.TabPages.Clear();
                TabPage tp = new TabPage();
                tp.Text = "保单列表";
                tabControl.TabPages.Add(tp);
                tp.Controls.Add(TreeViewRight);
                
                // Errors while filling the tree are swallowed so the form still opens; any other
                // load error is shown in full.
                try
                {
                    TreeViewRight.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewRight_NodeMouseDoubleClick);
                    SheetTreeClass treeSheet = new SheetTreeClass();
                    treeSheet.GetSheetTree(TreeViewRight);
                }
                catch { }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

  
        public override string GetSheetsID()
        {
            // Joins the @SheetID tags of all sheets in tab order with '|'. Sheets tagged A and B
            // give "A|B" once the trailing separator is trimmed.
            StringBuilder sb = new StringBuilder();
            foreach (SheetView sheet in MyLoadedCell.Cell.Sheets)
            {
                string SheetID = cellUtility.GetSheetTagItemContent(sheet, 0, 0, "@SheetID");
                // The assertion runs only in debug builds and does not stop the ID from being
                // appended.
                Debug.Assert(!string.IsNullOrEmpty(SheetID), "SheeID为空", "SheetName为:" + sheet.SheetName);
                sb.Append(SheetID);
                sb.Append("|");
            }
            string SheetsID = sb.ToString();
            SheetsID = SheetsID.TrimEnd("|".ToCharArray());
            return SheetsID;
        }

        /// <summary>
        /// 从SPREAD中将所有有公式的Cell都加入到XMLDOC中
        /// </summary>
        public override void dealSheetFormular()
        {
            // Every formula cell of every sheet is recorded in xmlDoc under its sheet ID, row and
            // column. A cell that already has an entry is skipped, so existing entries are never
            // overwritten.
            foreach (SheetView sheet in MyLoadedCell.Cell.Sheets)
            {
                string SheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                for (int i = 0; i < sheet.RowCount; i++)
                {
                    for (int j = 0; j < sheet.ColumnCount; j++)
                    {
                        if (!string.IsNullOrEmpty(sheet.Cells[i, j].Formula) && string.IsNullOrEmpty(CrossFormular.GetCFormular(xmlDoc, SheetID, i.ToString(), j.ToString())))
                        {
                            CrossFormular.AppendCFormular(xmlDoc, SheetID, i, j, sheet.Cells[i, j].Formula);

                        }
                    }
                }
            }
        }
    }
}
