/*
 * Builds the progress-input grid for the tree node selected in TreeView_List and the plan focused
 * on the plan tab. It makes four queries by code prefix: the bill items, the focused plan's
 * quantities, progress summed before the plan's start, and progress summed overall. It keeps leaf
 * items that appear in the plan and adds previous-period, cumulative and percent values to them.
 * The rows are loaded into Grid_PRGInput as a tree, with only its last columns editable and column
 * 11 also limited by column permission. Refresh calls it after setting prj and pct, and CheckSave
 * later uses the PRGInputDataSet schema and the grid Tag it leaves behind.
 */
#region 命名空间（引入）

using System;
using System.Data;
using System.Drawing;
using System.Collections.Specialized;
using System.Windows.Forms;

using Cyroto.Bases;
using Cyroto.Services;
using Cyroto.Common.ContextCache;

using Cyroto.Controls;
using Cyroto.Client;
using Cyroto.Client.BizUIS;


using Cyroto.Client.CardInputDesigner;


using Cyroto.Interfaces;
using Cyroto.Common.BizCommon;
using Cyroto.Auths.Runtime;

using System.Runtime.CompilerServices;


#endregion

namespace Cyroto.Projects.Clients
{
    /// <summary>
    /// 进度管理－－进度录入
    /// </summary>
    public partial class PRGManage: ControlStandard
    {
        #region 方法（自定义）


        #region 公共方法

        /// <summary>
        /// 加载进度录入显示
        /// </summary>
        protected virtual void LoadProgressInput()
        {
            // SelectedNode must not be null; a Tag that is not a Selection makes the method do
            // nothing.
            if (TreeView_List.SelectedNode.Tag is Selection)
            {
                Selection sel = TreeView_List.SelectedNode.Tag as Selection;
                // A node flagged @LST shows a warning and loads nothing.
                if (sel.TypeFlag == "@LST")
                {
                    ShowWarningMessage("为了加快数据的加载速度，提高工作效率，请在清单树上选中特定建筑物节点或者清单节点，然后点击“刷新”按钮。");
                    return;
                }

                string code = sel.Value;                                      //建筑物编码
                // The code is cut to the length GetCodeLength returns, and every query below
                // matches that prefix with LIKE; for a length of 3, "A01002" becomes "A01".
                // Substring throws if Value is shorter.
                int codelen = BizCommon.GetCodeLength("BIZ_PRG_PARTLIST", "CODE", 1);
                code = code.Substring(0,codelen);

                #region set value

                // GetDataRow can return null here, so a null row is caught and warned about before
                // any of its columns are read.
                DataRow dr = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
                if (dr == null)
                {
                    ShowWarningMessage("请先在“计划编制”选项卡选中特定的计划，然后再做此操作。");
                    return;
                }
                string starttm = dr["STARTTM"].ToString();
                string endtm = dr["ENDTM"].ToString();
                string planid = dr["ID"].ToString();
                PLANID = planid;

                string ofct = dr["OFCONT"].ToString();
                // The contract taken from the tree must equal the plan's contract, or nothing is
                // loaded.
                if(ofct != pct)
                {
                    Bases.ClassBases.MessageBoxs.ShowWarningMessage("您无法录入进度。您当前编制的进度所属合同与您选择的计划所属合同不一致。请您重新在“计划编制”选项卡选中特定的计划后再做此操作。正确的操作：在清单树上选中合同段节点-->在计划编制选项卡选择计划-->选中特定建筑物或者清单-->刷新");
                    return;
                }
                #endregion

                string sql;
                // SANCTIONNUM is renamed ORIGINALNUM so that the SANCTIONNUM column added below
                // does not clash with it.
                sql = "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + prj + "' AND OFCONT = '" + pct + "' AND CODE LIKE '" + code + "%' ORDER BY CODE";
                object obj = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                DataSet dataset = obj as DataSet;                                  //基础设置清单

                // This set is used only to decide which leaf items stay.
                sql = "select OFSUBCT,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM FROM BIZ_PRG_MPLAN where OFPRJ = '" + prj + "' AND OFCT = '" + pct + "' AND OFPLAN = '" + planid + "' AND OFSUBCT LIKE '" + code + "%' ORDER BY OFSUBCT";
                obj = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                DataSet prgdataset = obj as DataSet;                                          //从时间轴上移过来的子目编码数据集

                // The sum of progress whose start is before the plan's start fills the
                // previous-period column.
                sql = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + prj + "' AND OFCT = '" + pct + "' AND STARTTM < '"+starttm+"' AND OFSUBCT LIKE '" + code + "%' GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
                obj = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                DataSet prgupperset = obj as DataSet;

                // This sum over all periods fills the cumulative column and the percent.
                sql = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + prj + "' AND OFCT = '" + pct + "' AND OFSUBCT LIKE '" + code + "%' GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
                obj = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                DataSet prgtotalset = obj as DataSet;


                // The added columns follow the seven queried ones, so UPPERNUM is column 7,
                // TOTALNUM 8, PERCENT 9, STARTTM 10 and STRENGTHNUM to SANCTIONNUM 11–14. The
                // headers and the index rules below depend on this order.
                dataset.Tables[0].Columns.Add(new DataColumn("UPPERNUM", typeof(decimal)));

                dataset.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(decimal)));

