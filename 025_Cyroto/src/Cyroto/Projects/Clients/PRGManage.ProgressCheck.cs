/*
 * Builds the progress-review grid for one plan and one branch of the bill of quantities. It reads
 * the focused plan row and the selected tree node, then runs five queries. These fetch list items,
 * plan rows, earlier sums, all-time sums and pending entries. The list-item table is trimmed to
 * leaf items that have a plan row and filled with earlier, cumulative and percentage figures. Each
 * leaf is then replaced by one copy per pending entry, and the result is loaded into a tree grid
 * whose last columns are editable within the user's column permissions.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Specialized;

using C1.Win.C1FlexGrid;

using IS.VELVETO.WinUI.DataExpress.Editors;

using Cyroto.Client;
using Cyroto.Services;
using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Auths.Runtime;

namespace Cyroto.Projects.Clients
{
    public partial class PRGManage : Cyroto.Bases.ControlStandard
    {
        #region 主计划进度审核
        protected virtual void LoadProgressCheck()
        {
            // Only nodes whose Tag is a Selection go on; any other node leaves the grid unchanged.
            if (TreeView_List.SelectedNode.Tag is Cyroto.Client.Selection)
            {
                Cyroto.Client.Selection selection = TreeView_List.SelectedNode.Tag as Selection;
                // A node flagged "@LST" would pull the whole list, so the method stops with a
                // warning and asks for a narrower node.
                if (selection.TypeFlag == "@LST")
                {
                    this.ShowWarningMessage("为了加快数据的加载速度，提高工作效率，请在清单树上选中特定建筑物节点或者清单节点，然后点击“刷新”按钮。");
                    return;
                }
                string code = selection.Value;
                // Every query filters on this prefix with LIKE, so all data comes from the whole
                // level-1 branch the node belongs to. Substring throws if the selected value is
                // shorter than the returned length.
                int codelength = Cyroto.Client.BizCommon.GetCodeLength("BIZ_PRG_PARTLIST", "CODE", 1);
                code = code.Substring(0, codelength);

                DataRow dr = this.Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
                string starttime_temp = dr["STARTTM"].ToString();
                string endtime_temp = dr["ENDTM"].ToString();
                string planid = dr["ID"].ToString();
                // Stored before the contract check, so PLANID changes even when the method then
                // returns with a warning.
                this.PLANID = planid;
                string ofct = dr["OFCONT"].ToString();
                // The plan's contract must match the contract currently in use; otherwise figures
                // from two contracts would be mixed.
                if (ofct != this.pct)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("您无法设置进度审核。您当前进度审核所属合同与您选择的计划所属合同不一致。请您重新在“计划编制”选项卡选中特定的计划后再做此操作。正确的操作：在清单树上选中合同段节点-->在计划编制选项卡选择计划-->选中特定建筑物或者清单-->刷新");
                    return;
                }

                string sql = "select OFSUBCT FROM BIZ_PRG_MPLAN where OFPRJ = '" + SqlValue(this.prj) + "' AND OFCT = '" + SqlValue(this.pct) + "' AND OFSUBCT LIKE '" + SqlValue(code) + "%' AND OFPLAN = '" + SqlValue(planid) + "'";
                // ORIGINALNUM is the item's total quantity; ordering by CODE puts each parent
                // directly before its children, which the reverse loop below depends on.
                sql = "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + SqlValue(this.prj) + "' AND OFCONT = '" + SqlValue(this.pct) + "' AND CODE LIKE '" + SqlValue(code) + "%' ORDER BY CODE";

                object dataSetObj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                DataSet p = dataSetObj as DataSet;
                //从主计划得到各级数量
                sql = "select OFSUBCT,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM FROM BIZ_PRG_MPLAN where OFPRJ = '" + SqlValue(this.prj) + "' AND OFCT = '" + SqlValue(this.pct) + "' AND OFPLAN = '" + SqlValue(planid) + "' AND OFSUBCT LIKE '" + SqlValue(code) + "%' ORDER BY OFSUBCT";

                // q is used only to test whether a leaf item has a row in this plan.
                dataSetObj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                DataSet q = dataSetObj as DataSet;

                //得到开始日期早于当前计划开始日期的各级总量
                sql = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + SqlValue(this.prj) + "' AND OFCT = '" + SqlValue(this.pct) + "' AND STARTTM < '" + SqlValue(starttime_temp) + "' AND OFSUBCT LIKE '" + SqlValue(code) + "%' GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
                dataSetObj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                // r feeds UPPERNUM, the quantity completed before this plan started.
                DataSet r = dataSetObj as DataSet;


                //得到所有的各级数量,用于计算百分比
                sql = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + SqlValue(this.prj) + "' AND OFCT = '" + SqlValue(this.pct) + "' AND OFSUBCT LIKE '" + SqlValue(code) + "%' GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
                dataSetObj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
                // s feeds TOTALNUM, the cumulative quantity over all plans, which is the numerator
                // of the percentage.
                DataSet s = dataSetObj as DataSet;

                //得到需要添加审批数量的记录
                sql = "select ID,OFSUBCT,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM,STARTTM FROM BIZ_PRG_PRG where OFPRJ = '" + SqlValue(this.prj) + "' AND OFCT = '" + SqlValue(this.pct) + "' AND OFPLAN = '" + SqlValue(planid) + "' AND OFSUBCT LIKE '" + SqlValue(code) + "%' AND ( SANCTIONNUM =0 OR SANCTIONNUM IS NULL ) ORDER BY OFSUBCT ";
                // t holds this plan's entries that have no sanctioned quantity yet; each becomes
                // one editable grid row.
                DataSet t = Cyroto.Client.DACClient.GetDataSet(sql);

                // The eight added columns follow the seven selected ones, giving 15 columns; the
                // header texts and column indexes 7 to 14 used later rely on this order.
                p.Tables[0].Columns.Add(new System.Data.DataColumn("UPPERNUM", System.Type.GetType("System.Decimal")));
                p.Tables[0].Columns.Add(new System.Data.DataColumn("TOTALNUM", System.Type.GetType("System.Decimal")));

                p.Tables[0].Columns.Add(new System.Data.DataColumn("PERCENT", System.Type.GetType("System.String")));
                p.Tables[0].Columns.Add(new System.Data.DataColumn("STARTTM", System.Type.GetType("System.DateTime")));

                p.Tables[0].Columns.Add(new System.Data.DataColumn("STRENGTHNUM", System.Type.GetType("System.Decimal")));
                p.Tables[0].Columns.Add(new System.Data.DataColumn("VERIFYNUM", System.Type.GetType("System.Decimal")));
                p.Tables[0].Columns.Add(new System.Data.DataColumn("APPROVENUM", System.Type.GetType("System.Decimal")));
                p.Tables[0].Columns.Add(new System.Data.DataColumn("SANCTIONNUM", System.Type.GetType("System.Decimal")));


                // Collects the codes of leaf items that have a plan row; only rows with these
                // codes stay editable.
                InputCheckDetailCodes.Clear();
                // Runs backwards so that deleting row i never shifts rows not yet visited. Deleted
                // rows drop out of Select, so a parent whose children were all removed is then
                // tested as a leaf.
                for (int i = p.Tables[0].Rows.Count - 1; i >= 0; i--)
                {
                    string pcode = p.Tables[0].Rows[i]["CODE"].ToString();
                    string originalnum = p.Tables[0].Rows[i]["ORIGINALNUM"].ToString();
                    DataRow[] drs_c = p.Tables[0].Select("CODE LIKE '" + pcode + "%'");
                    // One match means only the row itself starts with pcode, so it is a leaf;
                    // parents are kept as tree nodes without figures.
                    if (drs_c.Length <= 1)
                    {
                        drs_c = q.Tables[0].Select("OFSUBCT = '" + pcode + "'");
                        if (drs_c.Length == 0)
                        {
                            p.Tables[0].Rows[i].Delete();
                            continue;
                        }
                        if (!InputCheckDetailCodes.Contains(pcode))
                        {
                            InputCheckDetailCodes.Add(pcode);
                        }

                        drs_c = r.Tables[0].Select("OFSUBCT = '" + pcode + "'");
                        // If no earlier entry exists, UPPERNUM stays null rather than 0.
                        Object upnum_temp = 0;
                        if (drs_c.Length > 0)
                        {
                            upnum_temp = drs_c[0]["SANCTIONNUM"];
                            p.Tables[0].Rows[i]["UPPERNUM"] = upnum_temp;
                        }

                        drs_c = s.Tables[0].Select("OFSUBCT = '" + pcode + "'");
                        // The int 0 stays in place when no entry exists, and its text "0" then
                        // skips the percentage.
                        Object totalnum_temp = 0;
                        if (drs_c.Length > 0)
                        {
                            totalnum_temp = drs_c[0]["SANCTIONNUM"];
                            p.Tables[0].Rows[i]["TOTALNUM"] = totalnum_temp;
                        }

                        if ((originalnum.Trim() != "0") && (originalnum.Trim() != "") && (totalnum_temp.ToString() != "") && (totalnum_temp.ToString() != "0"))
                        {
                            // A text like "0.00" passes the string checks above, so this numeric
                            // test still prevents dividing by zero.
                            double tempnum = double.Parse(originalnum);

                            if (tempnum == 0)
                            {
                                continue;
                            }

                            // Example: total 200 and cumulative 50 give 25, shown as "25%"; 1/3 of
                            // the total gives "33.33%". The ".##" format drops a leading zero, so
                            // 0.5 becomes ".5%".
                            decimal percent = decimal.Parse(totalnum_temp.ToString()) / decimal.Parse(originalnum) * 100;
                            string percentValue = percent.ToString(".##") + "%";
                            p.Tables[0].Rows[i]["PERCENT"] = percentValue;
                        }
                    }
                }
                // Commits the deletions so the removed rows leave Rows and later index-based
                // inserts see only live rows.
                p.AcceptChanges();



                if (t.Tables[0].Rows.Count == 0)
                {
                    // With no pending entries, only the header row remains, and PRGInputCheckSet
                    // and the grid Tag keep their earlier values.
                    this.Grid_CheckInput.Rows.Count = 1;
                }
                else
                {
                    //循环树化，未审批部份。
                    for (int i = 0; i < InputCheckDetailCodes.Count; i++)
                    {
                        string pcode = InputCheckDetailCodes[i];
                        // drs_c holds the leaf row to be replaced and drs_c2 holds its pending
                        // entries.
                        DataRow[] drs_c = p.Tables[0].Select("CODE = '" + pcode + "'");
                        DataRow[] drs_c2 = t.Tables[0].Select("OFSUBCT = '" + pcode + "'");
                        if ((drs_c.Length > 0) && (drs_c2.Length > 0))
                        {
                            for (int k = 0; k < drs_c2.Length; k++)
                            {
                                DataRow newdr = p.Tables[0].NewRow();
                                for (int n = 0; n < p.Tables[0].Columns.Count; n++)
                                {
                                    // The copy takes every column of the leaf, including its
                                    // computed figures, and then gets the entry's own quantities,
                                    // ID and start date. This way the grid ID identifies the
                                    // progress entry, not the list item.
                                    newdr[n] = drs_c[0][n];
                                }
                                newdr["STRENGTHNUM"] = drs_c2[k]["STRENGTHNUM"];
                                newdr["VERIFYNUM"] = drs_c2[k]["VERIFYNUM"];
                                newdr["APPROVENUM"] = drs_c2[k]["APPROVENUM"];
                                newdr["SANCTIONNUM"] = drs_c2[k]["SANCTIONNUM"];
                                newdr["ID"] = drs_c2[k]["ID"].ToString();
                                newdr["STARTTM"] = drs_c2[k]["STARTTM"].ToString();

                                string upcode = Cyroto.Client.BizCommon.GetUpCode("BIZ_PRG_PARTLIST", "CODE", pcode);
                                // Rows whose upper code is empty get their copies directly below the leaf itself.
                                if (upcode == "")
                                {
                                    p.Tables[0].Rows.InsertAt(newdr, p.Tables[0].Rows.IndexOf(drs_c[0]) + 1);
                                }
                                else
                                {
                                    // Falls back to the last row when no row carries the upper
                                    // code.
                                    int drRowAt = p.Tables[0].Rows.Count - 1;
                                    for (int j = (p.Tables[0].Rows.Count - 1); j >= 0; j--)
                                    {
                                        if (p.Tables[0].Rows[j]["CODE"].ToString() == upcode)
                                        {
                                            drRowAt = j;
                                            break;
                                        }
                                    }
                                    // Every copy goes directly below the parent row, so later
                                    // entries end up above earlier ones.
                                    p.Tables[0].Rows.InsertAt(newdr, drRowAt + 1);
                                }
                            }

                            // Removes the original leaf once its copies exist, and commits so the
                            // next code sees the final row positions.
                            drs_c[0].Delete();
                            p.AcceptChanges();
                        }
                    }

                    //树形化
                    Grid_CheckInput.Cols.Fixed = 0;
                    // Grid columns match the 15 table columns one to one, because AddItem fills
                    // cells by ItemArray position.
                    Grid_CheckInput.Cols.Count = p.Tables[0].Columns.Count;
                    Grid_CheckInput.Rows.Count = 1;
                    // Column 2 holds DESCRIPTION, so the tree lines and indentation appear beside
                    // the item name.
                    Grid_CheckInput.Tree.Column = 2;
                    Grid_CheckInput.Tree.Style = TreeStyleFlags.SimpleLeaf;
                    Grid_CheckInput.Tree.LineColor = Color.DarkBlue;

                    bool haschildren = false;
                    for (int i = 0; i < p.Tables[0].Rows.Count; i++)
                    {
                        string rowcode = p.Tables[0].Rows[i]["CODE"].ToString();
                        { //加载字段
                            Grid_CheckInput.AddItem(p.Tables[0].Rows[i].ItemArray);
                            // Grid row i + 1 matches table row i because row 0 is the header.
                            C1.Win.C1FlexGrid.Row row = Grid_CheckInput.Rows[i + 1];
                            row.IsNode = true;
                            // Parent rows and any code not collected above are read-only; copies
                            // of leaves keep their leaf CODE and so stay editable.
                            if (!InputCheckDetailCodes.Contains(rowcode))
                            {
                                row.AllowEditing = false;
                            }

                            row.Node.Level = Cyroto.Client.BizCommon.GetCodeLevel("BIZ_PRG_PARTLIST", "CODE", rowcode, ref haschildren);
                        }
                    }
                    // Header texts follow the table column order: the seven selected columns, then
                    // UPPERNUM through SANCTIONNUM.
                    StringCollection G_Columns = new StringCollection();
                    G_Columns.Add("ID");
                    G_Columns.Add("编码");
                    G_Columns.Add("名称");
                    G_Columns.Add("编号");
                    G_Columns.Add("总量");
                    G_Columns.Add("计量单位");
                    G_Columns.Add("单价");
                    G_Columns.Add("上期末");

                    G_Columns.Add("累计");
                    G_Columns.Add("百分比");
                    G_Columns.Add("完成日期");
                    G_Columns.Add("本期完成");
                    G_Columns.Add("本期审核数量");

                    G_Columns.Add("本期审批数量");
                    G_Columns.Add("本期核准数量");

                    for (int i = 0; i < G_Columns.Count; i++)
                    {
                        Grid_CheckInput.Rows[0][i] = G_Columns[i];
                    }

                    // Hides the ID and CODE columns; the tree level already shows the hierarchy.
                    Grid_CheckInput.Cols[0].Visible = false;
                    Grid_CheckInput.Cols[1].Visible = false;

                    Grid_CheckInput.Cols[2].Width = 160;
                    Grid_CheckInput.Cols[3].Width = 60;
                    Grid_CheckInput.Cols[4].Width = 60;
                    Grid_CheckInput.Cols[5].Width = 40;
                    Grid_CheckInput.Cols[6].Width = 40;
                    Grid_CheckInput.Cols[7].Width = 60;

                    Grid_CheckInput.Cols[8].Width = 60;
                    Grid_CheckInput.Cols[9].Width = 60;

                    // Keeps the first five columns in place while the figure columns scroll.
                    Grid_CheckInput.Cols.Frozen = 5;
                    for (int i = 0; i < Grid_CheckInput.Cols.Count; i++)
                    {
                        // With 15 columns this opens columns 10 to 14: the start date and the four
                        // quantity columns.
                        if ((Grid_CheckInput.Cols.Count - i) <= 5)
                        {
                            Grid_CheckInput.Cols[i].AllowEditing = true;
                        }
                        else
                        {
                            Grid_CheckInput.Cols[i].AllowEditing = false;
                        }
                    }

                    // Permissions can only narrow the rule above: a missing edit right locks
                    // column 11 and a missing view right hides it. The same applies to columns 12
                    // to 14 below.
                    ColumnAuthType stren = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "STRENGTHNUM");
                    if (!stren.PermitEdit)
                    {
                        Grid_CheckInput.Cols[11].AllowEditing = false;
                    }
                    if (!stren.PermitSee)
                    {
                        Grid_CheckInput.Cols[11].Visible = false;
                    }

                    ColumnAuthType verif = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "VERIFYNUM");
                    if (!verif.PermitEdit)
                    {
                        Grid_CheckInput.Cols[12].AllowEditing = false;
                    }
                    if (!verif.PermitSee)
                    {
                        Grid_CheckInput.Cols[12].Visible = false;
                    }

                    ColumnAuthType appro = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "APPROVENUM");
                    if (!appro.PermitEdit)
                    {
                        Grid_CheckInput.Cols[13].AllowEditing = false;
                    }
                    if (!appro.PermitSee)
                    {
                        Grid_CheckInput.Cols[13].Visible = false;
                    }

                    ColumnAuthType sancti = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "SANCTIONNUM");
                    if (!sancti.PermitEdit)
                    {
                        Grid_CheckInput.Cols[14].AllowEditing = false;
                    }
                    if (!sancti.PermitSee)
                    {
                        Grid_CheckInput.Cols[14].Visible = false;
                    }


                    p.AcceptChanges();

                    // Keeps the bound table and plan id with the form and grid after the grid is
                    // filled.
                    this.PRGInputCheckSet = p;
                    Grid_CheckInput.Tag = planid;

                }
            }
        }
        #endregion
    }
}
