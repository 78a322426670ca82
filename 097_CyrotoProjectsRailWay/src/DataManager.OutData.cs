/*
 * Turns a query over project test records into a grid table that also carries configured
 * appearance and sheet-cell values. OpenAllDataNotBind runs the query with a fixed BIZ_CDR_PRJDATA
 * field list, defaults ISCORRECT, tags every column with a TYPEFLAG extended property and sets
 * captions. When every row shares one PRJMODE it calls LoadOutDataNotBind, which adds @OUTERCOL
 * and @CELLCOL columns and fills them from the records' appearance data. LoadOutData does the same
 * gathering, then binds the table to gridControl1 and sets up gridView1's editors, widths and
 * event handlers. Both loaders overwrite the shared GridViewSet field, and both read the template
 * from the first row, so they need a non-empty table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using Cyroto.Projects.RailwayCell;
using Cyroto.Common.ContextCache;
using Cyroto.Common.BizCommon;
using Cyroto.Projects.RailWay.Dialog;

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : ControlStandard
    {
        /// <summary>
        /// Adds appearance and sheet-cell columns to MainData's first table, fills them for every
        /// record, then binds the table to gridControl1 and sets up gridView1. MainData must have
        /// at least one row. Any exception, including an empty table failing at Rows[0], ends in
        /// the outer catch, which resets the progress bar, shows a warning and leaves the grid as
        /// it was at that point.
        /// </summary>
        private void LoadOutData(DataSet MainData)
        {

            // The shared progress bar is taken from the context cache. If none was stored, a new
            // bar that is never added to any strip is used instead, so the later Maximum and Value
            // assignments still work but show nothing.
            ToolStripProgressBar SubBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_SUBPROGRESSBAR"] as ToolStripProgressBar;

            try
            {
                if (SubBar == null)
                {
                    SubBar = new ToolStripProgressBar();
                }

                // The template is chosen from the first row's PRJMODE and SCPT only, so all rows
                // are treated as sharing that row's column layout.
                string prjmode = MainData.Tables[0].Rows[0]["PRJMODE"].ToString();
                string scpt = MainData.Tables[0].Rows[0]["SCPT"].ToString();

                // GridViewSet.Tables[1] holds the column definitions used below: COLTYPE, INDEX,
                // COLLONGEXP (column name), COLDESC (caption), DATATYPE, PrjStatus, and for sheet
                // cells X, Y and SHEETID.
                GridViewSet = CellLoaderUtility.GetGridViewSet(scpt, prjmode);
                
                DataSet dtOutView = null;
                // The always-false condition 1<>1 makes the query return the columns of
                // BIZ_CDR_OUTVIEWDATA without any rows.
                string strSql = " select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS, SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA  WHERE 1<>1";
                DataSet dtDbNameSet = DACClient.GetDataSet(strSql);

                string wmsg = "";
                bool isHasOuterView = false;
                // For each record, GetOutViewSet reports through isHasOuterView whether the record
                // has appearance data. Each set it returns is folded into dtOutView: the first set
                // becomes the accumulator and later sets are merged into it.
                for (int u = 0; u < MainData.Tables[0].Rows.Count; u++)
                {
                    string dataId = MainData.Tables[0].Rows[u]["ID"].ToString();
                    DataSet dtOutViewTmp = CellLoaderUtility.GetOutViewSet(dataId, out isHasOuterView);
                    if (isHasOuterView)
                    {
                        #region 有外观数据
                        if (dtOutViewTmp != null)
                        {
                            if (dtOutView == null)
                            {                                
                                dtOutView = dtOutViewTmp;
                            }
                            else
                            {
                                dtOutView.Merge(dtOutViewTmp);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 表格式模板数据
                        // If a record has no appearance data but the template defines columns, a
                        // direct lookup in BIZ_CDR_OUTVIEWDATA checks for stored rows under its
                        // id. Quotes are doubled so the id stays inside the SQL literal. A hit
                        // shows the ConverOutData dialog modally, then returns from the whole
                        // method, so no columns are added and the grid is not rebound.
                        if (GridViewSet.Tables[1].Rows.Count > 0)
                        {
                            string msql = "select id from BIZ_CDR_OUTVIEWDATA  where dataid = '" + dataId.Replace("'", "''") + "'";
                            Object m = Cyroto.Client.DACClient.ExcuteScalar(msql);
                            if (m != null)
                            {
                                using (ConverOutData das = new Dialog.ConverOutData())
                                {
                                    das.ShowDialog();
                                }
                                return;
                            }
                        }
                        #endregion
                    }
                }

                // catdt is the merged appearance data and stays null when no record returned any.
                DataSet catdt = dtOutView;
                // The column definitions are split by COLTYPE, each group sorted by INDEX.
                // @TRUECOL entries supply captions for the query's own columns, @OUTERCOL entries
                // are values matched by column name, and @XYSHEET entries are values matched by
                // sheet, cell row and cell column.
                DataRow[] dts = GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'", "INDEX");
                DataRow[] dt = GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                DataRow[] dts1 = GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");

                // Every column the query returned that has no tag yet is marked @TRUECOL before
                // any template columns are added, so each column carries exactly one origin tag.
                for (int tab = 0; tab < MainData.Tables[0].Columns.Count; tab++)
                {
                    if (!MainData.Tables[0].Columns[tab].ExtendedProperties.Contains("TYPEFLAG"))
                    {
                        MainData.Tables[0].Columns[tab].ExtendedProperties.Add("TYPEFLAG", "@TRUECOL");
                    }
                }

                string prjModeString = string.Empty;
                try
                {
                    // DataColumnCollection falls back to a case-insensitive name match, so
                    // "PrjMode" finds the PRJMODE column. The value is trimmed for the mode
                    // comparisons below. If the read fails, prjModeString stays empty and no
                    // mode-specific rule applies.
                    prjModeString = MainData.Tables[0].Rows[0]["PrjMode"].ToString().Trim();
                }
                catch
                {              
                }
                // For an appearance column that already exists in the query result, the column is
                // retagged @OUTERCOL. Clear removes all of its extended properties, not only
                // TYPEFLAG. Only missing columns are created.
                for (int j = 0; j < dt.Length; j++)
                {

                    string datacolname = dt[j]["COLLONGEXP"].ToString();
                    if (MainData.Tables[0].Columns.Contains(datacolname))
                    {
                        for (int i = 0; i < MainData.Tables[0].Columns.Count; i++)
                        {
                            if (MainData.Tables[0].Columns[i].ColumnName == datacolname)
                            {
                                if (!MainData.Tables[0].Columns[i].ExtendedProperties.Contains("TYPEFLAG"))
                                {
                                    MainData.Tables[0].Columns[i].ExtendedProperties.Add("TYPEFLAG", "@OUTERCOL");
                                }
                                else
                                {
                                    MainData.Tables[0].Columns[i].ExtendedProperties.Clear();
                                    MainData.Tables[0].Columns[i].ExtendedProperties.Add("TYPEFLAG", "@OUTERCOL");
                                }
                            }
                        }
                        continue;
                    }
                    else
                    {
                        string coldesc = dt[j]["COLDESC"].ToString();
                        // The new column defaults to string. When DATATYPE names a type, for
                        // example "System.Double", the column is rebuilt with that type. If a type
                        // name cannot be turned into a column type, the exception is swallowed and
                        // the string column from the line above is kept.
                        DataColumn dc = new DataColumn(datacolname, typeof(string));
                        try
                        {
                            string datatype = dt[j]["DATATYPE"].ToString();
                            if (datatype != "")
                            {
                                Type dtype = Type.GetType(datatype);
                                dc = new DataColumn(datacolname, dtype);
                            }                            
                        }
                        catch
                        { }
                        dc.Caption = coldesc;
                        MainData.Tables[0].Columns.Add(dc);
                        // The tag is added after the column joins the table, so captions and tags
                        // exist before the grid is bound.
                        dc.ExtendedProperties.Add("TYPEFLAG", "@OUTERCOL");
                    }
                }

                // Sheet-cell definitions follow the same pattern as appearance columns, tagged
                // @CELLCOL instead. X and Y are parsed with int.Parse, so a non-numeric value
                // throws and leaves through the outer catch before any values are filled.
                for (int j = 0; j < dts1.Length; j++)
                {
                    string datacolname = dts1[j]["COLLONGEXP"].ToString();
                    if (MainData.Tables[0].Columns.Contains(datacolname))
                    {
                        for (int i = 0; i < MainData.Tables[0].Columns.Count; i++)
                        {
                            if (MainData.Tables[0].Columns[i].ColumnName == datacolname)
                            {
                                if (!MainData.Tables[0].Columns[i].ExtendedProperties.Contains("TYPEFLAG"))
                                {
                                    MainData.Tables[0].Columns[i].ExtendedProperties.Add("TYPEFLAG", "@CELLCOL");
                                }
                                else
                                {
                                    MainData.Tables[0].Columns[i].ExtendedProperties.Clear();
                                    MainData.Tables[0].Columns[i].ExtendedProperties.Add("TYPEFLAG", "@CELLCOL");
                                }
                            }
                        }
                        continue;
                    }
                    string coldesc = dts1[j]["COLDESC"].ToString();
                    int x1 = int.Parse(dts1[j]["X"].ToString());
                    int y1 = int.Parse(dts1[j]["Y"].ToString());
                    string shid = dts1[j]["SHEETID"].ToString();
                    DataColumn dc = new DataColumn(datacolname, typeof(string));
                    try
                    {
                        string datatype = dts1[j]["DATATYPE"].ToString();
                        if (datatype != "")
                        {
                            Type dtype = Type.GetType(datatype);
                            dc = new DataColumn(datacolname, dtype);
                        }

                    }
                    catch
                    { }
                    dc.Caption = coldesc;
                    MainData.Tables[0].Columns.Add(dc);
                    dc.ExtendedProperties.Add("TYPEFLAG", "@CELLCOL");
                }

                // The bar runs from 1 up to the row count, one step per record, and is reset to 0
                // after the loop.
                SubBar.Maximum = MainData.Tables[0].Rows.Count;
                for (int i = 0; i < MainData.Tables[0].Rows.Count; i++)
                {
                    SubBar.Value = i + 1;
                    string datano = MainData.Tables[0].Rows[i]["ID"].ToString();

                    //判断是否环路执行件
                    if (MainData.Tables[0].Rows[i]["ISCORRECT"].ToString() == "")
                    {
                        // A blank ISCORRECT becomes 0 so that the check editor set up later always
                        // has a value it can map.
                        MainData.Tables[0].Rows[i]["ISCORRECT"] = 0;
                    }

                    // For any of these eight PRJMODE values, every record is marked with ISCORRECT
                    // = 1, overriding the stored value and the default above. The same list
                    // controls which columns are hidden further down.
                    if (prjModeString == "64b3b18b-b7c9-489e-b376-8fc0dfc444de"
                         || prjModeString == "72d8b1c3-950b-43bf-9a69-02e44d84e21e"
                         || prjModeString == "6c569398-1ae4-4b95-a534-c9a8e5f41144"
                         || prjModeString == "3ce24a14-d9ab-4535-94db-3869ff89313e"
                         || prjModeString == "ff97e4d6-02f1-4a89-b7c6-698651f0cf9a"
                         || prjModeString == "5098b439-ee3b-4ef3-a452-0e039f458353"
                         || prjModeString == "28e7f274-0d3d-439c-ba8a-4d33bbc46486"
                         || prjModeString == "5bcfea34-48d6-45b7-ba75-d54313ad66f8")
                    {

                        MainData.Tables[0].Rows[i]["ISCORRECT"] = 1;
                    }

                    // Each appearance column is filled from catdt rows whose DATAID is this
                    // record's ID and whose COLNAME is the column name. When several rows match,
                    // each write replaces the previous one, so the last match wins.
                    for (int j = 0; j < dt.Length; j++)
                    {
                        string datacolname = dt[j]["COLLONGEXP"].ToString();
                        if (!MainData.Tables[0].Columns.Contains(datacolname))
                        {
                            continue;
                        }
                        DataRow[] dr = catdt == null ? new DataRow[0] : catdt.Tables[0].Select("DATAID = '" + datano + "' AND COLNAME = '" + datacolname + "'");
                        for (int k = 0; k < dr.Length; k++)
                        {
                            object cdt = dr[k]["COLVALUE"];

                            try
                            {
                                // A null or DBNull value clears the cell, and an empty string
                                // leaves it unchanged. Text is converted to the column's type: "
                                // 12.5 " in a double column becomes 12.5. A parse failure is
                                // swallowed and leaves the cell as it was.
                                if (cdt != null && cdt != DBNull.Value)
                                {
                                    if (cdt.ToString() != "")
                                    {
                                        if (MainData.Tables[0].Columns[datacolname].DataType == typeof(double))
                                        {
                                            MainData.Tables[0].Rows[i][datacolname] = double.Parse(cdt.ToString().Trim());
                                        }
                                        else if (MainData.Tables[0].Columns[datacolname].DataType == typeof(DateTime))
                                        {
                                            MainData.Tables[0].Rows[i][datacolname] = DateTime.Parse(cdt.ToString().Trim()); ;
                                        }
                                        else
                                        {
                                            MainData.Tables[0].Rows[i][datacolname] = cdt;
                                        }
                                    }
                                }
                                else
                                {
                                    MainData.Tables[0].Rows[i][datacolname] = DBNull.Value;
                                }
                            }
                            catch
                            {

                            }
                        }
                    }

                    for (int j = 0; j < dts1.Length; j++)
                    {
                        string datacolname = dts1[j]["COLLONGEXP"].ToString();
                        if (!MainData.Tables[0].Columns.Contains(datacolname))
                        {
                            continue;
                        }

                        string coldesc = dts1[j]["COLDESC"].ToString();
                        int x1 = int.Parse(dts1[j]["X"].ToString());
                        int y1 = int.Parse(dts1[j]["Y"].ToString());
                        string shid = dts1[j]["SHEETID"].ToString();

                        // Sheet-cell values match on cell position, record, sheet and column name.
                        // For X=3 and Y=5 the filter begins "CELLROW=3 AND CELLCOLUMN=5". Only the
                        // first matching row is used.
                        DataRow[] dr = catdt == null ? new DataRow[0] : catdt.Tables[0].Select("CELLROW=" + x1 + " AND CELLCOLUMN=" + y1 + " AND DATAID = '" + datano + "' AND OFSHEET = '" + shid + "' AND COLNAME = '" + datacolname + "'");
                        if (dr.Length > 0)
                        {
                            object cdt = dr[0]["COLVALUE"];

                            try
                            {
                                if (cdt != null && cdt != DBNull.Value)
                                {
                                    if (cdt.ToString() != "")
                                    {
                                        if (MainData.Tables[0].Columns[datacolname].DataType == typeof(double))
                                        {
                                            MainData.Tables[0].Rows[i][datacolname] = double.Parse(cdt.ToString().Trim());
                                        }
                                        else if (MainData.Tables[0].Columns[datacolname].DataType == typeof(DateTime))
                                        {
                                            MainData.Tables[0].Rows[i][datacolname] = DateTime.Parse(cdt.ToString().Trim()); ;
                                        }
                                        else
                                        {
                                            MainData.Tables[0].Rows[i][datacolname] = cdt;
                                        }
                                    }
                                }
                                else
                                {
                                    MainData.Tables[0].Rows[i][datacolname] = DBNull.Value;
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
                SubBar.Value = 0;
                // Captions from the @TRUECOL definitions are applied by position: the i-th
                // definition in INDEX order names the i-th table column. Their order must
                // therefore follow the query's column order.
                for (int i = 0; i < dts.Length; i++)
                {
                    string coldesc = dts[i]["COLDESC"].ToString();
                    MainData.Tables[0].Columns[i].Caption = coldesc;
                }

                // Unbinding and clearing the columns first makes gridView1 build its columns again
                // from the table, including the ones just added.
                gridControl1.DataSource = null;
                gridView1.Columns.Clear();
                gridControl1.DataSource = MainData.Tables[0];

                if (gridView1.Columns.ColumnByFieldName("ISCORRECT") != null)
                {
                    // The checked and unchecked values are converted to the column's own type, so
                    // an Int32 column compares against boxed int 1 and 0 rather than some other
                    // numeric type.
                    RepositoryItemCheckEdit equipCheckEdit = new RepositoryItemCheckEdit();
                    equipCheckEdit.ValueChecked = System.Convert.ChangeType(1, gridView1.Columns["ISCORRECT"].ColumnType);
                    equipCheckEdit.ValueUnchecked = System.Convert.ChangeType(0, gridView1.Columns["ISCORRECT"].ColumnType);
                    
                    equipCheckEdit.CheckStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.CheckStyles.Style32;
                    gridView1.Columns["ISCORRECT"].ColumnEdit = equipCheckEdit;
                }

                if (gridView1.Columns.ColumnByFieldName("TRYTYPE") != null)
                {
                    // TRYTYPE, PRJSORT and PRJMODE each get a GridEditor keyed by "table|column"
                    // and tied to gridView1, with editing, grouping, moving, resizing and sorting
                    // allowed. Each block runs only when the column is present.
                    GridEditor norml_display = new GridEditor();

                    norml_display.TableNameAndColName = "BIZ_CDR_PRJDATA|TRYTYPE";

                    norml_display.SourceView = gridView1;
                    gridView1.Columns["TRYTYPE"].ColumnEdit = norml_display;
                    gridView1.Columns["TRYTYPE"].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanEdit | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanGrouped | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanMoved | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanResizing | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSorted;
                }

                if (gridView1.Columns.ColumnByFieldName("PRJSORT") != null)
                {
                    GridEditor norml_display = new GridEditor();

                    norml_display.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJSORT";

                    norml_display.SourceView = gridView1;
                    gridView1.Columns["PRJSORT"].ColumnEdit = norml_display;
                    gridView1.Columns["PRJSORT"].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanEdit | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanGrouped | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanMoved | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanResizing | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSorted;
                }
                if (gridView1.Columns.ColumnByFieldName("PRJMODE") != null)
                {
                    GridEditor norml_display = new GridEditor();

                    norml_display.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJMODE";

                    norml_display.SourceView = gridView1;
                    gridView1.Columns["PRJMODE"].ColumnEdit = norml_display;
                    gridView1.Columns["PRJMODE"].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanEdit | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanGrouped | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanMoved | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanResizing | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSorted;
                }

                // Auto width is turned off so that the fixed 120-pixel widths set next are not
                // recalculated to fit the view.
                gridView1.OptionsView.ColumnAutoWidth = false;
                //适应列数据宽度
                for (int i = 0; i < gridView1.Columns.Count; i++)
                {
                    gridView1.Columns[i].Width = 120;
                }

                if (prjModeString == "64b3b18b-b7c9-489e-b376-8fc0dfc444de"
                        || prjModeString == "72d8b1c3-950b-43bf-9a69-02e44d84e21e"
                        || prjModeString == "6c569398-1ae4-4b95-a534-c9a8e5f41144"
                        || prjModeString == "3ce24a14-d9ab-4535-94db-3869ff89313e"
                        || prjModeString == "ff97e4d6-02f1-4a89-b7c6-698651f0cf9a"
                        || prjModeString == "5098b439-ee3b-4ef3-a452-0e039f458353"
                        || prjModeString == "28e7f274-0d3d-439c-ba8a-4d33bbc46486"
                        || prjModeString == "5bcfea34-48d6-45b7-ba75-d54313ad66f8")
                {
                    // For the listed modes, columns at positions 1 through 9 are hidden by setting
                    // their minimum width and width to 0. Positions past the end are skipped: with
                    // 5 columns, only positions 1 to 4 are hidden.
                    for (int i = 1; i < 10; i++)
                    {
                        if (gridView1.Columns.Count < (i+1))
                        {
                            continue;
                        }
                        gridView1.Columns[i].MinWidth = 0;
                        gridView1.Columns[i].Width = 0;
                    }

                    // The three SYS_COL_DFT_ fields are also hidden in these modes. Their names
                    // are compared after upper-casing, so any casing matches.
                    for (int i = 0; i < gridView1.Columns.Count; i++)
                    {
                        string fieldName =gridView1.Columns[i].FieldName;
                        if (fieldName.ToUpper() == "SYS_COL_DFT_MODEL"
                            || fieldName.ToUpper() == "SYS_COL_DFT_INNUM"
                            || fieldName.ToUpper() == "SYS_COL_DFT_OUTADD")
                        {
                            gridView1.Columns[i].MinWidth = 0;
                            gridView1.Columns[i].Width = 0;
                        }
                    }
                    
                }
                
                //ID 在Grid中不显示
                gridView1.Columns["ID"].MinWidth = 0;
                gridView1.Columns["ID"].Width = 0;
                
                if (gridView1.Columns.ColumnByFieldName("SCPT") != null)
                {
                    gridView1.Columns["SCPT"].MinWidth = 0;
                    gridView1.Columns["SCPT"].Width = 0;
                }

                // Each handler is removed before it is added, so calling this method again on the
                // same table or view leaves exactly one subscription for each event.
                MainData.Tables[0].ColumnChanging -= new DataColumnChangeEventHandler(DataManageBasic_ColumnChanging);
                MainData.Tables[0].ColumnChanging += new DataColumnChangeEventHandler(DataManageBasic_ColumnChanging);


                MainData.Tables[0].ColumnChanged -= new DataColumnChangeEventHandler(DataManageBasic_ColumnChanged);
                MainData.Tables[0].ColumnChanged += new DataColumnChangeEventHandler(DataManageBasic_ColumnChanged);
                gridView1.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
                gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);

                //画行号
                gridView1.CustomDrawRowIndicator -= new RowIndicatorCustomDrawEventHandler(gridView1_CustomDrawRowIndicator);
                gridView1.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(gridView1_CustomDrawRowIndicator);
            }
            catch (Exception ex)
            {
                // Any failure in the steps above ends here. The progress bar is reset and the
                // error message is shown.
                SubBar.Value = 0;
                MessageBoxs.ShowWarningMessage(ex.Message);
            }
        }

        public DataSet OpenAllDataNotBind(string sql)
        {
            string field = " BIZ_CDR_PRJDATA.DATANAME, BIZ_CDR_PRJDATA.TRYTYPE, BIZ_CDR_PRJDATA.DELEGATEDATE, BIZ_CDR_PRJDATA.NEWDATE, BIZ_CDR_PRJDATA.REPORTDATE, BIZ_CDR_PRJDATA.ISCORRECT, BIZ_CDR_PRJDATA.PRJMODE, BIZ_CDR_PRJDATA.PRJSORT, BIZ_CDR_PRJDATA.ID,BIZ_CDR_PRJDATA.SCPT ";
            
            sql = sql.Replace("@FIELD", field);
            DataSet MainData = DACClient.GetDataSet(sql);
            DataSet dts = MainData;

            // On a failed query, the grid is emptied so no stale rows remain on screen, and
            // callers get null.
            if (dts == null)
            {
                MessageBoxs.ShowWarningMessage("出错了！");
                gridControl1.DataSource = null;
                gridView1.Columns.Clear();
                return null;
            }

            if (dts.Tables[0].Rows.Count == 0)
            {
                gridControl1.DataSource = null;
                gridView1.Columns.Clear();
                return dts;
            }

            for (int i = 0; i < dts.Tables[0].Rows.Count; i++)
            {
                string ret = dts.Tables[0].Rows[i]["ID"].ToString();
                // Blank ISCORRECT values become 0 here as well, before any template data is
                // loaded.
                if (dts.Tables[0].Rows[i]["ISCORRECT"].ToString() == "")
                {
                    dts.Tables[0].Rows[i]["ISCORRECT"] = 0;
                }
            }

            // Every column of the new result is tagged @TRUECOL, which the loader later relies on
            // to tell query columns from added ones.
            for (int i = 0; i < dts.Tables[0].Columns.Count; i++)
            {
                dts.Tables[0].Columns[i].ExtendedProperties.Add("TYPEFLAG", "@TRUECOL");
            }
            for (int i = 0; i < dts.Tables[0].Columns.Count; i++)
            {
                // Captions come from BizCommon's description for each BIZ_CDR_PRJDATA column name.
                string headtext = BizCommon.GetColDesc("BIZ_CDR_PRJDATA", dts.Tables[0].Columns[i].ColumnName);
                dts.Tables[0].Columns[i].Caption = headtext;
            }
            // Runs after the captions are set and before template columns are added, so an
            // override sees only the query's own columns.
            SetCorrectBackColor();


            //机型是否只有模板
            bool onlyIsOnTemplateFlg = OnlyOnTemplate(dts.Tables[0]);
            // Template columns are added only when every row shares the first row's PRJMODE. A
            // mixed result is returned with the query columns alone. Both branches return the same
            // set.
            if (onlyIsOnTemplateFlg)
            {
                LoadOutDataNotBind(dts);
                return dts;
            }
            else
            {
                return dts;
            }
        }

        /// <summary>
        /// 加载栅格设置回调
        /// </summary>
        protected virtual void SetCorrectBackColor()
        { }

        /// <summary>
        /// Gathers appearance data and adds template columns like LoadOutData, but does not bind
        /// the grid or change the view. Its column and value handling depends on each definition's
        /// PrjStatus flag. As in LoadOutData, MainData needs at least one row, and failures are
        /// swallowed after resetting the progress bar.
        /// </summary>
        private void LoadOutDataNotBind(DataSet MainData)
        {
            ToolStripProgressBar SubBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_SUBPROGRESSBAR"] as ToolStripProgressBar;
            
            try
            {
                if (SubBar == null)
                {
                    SubBar = new ToolStripProgressBar();
                }

                string iside1 = MainData.Tables[0].Rows[0]["PRJMODE"].ToString();
                string pid = MainData.Tables[0].Rows[0]["SCPT"].ToString();

                GridViewSet = CellLoaderUtility.GetGridViewSet(pid, iside1);
               

                // catdt1 collects every record's appearance set in the same way as dtOutView in
                // LoadOutData. It stays null when no record reports data.
                DataSet catdt1 = null;                
                string strSql = " select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS, SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA  WHERE 1<>1";
                DataSet dtDbNameSet = DACClient.GetDataSet(strSql);

                string wmsg = "";
                bool isHasOuterView = false;
                for (int u = 0; u < MainData.Tables[0].Rows.Count; u++)
                {
                    string dataId = MainData.Tables[0].Rows[u]["ID"].ToString();
                    DataSet dtOutViewTmp = CellLoaderUtility.GetOutViewSet(dataId, out isHasOuterView);
                    if (isHasOuterView)
                    {
                        #region 有外观数据
                        if (dtOutViewTmp != null)
                        {
                            if (catdt1 == null)
                            {
                                catdt1 = dtOutViewTmp;
                            }
                            else
                            {
                                catdt1.Merge(dtOutViewTmp);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 表格式模板数据
                        // The same stored-data check as in LoadOutData: a hit shows ConverOutData
                        // modally and ends the method before any columns are added.
                        if (GridViewSet.Tables[1].Rows.Count > 0)
                        {
                            string msql = "select id from BIZ_CDR_OUTVIEWDATA  where dataid = '" + dataId.Replace("'", "''") + "'";
                            Object m = DACClient.ExcuteScalar(msql);
                            if (m != null)
                            {
                                ConverOutData das = new Dialog.ConverOutData();
                                das.ShowDialog();
                                return;
                            }
                        }
                        #endregion
                    }
                }
              

                DataSet catdt = catdt1;
                DataRow[] dts = GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'", "INDEX");
                DataRow[] dt = GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                DataRow[] dts1 = GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");

                // Every untagged column is marked @TRUECOL, so the columns added below are the
                // only ones carrying other tags.
                for (int tab = 0; tab < MainData.Tables[0].Columns.Count; tab++)
                {
                    if (!MainData.Tables[0].Columns[tab].ExtendedProperties.Contains("TYPEFLAG"))
                    {
                        MainData.Tables[0].Columns[tab].ExtendedProperties.Add("TYPEFLAG", "@TRUECOL");
                    }
                }

                for (int j = 0; j < dt.Length; j++)
                {

                   
                    string datacolname = dt[j]["COLLONGEXP"].ToString();
                    // A blank PrjStatus counts as False. Boolean.Parse accepts "True" or "False"
                    // in any case, and any other text throws into the outer catch.
                    string PjatData = dt[j]["PrjStatus"].ToString();
                    if (PjatData == "")
                    { PjatData = "False"; }
                    bool pjstatus = Boolean.Parse(PjatData);
                    
                    // Columns that already exist are skipped and keep their existing tag, whereas
                    // LoadOutData retags them.
                    if (MainData.Tables[0].Columns.Contains(datacolname))
                    {
                        continue;
                    }
                    string coldesc = dt[j]["COLDESC"].ToString();
                    // The column type comes from DATATYPE. If it is empty or cannot be used, the
                    // column stays string.
                    DataColumn dc = new DataColumn(datacolname, typeof(string));
                    try
                    {
                        string datatype = dt[j]["DATATYPE"].ToString();
                        if (datatype != "")
                        {
                            Type dtype = Type.GetType(datatype);
                            dc = new DataColumn(datacolname, dtype);
                        }
                       

                    }
                    catch
                    { }
                    dc.Caption = coldesc;
                    MainData.Tables[0].Columns.Add(dc);
                    dc.ExtendedProperties.Add("TYPEFLAG", "@OUTERCOL");
                   
                }

                for (int j = 0; j < dts1.Length; j++)
                {
                    string datacolname = dts1[j]["COLLONGEXP"].ToString();

                    string PjatData = dts1[j]["PrjStatus"].ToString();
                    if (PjatData == "")
                    { PjatData = "False"; }
                    bool pjstatus = Boolean.Parse(PjatData);
                    
                    if (MainData.Tables[0].Columns.Contains(datacolname))
                    {
                        continue;
                    }
                    string coldesc = dts1[j]["COLDESC"].ToString();

                    // Sheet-cell columns are created only for definitions whose PrjStatus is true.
                    if (pjstatus==true)
                    {

                        DataColumn dc = new DataColumn(datacolname, typeof(string));
                        try
                        {
                            string datatype = dts1[j]["DATATYPE"].ToString();
                            if (datatype != "")
                            {
                                Type dtype = Type.GetType(datatype);
                                dc = new DataColumn(datacolname, dtype);
                            }


                        }
                        catch
                        { }
                        dc.Caption = coldesc;
                        MainData.Tables[0].Columns.Add(dc);
                        dc.ExtendedProperties.Add("TYPEFLAG", "@CELLCOL");
                    }
                    
                }

                

                
                // One progress step per record, as in LoadOutData.
                SubBar.Maximum = MainData.Tables[0].Rows.Count;
                for (int i = 0; i < MainData.Tables[0].Rows.Count; i++)
                {
                    SubBar.Value = i + 1;
                    string datano = MainData.Tables[0].Rows[i]["ID"].ToString();

                    //判断是否环路执行件
                    if (MainData.Tables[0].Rows[i]["ISCORRECT"].ToString() == "")
                    {
                        MainData.Tables[0].Rows[i]["ISCORRECT"] = 0;
                    }

                    // Every appearance row stored for the record is considered, and each is
                    // written to the column named by its own COLNAME if that column exists.
                    DataRow[] dr = catdt == null ? new DataRow[0] : catdt.Tables[0].Select("DATAID = '" + datano + "'");
                    for (int k = 0; k < dr.Length; k++)
                    {
                        string colname = dr[k]["COLNAME"].ToString();

                        string PjatData = FindPrjStatus(dt, colname);
                        if (PjatData == "")
                        { PjatData = "False"; }
                        bool pjstatus = Boolean.Parse(PjatData);

                        object cdt = dr[k]["COLVALUE"];

                        // When PrjStatus is true, the raw stored value is written as is. Otherwise
                        // it is converted to the column's double or DateTime type first. In both
                        // cases DBNull clears the cell, an empty string leaves it unchanged, and a
                        // failed write is ignored.
                        if (pjstatus == true)
                        {
                            if (MainData.Tables[0].Columns.Contains(colname))
                            {
                                try
                                {
                                    if (cdt != null && cdt != DBNull.Value)
                                    {
                                        if (cdt.ToString() != "")
                                        {
                                            MainData.Tables[0].Rows[i][colname] = cdt;
                                        }
                                    }
                                    else
                                    {
                                        MainData.Tables[0].Rows[i][colname] = DBNull.Value;
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                        else
                        {

                            if (MainData.Tables[0].Columns.Contains(colname))
                            {
                                try
                                {
                                    if (cdt != null && cdt != DBNull.Value)
                                    {
                                        if (cdt.ToString() != "")
                                        {
                                            if (MainData.Tables[0].Columns[colname].DataType == typeof(double))
                                            {
                                                MainData.Tables[0].Rows[i][colname] = double.Parse(cdt.ToString().Trim());
                                            }
                                            else if (MainData.Tables[0].Columns[colname].DataType == typeof(DateTime))
                                            {
                                                MainData.Tables[0].Rows[i][colname] = DateTime.Parse(cdt.ToString().Trim()); ;
                                            }
                                            else
                                            {
                                                MainData.Tables[0].Rows[i][colname] = cdt;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MainData.Tables[0].Rows[i][colname] = DBNull.Value;
                                    }
                                }
                                catch
                                { }
                            }
                            
                        }
                    }

                    // Sheet-cell values are matched only on cell position, record and sheet, not
                    // on name. Each matching row is written to the column named by its own
                    // COLNAME.
                    for (int j = 0; j < dts1.Length; j++)
                    {
                        string datacolname = dts1[j]["COLLONGEXP"].ToString();

                        string PjatData = dts1[j]["PrjStatus"].ToString();
                        if (PjatData == "")
                        { PjatData = "False"; }
                        bool pjstatus = Boolean.Parse(PjatData);
                        
                        if (!MainData.Tables[0].Columns.Contains(datacolname))
                        {
                            continue;
                        }

                        string coldesc = dts1[j]["COLDESC"].ToString();
                        int x1 = int.Parse(dts1[j]["X"].ToString());
                        int y1 = int.Parse(dts1[j]["Y"].ToString());
                        string shid = dts1[j]["SHEETID"].ToString();

                        DataRow[] drs = catdt == null ? new DataRow[0] : catdt.Tables[0].Select("CELLROW=" + x1 + " AND CELLCOLUMN=" + y1 + " AND DATAID = '" + datano + "' AND OFSHEET = '" + shid + "'");

                        for (int dx = 0; dx < drs.Length; dx++)
                        {

                            string colname = drs[dx]["COLNAME"].ToString();
                            object cdt = drs[dx]["COLVALUE"];
                            // On the PrjStatus-true path there is no check that the column exists.
                            // A write to a missing column throws and is skipped by the catch.
                            if (pjstatus==true)
                            {
                                try
                                {
                                    if (cdt != null && cdt != DBNull.Value)
                                    {
                                        if (cdt.ToString() != "")
                                        {
                                            MainData.Tables[0].Rows[i][colname] = cdt;
                                    
                                        }
                                    }
                                    else
                                    {
                                        MainData.Tables[0].Rows[i][colname] = DBNull.Value;
                                    }
                                }
                                catch
                                { }
                            }
                            else
                            {
                                if (MainData.Tables[0].Columns.Contains(colname))
                                {
                                    try
                                    {
                                        if (cdt != null && cdt != DBNull.Value)
                                        {
                                            if (cdt.ToString() != "")
                                            {
                                                if (MainData.Tables[0].Columns[colname].DataType == typeof(double))
                                                {
                                                    MainData.Tables[0].Rows[i][colname] = double.Parse(cdt.ToString().Trim());
                                                }
                                                else if (MainData.Tables[0].Columns[colname].DataType == typeof(DateTime))
                                                {
                                                    MainData.Tables[0].Rows[i][colname] = DateTime.Parse(cdt.ToString().Trim()); ;
                                                }
                                                else
                                                {
                                                    MainData.Tables[0].Rows[i][colname] = cdt;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MainData.Tables[0].Rows[i][colname] = DBNull.Value;
                                        }
                                    }
                                    catch
                                    { }
                                }                                
                            }

                            
                        }
                        
                    }
                }
                SubBar.Value = 0;
                // Captions from @TRUECOL definitions are applied by position, as in LoadOutData,
                // but only for definitions whose PrjStatus is true.
                for (int i = 0; i < dts.Length; i++)
                {
                    string pjatData = dts[i]["PrjStatus"].ToString();
                    if (pjatData == "")
                    { pjatData = "False"; }
                    bool pjstatus = Boolean.Parse(pjatData);
                    if (pjstatus == true)
                    {
                        string coldesc = dts[i]["COLDESC"].ToString();                      
                        MainData.Tables[0].Columns[i].Caption = coldesc;
                    }
                    
                    
                }

            }
            catch
            {
                // All failures end here with only the progress bar reset. MainData keeps whatever
                // columns and values were added before the exception.
                SubBar.Value = 0;
            }
        }
        
        /// <summary>
        /// 只有模板补捉机型的工程.
        /// </summary>
        /// <param name="t"></param>
        /// <returns> false--非只有模板补捉机型的工程.true--只有模板捕捉机型的工程</returns>
        private bool OnlyOnTemplate(DataTable t)
        {
            // ret holds only the first row's PRJMODE. The first row whose mode differs returns
            // false. An empty table, or one where every row has the same mode, returns true. For
            // example, modes A, A, B return false at the third row.
            List<string> ret = new List<string>();
            foreach (DataRow dr in t.Rows)
            {
                string s = dr["PRJMODE"].ToString();
                if (ret.Count == 0)
                {
                    ret.Add(s);
                }
                // 如果机型表中不包含，则意味着一定存在补捉模板的机型！！！
                if (ret.Count>0 &&!ret.Contains(s))
                {
                    return false;
                }
            }
            return true;
        }

        private static string FindPrjStatus(DataRow[] defs, string colname)
        {
            foreach (DataRow def in defs)
            {
                if (def["COLLONGEXP"].ToString() == colname)
                {
                    return def["PrjStatus"].ToString();
                }
            }
            return "";
        }
    }
}