                dataset.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(string)));

                dataset.Tables[0].Columns.Add(new DataColumn("STARTTM", typeof(DateTime)));

                dataset.Tables[0].Columns.Add(new DataColumn("STRENGTHNUM", typeof(decimal)));

                dataset.Tables[0].Columns.Add(new DataColumn("VERIFYNUM", typeof(decimal)));

                dataset.Tables[0].Columns.Add(new DataColumn("APPROVENUM", typeof(decimal)));

                dataset.Tables[0].Columns.Add(new DataColumn("SANCTIONNUM", typeof(decimal)));


                

                InputDetailCodes.Clear();

                // The loop runs backwards, so a deletion never shifts the index of a row not yet
                // visited. Children sort after their parent and are handled first.
                for (int i = dataset.Tables[0].Rows.Count - 1; i >= 0; i--)
                {
                    string partCode = dataset.Tables[0].Rows[i]["CODE"].ToString();
                    string valstr = dataset.Tables[0].Rows[i]["ORIGINALNUM"].ToString();

                    DataRow[] rows;

                    #region 只加载最后节点

                    // Select skips deleted rows. A code that matches other codes by prefix is a
                    // parent and stays as a read-only node. A parent whose children were all
                    // deleted counts as a leaf here.
                    rows = dataset.Tables[0].Select("CODE LIKE '" + partCode + "%'");
                    if (rows.Length > 1)
                    {
                        continue;
                    }

                    // A leaf that has no quantity in the focused plan is dropped from the grid.
                    rows = prgdataset.Tables[0].Select("OFSUBCT = '" + partCode + "'");
                    if (rows.Length == 0)
                    {

                        dataset.Tables[0].Rows[i].Delete();
                        continue;
                    }

                    #endregion

                    #region add   
                    // Only codes recorded here become editable grid rows.
                    if (!InputDetailCodes.Contains(partCode))
                    {
                        InputDetailCodes.Add(partCode);
                    }


                    #endregion


                    #region 添加上期末数量到第一个

                    DataRow[] arr = prgupperset.Tables[0].Select("OFSUBCT = '" + partCode + "'");
                    // With no earlier progress, UPPERNUM stays DBNull and the percent step below
                    // still runs.
                    object upper = 0;
                    if (arr.Length > 0)
                    {
                        upper = arr[0]["SANCTIONNUM"];
                        dataset.Tables[0].Rows[i]["UPPERNUM"] = upper;
                    }
                    #endregion



                    #region 计算完成总数

                    DataRow[] arrtotal = prgtotalset.Tables[0].Select("OFSUBCT = '" + partCode + "'");
                    object total = 0;
                    if (arrtotal.Length > 0)
                    {
                        total = arrtotal[0]["SANCTIONNUM"];
                        dataset.Tables[0].Rows[i]["TOTALNUM"] = total;

                    }

                    #endregion


                    #region 计算百分比

                    // Percent is cumulative divided by total times 100. Example: cumulative 25 and
                    // total 200 give 12.5, shown as "12.5%". A total that parses to zero, such as
                    // "0.0", is skipped.
                    if (valstr.Trim() != "0" && valstr.Trim() != "" && total.ToString() != "" && total.ToString() != "0")
                    {
                        double d = double.Parse(valstr);
                        if (d == 0)
                        {
                            continue;
                        }

                        decimal dvalue = decimal.Parse(total.ToString()) / decimal.Parse(valstr) * (decimal)100;
                        string result = dvalue.ToString(".##") + "%";

                        dataset.Tables[0].Rows[i]["PERCENT"] = result;
                    }

                    #endregion

                }

                // AcceptChanges removes the deleted rows, so the loop below sees only the rows
                // that were kept.
                dataset.AcceptChanges();

                Grid_PRGInput.Cols.Fixed = 0;
                Grid_PRGInput.Cols.Count = dataset.Tables[0].Columns.Count;
                // Only the header row remains, and AddItem appends to it, so table row i becomes
                // grid row i+1.
                Grid_PRGInput.Rows.Count = 1;
                Grid_PRGInput.Tree.Column = 2;
                Grid_PRGInput.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Complete;
                Grid_PRGInput.Tree.LineColor = System.Drawing.Color.DarkBlue;

                bool len = false;

                for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                {
                    string partCode = dataset.Tables[0].Rows[i]["CODE"].ToString();
                    object[] arr = dataset.Tables[0].Rows[i].ItemArray;

                    Grid_PRGInput.AddItem(arr);

                    C1.Win.C1FlexGrid.Row row = Grid_PRGInput.Rows[i + 1];
                    row.IsNode = true;

                    if (!InputDetailCodes.Contains(partCode))
                    {
                        row.AllowEditing = false;
                    }
                    else
                    {
                        // Column 10 (STARTTM) of each editable row starts with today's date.
                        row[10] = DateTime.Today.ToShortDateString(); //加载日期
                    }

                    // The tree level comes from the part code and drives the indentation shown in
                    // column 2.
                    row.Node.Level = BizCommon.GetCodeLevel("BIZ_PRG_PARTLIST", "CODE", partCode, ref len);
                }


                StringCollection headtext = new StringCollection();
                headtext.Add("ID");
                headtext.Add("编码");
                headtext.Add("名称");
                headtext.Add("编号");
                headtext.Add("总量");
                headtext.Add("计量单位");
                headtext.Add("单价");
                headtext.Add("上期末");
                headtext.Add("累计");
                headtext.Add("百分比");
                headtext.Add("完成日期");
                headtext.Add("本期完成");
                headtext.Add("本期审核数量");
                headtext.Add("本期审批数量");
                headtext.Add("本期核准数量");


                // The 15 headers match the 15 table columns by position.
                for (int i = 0; i < headtext.Count; i++)
                {
                   
                    Grid_PRGInput.Rows[0][i] = headtext[i];

                }
                Grid_PRGInput.Cols[0].Visible = false;
                Grid_PRGInput.Cols[1].Visible = false;

                Grid_PRGInput.Cols[2].Width = 160;
                Grid_PRGInput.Cols[3].Width = 60;
                Grid_PRGInput.Cols[4].Width = 60;
                Grid_PRGInput.Cols[5].Width = 40;
                Grid_PRGInput.Cols[6].Width = 40;
                Grid_PRGInput.Cols[7].Width = 60;
                Grid_PRGInput.Cols[8].Width = 60;
                Grid_PRGInput.Cols[9].Width = 60;



                Grid_PRGInput.Cols.Frozen = 5;

                // With 15 columns, only columns 10–14 stay editable: the completion date and the
                // four quantity columns.
                for (int i = 0; i < Grid_PRGInput.Cols.Count; i++)
                {
                    if (Grid_PRGInput.Cols.Count - i > 5)
                    {
                        Grid_PRGInput.Cols[i].AllowEditing = false;
                    }
                    else
                    {
                        Grid_PRGInput.Cols[i].AllowEditing = true;
                    }
                }

                // Permission on BIZ_PRG_PRG.STRENGTHNUM decides whether column 11 can be edited or
                // seen.
                ColumnAuthType prgauth = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "STRENGTHNUM");   //核查
                if (!prgauth.PermitEdit)
                    Grid_PRGInput.Cols[11].AllowEditing = false;    //本期完成

                if (!prgauth.PermitSee)
                {
                    Grid_PRGInput.Cols[11].Visible = false;         //本期完成
                }

                // Columns 12–14 are locked and hidden in the input grid.
                Grid_PRGInput.Cols[12].AllowEditing = false;        //本期审核
                Grid_PRGInput.Cols[13].AllowEditing = false;        //本期审批
                Grid_PRGInput.Cols[14].AllowEditing = false;        //本期核准

                
                Grid_PRGInput.Cols[12].Visible = false;
                Grid_PRGInput.Cols[13].Visible = false;
                Grid_PRGInput.Cols[14].Visible = false;
                dataset.AcceptChanges();

                // CheckSave clones this set's schema and maps grid columns to it by position.
                PRGInputDataSet = dataset;

                // CheckSave sends this string Tag as the plan key and returns early if the Tag is
                // not a string.
                Grid_PRGInput.Tag = planid;


            }
        }






        #endregion


        #endregion

    }
}
