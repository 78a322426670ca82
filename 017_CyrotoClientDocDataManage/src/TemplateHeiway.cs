/*
 * Runs a spreadsheet-template form that creates and edits one record in BIZ_CDR_PRJDATA and keeps
 * its cell values as XML in that record's CONTENT text. FirstSave asks for a name in a save dialog
 * and passes hidden column values with it. It then mirrors selected cells into BIZ_CDR_OUTVIEWDATA
 * with SetCellToXYTbl and writes the XML with saveSheetCell. If the XML write fails, it deletes
 * the new row again. SecondeSave rewrites the XML and moves the status columns on. OpenData loads
 * the template and then refills each sheet from the stored XML through OpenDateToSheet. These
 * methods share the inherited cureentID, ActiveDataID, DtSign and DtSheetNames, so OpenData or
 * FirstSave must set cureentID before SecondeSave or saveSheetCell can do anything useful.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections; //用于Hashtable

using DataManager;
using Cyroto.Client.BizUI.UIBase;
using FarPoint.Win.Spread.CellType;
using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;
using SheetDesign;
using SheetDesign.Dialog;
using System.Drawing.Imaging;

using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.Doc.DataManage;

namespace Cyroto.Client.Doc.DataManage
{
    public class TemplateHeiway : TempletBasic
    {
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "TemplateHeiway";
        }

        #endregion

        /// <summary>
        /// Designer container, created by InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backing fields for the project, department and CT codes; FirstSave fills them from
        /// tagged codes of FromNode before writing them to OFPRJITEM, OFDEP and CTNUM.
        /// </summary>
        private string _ProjectCode = "";
        private string _DepartmentCode = "";
        private string _CTCode = "";

        /// <summary>
        /// Sets the title image, builds the designer parts, then subscribes to AfterSave so a
        /// submit also updates the record's status column.
        /// </summary>
        public TemplateHeiway()
        {
            TitleImageClass.TitleImage(this);
            ////////////////////
            // 必须调用 Designer 支持
            //
            InitializeComponent();
            this.AfterSave += new ReportAfterSave(TemplateHeiway_AfterSave);
        }
       
        /// <summary>
        /// Acts only when the save event reports EditTimes.SecondESAVE; any other save time leaves
        /// the status untouched.
        /// </summary>
        private void TemplateHeiway_AfterSave(CellControl Cell, SheetView Sheet,ReportArgs args)
        {
            if (args.EditTime == EditTimes.SecondESAVE)
            {
                //ONLY 用于点提交的时候，会更新创建的表单状态，表示加入进度管理
                string sql = "UPDATE  BIZ_CDR_PRJDATA  SET SCCT = '2' WHERE ID = '" + UseInstanceID + "'";

                object o = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "ExcuteCommand", sql);
                // The command result is compared as text, so only a result that prints as "1"
                // counts as success; anything else shows a warning but does not undo the save.
                if (o.ToString() != "1")
                {
                    FrameManager.ShowWarning("保存时出错！");
                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveDebug()
        {

            // Same flow as FirstSave, but it opens the dialog with ShowEx and supplies fewer
            // hidden columns (no SCPT, SCCT, SCAP, SCDF or node codes). FromNode must be non-null
            // here because its Text is read directly.
            DlgSaveBasic dlg = new DlgSaveBasic();//保存基础类
            dlg.IsRunDialog = true;
            dlg.LabelWidth = 95;
            dlg.ColumnControlCount = 4;

            dlg.TableName = "BIZ_CDR_PRJDATA";

            dlg.ModeID = templetID;
            // The grid view set for the template tells the dialog which columns of BIZ_CDR_PRJDATA
            // to lay out.
            System.Data.DataSet dsGridView = BizCommon.GetGridViewSet(templetID);

            dlg.GridViewSet = dsGridView;

            System.Collections.Specialized.StringCollection myStringCollection = new System.Collections.Specialized.StringCollection();
            // Only DATANAME is shown for editing; every other column value comes from the hidden
            // table below.
            myStringCollection.AddRange(new string[] { "DATANAME" });
            dlg.DisplayColumns = myStringCollection;

            bool IsfirstCode = false;
            // Takes the next CODE value of BIZ_CDR_PRJDATA before the dialog opens, so the code is
            // fixed even if the user cancels.
            string code = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJDATA", "CODE", "", ref IsfirstCode);

            // Hidden column values saved with the record. Each key is added once, since
            // Hashtable.Add throws on a duplicate key. ID is a fresh GUID for every call.
            Hashtable ht = new Hashtable();
            ht.Add("ID", System.Guid.NewGuid().ToString());
            ht.Add("SCUS", Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
            ht.Add("SCST", BizCommon.GetLocalSite());
            ht.Add("SCTS", System.DateTime.Now);

            ht.Add("SCSV", 0);                          //SCSV	保存版本
            ht.Add("NEWDATE", System.DateTime.Now.ToShortDateString());

            ht.Add("PRJMODE", templetID);
            ht.Add("USECLASS", BizCommon.GetRoleSignLevel(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode));
            ht.Add("PRJSORT", this.PrjSortCode);
            ht.Add("CODE", code);//code

            dlg.NotDispColNameAndValue = ht;

            // One row per visible field: the column name, its caption and its initial value, here
            // the node's text for DATANAME.
            DataTable tempDt = new DataTable();
            tempDt.Columns.Add("ColName", typeof(System.String));
            tempDt.Columns.Add("DislayText", typeof(System.String));
            tempDt.Columns.Add("Value", typeof(System.String));

            DataRow dr;

            dr = tempDt.NewRow();
            dr = tempDt.NewRow();
            dr["ColName"] = "DATANAME";
            dr["DislayText"] = this.FromNode.Text;
            dr["Value"] = this.FromNode.Text;
            tempDt.Rows.Add(dr);

            // On OK the dialog's SaveOrderByID becomes the working ID. The OUTVIEWDATA cells are
            // synced, and then the XML content is written. If that write fails, the new row is
            // deleted and the ID cleared.
            if (dlg.ShowEx(tempDt) == System.Windows.Forms.DialogResult.OK)
            {
                cureentID = dlg.SaveOrderByID;
                SetCellToXYTbl();
                if (!string.IsNullOrEmpty(cureentID))
                {
                    bool resultFlag = saveSheetCell();
                    if (resultFlag == false)
                    {
                        int res = Convert.ToInt16(callWrap.CallService("Cyroto.BO.SystemToolsBO.dll", "DeleteData", new object[] { "delete from BIZ_CDR_PRJDATA where ID = '" + cureentID + "'", "" }));
                        cureentID = null;
                    }
                }
                // _isSave ends true only when an ID survived the save; on cancel it is left as it
                // was.
                _isSave = !string.IsNullOrEmpty(cureentID);
            }
            
        }

        public override void LoadUI()
        {
            // The base UI is built first so the Cell toolbar items exist before their visibility
            // is changed.
            base.LoadUI();
            this.Text = "新建表单";
            // Hides open, search, save and print-all on the cell toolbar and shows compute and the
            // drop-down button.
            this.Cell.t_Open.Visible = false;
            this.Cell.t_Search.Visible = false;
            this.Cell.t_Save.Visible = false;
            this.Cell.t_PrintAllSheets.Visible = false;
            this.Cell.t_Compute.Visible = true;

            this.Cell.toolStripDropDownButton1.Visible = true;
        }
        /// <summary>
        /// 加载工具
        /// </summary>
        public override void LoadToolBar()
        {
            // The base strip is built first, and then the publish and cut/copy/paste buttons (text
            // and cell variants) are taken off it.
            base.LoadToolBar();
            MyToolStrip.BackColor = Color.FromArgb(192, 192, 255);
            //对应模板 工具栏 
            this.MyToolStrip.Items.Remove(this.btnPublic);//关
            this.MyToolStrip.Items.Remove(this.btnCut);
            this.MyToolStrip.Items.Remove(this.btnCopy);//关
            this.MyToolStrip.Items.Remove(this.btnPaste);//关
            this.MyToolStrip.Items.Remove(this.btnCutCell);//关
            this.MyToolStrip.Items.Remove(this.btnCopyCell);//关
            this.MyToolStrip.Items.Remove(this.btnPasteCell);//关
        }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string ProjectCode
        {
            // Filled by FirstSave from the node's @PRJ code and saved as OFPRJITEM.
            get { return _ProjectCode; }
            set { _ProjectCode = value; }
        }
        /// <summary>
        /// 部门编号
        /// </summary>
        public string DepartmentCode
        {
            // Filled by FirstSave from the node's @DEP code and saved as OFDEP.
            get { return _DepartmentCode; }
            set { _DepartmentCode = value; }
        }
        /// <summary>
        /// 必投编号
        /// </summary>
        public string CTCode
        {
            // Filled by FirstSave from the node's @PCT code and saved as CTNUM.
            get { return _CTCode; }
            set { _CTCode = value; }
        }

        /// <summary>
        /// Creates the record through a modal save dialog. Success needs two steps: the dialog
        /// inserting the row and saveSheetCell writing the XML. If the second step fails, the row
        /// is deleted so no record is left without content.
        /// </summary>
        public override void FirstSave()
        {
            DlgSaveBasic dlg = new DlgSaveBasic();//保存基础类
            dlg.IsRunDialog = true;
            dlg.LabelWidth = 95;
            dlg.ColumnControlCount = 4;

            dlg.TableName = "BIZ_CDR_PRJDATA";

            dlg.ModeID = templetID;
            System.Data.DataSet dsGridView = BizCommon.GetGridViewSet(templetID);

            dlg.GridViewSet = dsGridView;

            System.Collections.Specialized.StringCollection myStringCollection = new System.Collections.Specialized.StringCollection();
            
            myStringCollection.AddRange(new string[] { "DATANAME" });
            dlg.DisplayColumns = myStringCollection;

            bool IsfirstCode = false;
            string code = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJDATA", "CODE", "", ref IsfirstCode);

            Hashtable ht = new Hashtable();
            ht.Add("ID", System.Guid.NewGuid().ToString());
            ht.Add("SCUS", Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
            ht.Add("SCST", BizCommon.GetLocalSite());
            ht.Add("SCTS", System.DateTime.Now);

            ht.Add("SCSV", 0);                          //SCSV	保存版本
            ht.Add("NEWDATE", System.DateTime.Now.ToShortDateString());

            ht.Add("PRJMODE", templetID);
            // SCPT links the new record to UseInstanceID.
            ht.Add("SCPT", UseInstanceID);
            ht.Add("USECLASS", BizCommon.GetRoleSignLevel(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode));
            // New records start at status 1; SecondeSave and the AfterSave handler later set it to
            // 2.
            ht.Add("SCCT", 1);                          //SCCT	保存状态
            // SCAP starts at 1 as a double so that SecondeSave can add 0.0001 per later save, e.g.
            // 1 → 1.0001 → 1.0002.
            double ScappDouble = 1;  //SCAP		保存次数
            ht.Add("SCAP", ScappDouble);
            ht.Add("SCDF", 0);//SCDF	共升级次数  

            // The project, department and CT codes come from tagged codes of FromNode and are kept
            // in the properties as well as the hidden columns.
            ProjectCode = BizCommon.GetNodeCode(this.FromNode,"@PRJ");
            DepartmentCode = BizCommon.GetNodeCode(this.FromNode, "@DEP");
            CTCode = BizCommon.GetNodeCode(this.FromNode, "@PCT");
            ht.Add("OFPRJITEM", ProjectCode);
            ht.Add("OFDEP", DepartmentCode);
            ht.Add("CTNUM", CTCode);
            ht.Add("PRJSORT", this.PrjSortCode);
            ht.Add("CODE", code);//code

            dlg.NotDispColNameAndValue = ht;

            DataTable tempDt = new DataTable();
            tempDt.Columns.Add("ColName", typeof(System.String));
            tempDt.Columns.Add("DislayText", typeof(System.String));
            tempDt.Columns.Add("Value", typeof(System.String));

            DataRow dr;

            dr = tempDt.NewRow();

            dr = tempDt.NewRow();
            dr["ColName"] = "DATANAME";

            // Without a source node, the name field is prefilled with a placeholder prompt instead
            // of the node text.
            if (this.FromNode != null)
            {
                dr["DislayText"] = this.FromNode.Text;
                dr["Value"] = this.FromNode.Text;
            }
            else
            {
                dr["DislayText"] = "请填写名称";
                dr["Value"] = "请填写名称";
            }
            tempDt.Rows.Add(dr);

            // ShowDialogEx is the modal form of the dialog; only OK moves on to the cell saves.
            if (dlg.ShowDialogEx(tempDt) == System.Windows.Forms.DialogResult.OK)
            {
                cureentID = dlg.SaveOrderByID;
                SetCellToXYTbl();
                if (!string.IsNullOrEmpty(cureentID))
                {
                    bool resultFlag = saveSheetCell();
                    if (resultFlag == false)
                    {
                        int res = Convert.ToInt16(callWrap.CallService("Cyroto.BO.SystemToolsBO.dll", "DeleteData", new object[] { "delete from BIZ_CDR_PRJDATA where ID = '" + cureentID + "'", "" }));
                        // A delete that does not report exactly one row shows a warning, but the
                        // ID is still cleared below.
                        if (res != 1)
                        {
                            FrameManager.ShowWarning("第一次保存出错！");
                        }
                        cureentID = null;
                    }
                }
                _isSave = !string.IsNullOrEmpty(cureentID);
            }
            
        }
        
        /// <summary>
        /// Does nothing unless cureentID is set, that is, until FirstSave or OpenData has given
        /// this form a record.
        /// </summary>
        public override void SecondeSave()
        {
            if (!string.IsNullOrEmpty(cureentID))
            {
                // The XML content is written first; the status row is only touched when that write
                // succeeds.
                bool resultFlag = saveSheetCell();
                if (resultFlag)
                {
                    //增加状态管理
                    string sqlWhere1 = "select ID,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJDATA where ID='" + cureentID + "'";
                    System.Data.DataTable dt1 = (System.Data.DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sqlWhere1);
                    // When the record row is missing, the status update is skipped, but the
                    // OUTVIEWDATA sync and _isSave below still run.
                    if (dt1.Rows.Count != 0)
                    {
                        dt1.Rows[0]["SCCT"] = 2;//保存状态

                        Double ScappDouble1 = 1;
                        try
                        {
                            // Adds 0.0001 to the stored SCAP; e.g. 1.0003 becomes 1.0004. If SCAP
                            // is empty or not a number, Parse throws and the count is reset to 1.
                            double getScappDouble1 = Double.Parse(dt1.Rows[0]["SCAP"].ToString()) ;
                            ScappDouble1 = getScappDouble1 + 0.0001;
                        }
                        catch
                        {
                        }
                        dt1.Rows[0]["SCAP"] = ScappDouble1;//保存次数
                        dt1.Rows[0]["SCTS"] = System.DateTime.Now;

                        // The service result must be the number of rows updated; any count other
                        // than 1 only shows a warning.
                        int resultN = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt1 });
                        if (resultN != 1)
                        {
                            FrameManager.ShowWarning("第二次保存出错！");
                        }
                    }
                    // The mirrored cells are synced after the XML, so both reflect the same sheet
                    // state.
                    SetCellToXYTbl();
                    _isSave = true; 
                }
                else
                {
                    // A failed XML write leaves _isSave unchanged and only informs the user.
                    MessageBox.Show("数据保存不成功，请您确定数据库是否正常连接！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            
        }

        /// <summary>
        /// 设置cell框到xytable需另外处理这个
        /// </summary>
        public override void SetCellToXYTbl()
        {

            // Mirrors each template cell marked @XYSHEET into BIZ_CDR_OUTVIEWDATA, one row per
            // COLLONGEXP name and DataID. It updates a matching row or inserts a new one, then
            // sends the whole set back in one update call.
            string _templetID = templetID;
            DataSet DtGridView = BizCommon.GetGridViewSet(_templetID);
            // Table 1 of the grid view set lists the template columns; only @XYSHEET entries are
            // used, in INDEX order.
            DataRow[] drs = DtGridView.Tables[1].Select("COLTYPE = '@XYSHEET'","INDEX");

            // Loads every OUTVIEWDATA row already stored for this DataID so that existing names
            // are updated rather than inserted again.
            string sql = "select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS,SCUS,SCST from BIZ_CDR_OUTVIEWDATA "
                + " WHERE DATAID = '" + this.DataID + "'";

            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });

            for (int i = 0; i < drs.Length; i++)
            {
                string colname = drs[i]["COLLONGEXP"].ToString();
                string SheetID = drs[i]["SHEETID"].ToString();

                //获得对应cell内容
                int x = int.Parse(drs[i]["X"].ToString());
                int y = int.Parse(drs[i]["Y"].ToString());

               
                // Rows are matched by COLNAME; if several match, only the first is updated.
                DataRow[] xyrows = ds.Tables[0].Select("COLNAME = '" + colname + "'");
                DataRow dr;
                if (xyrows.Length == 0)
                {
                    dr = ds.Tables[0].NewRow();
                    dr["ID"] = System.Guid.NewGuid().ToString();
                    dr["COLNAME"] = colname;
                    // Starts as DBNull so that a missing sheet or an empty cell stores NULL rather
                    // than a stale value.
                    dr["COLVALUE"] = System.DBNull.Value;
                    SheetView _sheet = this.GetSheet(SheetID);
                    if (_sheet != null)
                    {
                        object value = _sheet.Cells[x, y].Value;
                        if (value != null)
                        {
                            dr["COLVALUE"] = value;
                        }
                    }
                    dr["DATAID"] = this.DataID;
                    dr["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                    dr["SCST"] = BizCommon.GetLocalSite();
                    dr["SCTS"] = System.DateTime.Now;
                    dr["OFMODE"] = _templetID;
                    dr["OFSHEET"] = SheetID;
                    dr["CELLROW"] = x;
                    dr["CELLCOLUMN"] = y;
                    ds.Tables[0].Rows.Add(dr);
                }
                else
                {
                    // An existing row gets the same fields as a new one, including the author,
                    // site and timestamp of this save.
                    dr = xyrows[0];
                    dr["COLVALUE"] = System.DBNull.Value;

                    SheetView _sheet = this.GetSheet(SheetID);
                    if (_sheet != null)
                    {
                        object value = _sheet.Cells[x, y].Value;
                        if (value != null)
                        {
                            dr["COLVALUE"] = value;
                        }
                    }
                    dr["DATAID"] = this.DataID;
                    dr["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                    dr["SCST"] = BizCommon.GetLocalSite();
                    dr["SCTS"] = System.DateTime.Now;
                    dr["OFMODE"] = _templetID;
                    dr["OFSHEET"] = SheetID;
                    dr["CELLROW"] = x;
                    dr["CELLCOLUMN"] = y;

                }

            }
            // One Update call commits both the inserted and the changed rows in the data set.
            object result = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
        }

        /// <summary>
        /// 将数据加载到界面中
        /// </summary>
        public override void OpenDateToSheet(FarPoint.Win.Spread.SheetView sheet, string SheetID)
        {
            // Styles are applied before values are written. dtResult is a flat list of stored
            // cells, one row per DATAITEM, each tagged with its sheet ID.
            SetStyleBeforeOpen(sheet);
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("SheetID", typeof(System.String));
            dtResult.Columns.Add("CELLROW", typeof(System.String));
            dtResult.Columns.Add("CELLCOLUMN", typeof(System.String));
            dtResult.Columns.Add("CONTENT", typeof(System.String));
            dtResult.Columns.Add("CELLTYPE", typeof(System.String));
            dtResult.Columns.Add("id", typeof(System.Int32));
            dtResult.Columns["id"].AutoIncrement = true;
            dtResult.Columns["id"].AutoIncrementStep = 1;
            
            // Reads the stored XML of the open record; an empty result means nothing was saved,
            // and the base loader is used instead.
            string xmlContent = DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "", ActiveDataID, "CONTENT", 10240);
           
            if (xmlContent == null || xmlContent == string.Empty)
            {
                base.OpenDateToSheet(sheet, SheetID);
            }
            else
            {
                // Cuts off any text before the first '<' and after the last '>', e.g.
                // "xx<DataRoot>…</DataRoot>yy" becomes "<DataRoot>…</DataRoot>". The content must
                // contain '<' or Substring throws here.
                int indexBeginItem = xmlContent.IndexOf("<");
                xmlContent = xmlContent.Substring(indexBeginItem, xmlContent.Length - indexBeginItem);
                xmlContent = xmlContent.Trim();
                int indexLastElement = xmlContent.LastIndexOf(">");
                xmlContent = xmlContent.Substring(0, indexLastElement + 1);
                XmlDocument Doc = new XmlDocument();
                // LoadXml is outside the try below, so content that is not well-formed XML is not
                // caught by this method.
                Doc.LoadXml(xmlContent);

                // Expects DataRoot/OFSHEET[@Value]/DATAITEM[@X,@Y,@CONTENT], the shape
                // saveSheetCell writes. If a child cannot be cast to an element, reading stops,
                // but rows added before that are still used.
                try
                {
                    XmlNodeList lst = Doc.SelectSingleNode("DataRoot").ChildNodes;
                    foreach (XmlNode node1 in lst)
                    {
                        XmlElement elt1 = (XmlElement)node1;
                        XmlNodeList list = elt1.ChildNodes;
                        foreach (XmlNode node in list)
                        {
                            XmlElement elt = (XmlElement)node;
                            DataRow dr = dtResult.NewRow();
                            
                            dr["SheetID"] = elt1.GetAttribute("Value");
                            dr["CELLROW"] = elt.GetAttribute("X");
                            dr["CELLCOLUMN"] = elt.GetAttribute("Y");
                            dr["CONTENT"] = elt.GetAttribute("CONTENT");
                            // Every stored item is treated as @DataZone, since the XML keeps no
                            // type.
                            dr["CELLTYPE"] = "@DataZone";
                            dtResult.Rows.Add(dr);
                        }   
                    }
                    dtResult.AcceptChanges();
                }
                catch { }

                // Only items of the sheet being loaded are applied.
                DataRow[] drs = dtResult.Select("SheetID='" + SheetID + "'");
                if (drs == null) return;

                foreach (DataRow dr in drs)
                {
                    //获得对应cell内容
                    int x = int.Parse(dr["CELLROW"].ToString());
                    int y = int.Parse(dr["CELLCOLUMN"].ToString());

                    if (dr["CELLTYPE"].ToString() == "@DataZone")
                    {
                        // A cell with a formula keeps it when the stored content is empty.
                        // Otherwise the formula is cleared and the stored text written, e.g.
                        // formula "=A1+B1" with stored "12" becomes the value "12".
                        if (sheet.Cells[x, y].Formula != null && sheet.Cells[x, y].Formula != "" && dr["CONTENT"].ToString() == "")
                        { continue; }
                        else
                        {
                            if (sheet.Cells[x, y].Formula != null && sheet.Cells[x, y].Formula != "")
                            { sheet.Cells[x, y].Formula = ""; }
                            sheet.Cells[x, y].Value = dr["CONTENT"];
                        }
                    }
                    else if (dr["CELLTYPE"].ToString() == "@Image")
                    {
                    }

                }
                //加载签字信息
                this.LoadSignToSheet(sheet, SheetID);
                
                //加载附加样式
                this.SetSpecialCells(sheet);
            } 
        }

        /// <summary>
        /// Builds the DataRoot XML from all sheets and saves it as the CONTENT of cureentID. It
        /// returns true only when the write reports 1, and false on any exception.
        /// </summary>
        public override bool saveSheetCell()
        {
            string cureentID = this.cureentID;

            string x = "";
            string y = "";
            string content = "";

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<DataRoot></DataRoot>");

            XmlElement root = doc.DocumentElement;
            try
            {
                XmlElement elt;
                foreach (SheetView sheet in Cell.Cell.Sheets)
                {
                    // Sheets that CanModifySheet rejects for the current sign data are not read
                    // from the grid; their previously saved OFSHEET element is copied in instead,
                    // so their stored values stay unchanged.
                    if (CanModifySheet(cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content, DtSign) == false)
                    {
                        //不能修改的表单保留原来保存的内容
                        string oldContent = DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "", cureentID, "CONTENT", 10240);
                        if (oldContent != null && oldContent.IndexOf("<") != -1)
                        {
                            XmlDocument oldDoc = new XmlDocument();
                            // Takes the text from the first '<' through the last '>' as the old
                            // document before searching it.
                            oldDoc.LoadXml(oldContent.Substring(oldContent.IndexOf("<"), oldContent.LastIndexOf(">") - oldContent.IndexOf("<") + 1));
                            foreach (XmlElement oldElt in oldDoc.SelectNodes("DataRoot/OFSHEET"))
                            {
                                if (oldElt.GetAttribute("Value") == cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content)
                                {
                                    // ImportNode with deep copy carries the old element and all
                                    // its DATAITEM children into the new document.
                                    root.AppendChild(doc.ImportNode(oldElt, true));
                                }
                            }
                        }
                        continue;
                    }

                    //1、加载显示区域一般性的控件元素
                    string SheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;

                    // Every editable sheet gets an OFSHEET element, even when none of its cells
                    // has a value.
                    elt = doc.CreateElement("OFSHEET");
                    elt.SetAttribute("Value", SheetID);
                    root.AppendChild(elt);

                    string[] _dk = new string[] { "@DataZone", "SubScript", "@Image" };
                    // Collects the @DataZone, SubScript and @Image tagged cells of the sheet.
                    Cyroto.Common.Encoder.TagerStruct[] tss = cellUtility.GetSheeTagItems(sheet, _dk);
                    //录入创建的表单
                    foreach (Cyroto.Common.Encoder.TagerStruct ts in tss)//处理@DataZone、SubScript 和"@Image";
                    {
                        // Cells whose value is null are skipped, so an empty cell has no DATAITEM
                        // and reloads as nothing.
                        if (sheet.Cells[ts.X, ts.Y].Value != null)
                        {
                            XmlElement itemElt = doc.CreateElement("DATAITEM");
                            elt.AppendChild(itemElt);

                            x = ts.X.ToString();
                            y = ts.Y.ToString();
                            if (ts.TypeFlag == "@DataZone" || ts.TypeFlag == "SubScript")
                            {
                                content = sheet.Cells[ts.X, ts.Y].Value.ToString();

                                itemElt.SetAttribute("X", x);
                                itemElt.SetAttribute("Y", y);
                                itemElt.SetAttribute("CONTENT", content);
                            }
                            else if (ts.TypeFlag == "@Image")
                            {
                                // @Image cells get an item that is removed again at once, so
                                // images are not stored in this XML.
                                content = sheet.Cells[ts.X, ts.Y].Value.ToString();
                                elt.RemoveChild(itemElt);
                            }
                        } 
                    } 
                }

                // SaveToFile turns any exception into -1, so only 1 means the content was written.
                int result = SaveToFile(cureentID, doc.InnerXml);
                if (result == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception EE)
            {
                System.Diagnostics.Trace.WriteLine(EE.Message);
                return false;
            }
        }
     
        /// <summary>
        /// Returns 1 when SaveTextData completes and -1 when it throws.
        /// </summary>
        private int SaveToFile(string cureentID,string Content)
        {
            try
            {
                DataUtility.SaveTextData("BIZ_CDR_PRJDATA", "", cureentID, "CONTENT", Content, 10240);
                return 1;
            }
            catch
            {
                return -1;

            }
        }

        /// <summary>
        /// 加载模板信息
        /// </summary>
        /// <param name="TempletId">模板Id</param>
        public override void LoadTemplet(string TempletId)
        {
            // Without a template ID, the user is told the template may be deleted and the form
            // closes.
            if (string.IsNullOrEmpty(TempletId))
            {
                System.Windows.Forms.MessageBox.Show("找不到要使用的模板，可能模板已经删除。此窗口将关闭！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }
            this.Cell.DataDirty += new CellControl.DataDirtyHandler(Cell_DataDirty);
            this.Cell.Cell.SelectionChanged += new SelectionChangedEventHandler(Cell_SelectionChanged);//单元格中的节点 
         
           
            // Removing before adding keeps one FormClosing subscription even if LoadTemplet runs
            // more than once; removing a delegate that is not attached does nothing.
            this.FormClosing -= new FormClosingEventHandler(TempletBasic_FormClosing);
            this.FormClosing += new FormClosingEventHandler(TempletBasic_FormClosing);

           
            // Existing sheets are cleared so that the editor adds the template's sheets to an
            // empty control.
            this.Cell.Cell.Sheets.Clear();
            TemplateEditor editor = new TemplateEditor();
            // DtSheetNames is filled by GetSheetNames; the sheets are added only when it returns
            // true, and OpenData later pairs its rows with the sheets by index.
            if (editor.GetSheetNames(TempletId, out DtSheetNames))
            {
                editor.AddTemplet(this.Cell, DtSheetNames, TempletId, ref xmlDoc);
            }
            editor.Dispose();
            GC.Collect();
            this.FormClosed += new FormClosedEventHandler(TempletBasic_FormClosed);
            this.Disposed += new EventHandler(TempletBasic_Disposed);
        }

        /// <summary>
        /// 打开一个数据对象
        /// </summary>
        /// <param name="DataID">数据主键</param>
        public override void OpenData(string DataID)
        {
            // Both ActiveDataID, read by OpenDateToSheet, and cureentID, used by the save methods,
            // point to the opened record.
            this.ActiveDataID = DataID;

            cureentID = DataID;

            this.TempletID = this.GetTempletID();
            // Sign data must be loaded before the sheets, because saveSheetCell checks it per
            // sheet; null sign data closes the form.
            this.DtSign = this.GetSignData(cureentID);
            if (this.DtSign == null)
            {
                this.Close();
                return;
            }
     
            this.Show();
            this.LoadTemplet(this.TempletID);
            // LoadTemplet has already closed the form when the template ID is empty, so no sheet
            // is filled.
            if (string.IsNullOrEmpty(this.TempletID))
                return;
            
            // Row j of DtSheetNames is assumed to describe sheet j of the control, the order in
            // which LoadTemplet added them.
            for (int j = 0; j < this.DtSheetNames.Rows.Count; j++)
            {
                string SheetID = this.DtSheetNames.Rows[j]["ID"].ToString();
                this.OpenDateToSheet(this.Cell.Cell.Sheets[j], SheetID);
            }
        }
    }
}
