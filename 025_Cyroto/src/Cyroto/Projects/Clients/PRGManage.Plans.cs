/*
 * Loads and edits construction-progress plans for the contract given by prj and pct. OpenPlanData
 * fills Grid_MainPlan with that contract's plans. AddLan creates a plan row and lets the user fill
 * it in through OpenRowDialog. LoadSubPlan builds the Grid_SubPlan tree for the plan focused in
 * Grid_MainPlan, merging four query results per item code into one DataTable; that table's column
 * order fixes the grid column indices that the permission block and CheckPlanTotal read later.
 * CheckPlanTotal and CheckPRGTotal colour over-limit rows red on the grids that are already
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Auths.Runtime;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.Controls.Tab;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Projects.Progress;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Editors;
using C1.Win.C1FlexGrid;

namespace Cyroto.Projects.Clients
{
    /// <summary>
    /// 功能：日工程量填报 管理
    /// </summary>
    public partial class PRGManage : ControlStandard
    {
        #region Methods

        #region private Methods

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'B
            // becomes O''B; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 加载分项工程计划
        /// </summary>
        /// <returns></returns>
        protected virtual void LoadSubPlan()
        {
            // Nothing happens unless the selected tree node carries a Selection, and only an @LST
            // node goes on to load data.
            if (!(TreeView_List.SelectedNode.Tag is Selection)) return;
            Selection sel = TreeView_List.SelectedNode.Tag as Selection;
            if (sel.TypeFlag != "@LST")
            {
                //如果不是选择的清单节点，提示用户
                this.ShowWarningMessage("为了加快数据的加载速度，提高工作效率，请在清单树上选中特定建筑物节点或者清单节点，然后点击“刷新”按钮。正确的操作：在清单树上选中合同段节点-->在计划编制选项卡选择计划-->选中特定建筑物或者清单-->刷新");
                return;
            }
            // The item code is cut to the length BizCommon reports for BIZ_PRG_PARTLIST.CODE level
            // 1, so every query below matches all items under that top-level prefix. Substring
            // throws if the selected code is shorter than that length.
            string code = sel.Value;
            int len = BizCommon.GetCodeLength("BIZ_PRG_PARTLIST", "CODE", 1);
            code = code.Substring(0, len);
            // The plan comes from the focused Grid_MainPlan row, so a plan row must be focused
            // before this runs.
            DataRow rowCurent = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
            string starttm = rowCurent["STARTTM"].ToString();
            string endtm = rowCurent["ENDTM"].ToString();
            string contCode = rowCurent["OFCONT"].ToString();
            // A plan that belongs to another contract is refused, so that items of one contract
            // are not shown under another contract's plan.
            if (contCode != pct)
            {
                MessageBoxs.ShowWarningMessage
                       ("您无法设置计划明细。您当前编制的计划明细所属合同与您选择的计划所属合同不一致。请您重新在“计划编制”选项卡选中特定的计划后再做此操作。");
                return;

            }
            // The edit flag is true when the plan is read-only. It is set once today is past the
            // plan's ENDTM date, and later it locks the four quantity columns.
            bool edit = false;
            //判断计划是否在有效期内 
            if (DateTime.Today > DateTime.Parse(endtm).Date)
            {
                edit = true;
                ShowWarningMessage("您选中的当前计划已经过期，您只能查看该计划的数据，不能编辑。");
            }
            string planid = rowCurent["ID"].ToString();
            // PLANID is kept on the control so other code can tell which plan the item grid
            // belongs to.
            this.PLANID = planid;
            string strSql =
                    "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + EscapeSqlText(prj) +
                    "' AND OFCONT = '" + EscapeSqlText(pct) + "' AND CODE LIKE '" + EscapeSqlText(code) + "%' ORDER BY CODE";

            // Item list: every BIZ_PRG_PARTLIST row under the code prefix, ordered by CODE so that
            // parents come before their children in the tree built below. SANCTIONNUM is aliased
            // to ORIGINALNUM, which frees that name for the plan column added later.
            object value = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", strSql);
            DataSet spd = value as DataSet;

            //查询当前计划的当前分部工程下分项工程
            strSql = "select OFSUBCT,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM FROM BIZ_PRG_MPLAN where OFPRJ = '" + EscapeSqlText(prj) +
               "' AND OFCT = '" + EscapeSqlText(pct) + "' AND OFPLAN = '" + EscapeSqlText(planid) + "' AND OFSUBCT LIKE '" + EscapeSqlText(code) + "%' ORDER BY OFSUBCT";
            // The quantities already planned for this plan, one row per OFSUBCT, which supply the
            // four 本期计划 columns.
            value = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", strSql);
            DataSet dsSubPlan = value as DataSet;

            //查询上期末完成数量
            strSql = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + EscapeSqlText(prj) +
                   "' AND OFCT = '" + EscapeSqlText(pct) + "' AND STARTTM < '" + EscapeSqlText(starttm) + "' AND OFSUBCT LIKE '" + EscapeSqlText(code) + "%'" +
                  " GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
            // Sum of BIZ_PRG_PRG.SANCTIONNUM over records whose STARTTM is earlier than this
            // plan's start, grouped by item, which gives the amount completed before the plan.
            value = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", strSql);
            DataSet ds = value as DataSet;

            //查询当前计划的最新的日工程量数据
            strSql = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + EscapeSqlText(prj) +
                  "' AND OFCT = '" + EscapeSqlText(pct) +  "' AND OFSUBCT LIKE '" + EscapeSqlText(code) + "%'" +
                 " GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
            // The same sum with no date limit, which gives the cumulative amount for each item.
            value = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", strSql);
            DataSet dsTemp = value as DataSet;

            // The added columns sit after the seven queried ones, so the columns are
            // ORIGINALNUM=4, UPPERNUM=7, TOTALNUM=8, PERCENT=9 and
            // STRENGTHNUM..SANCTIONNUM=10..13. The headers, widths, permission indices and
            // CheckPlanTotal all rely on this order.
            spd.Tables[0].Columns.Add(new DataColumn("UPPERNUM", typeof(decimal)));
            spd.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(decimal)));
            spd.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(string)));//百分比
            spd.Tables[0].Columns.Add(new DataColumn("STRENGTHNUM", typeof(decimal)));
            spd.Tables[0].Columns.Add(new DataColumn("VERIFYNUM", typeof(decimal)));
            spd.Tables[0].Columns.Add(new DataColumn("APPROVENUM", typeof(decimal)));
            spd.Tables[0].Columns.Add(new DataColumn("SANCTIONNUM", typeof(decimal)));
            for (int i = 0; i < spd.Tables[0].Rows.Count; i++)//为分项工程添加扩展列
            {
                string code2 = spd.Tables[0].Rows[i]["CODE"].ToString();
                string originalNum = spd.Tables[0].Rows[i]["ORIGINALNUM"].ToString();

                // An item whose code is the prefix of another item's code has children and is
                // skipped. With codes 01 and 0101, the pattern 01% matches both rows, so 01 is
                // left empty, while 0101 matches only itself and is filled.
                DataRow[] drs = spd.Tables[0].Select("CODE LIKE '" + code2 + "%'");
                if (drs.Length > 1)
                {
                    continue;
                }


                // Only leaf codes go into DetailCodes, and the grid loop below uses that list to
                // decide which rows stay editable.
                if (!DetailCodes.Contains(code2))
                {
                    DetailCodes.Add(code2);
                }

                //本期计划
                drs = dsSubPlan.Tables[0].Select("OFSUBCT = '" + code2 + "'");
                // Items with no row in this plan keep DBNull in the four plan columns.
                if (drs.Length > 0)
                {
                    spd.Tables[0].Rows[i]["STRENGTHNUM"] = drs[0]["STRENGTHNUM"];
                    spd.Tables[0].Rows[i]["VERIFYNUM"] = drs[0]["VERIFYNUM"];
                    spd.Tables[0].Rows[i]["APPROVENUM"] = drs[0]["APPROVENUM"];
                    spd.Tables[0].Rows[i]["SANCTIONNUM"] = drs[0]["SANCTIONNUM"];

                }


                //上期末完成
                drs = ds.Tables[0].Select("OFSUBCT = '" + code2 + "'");


                // Without a match, UPPERNUM stays DBNull; the local 0 is never written.
                object upperComp = 0; //上期末完成
                if (drs.Length > 0)
                {
                    upperComp = drs[0]["SANCTIONNUM"];
                    spd.Tables[0].Rows[i]["UPPERNUM"] = upperComp;
                }

                //累计
                drs = dsTemp.Tables[0].Select("OFSUBCT = '" + code2 + "'");


                // Without a match, total stays 0, and the percentage test below then skips the
                // row.
                object total = 0;
                if (drs.Length > 0)
                {
                    total = drs[0]["SANCTIONNUM"];
                    spd.Tables[0].Rows[i]["TOTALNUM"] = total;
                }

                //百分比

                if (originalNum.Trim() != "0" && originalNum.Trim() != "" &&
                    total.ToString() != "" && total.ToString() != "0")
                {
                    double org = double.Parse(originalNum);
                    // This catches totals such as 0.00 that pass the text test but parse to zero,
                    // so the division below never divides by zero.
                    if (org == 0) continue;
                    // Example: cumulative 25 against a total of 200 gives 25 / 200 * 100 = 12.5,
                    // stored as 12.5%. With the .## format a value below 1 has no leading zero, so
                    // 0.5 shows as .5%.
                    decimal d = decimal.Parse(total.ToString()) / decimal.Parse(originalNum) * 100;
                    string percent = d.ToString(".##") + "%";
                    spd.Tables[0].Rows[i]["PERCENT"] = percent;
                }

            }

            //设置列的属性
            Grid_SubPlan.Cols.Fixed = 0;
            // One grid column for each DataTable column (14), so the grid and table indices match
            // one to one.
            Grid_SubPlan.Cols.Count = spd.Tables[0].Columns.Count;
            //设置行数量
            Grid_SubPlan.Rows.Count = 1;
            //构造树结构
            Grid_SubPlan.Tree.Column = 2;
            // Tree.Column 2 is DESCRIPTION, so the expand symbols and lines are drawn beside the
            // item name.
            Grid_SubPlan.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines | TreeStyleFlags.LeftLines;
            Grid_SubPlan.Tree.LineColor = Color.DarkBlue;
            //修改表头数据 为每行数据添加节点
            for (int i = 0; i < spd.Tables[0].Rows.Count; i++)
            {
                string code2 = spd.Tables[0].Rows[i]["CODE"].ToString();

                object[] objs = spd.Tables[0].Rows[i].ItemArray;

                // Rows.Count was reset to the header row, and AddItem appends, so table row i ends
                // up as grid row i + 1.
                Grid_SubPlan.AddItem(objs);
                Row row = Grid_SubPlan.Rows[i + 1];
                row.IsNode = true;
                if (!DetailCodes.Contains(code2))
                {
                    // Parent rows, whose codes are not in DetailCodes, cannot be edited at all,
                    // whatever the column rules say.
                    row.AllowEditing = false;
                }

                bool isLeaf = false;
                // The tree depth comes from the code's level in BIZ_PRG_PARTLIST, so indentation
                // follows the coding scheme and not the row order.
                row.Node.Level = BizCommon.GetCodeLevel("BIZ_PRG_PARTLIST", "CODE", code2, ref isLeaf);
            }

            // The header texts follow the DataTable column order one to one, and the number of
            // texts has to stay equal to the column count.
            StringCollection sc = new StringCollection();
            sc.Add("ID");
            sc.Add("编码");
            sc.Add("名称");
            sc.Add("编号");
            sc.Add("总量");
            sc.Add("计量单位");
            sc.Add("单价");
            sc.Add("上期末完成");
            sc.Add("累计完成");
            sc.Add("百分比");
            sc.Add("本期计划");
            sc.Add("本期计划审核数量");
            sc.Add("本期计划审批数量");
            sc.Add("本期计划核准数量");

            for (int i = 0; i < sc.Count; i++)
            {
                Grid_SubPlan.Rows[0][i] = sc[i];
            }


            // ID and CODE are hidden but stay in the grid, because CheckPlanTotal and the row
            // lookups depend on fixed indices.
            Grid_SubPlan.Cols[0].Visible = false;
            Grid_SubPlan.Cols[1].Visible = false;

            Grid_SubPlan.Cols[2].Width = 160;
            Grid_SubPlan.Cols[3].Width = 60;
            Grid_SubPlan.Cols[4].Width = 60;
            Grid_SubPlan.Cols[5].Width = 40;
            Grid_SubPlan.Cols[6].Width = 40;
            Grid_SubPlan.Cols[7].Width = 60;
            Grid_SubPlan.Cols[8].Width = 60;
            Grid_SubPlan.Cols[9].Width = 60;
            // Five frozen columns keep the item identity and total in view while the quantity
            // columns scroll.
            Grid_SubPlan.Cols.Frozen = 5;
            //检查权限
            for (int i = 0; i < Grid_SubPlan.Cols.Count; i++)
            {
                // With 14 columns, Count - i > 4 holds for i up to 9, so columns 0–9 are
                // read-only. Columns 10–13 are editable unless the plan has expired.
                if (Grid_SubPlan.Cols.Count - i > 4)
                {
                    Grid_SubPlan.Cols[i].AllowEditing = false;
                }
                else
                {
                    if (edit)
                    {
                        Grid_SubPlan.Cols[i].AllowEditing = false;
                    }
                    else
                    {
                        Grid_SubPlan.Cols[i].AllowEditing = true;
                    }
                }
            }
            // The column permissions can only take rights away: editing turns off when PermitEdit
            // is false, and the column hides when PermitSee is false, on top of the expiry rule
            // above.
            ColumnAuthType cai = null;
            cai = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_MPLAN", "STRENGTHNUM");
            if (!cai.PermitEdit)
            {
                Grid_SubPlan.Cols[10].AllowEditing = false;
            }
            if (!cai.PermitSee)
            {
                Grid_SubPlan.Cols[10].Visible = false;
            }
            cai = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_MPLAN", "VERIFYNUM");
            if (!cai.PermitEdit)
            {
                Grid_SubPlan.Cols[11].AllowEditing = false;
            }
            if (!cai.PermitSee)
            {
                Grid_SubPlan.Cols[11].Visible = false;
            }

            cai = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_MPLAN", "APPROVENUM");
            if (!cai.PermitEdit)
            {
                Grid_SubPlan.Cols[12].AllowEditing = false;
            }
            if (!cai.PermitSee)
            {
                Grid_SubPlan.Cols[12].Visible = false;
            }
            cai = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_MPLAN", "SANCTIONNUM");
            if (!cai.PermitEdit)
            {
                Grid_SubPlan.Cols[13].AllowEditing = false;
            }
            if (!cai.PermitSee)
            {
                Grid_SubPlan.Cols[13].Visible = false;
            }

            // AcceptChanges marks the filled-in values as original, so the merged data does not
            // show up as pending changes. The plan id is stored in the grid's Tag.
            spd.AcceptChanges();
            PlanDataSet = spd;
            Grid_SubPlan.Tag = planid;
        }

        /// <summary>
        /// 打开对应的计划文档数据
        /// </summary>
        protected virtual DataSet OpenPlanData(TreeNode SelectedNode)
        {
            // Data is returned only for a Selection node of type @PCT; every other case returns
            // null without touching the grid.
            if (!(SelectedNode.Tag is Selection)) return null;

            Selection sel = SelectedNode.Tag as Selection;
            string typeFlag = sel.TypeFlag;
            if (typeFlag != "@PCT") return null; //求计划的情况下才加载数据出来


            // The grid columns are rebuilt from GetPlanMainCols before querying, because
            // Grid_MainPlan.SelectColumns below comes from that layout.
            Dictionary<string, ColumViewStruct> planMainCols = GetPlanMainCols();
            if (planMainCols == null) return null;
            ColumViewStruct[] cvs = new ColumViewStruct[planMainCols.Count];
            planMainCols.Values.CopyTo(cvs, 0);
            Grid_MainPlan.DeSerialize(cvs);

            string filter = "BIZ_PRG_PLANMAIN.OFPRJ = '" + EscapeSqlText(prj) + "' AND BIZ_PRG_PLANMAIN.OFCONT = '" + EscapeSqlText(pct) + "'";
            // Sorted newest first by STARTTM, so the most recent plan is at the top.
            string sort = "BIZ_PRG_PLANMAIN.STARTTM DESC";
            string tablename = "BIZ_PRG_PLANMAIN";
            string sql = "select " + Grid_MainPlan.SelectColumns + " from " + tablename + " ";
            if (!string.IsNullOrEmpty(filter))
            {
                sql = sql + " where " + filter;
            }
            if (!string.IsNullOrEmpty(sort))
            {
                sql = sql + " Order by " + sort;
            }
            object value = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", sql);
            DataSet ds = value as DataSet;


            Grid_MainPlan.SetValues(ds);

            SetColLength(cvs);

            // Deleting is allowed only when a plan row is focused and the plan tab is the one
            // showing.
            if (Grid_MainPlan.Grid_View.FocusedRowHandle >= 0)
            {
                if (Equals(tab.SelectedItem, TabPage_PlanMain))
                {
                    this.SetToolItemEnable("@DEL", true, true);
                }
                else
                {
                    this.SetToolItemEnable("@DEL", false, false);
                }
            }
            else
            {
                this.SetToolItemEnable("@DEL", false, false);
            }
            return ds;
        }

        /// <summary>
        /// 填充行到列值字典
        /// </summary>
        /// <param name="RowHandle"></param>
        protected virtual Dictionary<string, ColumViewStruct> SetRowValueToDic(int RowHandle, Dictionary<string, ColumViewStruct> ColDic)
        {
            // Each row column's Caption is used as the key into ColDic, so every caption has to
            // exist there; a missing key makes the Dictionary indexer throw.
            DataRow row = Grid_MainPlan.Grid_View.GetDataRow(RowHandle);
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                string Cname = row.Table.Columns[i].Caption;

                ColumViewStruct cvs = ColDic[Cname];
                object value = row[i];
                cvs.Value = value;
                // Writing the entry back keeps the new Value in the dictionary whether
                // ColumViewStruct is a value type or a reference type.
                ColDic[Cname] = cvs;
            }
            return ColDic;
        }

        /// <summary>
        /// 添加行表单
        /// </summary>
        /// <param name="Grid">表格控件</param>
        /// <param name="colDic">列字典,如果列表没有初始化，则设置参数自动取列字典</param>
        /// <param name="CurrentRow">当前行</param>
        /// <param name="OutValues">输出值</param>
        /// <returns>操作成功返回真，否则返回假</returns>
        protected virtual bool OpenRowDialog(GridControl Grid, Dictionary<string, ColumViewStruct> colDic,
            DataRow CurrentRow, Dictionary<string, object> OutValues)
        {
            // The dialog is filled in from the focused row, not from CurrentRow. For a new plan,
            // the focused row is the one Grid_MainPlan.New just created.
            colDic = SetRowValueToDic(Grid.Grid_View.FocusedRowHandle, colDic);
            CardDialogBasic cardDialog = new CardDialogBasic();
            cardDialog.ShowDialog(colDic);

            // A cancelled dialog returns false and leaves CurrentRow unchanged; the caller then
            // decides what to do with the row.
            if (cardDialog.DialogResult != DialogResult.OK) return false;

            Dictionary<string, ColumViewStruct> dic = cardDialog.ReturnValue as Dictionary<string, ColumViewStruct>;

            DataTable table = Grid.Grid_Control.DataSource as DataTable;
            DataRow row = CurrentRow;

            Grid.NowEditState = EditState.Modify;
            //取值到行
            for (int i = 0; i < Grid.Grid_View.Columns.Count; i++)
            {
                // Dialog keys have the form TABLE.FIELD in upper case. Values are written to
                // row[i] by the grid column's index, so grid column order has to match the
                // DataRow's column order. Fields whose W is 0 are not copied back.
                string name = table.TableName.ToUpper() + "." + Grid.Grid_View.Columns[i].FieldName;
                if (dic.ContainsKey(name))
                {
                    ColumViewStruct cvs = dic[name];
                    if (cvs.W != 0)
                    {
                        row[i] = cvs.Value;
                    }
                }
            }

            //新增的操作状态，顺便埋字段值,所有的地方都要记录状态
            row["SCCT"] = 2;
            // If SCAP is empty or not a number, parsing fails and the value stays 1. Either way
            // SCAP goes up by 0.0001, e.g. 2.5 becomes 2.5001, and an empty value becomes 1.0001.
            string scapText = row["SCAP"].ToString();
            double dou = 1;
            try
            {
                dou = double.Parse(scapText);
            }
            catch
            {
            }
            dou = dou + 0.0001;
            //增加0.0001，使数量微妙变化
            row["SCAP"] = dou;

            row["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
            row["SCTS"] = DateTime.Now;


            //编辑的时候原来的数据要赋值回去
            if (OutValues != null)
            {
                string[] keys = new string[OutValues.Count];
                OutValues.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    row[keys[i]] = OutValues[keys[i]];
                }
            }


            // SaveUpdate runs only on the OK path, so a cancelled dialog never saves.
            Grid.SaveUpdate();
            Grid.NowEditState = EditState.Save;

            return true;

        }

        /// <summary>
        /// 增加对象
        /// </summary>
        protected virtual void AddLan()
        {
            // An empty pct means no contract is chosen, so nothing is created.
            if (pct == "") return;
            Dictionary<string, ColumViewStruct> temp = GetPlanMainCols();
            if (temp == null) return;
            Dictionary<string, object> outs = new Dictionary<string, object>();

            DataRow row = Grid_MainPlan.New();

            Grid_MainPlan.NowEditState = EditState.Modify;
            // A new plan covers the current week, from Monday to Sunday.
            row["STARTTM"] = BizCommon.GetCurrentWeekDate(System.DayOfWeek.Monday).ToShortDateString();
            row["ENDTM"] = BizCommon.GetCurrentWeekDate(System.DayOfWeek.Sunday).ToShortDateString();

            row["STRENGTHMAN"] = ClientLoginInfos.ClientLoginInfo.UserName;

            // OFPRJ and OFCONT are forced in after the dialog through OpenRowDialog's OutValues,
            // so the new plan always belongs to the current prj and pct.
            outs.Add("OFPRJ", prj);
            outs.Add("OFCONT", pct);

            bool succ = OpenRowDialog(Grid_MainPlan, temp, row, outs);

            if (!succ)
            {
                // When the dialog is cancelled, the blank row made by New is removed again, so no
                // empty plan stays in the grid.
                Grid_MainPlan.DeleteSilence();
            }
            else Grid_MainPlan.NowEditState = EditState.Save;
        }

        /// <summary>
        /// Returns true if any checked row of Grid_SubPlan is over its total, and paints each
        /// checked row red or white. Only rows whose UserData holds true are checked; other rows
        /// keep their colour.
        /// </summary>
        protected bool CheckPlanTotal()
        {
            bool inputValid = false;
            for (int i = 1; i < Grid_SubPlan.Rows.Count; i++)
            {
                if (Grid_SubPlan.Rows[i].UserData is bool)
                {
                }
                else
                {
                    continue;
                }
                bool hasValue = (bool)Grid_SubPlan.Rows[i].UserData;
                if (!hasValue) continue;
                double total = 0;
                // Column 4 is ORIGINALNUM. An empty cell counts as 0, and text that is not a
                // number makes double.Parse throw.
                object obj = Grid_SubPlan.Rows[i][4];
                if (obj != null && obj.ToString() != "")
                {
                    total = double.Parse(obj.ToString());
                }
                //上期末完成累加
                double last = 0;
                // In the layout set up by LoadSubPlan, column 7 is UPPERNUM (上期末完成).
                obj = Grid_SubPlan.Rows[i][7];
                if (obj != null && obj.ToString() != "")
                {
                    last = double.Parse(obj.ToString());
                }
                //强度验评累加
                double verify = 0;
                obj = Grid_SubPlan.Rows[i][10];
                if (obj != null && obj.ToString() != "")
                {
                    verify = double.Parse(obj.ToString());
                }
                //自评验评累加
                double check = 0;
                obj = Grid_SubPlan.Rows[i][11];
                if (obj != null && obj.ToString() != "")
                {
                    check = double.Parse(obj.ToString());
                }
                //最终验评累加
                double final = 0;
                obj = Grid_SubPlan.Rows[i][12];
                if (obj != null && obj.ToString() != "")
                {
                    final = double.Parse(obj.ToString());
                }
                //设计单位验评累加
                double design = 0;
                obj = Grid_SubPlan.Rows[i][13];
                if (obj != null && obj.ToString() != "")
                {
                    design = double.Parse(obj.ToString());
                }
                // Each of the four plan columns, 10 to 13, is added to column 7 on its own and
                // compared with the total. For example, a total of 100, column 7 at 60 and column
                // 10 at 50 gives 110 > 100, so the row turns red.
                if (last + verify > total || last + check > total || last + final > total || last + design > total)
                {
                    inputValid = true;
                    Grid_SubPlan.Rows[i].StyleNew.BackColor = Color.Red;
                }
                else
                {
                    Grid_SubPlan.Rows[i].StyleNew.BackColor = Color.White;
                }

            }
            return inputValid;
        }

        /// <summary>
        /// Works like CheckPlanTotal but on Grid_PRGInput: column 8 plus each of columns 11 to 14
        /// is compared with column 4, over-limit rows are painted red and the method returns true
        /// if any row failed.
        /// </summary>
        protected bool CheckPRGTotal()
        {
            bool inputValid = false;
            for (int i = 1; i < Grid_PRGInput.Rows.Count; i++)
            {
                if (Grid_PRGInput.Rows[i].UserData is bool)
                {
                }
                else
                {
                    continue;
                }
                bool hasValue = (bool)Grid_PRGInput.Rows[i].UserData;
                if (!hasValue) continue;
                double total = 0;
                object obj = Grid_PRGInput.Rows[i][4];
                if (obj != null && obj.ToString() != "")
                {
                    total = double.Parse(obj.ToString());
                }
                //上期末完成累加
                double last = 0;
                obj = Grid_PRGInput.Rows[i][8];
                if (obj != null && obj.ToString() != "")
                {
                    last = double.Parse(obj.ToString());
                }
                //自评验评累加
                double check = 0;
                obj = Grid_PRGInput.Rows[i][11];
                if (obj != null && obj.ToString() != "")
                {
                    check = double.Parse(obj.ToString());
                }
                //最终验评累加
                double final = 0;
                obj = Grid_PRGInput.Rows[i][12];
                if (obj != null && obj.ToString() != "")
                {
                    final = double.Parse(obj.ToString());
                }
                //抽检验评累加
                double extract = 0;
                obj = Grid_PRGInput.Rows[i][13];
                if (obj != null && obj.ToString() != "")
                {
                    extract = double.Parse(obj.ToString());
                }
                //设计单位验评累加
                double design = 0;
                obj = Grid_PRGInput.Rows[i][14];
                if (obj != null && obj.ToString() != "")
                {
                    design = double.Parse(obj.ToString());
                }
                // Each column is tested separately against the total, so one over-limit column is
                // enough to mark the row.
                if (last + check > total || last + final > total || last + extract > total || last + design > total)
                {
                    inputValid = true;
                    Grid_PRGInput.Rows[i].StyleNew.BackColor = Color.Red;
                }
                else
                {
                    Grid_PRGInput.Rows[i].StyleNew.BackColor = Color.White;
                }

            }
            return inputValid;
        }

        #endregion private Methods

        #endregion Methods
    }
}
