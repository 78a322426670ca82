/*
 * Extends the report editor so that computed sheet values are written back to database tables
 * through the remote service. The constructor records the report ID and open mode, then shows or
 * hides menu and toolbar items to suit that mode. Computing goes through tbtnGetValue_Click, which
 * requires a selected tree node first. Saving goes through SaveComputeData, which reads tagers
 * from shtTag to find the name column and the table.column cells, fetches each table, and updates
 * or adds one row per sheet row for the current month. It then sends all the tables to the Update
 * service in one DataSet.
 */
using System;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Client.Report;
using Cyroto.Client.BizUI;
using System.Data;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using System.Collections.Specialized;

namespace Cyroto.Client.ReportRunWithDB
{
    public partial class frmReportEditWithDB : frmReportEdit, ITager
    {
        public frmReportEditWithDB()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按打开类型初始化菜单和工具条
        /// </summary>
        /// <param name="in_ID">in_ID</param>
        /// <param name="in_OpenType">1为编辑，2为查看，3为运行</param>
        public frmReportEditWithDB(string in_ID,int in_OpenType)
        {
            try
            {
                InitializeComponent();
                // OpenID and OpenType are set before the menus and toolbars are built, so the
                // visibility changes below run afterwards and override whatever InitMenu and
                // InitToolBar set.
                OpenID = in_ID;
                OpenType = in_OpenType;
                InitMenu();
                InitToolBar();
                // Edit mode hides the section-definition buttons and the relation button, and
                // shows the compute, condition and record-navigation buttons.
                if (OpenType == 1)
                {//编辑
                    btnPageHeader.Visible = false;
                    btnTableHeader.Visible = false;
                    btnTableFooter.Visible = false;
                    btnPageFooter.Visible = false;
                    btnDetail.Visible = false;
                    btnColHeader.Visible = false;
                    tbtnRelation.Visible = false;
                    tbtnGetValue.Visible = true;
                    tbtnCondition.Visible = true;
                    tbtnFirst.Visible = true;
                    tbtnPrev.Visible = true;
                    tbtnNext.Visible = true;
                    tbtnLast.Visible = true;
                }
                if (OpenType == 2) //查看
                {
                    // View mode keeps navigation but hides toolStrip3, the edit menu and every
                    // save, formula, condition and sort item, so nothing can be changed or stored.
                    this.toolStrip3.Visible = false;
                    mnuEdit.Visible = false;
                    mnuSaveAs.Visible = false;
                    mnuSave.Visible = false;

                    tSaveAs.Visible = false;
                    tAction.Visible = false;
                    tFormula.Visible = false;
                    tClearCellDefine.Visible = false;
                    tClearSheetDefine.Visible = false;
                    tSetCondition.Visible = false;
                    tSetGlobCondition.Visible = false;
                    tSort.Visible = false;
                    tDelCondition.Visible = false;
                    tDelGlobCondition.Visible = false;
                    tSave.Visible = false;
                }
                if (OpenType == 3) //运行
                {
                    // Run mode hides the same section buttons as edit mode, plus saving, compute
                    // and condition; only record navigation stays visible.
                    btnPageHeader.Visible = false;
                    btnTableHeader.Visible = false;
                    btnTableFooter.Visible = false;
                    btnPageFooter.Visible = false;
                    btnDetail.Visible = false;
                    btnColHeader.Visible = false;
                    tbtnRelation.Visible = false;
                    mnuSaveAs.Visible = false;
                    mnuSave.Visible = false;
                    tSaveAs.Visible = false;
                    tSave.Visible = false;
                    tbtnGetValue.Visible = false;
                    tbtnCondition.Visible = false;
                    tbtnFirst.Visible = true;
                    tbtnPrev.Visible = true;
                    tbtnNext.Visible = true;
                    tbtnLast.Visible = true;
                }
            }
            catch 
            {
                InitializeComponent();
            }
        }

