/*
 * Turns a contract's part list into a FarPoint workbook with one sheet per page, each page holding
 * at most three work items. Part-list rows are read with SQL filtered by prj and pct and shaped
 * into a TreeView whose nodes carry Selection tags. The leaf nodes are then grouped into pages
 * that share a parent, and each page gets a fresh copy of the first sheet of the stored template,
 * added to Spread_Report while every other sheet there is removed. Sheet index and page key match
 * one to one, so pages must exist before sheets are made, and each fill pass looks both up by the
 * same index. ExportRPT_003 takes its section rows from the top nodes that LoadTree returns, while
 * ExportRPT_003_Old asks GetConstructList for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cyroto.Common.ContextCache;
using System.Windows.Forms;
using System.Drawing;
using Cyroto.Bases;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using Cyroto.Services;
using System.Data;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Excel;
using System.IO;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.Split;
using Cyroto.Client;

namespace Cyroto.Projects.Clients
{
    public partial class PRGManage : Cyroto.Bases.ControlStandard
    {
        #region EXCEL 动态模板生成


        //合同计划月 动态切分表导出
        protected virtual void ExportRPT_003_Old(DateTime ExportDate)
        {
            // Builds the report from the part list's distinct NOCODE values. The dash-separated
            // code decides each node's place in the tree, leaves become the report columns, and
            // the section rows come from GetConstructList. These two locals stay empty until the
            // selected list node is read after the sheets exist.
            string currentprj = "";
            string currentpct = "";

            // RPT-003 is the key of the template row. The bytes are read once and reopened once
            // per page later, so one read serves every sheet.
            string CODE = "RPT-003";
            byte[] TemplateData = DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", CODE, "EXPRESSION", 10240);

            // This TreeView is never shown; it only gives the nodes Parent, Nodes and FullPath,
            // which paging and the C4 header rely on.
            TreeView MyTree = new TreeView();

            // Maps each NOCODE to its node. It is used both to find a parent by its code and,
            // later, as the list of all nodes that paging walks.
            Dictionary<string, TreeNode> MyParents = new Dictionary<string, TreeNode>();

            //合同计划月
            #region 生成树
            string getsql = "select NOCODE,DESCRIPTION,UNITNAME FROM BIZ_PRG_PARTLIST where OFPRJ = '" + EscapeSqlText(prj) + "' AND OFCONT = '" + EscapeSqlText(pct) + "' AND NOCODE <> '' AND NOCODE IS NOT NULL " +
                " GROUP BY NOCODE,DESCRIPTION,UNITNAME ORDER BY NOCODE,DESCRIPTION,UNITNAME ";
            //开始节点为以后生成打印用分页数据源

            object dataset = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { getsql });

            // Rows arrive grouped and sorted by NOCODE, so a parent such as A-01 sorts before
            // A-01-03 and is already registered when its child is read.
            DataSet ds = dataset as DataSet;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string NOCODE = ds.Tables[0].Rows[i]["NOCODE"].ToString();
                string DESCRIPTION = ds.Tables[0].Rows[i]["DESCRIPTION"].ToString();
                string UNITNAME = ds.Tables[0].Rows[i]["UNITNAME"].ToString();

                // The dash count sets the depth: A-01-03 gives three parts and an Offset of 3.
                string[] LevelList = Spliter.SplitString(NOCODE, "-");

                if (LevelList.Length == 1)
                {
                    // Counts the rows whose code starts with this one, the row itself included.
                    // Exactly one match and no unit means a top code with neither children nor a
                    // quantity, so it is left out of the tree.
                    DataRow[] MainRows = ds.Tables[0].Select("NOCODE LIKE '" + NOCODE + "%'");
                    if (MainRows.Length == 1 && UNITNAME == "")
                    {
                        continue;
                    }
                    TreeNode MyCategoryNode1 = new TreeNode(DESCRIPTION);
                    Selection MyCatSelection1 = new Selection();
                    MyCatSelection1.Offset = LevelList.Length;
                    MyCatSelection1.Value = NOCODE;
                    MyCatSelection1.Text = DESCRIPTION;
                    MyCatSelection1.Value1 = UNITNAME;
                    MyCategoryNode1.Tag = MyCatSelection1;

                    // GROUP BY also keeps DESCRIPTION and UNITNAME, so one NOCODE can appear on
                    // several rows. Only the first of them becomes a node, here and below.
                    if (!MyParents.ContainsKey(NOCODE))
                    {
                        MyTree.Nodes.Add(MyCategoryNode1);
                        MyParents.Add(NOCODE, MyCategoryNode1);
                    }

                    continue;
                }

                TreeNode MyCategoryNode = new TreeNode(DESCRIPTION);
                Selection MyCatSelection = new Selection();
                MyCatSelection.Offset = LevelList.Length;
                MyCatSelection.Value = NOCODE;
                MyCatSelection.Text = DESCRIPTION;
                MyCatSelection.Value1 = UNITNAME;
                MyCategoryNode.Tag = MyCatSelection;

                // Rebuilds the parent code by joining every part but the last with dashes; for
                // example A-01-03 gives gives A.
                string UPNOCODE = "";

                for (int j = 0; j < LevelList.Length - 1; j++)
                {
                    if (j == LevelList.Length - 2)
                    {
                        UPNOCODE += LevelList[j];
                    }
                    else
                    {
                        UPNOCODE += LevelList[j] + "-";
                    }
                }

                // A parent that is already registered takes the node as a child. Otherwise the
                // node goes to the root, so it still reaches paging.
                if (MyParents.ContainsKey(UPNOCODE))
                {
                    TreeNode UPNode = MyParents[UPNOCODE];
                    if (UPNode != null)
                    {
                        if (!MyParents.ContainsKey(NOCODE))
                        {
                            UPNode.Nodes.Add(MyCategoryNode);
                            MyParents.Add(NOCODE, MyCategoryNode);
                        }
                    }
                    else
                    {
                        if (!MyParents.ContainsKey(NOCODE))
                        {
                            MyTree.Nodes.Add(MyCategoryNode);
                            MyParents.Add(NOCODE, MyCategoryNode);
                        }
                    }
                }
                else
                {
                    if (!MyParents.ContainsKey(NOCODE))
                    {
                        MyTree.Nodes.Add(MyCategoryNode);
                        MyParents.Add(NOCODE, MyCategoryNode);
                    }
                }
            }
            #endregion

            //工程量分页中工程量对应的树列表
            Dictionary<int, PageNode> pageNodeList = new Dictionary<int, PageNode>();
            //动态SHEET列表
            Dictionary<int, SheetView> Sheets = new Dictionary<int, SheetView>();
            // Takes a snapshot of the keys so the loop can walk them by index.
            string[] keys1 = new string[MyParents.Count];
            MyParents.Keys.CopyTo(keys1, 0);

            //工程量分页
            for (int i = 0; i < keys1.Length; i++)
            {
                // Only leaves are paged. A node with children is a grouping level and shows up
                // only as a page's C4 path.
                TreeNode eachNode = MyParents[keys1[i]];
                if (eachNode.Nodes.Count != 0)
                {
                    continue;
                }
                // The first leaf always opens page 0. Each page key is the page count at the
                // moment of adding, so keys run 0, 1, 2 without gaps, which the later index
                // lookups depend on.
                if (pageNodeList.Count == 0)
                {
                    PageNode page = new PageNode();
                    page.Nodes = new ArrayList(3);
                    page.ParentNode = eachNode.Parent;
                    page.Nodes.Add(eachNode);
                    pageNodeList.Add(pageNodeList.Count, page);
                    continue;
                }
                //获取分页中树列表信息
                bool haspage = false;
                // Uses first fit: the leaf joins the earliest page with the same parent node
                // (compared by reference) and room left. For example, leaves a1 to a4 under A and
                // b1 under B give page 0 {a1, a2, a3}, page 1 {a4} and page 2 {b1}, because b1
                // cannot join a page whose parent is A.
                for (int m = 0; m < pageNodeList.Count; m++)
                {
                    //取出每页中树列表集合
                    if (pageNodeList.ContainsKey(m))
                    {
                        PageNode page = pageNodeList[m];

                        //1是每页工程量开始生成
                        //2是每页工程量列表中没有相同父节点的列表
                        //3是每页中列表没有达到页容量
                        if (page.ParentNode == eachNode.Parent && page.Nodes.Count < 3)
                        {
                            //如果父节点存在，将节点加入到父节点下
                            page.Nodes.Add(eachNode);
                            pageNodeList[m] = page;
                            haspage = true;
                            break;
                        }
                    }
                }
                // When no page fits, a new one starts with this leaf and its parent, under the
                // next free key.
                if (!haspage)
                {
                    PageNode page1 = new PageNode();
                    page1.Nodes = new ArrayList(3);
                    page1.ParentNode = eachNode.Parent;
                    page1.Nodes.Add(eachNode);
                    pageNodeList.Add(pageNodeList.Count, page1);
                }
            }

            // One template read feeds every sheet. The stream is rewound before each OpenXml
            // because the previous load left it at the end.
            using (MemoryStream ms1 = new MemoryStream(TemplateData))
            {
                try
                {
                    //反序列化出来的页数量
                    int exceltotalpage = pageNodeList.Count;
                    for (int SheetIndex = 0; SheetIndex < exceltotalpage; SheetIndex++)
                    {
                        int page = SheetIndex + 1;
                        ms1.Position = 0;
                        FpSpread fpSpread = new FpSpread();
                        SpreadSerializer.OpenXml(fpSpread, ms1);
                        // Only the first sheet of each loaded copy is used. It is moved into
                        // Spread_Report and named after the page number, so the names run 表_1, 表_2
                        // and so on.
                        SheetView sheet = fpSpread.Sheets[0];
                        sheet.SheetName = "表_" + page.ToString();
                        Spread_Report.Sheets.Add(sheet);

                        // Keys in Sheets match the keys in pageNodeList; every later pass reads
                        // both at the same index.
                        Sheets.Add(SheetIndex, sheet);
                    }
                    ms1.Close();
                }
                catch
                {
                    // A failed load is swallowed, so Sheets can hold fewer entries than there are
                    // pages. The later passes loop over Sheets.Count and so fill only the sheets
                    // that were made.
                    ms1.Close();
                }
            }

            // Drops every sheet in Spread_Report that this export did not create, including sheets
            // from an earlier export. Walking from the end keeps the indices still to visit from
            // shifting when a sheet is removed.
            for (int SheetRemove = Spread_Report.Sheets.Count - 1; SheetRemove >= 0; SheetRemove--)
            {
                if (!Sheets.ContainsValue(Spread_Report.Sheets[SheetRemove]))
                {
                    Spread_Report.Sheets.Remove(Spread_Report.Sheets[SheetRemove]);
                }
            }

            // The project and contract text for the header comes from the node currently selected
            // in TreeView_List.
            currentprj = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PRJ");
            currentpct = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PCT");

            for (int SheetIndex = 0; SheetIndex < Sheets.Count; SheetIndex++)
            {
                SheetView sheet = Sheets[SheetIndex];
                PageNode page = pageNodeList[SheetIndex];

                // A1 holds the project text and J1 the contract text, on every sheet.
                sheet.Cells["A1"].Value = currentprj;
                sheet.Cells["J1"].Value = currentpct;

                TreeNode parentNode = page.ParentNode;
                if (parentNode != null)
                {
                    //上级目录为当前页中所有工程量节点的上层节点（没有查找完全，没有获取下级节点）
                    Selection PackSel = parentNode.Tag as Selection;
                    // FullPath joins the parent and its ancestors in MyTree with the TreeView path
                    // separator; the parent's Selection tag is kept on the same cell.
                    sheet.Cells["C4"].Value = parentNode.FullPath;
                    sheet.Cells["C4"].Tag = PackSel;
                }
                for (int time = 0; time < page.Nodes.Count; time++)
                {
                    TreeNode node = page.Nodes[time] as TreeNode;
                    Selection node_sel = node.Tag as Selection;

                    // Each leaf owns six columns, starting at column 2 of row 4: leaf 0 uses
                    // columns 2 to 7, leaf 1 uses 8 to 13 and leaf 2 uses 14 to 19. The header is
                    // the leaf's text followed by its unit in parentheses.
                    sheet.Cells[4, 2 + time * 6].Value = node_sel.Text + "(" + node_sel.Value1 + ")";
                    sheet.Cells[4, 2 + time * 6].Tag = node_sel;
                }
            }

            //工程量信息
            DataSet ds_constract = GetConstructList(prj, pct);
            // ds_constract supplies one row per contract section. ds_prg holds the progress
            // values, which are looked up below by section CODE prefix and by NOCODE.
            DataSet ds_prg = ListPRGSet(prj, pct, ExportDate, "");

            for (int SheetIndex = 0; SheetIndex < Sheets.Count; SheetIndex++)
            {
                SheetView sheet = Sheets[SheetIndex];
                PageNode page = pageNodeList[SheetIndex];

                if (ds_constract.Tables[0].Rows.Count > 0)
                {
                    // Row 7 is the template's data row. Inserting n rows at row 8 and copying row
                    // 7's 21 columns, formatting included, onto each gives n+1 styled rows. With 3
                    // sections, rows 7 to 9 get data and row 10 is left over.
                    sheet.AddRows(8, ds_constract.Tables[0].Rows.Count);
                    for (int i = 0; i < ds_constract.Tables[0].Rows.Count; i++)
                    {
                        //增加行，将样式复制。
                        sheet.CopyRange(7, 0, i + 1 + 7, 0, 1, 21, false);
                        // Each new row takes the height of row 7 of Spread_Report's active sheet.
                        sheet.Rows[7 + i + 1].Height = Spread_Report.ActiveSheet.Rows[7].Height;
                    }

                    //工程量
                    for (int j = 0; j < ds_constract.Tables[0].Rows.Count; j++)
                    {
                        // Column 0 repeats the contract text and column 1 takes the section
                        // description.
                        sheet.Cells[7 + j, 0].Value = currentpct;
                        sheet.Cells[7 + j, 1].Value = ds_constract.Tables[0].Rows[j]["DESCRIPTION"].ToString();
                    }
                    // Hands Merge the contract cells in column 0 as one block, starting at row 7
                    // and spanning all section rows.
                    Merge(sheet, 7, 0, ds_constract.Tables[0].Rows.Count, 1);

                    for (int time = 0; time < page.Nodes.Count; time++)
                    {
                        TreeNode node = page.Nodes[time] as TreeNode;
                        Selection node_sel = node.Tag as Selection;
                        string node_val = node_sel.Value;

                        for (int j = 0; j < ds_constract.Tables[0].Rows.Count; j++)
                        {
                            string constract_code = ds_constract.Tables[0].Rows[j]["CODE"].ToString();

                            // Takes the progress rows whose CODE begins with the section code and
                            // whose NOCODE is this leaf's. When several match, only the first is
                            // used; when none match, the six cells stay as the template had them.
                            DataRow[] prg_row = ds_prg.Tables[0].Select("CODE LIKE '" + constract_code + "%' AND NOCODE = '" +  node_sel.Value + "'");
                            if (prg_row.Length > 0)
                            {
                                // Each of the six values defaults to 0 when its field is empty,
                                // and a DBNull also prints as empty. Any other text must parse as
                                // a decimal, or the export throws.
                                decimal Series = 0;
                                if (prg_row[0]["ORIGINALNUM"].ToString() != "")
                                {
                                    Series = decimal.Parse(prg_row[0]["ORIGINALNUM"].ToString());
                                }

                                decimal DesignEngQuantity = 0;
                                if (prg_row[0]["THWEEKPLN"].ToString() != "")
                                {
                                    DesignEngQuantity = decimal.Parse(prg_row[0]["THWEEKPLN"].ToString());
                                }

                                decimal ValuationMethod = 0;
                                if (prg_row[0]["THWEEKFNSH"].ToString() != "")
                                {
                                    ValuationMethod = decimal.Parse(prg_row[0]["THWEEKFNSH"].ToString());
                                }

                                decimal ProjectCumulativeQuantity = 0;
                                if (prg_row[0]["TOTALNUM"].ToString() != "")
                                {
                                    ProjectCumulativeQuantity = decimal.Parse(prg_row[0]["TOTALNUM"].ToString());
                                }

                                decimal FormOfPayment = 0;
                                if (prg_row[0]["PERCENT"].ToString() != "")
                                {
                                    FormOfPayment = decimal.Parse(prg_row[0]["PERCENT"].ToString());
                                }

                                decimal UnitPriceOfPartList = 0;
                                if (prg_row[0]["NEXTWEEK"].ToString() != "")
                                {
                                    UnitPriceOfPartList = decimal.Parse(prg_row[0]["NEXTWEEK"].ToString());
                                }

                                // The six values fill the leaf's block in field order:
                                // ORIGINALNUM, THWEEKPLN, THWEEKFNSH, TOTALNUM, PERCENT, NEXTWEEK.
                                // For leaf 1 and the second section, that is row 8, columns 8 to
                                // 13.
                                sheet.Cells[7 + j, 2 + time * 6].Value = Series;
                                sheet.Cells[7 + j, 3 + time * 6].Value = DesignEngQuantity;
                                sheet.Cells[7 + j, 4 + time * 6].Value = ValuationMethod;
                                sheet.Cells[7 + j, 5 + time * 6].Value = ProjectCumulativeQuantity;
                                sheet.Cells[7 + j, 6 + time * 6].Value = FormOfPayment;
                                sheet.Cells[7 + j, 7 + time * 6].Value = UnitPriceOfPartList;
                            }
                        }
                    }
                    // Hides the spare styled row after the last section (row 10 in the
                    // three-section case) by giving it zero height rather than deleting it.
                    sheet.Rows[7 + ds_constract.Tables[0].Rows.Count].Height = 0;
                }
                else
                {
                    // Without sections, the template's single row 7 is used as it is: it gets the
                    // contract text and one value block per leaf.
                    sheet.Cells[7, 0].Value = currentpct;

                    for (int time = 0; time < page.Nodes.Count; time++)
                    {
                        TreeNode node = page.Nodes[time] as TreeNode;
                        Selection node_sel = node.Tag as Selection;
                        string node_val = node_sel.Value;

                        // Here the lookup is by NOCODE alone, so the first progress row for the
                        // leaf is taken, whatever its section.
                        DataRow[] prg_row = ds_prg.Tables[0].Select("NOCODE = '" + node_sel.Value + "'");
                        if (prg_row.Length > 0)
                        {
                            decimal Series = 0;
                            if (prg_row[0]["ORIGINALNUM"].ToString() != "")
                            {
                                Series = decimal.Parse(prg_row[0]["ORIGINALNUM"].ToString());
                            }

                            decimal DesignEngQuantity = 0;
                            if (prg_row[0]["THWEEKPLN"].ToString() != "")
                            {
                                DesignEngQuantity = decimal.Parse(prg_row[0]["THWEEKPLN"].ToString());
                            }

                            decimal ValuationMethod = 0;
                            if (prg_row[0]["THWEEKFNSH"].ToString() != "")
                            {
                                ValuationMethod = decimal.Parse(prg_row[0]["THWEEKFNSH"].ToString());
                            }

                            decimal ProjectCumulativeQuantity = 0;
                            if (prg_row[0]["TOTALNUM"].ToString() != "")
                            {
                                ProjectCumulativeQuantity = decimal.Parse(prg_row[0]["TOTALNUM"].ToString());
                            }

                            decimal FormOfPayment = 0;
                            if (prg_row[0]["PERCENT"].ToString() != "")
                            {
                                FormOfPayment = decimal.Parse(prg_row[0]["PERCENT"].ToString());
                            }

                            decimal UnitPriceOfPartList = 0;
                            if (prg_row[0]["NEXTWEEK"].ToString() != "")
                            {
                                UnitPriceOfPartList = decimal.Parse(prg_row[0]["NEXTWEEK"].ToString());
                            }

                            //当次唯一（没有子节点）
                            sheet.Cells[7, 2 + time * 6].Value = Series;
                            // The field-to-column order is the same as in the sectioned case,
                            // always on row 7.
                            sheet.Cells[7, 3 + time * 6].Value = DesignEngQuantity;
                            sheet.Cells[7, 4 + time * 6].Value = ValuationMethod;
                            sheet.Cells[7, 5 + time * 6].Value = ProjectCumulativeQuantity;
                            sheet.Cells[7, 6 + time * 6].Value = FormOfPayment;
                            sheet.Cells[7, 7 + time * 6].Value = UnitPriceOfPartList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the report for the part-list branch selected in TreeView_List. The tree comes
        /// from LoadTree: its end nodes become the paged columns and its top nodes become the
        /// section rows on every sheet. Progress values are fetched for ExportDate and the same
        /// branch. mainBar steps from 5 to 100 between stages, while subBar counts sheets within a
        /// stage.
        /// </summary>
        protected virtual void ExportRPT_003(DateTime ExportDate)
        {
            // mainBar is set to fixed milestones, each once a stage ends; subBar goes back to 0
            // after each per-sheet loop.
            mainBar.Value = 5;
            
            string CODE = "RPT-003";

            string currentprj = "";
            string currentpct = "";

            // The selected node's @LST code serves as a CODE prefix. Only part-list rows under
            // that branch are loaded, and the same prefix filters the progress data later.
            string NOCODE = BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@LST");
            byte[] TemplateData = DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", CODE, "EXPRESSION", 10240);
            mainBar.Value = 15;

            TreeView MyTree = new TreeView();
            Dictionary<string, TreeNode> MyParents = new Dictionary<string, TreeNode>();
            // Rows are ordered by CODE and carry the ID, CODE, NOCODE, DESCRIPTION and UNITNAME
            // that LoadTree copies into each node's Selection.
            string getsql = "select ID,CODE,NOCODE,DESCRIPTION,UNITNAME FROM BIZ_PRG_PARTLIST where OFPRJ = '" + EscapeSqlText(prj) + "' AND OFCONT = '" + EscapeSqlText(pct) + "' AND CODE LIKE '" + EscapeSqlText(NOCODE) + "%' ORDER BY CODE";
            DataSet mydataset = DACClient.GetDataSet(getsql);
            mainBar.Value = 25;

            TreeView PRGTree = new TreeView();
            Dictionary<string, TreeNode> EndNodesSource = null;
            Dictionary<string, TreeNode> TopNodesource = null;
            Dictionary<string, TreeNode> TreeNodesource = null;
            // LoadTree fills PRGTree and returns three maps: leaf nodes keyed by NOCODE,
            // section-level nodes keyed by ID, and every registered node keyed by ID.
            LoadTree(PRGTree, mydataset, out EndNodesSource, out TopNodesource, out TreeNodesource);
            mainBar.Value = 35;

            //工程量分页
            //工程量分页中工程量对应的树列表
            Dictionary<int, PageNode> pageNodeList = new Dictionary<int, PageNode>();
            // Only LoadTree's end nodes are paged, so every paged node already has a NOCODE and a
            // unit.
            TreeNode[] pagevalues = new TreeNode[EndNodesSource.Values.Count];
            EndNodesSource.Values.CopyTo(pagevalues, 0);

            // Walks the end nodes from last to first, so the page order follows that reversed
            // order.
            for (int i = pagevalues.Length - 1; i >= 0; i--)
            {
                TreeNode eachNode = pagevalues[i];
                if (pageNodeList.Count == 0)
                {
                    PageNode page = new PageNode();
                    page.Nodes = new ArrayList(3);
                    page.ParentNode = eachNode.Parent;
                    page.Nodes.Add(eachNode);
                    pageNodeList.Add(pageNodeList.Count, page);
                    continue;
                }
                //获取分页中树列表信息
                bool haspage = false;
                for (int m = 0; m < pageNodeList.Count; m++)
                {
                    //取出每页中树列表集合
                    if (pageNodeList.ContainsKey(m))
                    {
                        // Parents are matched here by node, so only leaves under the same parent
                        // share a page. Otherwise the same first-fit rule of up to three leaves
                        // per page applies.
                        PageNode page = pageNodeList[m];

                        //1是每页工程量开始生成
                        //2是每页工程量列表中没有相同父节点的列表
                        //3是每页中列表没有达到页容量
                        if (page.ParentNode == eachNode.Parent && page.Nodes.Count < 3)
                        {
                            //如果父节点存在，将节点加入到父节点下
                            page.Nodes.Add(eachNode);
                            pageNodeList[m] = page;
                            haspage = true;
                            break;
                        }
                    }
                }
                if (!haspage)
                {
                    PageNode page1 = new PageNode();
                    page1.Nodes = new ArrayList(3);
                    page1.ParentNode = eachNode.Parent;
                    page1.Nodes.Add(eachNode);
                    pageNodeList.Add(pageNodeList.Count, page1);
                }
            }

            //动态SHEET列表
            Dictionary<int, SheetView> Sheets = new Dictionary<int, SheetView>();
            using (MemoryStream ms1 = new MemoryStream(TemplateData))
            {
                try
                {
                    //反序列化出来的页数量
                    int exceltotalpage = pageNodeList.Count;
                    // subBar counts the template copies as they are made.
                    subBar.Maximum = pageNodeList.Count;
                    //子进度条
                    for (int SheetIndex = 0; SheetIndex < exceltotalpage; SheetIndex++)
                    {
                        subBar.Value = SheetIndex + 1;
                        int page = SheetIndex + 1;
                        // Rewinds the stream so each OpenXml reads the template from the start.
                        ms1.Position = 0;
                        FpSpread fpSpread = new FpSpread();
                        SpreadSerializer.OpenXml(fpSpread, ms1);
                        SheetView sheet = fpSpread.Sheets[0];
                        sheet.SheetName = "表_" + page.ToString();
                        // The first sheet of each copy joins Spread_Report, named after its page
                        // number.
                        Spread_Report.Sheets.Add(sheet);

                        Sheets.Add(SheetIndex, sheet);
                    }
                    subBar.Value = 0;
                    ms1.Close();
                }
                catch
                {
                    // A failed load is swallowed, leaving fewer sheets than pages; later loops run
                    // only over Sheets.Count.
                    ms1.Close();
                }
            }
            mainBar.Value = 45;

            // Removes every sheet this export did not create, walking backwards so removal does
            // not shift the indices still to visit.
            for (int SheetRemove = Spread_Report.Sheets.Count - 1; SheetRemove >= 0; SheetRemove--)
            {
                if (!Sheets.ContainsValue(Spread_Report.Sheets[SheetRemove]))
                {
                    Spread_Report.Sheets.Remove(Spread_Report.Sheets[SheetRemove]);
                }
            }
            mainBar.Value = 55;


            // The header text for project and contract comes from the selected node of
            // TreeView_List.
            currentprj = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PRJ");
            currentpct = BizCommon.GetNodeText(TreeView_List.SelectedNode, "@PCT");
            subBar.Maximum = Sheets.Count;
            for (int SheetIndex = 0; SheetIndex < Sheets.Count; SheetIndex++)
            {
                subBar.Value = SheetIndex + 1;
                SheetView sheet = Sheets[SheetIndex];
                PageNode page = pageNodeList[SheetIndex];

                sheet.Cells["A1"].Value = currentprj;
                sheet.Cells["J1"].Value = currentpct;
                // K1 gets the fixed report title, overwriting whatever the template holds there.
                sheet.Cells["K1"].Value = "合同周工程量进度统计表";

                TreeNode parentNode = page.ParentNode;
                if (parentNode != null)
                {
                    Selection selParent = parentNode.Tag as Selection;

                    //节点全路径
                    TreeNode[] treeNode = new TreeNode[TopNodesource.Values.Count];
                    // The C4 path is built by GetParentPath from the top nodes and the page's
                    // parent, not from FullPath.
                    TopNodesource.Values.CopyTo(treeNode, 0);
                    string fullpath = GetParentPath(treeNode, parentNode);
                    sheet.Cells["C4"].Value = fullpath;
                    sheet.Cells["C4"].Tag = selParent;
                }
                for (int time = 0; time < page.Nodes.Count; time++)
                {
                    TreeNode node = page.Nodes[time] as TreeNode;
                    Selection node_sel = node.Tag as Selection;

                    // The header shows the leaf's text with the unit from Value2, where LoadTree
                    // stores UNITNAME.
                    sheet.Cells[4, 2 + time * 6].Value = node_sel.Text + "(" + node_sel.Value2 + ")";
                    sheet.Cells[4, 2 + time * 6].Tag = node_sel;
                }
            }
            subBar.Value = 0;
            mainBar.Value = 65;

            subBar.Maximum = Sheets.Count;
            for (int SheetIndex = 0; SheetIndex < Sheets.Count; SheetIndex++)
            {
                subBar.Value = SheetIndex + 1;
                SheetView sheet = Sheets[SheetIndex];
                PageNode page = pageNodeList[SheetIndex];
                //工程量信息
                sheet.AddRows(8, TopNodesource.Count);
                // Every sheet gets the same section rows: one per top node from LoadTree, in the
                // map's enumeration order.
                TreeNode[] treeArry = new TreeNode[TopNodesource.Values.Count];
                TopNodesource.Values.CopyTo(treeArry, 0);
                for (int i = 0; i < treeArry.Length; i++)
                {
                    //增加行，将样式复制。
                    sheet.CopyRange(7, 0, i + 1 + 7, 0, 1, 21, false);
                    // The rows are styled as in the other export: row 7 is copied across 21
                    // columns, and the height is taken from row 7 of the active sheet.
                    sheet.Rows[7 + i + 1].Height = Spread_Report.ActiveSheet.Rows[7].Height;

                    //工程量
                    sheet.Cells[7 + i, 0].Value = currentpct;
                    sheet.Cells[7 + i, 1].Value = treeArry[i].Text;
                    // The section node is stored in the Tag of its description cell; the value
                    // pass reads it back from there to get the section code.
                    sheet.Cells[7 + i, 1].Tag = treeArry[i];
                }
                // Hides the leftover styled row after the last section, for example row 10 when
                // there are three sections.
                sheet.Rows[7 + treeArry.Length].Height = 0;
            }
            subBar.Value = 0;
            mainBar.Value = 85;

            // Fetches progress rows for ExportDate, limited to the selected branch by the same
            // code prefix used for the part list.
            DataSet ds_prg = ListPRGSet(prj, pct, ExportDate, NOCODE);
            subBar.Maximum = Sheets.Count;
            for (int SheetIndex = 0; SheetIndex < Sheets.Count; SheetIndex++)
            {
                subBar.Value = SheetIndex + 1;
                SheetView sheet = Sheets[SheetIndex];
                PageNode page = pageNodeList[SheetIndex];

                // With no top nodes there are no section rows, so the sheet keeps only its
                // headers.
                if (TopNodesource.Count > 0)
                {
                    // Hands Merge the contract cells in column 0 over all section rows, starting
                    // at row 7.
                    Merge(sheet, 7, 0, TopNodesource.Count, 1);

                    for (int time = 0; time < page.Nodes.Count; time++)
                    {
                        TreeNode node = page.Nodes[time] as TreeNode;
                        Selection node_sel = node.Tag as Selection;
                        // Value1 holds the leaf's NOCODE, which is what progress rows are matched
                        // on.
                        string node_val = node_sel.Value1;

                        TreeNode[] treeArry = new TreeNode[TopNodesource.Values.Count];
                        TopNodesource.Values.CopyTo(treeArry, 0);
                        for (int j = 0; j < treeArry.Length; j++)
                        {
                            // Reads back the section node tagged on column 1; a row without one is
                            // skipped.
                            TreeNode parentEndNode = sheet.Cells[7 + j, 1].Tag as TreeNode;
                            if (parentEndNode == null)
                            {
                                continue;
                            }

                            Selection parentEndNode_sel = parentEndNode.Tag as Selection;
                            // Value holds the section's CODE, and progress rows whose CODE starts
                            // with it belong to that section. For a section coded 0102, a row
                            // coded 010203 counts and one coded 0103 does not.
                            string constract_code = parentEndNode_sel.Value;

                            // Only the first matching progress row is used; without a match the
                            // leaf's six cells for this section stay blank.
                            DataRow[] prg_row = ds_prg.Tables[0].Select("CODE LIKE '" + constract_code + "%' AND NOCODE = '" + node_val + "'");
                            if (prg_row.Length > 0)
                            {
                                decimal Series = 0;
                                if (prg_row[0]["ORIGINALNUM"].ToString() != "")
                                {
                                    Series = decimal.Parse(prg_row[0]["ORIGINALNUM"].ToString());
                                }

                                decimal DesignEngQuantity = 0;
                                if (prg_row[0]["THWEEKPLN"].ToString() != "")
                                {
                                    DesignEngQuantity = decimal.Parse(prg_row[0]["THWEEKPLN"].ToString());
                                }

                                decimal ValuationMethod = 0;
                                if (prg_row[0]["THWEEKFNSH"].ToString() != "")
                                {
                                    ValuationMethod = decimal.Parse(prg_row[0]["THWEEKFNSH"].ToString());
                                }

                                decimal ProjectCumulativeQuantity = 0;
                                if (prg_row[0]["TOTALNUM"].ToString() != "")
                                {
                                    ProjectCumulativeQuantity = decimal.Parse(prg_row[0]["TOTALNUM"].ToString());
                                }

                                decimal FormOfPayment = 0;
                                if (prg_row[0]["PERCENT"].ToString() != "")
                                {
                                    FormOfPayment = decimal.Parse(prg_row[0]["PERCENT"].ToString());
                                }

                                decimal UnitPriceOfPartList = 0;
                                if (prg_row[0]["NEXTWEEK"].ToString() != "")
                                {
                                    UnitPriceOfPartList = decimal.Parse(prg_row[0]["NEXTWEEK"].ToString());
                                }

                                // The block is written in field order: ORIGINALNUM, THWEEKPLN,
                                // THWEEKFNSH, TOTALNUM, PERCENT, NEXTWEEK, in columns 2 to 7
                                // offset by six per leaf.
                                sheet.Cells[7 + j, 2 + time * 6].Value = Series;
                                sheet.Cells[7 + j, 3 + time * 6].Value = DesignEngQuantity;
                                sheet.Cells[7 + j, 4 + time * 6].Value = ValuationMethod;
                                sheet.Cells[7 + j, 5 + time * 6].Value = ProjectCumulativeQuantity;
                                sheet.Cells[7 + j, 6 + time * 6].Value = FormOfPayment;
                                sheet.Cells[7 + j, 7 + time * 6].Value = UnitPriceOfPartList;
                            }
                        }
                    }
                }
            }
            subBar.Value = 0;
            // Sets mainBar to 100 and straight back to 0, leaving the bar empty for the next
            // export.
            mainBar.Value = 100;
            mainBar.Value = 0;
        }

        /// <summary>
        /// Builds MyListTree from the part-list rows and sorts its nodes into three maps, all
        /// created afresh on each call. EndNodes, keyed by NOCODE, holds childless rows that have
        /// both a NOCODE and a unit. TopNodes, keyed by ID, holds rows without a NOCODE, plus roots
        /// that ISParent does not report as parents of those. TreeNodes, keyed by ID, holds every
        /// registered node. Colors mark the kind: red for end nodes, blue for rows without a NOCODE
        /// and green for the extra roots.
        /// </summary>
        protected virtual void LoadTree(TreeView MyListTree, DataSet d, 
            out Dictionary<string, TreeNode> EndNodes, 
            out Dictionary<string, TreeNode> TopNodes, 
            out Dictionary<string, TreeNode> TreeNodes)
        {
            //叶子节点
            EndNodes = new Dictionary<string, TreeNode>();
            //顶级
            TopNodes = new Dictionary<string, TreeNode>();
            //树列表
            TreeNodes = new Dictionary<string, TreeNode>();

            // Level-one rows are recognised by CODE length alone, taken from
            // BizCommon.GetCodeLength for the first level; rows of that length become roots.
            int level1len = BizCommon.GetCodeLength("BIZ_PRG_PARTLIST", "CODE", 1);
            DataRow[] Level1row = d.Tables[0].Select("LEN(CODE)=" + level1len);
            for (int i = 0; i < Level1row.Length; i++)
            {
                string description = Level1row[i]["DESCRIPTION"].ToString();
                string code = Level1row[i]["CODE"].ToString();
                string nocode = Level1row[i]["NOCODE"].ToString();
                string unitname = Level1row[i]["UNITNAME"].ToString();
                string id = Level1row[i]["ID"].ToString();

                TreeNode newnode = new TreeNode(description);
                // The node's Name is the row ID. The Selection carries the same ID plus CODE in
                // Value, NOCODE in Value1 and UNITNAME in Value2, and the export reads the fields
                // back from these slots.
                newnode.Name = id;
                Selection mysel = new Selection();
                mysel.ID = id;
                mysel.Text = description;
                mysel.Description = description;
                mysel.Value = code;
                mysel.Value1 = nocode;
                mysel.Value2 = unitname;
                mysel.Offset = 1;
                newnode.Tag = mysel;
                MyListTree.Nodes.Add(newnode);
                // Dictionary.Add throws if the same ID is registered twice.
                TreeNodes.Add(id, newnode);

                // TreeNodes is passed along so that the subtree pass adds to the same map the
                // classification below walks.
                LoadSubTree(newnode, d, ref TreeNodes);
            }

            //叶子末端(无子节点，NOCODE值在TAG中不为空)
            TreeNode[] values2 = new TreeNode[TreeNodes.Values.Count];
            // Takes a snapshot of every registered node, which is then walked from last to first.
            TreeNodes.Values.CopyTo(values2, 0);
            for (int i = values2.Length - 1; i >= 0; i--)
            {
                TreeNode node = values2[i];
                Selection select = node.Tag as Selection;
                string id = select.ID;
                string code = select.Value;
                string text = select.Description;
                string nocode = select.Value1;
                string unit = select.Value2;
                int offset = select.Offset;

                // An end node needs no children, a non-empty NOCODE and a non-empty unit. If two
                // end nodes share a NOCODE, the one met first in this backward walk, which is the
                // one registered later, is kept.
                if (node.Nodes.Count == 0 && nocode != "" && nocode != null && unit != "" && unit != null)
                {
                    if (!EndNodes.ContainsKey(nocode))
                    {
                        EndNodes.Add(nocode, node);
                        node.ForeColor = Color.Red;
                    }
                }

                // A node without a NOCODE becomes a section row, whatever its depth.
                if (nocode == "" || nocode == null)
                {
                    if (!TopNodes.ContainsKey(id))
                    {
                        TopNodes.Add(id, node);
                        node.ForeColor = Color.Blue;
                    }
                }

                //parent
                if (node.Parent == null)
                {
                    // For a root, ISParent gets the section nodes found so far, and a root for
                    // which it returns false is added as a top node too. Because the walk is
                    // backwards, only sections registered after this root have been seen at that
                    // point.
                    TreeNode[] values3 = new TreeNode[TopNodes.Values.Count];
                    TopNodes.Values.CopyTo(values3, 0);
                    bool isparent = BizCommon.ISParent(node, values3);

                    //顶层添加
                    if (!isparent)
                    {
                        // A root that is already a section node stays blue and is not added again.
                        if (!TopNodes.ContainsKey(id))
                        {
                            TopNodes.Add(id, node);
                            node.ForeColor = Color.Green;
                        }
                    }
                }
            }
        }

        #endregion

    }
}