        protected override void tbtnGetValue_Click(object sender, EventArgs e)
        {
            // Computation is refused until a node is chosen in tvMain, and a message asks the user
            // to pick one; otherwise the base computation runs.
            if (tvMain.SelectedNode == null)
            {
                MessageBox.Show("请在左边的单位树上选中特定的有权节点，然后输出。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
                base.tbtnGetValue_Click(sender, e);
        }

        public void Compute()
        {
            // Routes through the overridden click handler, so a programmatic compute is subject to
            // the same selected-node check as a button press.
            tbtnGetValue_Click(tbtnGetValue, new EventArgs());
        }

        protected override void ItemSave_Click(object sender, EventArgs e)
        {
            // Save in this form stores the computed rows into database tables through
            // SaveComputeData instead of the base save.
            SaveComputeData();
        }

        /// <summary>
        /// 对计算后的数据要处理
        /// </summary>
        public virtual void SaveComputeData()
        {
            try
            {
                int hang = 0;
                int lie = 0;
                int liehang = 0;
                string biaoming = "";

                // Looks for the @PKEY tager whose content is BIZ_PSN_BASEINFO.CODE; its Y is used
                // as the first row to scan and its X as the column holding each row's NAME. If none
                // matches, both stay 0.
                TagerStruct[] tsintegers = GetTagers("@PKEY"); //获取单元格体格器
                foreach (TagerStruct t in tsintegers)
                {
                    if (t.Content == "BIZ_PSN_BASEINFO.CODE")
                    {
                        hang = t.X;
                        lie = t.X;
                        liehang = t.Y;
                        biaoming = t.Content;
                        break;
                    }
                }

                // Each @TBLCOL tager marks one sheet column by its X, with Content of the form
                // table.column, for example T1.A.
                TagerStruct[] TBLCOL = GetTagers("@TBLCOL"); //获取单元格体格器
                StringCollection tableColl = new StringCollection(); //用于存储表名
                tableColl = GetTableNames(TBLCOL);

                DataTable[] tablecopy = new DataTable[tableColl.Count];
                // The number of sheet rows to process, taken from shtTag's current item; rows
                // liehang to liehang + num - 1 are read.
                int num = shtTag.CurrentItem.GetRowLength();

                string tableStr = "";
                DataSet ds = new DataSet();
                for (int k = 0; k < tableColl.Count; k++)
                {
                    tableStr = "";
                    foreach (TagerStruct tstr in TBLCOL)
                    {
                        // The column list is built from the text before the first dot. For tagers
                        // T1.A, T1.B and T2.C with k pointing at T1, tableStr becomes
                        // "T1.A,T1.B,". The trailing comma is cut below, which is safe because
                        // every name in tableColl came from at least one tager, so tableStr is
                        // never empty.
                        if (tstr.Content.Split('.')[0] == tableColl[k])
                        {
                            tableStr = tableStr + tstr.Content + ",";
                        }
                    }
                    // With the example above, the query reads: select NAME, ID, SCTS, SCUS,
                    // YEARMONTH, T1.A,T1.B from T1. The whole table is fetched and then filtered
                    // on the client.
                    string sql = "select NAME, ID, SCTS, SCUS, YEARMONTH, " + tableStr.Substring(0, tableStr.Length - 1) + " from " + tableColl[k];
                    tablecopy[k] = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;

                    string sel_name = "";
                    for (int i = liehang; i < liehang + num; i++)
                    {
                        sel_name = ctlCell.Cell.ActiveSheet.Cells[i, lie].Text;
                        // Single quotes are doubled for the DataTable.Select expression, so a'b
                        // becomes a''b; a null cell text becomes an empty name.
                        string filterName = (sel_name ?? "").Replace("'", "''");

                        // Rows are keyed by NAME plus YEARMONTH, built as year, dash and month
                        // without zero padding, so month 3 gives YYYY-3. The same format is
                        // written when adding rows, so lookups and inserts agree.
                        DataRow[] row = tablecopy[k].Select("NAME = '" + filterName + "' and YEARMONTH = '" + DateTime.Now.Year + "-" + DateTime.Now.Month + "'");
                        if (row == null)
                            return;
                        // Only the first matching row is updated; any further rows with the same
                        // name and month are left untouched.
                        if (row.Length > 0)
                        {
                            //更新
                            row[0]["SCTS"] = DateTime.Now.ToString();
                            row[0]["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                            // For each fetched column, the first tager whose Content equals the
                            // table name, a dot and the column's Caption supplies the value from
                            // row i, column tstr.X of the active sheet.
                            for (int j = 0; j < tablecopy[k].Columns.Count; j++)
                            {
                                foreach (TagerStruct tstr in TBLCOL)
                                {
                                    if (tstr.Content == tableColl[k] + "." + tablecopy[k].Columns[j].Caption)
                                    {
                                        try
                                        {
                                            row[0][tablecopy[k].Columns[j].ColumnName]= ctlCell.Cell.ActiveSheet.Cells[i, tstr.X].Text;
                                        }
                                        catch
                                        {//计算失败就保存为0           
                                            // If the cell text cannot be stored in the column, for
                                            // example non-numeric text in a numeric column, 0 is
                                            // written instead.
                                            row[0][tablecopy[k].Columns[j].ColumnName] = 0;                                            
                                        }
                                        break;
                                    }
                                }
                            }                            
                        }
                        else
                        {
                            //新增
                            DataRow sel_row = tablecopy[k].NewRow();
                            sel_row["ID"] = Guid.NewGuid();
                            sel_row["SCTS"] = DateTime.Now.ToString();
                            sel_row["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                            sel_row["NAME"] = sel_name;
                            sel_row["YEARMONTH"] = DateTime.Now.Year + "-" + DateTime.Now.Month;
                            for (int j = 0; j < tablecopy[k].Columns.Count; j++)
                            {
                                foreach (TagerStruct tstr in TBLCOL)
                                {
                                    if (tstr.Content == tableColl[k] + "." + tablecopy[k].Columns[j].Caption)
                                    {
                                        try
                                        {
                                            sel_row[tablecopy[k].Columns[j].ColumnName] = ctlCell.Cell.ActiveSheet.Cells[i, tstr.X].Text;
                                        }
                                        catch
                                        {
                                            sel_row[tablecopy[k].Columns[j].ColumnName] = 0;
                                        }
                                        break;
                                    }
                                }
                            }

                            tablecopy[k].Rows.Add(sel_row);
                        }
                    }
                    
                    // A copy is added because a DataTable can belong to only one DataSet. Copy
                    // keeps the rows' Added and Modified states.
                    ds.Tables.Add(tablecopy[k].Copy());
                }

                object returnObj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", ds);
                // The Update service reports success by returning a value whose text is "1"; any
                // other result, or any exception raised in this method, shows the failure message.
                if (returnObj.ToString() == "1")
                {
                    FrameManager.ShowInformation("数据保存成功！");
                }
                else
                {
                    FrameManager.ShowInformation("数据保存失败！");
                }
            }
            catch (System.Exception ex)
            {
                FrameManager.ShowInformation("数据保存失败！");
            }


        }
        /// <summary>
        /// 获取模板中要保存的表名
        /// </summary>
        /// <returns></returns>
        private StringCollection GetTableNames(TagerStruct[] ts)
        {
            try
            {
                // Collects the distinct table names, meaning the text before the first dot, in
                // first-seen order. Content without a dot counts as a whole table name. For T1.A,
                // T2.C and T1.B the result is T1, T2.
                StringCollection sc = new StringCollection();

                for (int i = 0; i < ts.Length; i++)
                {
                    if (!sc.Contains(ts[i].Content.Split('.')[0]))
                    {
                        sc.Add(ts[i].Content.Split('.')[0]);
                    }
                }

                return sc;
            }
            catch (System.Exception ex)
            {
                // Any exception, such as a tager with null Content, yields null instead of a
                // partial list.
                return null;
            }
        }

        /// <summary>
        /// 打开报表后，在编辑和运行状态下清除所有单元格的批注
        /// </summary>
        protected override void AfterLoadData()
        {
            // Notes are cleared only in edit and run modes; view mode keeps them. Every cell of
            // every sheet is visited, so the cost grows with rows times columns per sheet.
            if (OpenType == 1 || OpenType == 3)
            {

                for (int i = 0; i < ctlCell.Cell.Sheets.Count; i++)
                {
                    FarPoint.Win.Spread.SheetView sv = ctlCell.Cell.Sheets[i];
                    for (int j = 0; j < sv.RowCount; j++)
                    {
                        for (int m = 0; m < sv.ColumnCount; m++)
                        {
                            sv.Cells[j, m].Note = "";
                        }
                    }
                }
            }
        }

        #region ITager 成员

        public void Deserialize(string XmlContent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public TagerStruct GetTager(int X, int Y, string TypeFlag)
        {

            // Tager lookups are served by shtTag, the same store that SaveComputeData reads.
            return shtTag.GetTager(X, Y, TypeFlag);
        }

        public TagerStruct[] GetTagers()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public TagerStruct[] GetTagers(string TypeFlag)
        {
            // Returns every tager in shtTag with the given type flag, such as @PKEY or @TBLCOL.
            return shtTag.GetTagers(TypeFlag);
        }

        public TagerStruct[] GetTagers(int X, int Y)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool HaveTager(int X, int Y)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool HaveTager(int X, int Y, string TypeFlag)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveTager(int X, int Y, string TypeFlag)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveTagers()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveTagers(string TypeFlag)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveTagers(int X, int Y)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string Serialize()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetTager(TagerStruct Tager)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
