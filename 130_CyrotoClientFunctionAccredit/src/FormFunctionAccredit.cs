/*
 * Lets an administrator tick which feature flags a role or user may use, and stores them as one
 * '|'-joined string in SYS_ACTIONAUTH. On load, three DataTables (common functions, project
 * actions, form/template actions) are built and bound to three grids. Each table holds a label, a
 * hidden flag and a tick. Selecting a role or user node reads its stored string and ticks the
 * matching rows. The select, invert and clear buttons change only the visible tab's table. Saving
 * joins the ticked flags from all three grids and inserts or updates that node's single row
 * through the remote Agent service.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUI;
using Cyroto.Services;
using Cyroto.Common.BizCommon;
using Cyroto.Client.Doc.DataManage;
using System.Data;
using Cyroto.Client.BizUIS;

namespace Cyroto.Client.FunctionAccredit
{
    public class FormFunctionAccredit : FormBase
    {
        /// <summary>
        /// Flag string built by the last save. The select handler declares a local of the same
        /// name, so reading stored flags never changes this field.
        /// </summary>
        string str_TreeName = string.Empty;
        private int NodeCount = 0;

        /// <summary>
        /// Selection taken from the Tag of the node last picked in tvUser. Save acts on it and
        /// returns at once while it is null.
        /// </summary>
        Selection sele;//根据选择节点刷新视图
        /// <summary>
        /// Project-action list with the same layout as the other two tables: column 0 is the label,
        /// column 1 the flag string (hidden in the grid), column 2 the tick. The loops below index
        /// these columns by position.
        /// </summary>
        DataTable dt_Prj = new DataTable();
        DataTable dt_Sm = new DataTable();
        DataTable dt_Ctf = new DataTable();

        public FormFunctionAccredit()
        {
            TitleImageClass.TitleImage(this);//添加标题栏图片
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// Each builder below adds columns to its table, so it can run only once per form; a second
        /// call would throw for duplicate column names.
        /// </summary>
        private void FormFunctionAccredit_Load(object sender, EventArgs e)
        {
           
         Client.BizUIS.BizUIS bizu = new Client.BizUIS.BizUIS();
            bizu.LoadTrees(tvUser, "USERTREE");//绑定用户树
            ProjectSort();//绑定工程类别树
            SheetModeMaintenance();//绑定表单模板维护树
            CommonTreeFunction();//绑定常用功能列表
        }

        private void tvUser_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A node with no Tag leaves sele null and changes nothing; a Tag of another type makes
            // the cast throw.
            sele = (Selection)e.Node.Tag;//获取用户树选中节点的信息(SELECTION结构)
            if (sele == null) return;

            // The top node only clears the ticks in all three lists.
            if (sele.TypeFlag == "@TOPNODE")
            { Collapse(); }//根节点折叠全部授权树
            else
            {
                if (sele.TypeFlag == "@ROLE" || sele.TypeFlag == "@USER")
                {
                    // Only role and user nodes reach this query. Single quotes in the code are
                    // doubled (a'b becomes a''b) so the code stays inside the SQL literal. The
                    // type flag is one of the two values just tested. The fixed UIID is this
                    // screen's own; 指令授权 files the same role's or user's rows under others.
                    string s = " SELECT  ID, UIID, AUTHTYPEFLAG, AUTHOR, ACTIONTYPEFLAG ,SCTS FROM SYS_ACTIONAUTH  where AUTHTYPEFLAG = '" + sele.TypeFlag + "' and AUTHOR = '" + ("" + sele.Code).Replace("'", "''") + "' and UIID = @p0";
                    DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { s, new object[] { "1347CB9E-315B-4390-B0CB-29F1F1712897" } });
                    DataTable dt = ds == null ? null : ds.Tables[0];
                    // A null result returns before clearing, so the previous node's ticks stay on
                    // screen.
                    if (dt == null)
                    {
                        return;
                    }
                    // Ticks are cleared before the stored flags are applied, so the lists show
                    // only this node's rights. If no row is stored, everything stays cleared.
                    Collapse();
                    if (dt.Rows.Count == 0)
                    {
                        return;
                    }
                    // Only the first row is read. ACTIONTYPEFLAG holds flags joined by '|', the
                    // format Accredit writes.
                    string str_TreeName = dt.Rows[0]["ACTIONTYPEFLAG"].ToString().Trim();
                    if (str_TreeName.Trim() != "")//如果此节点有授权则勾选相应的选项
                    {
                        // Example: "@New|@InsPrj" splits into two flags, and the loops below tick
                        // the @New row in the common list and the @InsPrj row in the project list.
                        // Matching ignores case and spaces around the stored flag. A flag that
                        // matches no row in any table is ignored.
                        string[] sl = str_TreeName.Split('|');
                        for (int i = 0; i < sl.Length; i++)
                        {
                            for (int j = 0; j < dt_Ctf.Rows.Count; j++)//刷新常用功能列表
                            {
                                if (dt_Ctf.Rows[j][1] == null)
                                {
                                    continue;
                                }
                                if (dt_Ctf.Rows[j][1].ToString().ToUpper()
                                    == sl[i].ToString().ToUpper().Trim())
                                {
                                    dt_Ctf.Rows[j][2] = true;
                                }
                            }
                        }

                        for (int i = 0; i < sl.Length; i++)
                        {
                            for (int j = 0; j < dt_Prj.Rows.Count; j++)//刷新工程列表
                            {
                                if (dt_Prj.Rows[j][1] == null)
                                {
                                    continue;
                                }
                                if (dt_Prj.Rows[j][1].ToString().ToUpper()
                                    == sl[i].ToString().ToUpper().Trim())
                                {
                                    dt_Prj.Rows[j][2] = true;
                                }
                            }
                        }

                        for (int i = 0; i < sl.Length; i++)
                        {
                            for (int j = 0; j < dt_Sm.Rows.Count; j++)//刷新表单模板维护列表
                            {
                                if (dt_Sm.Rows[j][1] == null)
                                {
                                    continue;
                                }
                                if (dt_Sm.Rows[j][1].ToString().ToUpper()
                                    == sl[i].ToString().ToUpper().Trim())
                                {
                                    dt_Sm.Rows[j][2] = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A blank stored string leaves all lists cleared.
                        Collapse();
                    }
                }
                else
                {
                    Collapse();
                }

            }
        }
        /// <summary>
        /// 折叠授权列表
        /// </summary>
        void Collapse()
        {
            // Sets the tick column of every row in all three tables to false; the bound grids
            // redraw from the tables.
            for (int i = 0; i < dt_Ctf.Rows.Count; i++)
            {
                if (dt_Ctf.Rows[i][1] == null)
                {
                    continue;
                }
                dt_Ctf.Rows[i][2] = false;
            }
            for (int i = 0; i < dt_Prj.Rows.Count; i++)
            {
                if (dt_Prj.Rows[i][1] == null)
                {
                    continue;
                }
                dt_Prj.Rows[i][2] = false;
            }
            for (int i = 0; i < dt_Sm.Rows.Count; i++)
            {
                if (dt_Sm.Rows[i][1] == null)
                {
                    continue;
                }
                dt_Sm.Rows[i][2] = false;
            }
        }
        /// <summary>
        /// 生成功能标识
        /// </summary>
        /// <returns></returns>
        private string Accredit()
        {
            // Walks the common, project and form/template grids in that order and joins the flag
            // of each ticked row with '|'. For example, ticks on @New, @Query and @InsPrj give
            // "@New|@Query|@InsPrj", and no ticks give an empty string. The flag is read from the
            // grid row's own hidden column, so a grid sorted by a header gives the same flags.
            int n = NodeCount;
            string str = "";
            for (int i = 0; i < dt_Ctf.Rows.Count; i++)
            {
                // EditedFormattedValue gives the checkbox as shown, including a tick not yet
                // committed to the table. Its text is compared with TRUE ignoring case.
                string value = dg_GridC.Rows[i].Cells[2].EditedFormattedValue.ToString();
                if (value.ToUpper().Trim() == "TRUE")
                {
                    // The separator is added only between flags, across all three tables, so the
                    // result never starts or ends with '|'.
                    if (str == "")
                    {
                        str = str + dg_GridC.Rows[i].Cells[1].Value.ToString();
                    }
                    else
                    {
                        str = str + "|" + dg_GridC.Rows[i].Cells[1].Value.ToString();
                    }
                }
            }
            for (int i = 0; i < dt_Prj.Rows.Count; i++)
            {
                string value = dg_Grid.Rows[i].Cells[2].EditedFormattedValue.ToString();
                if (value.ToUpper().Trim() == "TRUE")
                {
                    if (str == "")
                    {
                        str = str + dg_Grid.Rows[i].Cells[1].Value.ToString();
                    }
                    else
                    {
                        str = str + "|" + dg_Grid.Rows[i].Cells[1].Value.ToString();
                    }
                }
            }
            for (int i = 0; i < dt_Sm.Rows.Count; i++)
            {
                string value = dg_GridSm.Rows[i].Cells[2].EditedFormattedValue.ToString();
                if (value.ToUpper().Trim() == "TRUE")
                {
                    if (str == "")
                    {
                        str = str + dg_GridSm.Rows[i].Cells[1].Value.ToString();
                    }
                    else
                    {
                        str = str + "|" + dg_GridSm.Rows[i].Cells[1].Value.ToString();
                    }
                }
            }
            return str;
        }
        //保存
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Nothing happens until a node has been selected, and the top node saves nothing.
            if (sele == null) return;
            if (sele.TypeFlag == "@TOPNODE")
            {
            }
            else
            {
                try
                {
                    if (sele.TypeFlag == "@ROLE" || sele.TypeFlag == "@USER")
                    {
                        // Same lookup as the select handler, so the row read back is the one that
                        // handler displayed.
                        string s = " SELECT  ID, UIID, AUTHTYPEFLAG, AUTHOR, ACTIONTYPEFLAG ,SCTS FROM SYS_ACTIONAUTH  where AUTHTYPEFLAG = '" + sele.TypeFlag + "' and AUTHOR = '" + ("" + sele.Code).Replace("'", "''") + "' and UIID = @p0";
                        // Flags are taken from the grids at click time and kept in the field.
                        str_TreeName = Accredit();

                        // With no flags ticked the user is asked to confirm. Yes stores the empty
                        // string, which the select handler shows as no rights. No leaves the
                        // stored row unchanged.
                        if (str_TreeName == "")
                        {
                            DialogResult dr = FrameManager.ShowQuestion("提示", "没有对该节点授权,是否继续？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
                            if (dr == DialogResult.Yes)
                            {
                                // The row is read through the LoginBO service, and the same
                                // DataSet, once edited below, goes back to its Update method.
                                DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { s, new object[] { "1347CB9E-315B-4390-B0CB-29F1F1712897" } });
                                DataRow dr_sqzk;
                                // With no row yet, a new one gets a fresh GUID as ID, a fixed
                                // UIID, the node's type and code, the flags and the current time.
                                // Otherwise only the first row's flags and timestamp change,
                                // keeping one such row per role or user.
                                if (ds.Tables[0].Rows.Count == 0)
                                {
                                    dr_sqzk = ds.Tables[0].NewRow();
                                    dr_sqzk["ID"] = System.Guid.NewGuid().ToString();
                                    dr_sqzk["UIID"] = "1347CB9E-315B-4390-B0CB-29F1F1712897";
                                    dr_sqzk["AUTHTYPEFLAG"] = sele.TypeFlag;
                                    dr_sqzk["AUTHOR"] = sele.Code;
                                    dr_sqzk["ACTIONTYPEFLAG"] = str_TreeName;
                                    dr_sqzk["SCTS"] = System.DateTime.Now;
                                    ds.Tables[0].Rows.Add(dr_sqzk);
                                }
                                else
                                {
                                    dr_sqzk = ds.Tables[0].Rows[0];
                                    dr_sqzk["ACTIONTYPEFLAG"] = str_TreeName;
                                    dr_sqzk["SCTS"] = System.DateTime.Now;
                                }
                                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { ds });
                                // Update's result is parsed as an integer, and only exactly 1
                                // counts as success. A null or non-numeric result throws and is
                                // shown by the catch below.
                                int t = int.Parse(obj.ToString());

                                if (t != 1)
                                {
                                    FrameManager.ShowWarning("数据保存失败，请重新操作！");
                                }
                                else
                                {
                                    FrameManager.ShowWarning("数据保存成功！");
                                }
                            }
                        }
                        else
                        {
                            // Same insert-or-update as the confirmed branch above, reached when at
                            // least one flag is ticked.
                            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { s, new object[] { "1347CB9E-315B-4390-B0CB-29F1F1712897" } });
                            DataRow dr_sqzk;
                            if (ds.Tables[0].Rows.Count == 0)
                            {
                                dr_sqzk = ds.Tables[0].NewRow();
                                dr_sqzk["ID"] = System.Guid.NewGuid().ToString();
                                dr_sqzk["UIID"] = "1347CB9E-315B-4390-B0CB-29F1F1712897";
                                dr_sqzk["AUTHTYPEFLAG"] = sele.TypeFlag;
                                dr_sqzk["AUTHOR"] = sele.Code;
                                dr_sqzk["ACTIONTYPEFLAG"] = str_TreeName;
                                dr_sqzk["SCTS"] = System.DateTime.Now;
                                ds.Tables[0].Rows.Add(dr_sqzk);
                            }
                            else
                            {
                                dr_sqzk = ds.Tables[0].Rows[0];
                                dr_sqzk["ACTIONTYPEFLAG"] = str_TreeName;
                                dr_sqzk["SCTS"] = System.DateTime.Now;
                            }
                            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { ds });
                            int t = int.Parse(obj.ToString());

                            if (t != 1)
                            {
                                FrameManager.ShowWarning("数据保存失败，请重新操作！");
                            }
                            else
                            {
                                FrameManager.ShowWarning("数据保存成功！");
                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    // Any failure in the query, the update or the parse is shown as a warning, and
                    // the grids stay as they are.
                    FrameManager.ShowWarning(e2.Message);
                }
            }
        }
        //取消
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // btn_Cancel is also the form's CancelButton, so pressing Esc ends here too.
            this.Close();
        }
        /// <summary>
        /// 授权树
        /// </summary>
        /// <returns></returns>
        public TreeView TreeViews()
        {
            // Builds a separate TreeView, not added to any control here, with root 功能授权树 (image
            // index 0) and one child node per entry of MenuTreeString.
            TreeView tv = new TreeView();

            TreeNode treenode = new TreeNode("树的刷新");

            TreeNode tnod = new TreeNode("查询");

            TreeNode treenode1 = new TreeNode("评表模板维护");


            string[] MenuTreeString = { "树的刷新", "查询", "评表模板维护" };


            //创建一个树节点
            treenode = new TreeNode("功能授权树", 0, 0);
            tv.Nodes.Add(treenode);
            foreach (string tn in MenuTreeString)
            {
                tnod = new TreeNode(tn);
                treenode.Nodes.Add(tnod);
            }
            return tv;
        }
        /// <summary>
        /// 绑定工程类别树
        /// </summary>
        private void ProjectSort()
        {
            // AutoGenerateColumns makes the grid create one column per table column in the same
            // order. So Columns[1] is the flag column hidden below, and Columns[2] is the tick
            // column Accredit reads.
            dg_Grid.AutoGenerateColumns = true;
            dt_Prj.Columns.Add("功能名称", typeof(string));
            dt_Prj.Columns.Add("功能标记", typeof(string));
            dt_Prj.Columns.Add("是否授权", typeof(bool));
            // sl holds labels and sl1 their flags at the same index. The loop runs over sl, so sl1
            // must be at least as long.
            string[] sl = { "增加工程", "修改工程", "删除工程" };
            string[] sl1 = { "@InsPrj", "@UpdPrj", "@DelPrj" };
            for (int i = 0; i < sl.Length; i++)
            {
                // New rows leave the tick column as DBNull until Collapse or a button sets it.
                DataRow dr = dt_Prj.NewRow();
                dr[0] =  sl[i] ;
                dr[1] =sl1[i] ;
                dt_Prj.Rows.Add(dr); 
            }
            this.dg_Grid.DataSource = dt_Prj;
            this.dg_Grid.Columns[0].Width = 200;
            this.dg_Grid.Columns[1].Width =100;
            this.dg_Grid.Columns[2].Width = 120;
            this.dg_Grid.Columns[1].Visible = false;

        }
        /// <summary>
        /// 表单模板维护树
        /// </summary>
        private void SheetModeMaintenance()
        {
            dg_GridSm.AutoGenerateColumns = true;
            dt_Sm.Columns.Add("功能名称", typeof(string));
            dt_Sm.Columns.Add("功能标记", typeof(string));
            dt_Sm.Columns.Add("是否授权", typeof(bool));
            // Labels and flags pair by index, as in ProjectSort, and the loop again runs over the
            // label array.
            string[] sl = { "新建", "保存", "退出", "刷新", "删除", "重命名" };
            string[] sl1 = { "@NEWSM", "@SaveSM", "@ExitSM", "@RefreshSM", "@DeleteSM", "@ReNameSM" };

            for (int i = 0; i < sl.Length; i++)
            {
                DataRow dr = dt_Sm.NewRow();
                dr[0] = sl[i];
                dr[1] = sl1[i];
                dt_Sm.Rows.Add(dr);
            }
            this.dg_GridSm.DataSource = dt_Sm;
            this.dg_GridSm.Columns[0].Width = 200;
            this.dg_GridSm.Columns[1].Width = 100;
            this.dg_GridSm.Columns[2].Width = 120;
            this.dg_GridSm.Columns[1].Visible = false;
        }
        /// <summary>
        /// 绑定常用功能树
        /// </summary>
        private void CommonTreeFunction()
        {
            dg_GridC.AutoGenerateColumns = true;
            dt_Ctf.Columns.Add("功能名称", typeof(string));
            dt_Ctf.Columns.Add("功能标记", typeof(string));
            dt_Ctf.Columns.Add("是否授权", typeof(bool));
            // Label and flag arrays pair by index, so an entry must be inserted at the same
            // position in both. A flag listed twice would be ticked twice by the select handler
            // and written twice by Accredit.
            string[] sl = { "新建资料", "查询", "选择工程", "新建工程", "选择单位", "新建监理关系", "新建施工关系", "新建合同段", "新建工程划分", "修改工程划分",
                "组织机构维护", "数据备份", "数据恢复", "重命名", "复制", "调试", "粘贴", "复制数据表单", "粘贴数据表单", "数据上传", "导入工程", "导出工程", "中间窗体删除",
                "上传下载", "表单维护", "新建表单", "表单拷贝", "表单粘贴", "表单重名命", "新建模板", "模板拷贝", "模板粘贴", "模板重命名", "模板维护", "数据挖取",
                "删除表单", "删除模板", "删除", "导出Excel", "查询", "退出", "角色设计", "用户设计","流程权限","功能授权","签名设置", "树功能授权","模板上传", "模板类型转换", 
                "表单上传","表单类型转换","模板下载","表单下载","帮助","主页","每日一帖"};
            string[] sl1 = { "@New", "@Query", "@SelectPro", "@NewPro", "@NewUnit", "@NewJianli", "@NewShiGong", "@NewCompact", "@NewProType", "@UpdateProType", 
                "@OrganSetting","@OnLoadSetting", "@BackUpSetting","@ReName","@Copy","@Debug","@Paste","@CopyTemplet","@PasteTemplet","@DataUpdate", "@AdmitPro", "@ExportPro", "@Delete",
                "@UpdateDownload", "@SheetBiaoDan", "@SheetNewMode", "@SheetCopyMode", "@SheetPasteMode","@SheetReNameMode", "@NewMode", "@CopyMode", "@PasteMode", "@ReNameMode", 
                "@BiaoDan", "@ViewDesignMode","@SheetDelMode", "@DelMode", "@DelAll", "@ExportMenu", "@SelectData", "@Exit", "@RoleDesign", "@UserDesign", "@FlowPopedom", 
                "@FunctionPopedom","@NameDesign","@TreeFunctionPopedom","@UpdateRightMode","@TranslateMode","@UpdateSheetMode","@TranslateSheetMode","@DownloadMode",
                "@DownloadSheet","@HelpAboutMenu","@HomepageMenu","@EverydayMenu",};
            for (int i = 0; i < sl.Length; i++)
            {
                DataRow dr = dt_Ctf.NewRow();
                dr[0] = sl[i];
                dr[1] = sl1[i];
                dt_Ctf.Rows.Add(dr);
            }
            // Same column layout and widths as the other two grids, with the flag column hidden.
            this.dg_GridC.DataSource = dt_Ctf;
            this.dg_GridC.Columns[0].Width = 200;
            this.dg_GridC.Columns[1].Width = 100;
            this.dg_GridC.Columns[2].Width = 120;
            this.dg_GridC.Columns[1].Visible = false;
        }

        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {

        }

        private void tvRole_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 当前列表全选
        /// </summary>
        private void btn_AllSelect_Click(object sender, EventArgs e)
        {
            // Acts only on the table of the visible tab: tp4 is the common list, tp2 the project
            // list, tp3 the form/template list. Writing to the table updates the bound checkboxes.
            if (this.tabControl.SelectedTab.Name == "tp4")
            {
                if (dt_Ctf == null)
                    return;
                for (int i = 0; i < dt_Ctf.Rows.Count; i++)
                {
                    dt_Ctf.Rows[i][2] = true;        
                }
            }

            if (this.tabControl.SelectedTab.Name == "tp2")
            {
                if (dt_Prj == null)
                    return;
                for (int i = 0; i < dt_Prj.Rows.Count; i++)
                {
                    dt_Prj.Rows[i][2] = true;              
                }
            }
            if (this.tabControl.SelectedTab.Name == "tp3")
            {
                if (dt_Sm == null)
                    return;
                for (int i = 0; i < dt_Sm.Rows.Count; i++)
                {
                    dt_Sm.Rows[i][2] = true;
                }
            }
           
        }
        /// <summary>
        /// 当前列表反选
        /// </summary>
        private void btn_TranSelect_Click(object sender, EventArgs e)
        {
            // Only cells holding true or false flip; a cell left DBNull since load stays as it is.
            if (this.tabControl.SelectedTab.Name == "tp4")
            {
                if (dt_Ctf == null)
                    return;
                for (int i = 0; i < dt_Ctf.Rows.Count; i++)
                {
                    string s = dt_Ctf.Rows[i][2].ToString();
                    if (dt_Ctf.Rows[i][2].ToString().ToLower() == "false")
                        dt_Ctf.Rows[i][2] = true;
                    else if (dt_Ctf.Rows[i][2].ToString().ToLower() == "true")
                        dt_Ctf.Rows[i][2] = false;
                }
            }
            if (this.tabControl.SelectedTab.Name == "tp2")
            {
                if (dt_Prj == null)
                    return;
                for (int i = 0; i < dt_Prj.Rows.Count; i++)
                {
                    if (dt_Prj.Rows[i][2].ToString().ToLower() == "false")
                        dt_Prj.Rows[i][2] = true;
                    else if (dt_Prj.Rows[i][2].ToString().ToLower() == "true")
                        dt_Prj.Rows[i][2] = false;
                }
            }

            if (this.tabControl.SelectedTab.Name == "tp3")
            {
                if (dt_Sm == null)
                    return;
                for (int i = 0; i < dt_Sm.Rows.Count; i++)
                {
                    if (dt_Sm.Rows[i][2].ToString().ToLower() == "false")
                        dt_Sm.Rows[i][2] = true;
                    else if (dt_Sm.Rows[i][2].ToString().ToLower() == "true")
                        dt_Sm.Rows[i][2] = false;
                }
            }
        }
        /// <summary>
        /// 当前列表清空
        /// </summary>
        private void btn_UnSelect_Click(object sender, EventArgs e)
        {
            // Clears only the visible tab's list, whereas Collapse clears all three.
            if (this.tabControl.SelectedTab.Name == "tp4")
            {
                if (dt_Ctf == null)
                    return;
                for (int i = 0; i < dt_Ctf.Rows.Count; i++)
                {
                    dt_Ctf.Rows[i][2] = false;
                }
            }
            if (this.tabControl.SelectedTab.Name == "tp2")
            {
                if (dt_Prj == null)
                    return;
                for (int i = 0; i < dt_Prj.Rows.Count; i++)
                {
                    dt_Prj.Rows[i][2] = false;
                }
            }
            if (this.tabControl.SelectedTab.Name == "tp3")
            {
                if (dt_Sm == null)
                    return;
                for (int i = 0; i < dt_Sm.Rows.Count; i++)
                {
                    dt_Sm.Rows[i][2] = false;
                }
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is disposed only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SplitContainer = new System.Windows.Forms.SplitContainer();
            this.tvUser = new System.Windows.Forms.TreeView();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tp4 = new System.Windows.Forms.TabPage();
            this.dg_GridC = new System.Windows.Forms.DataGridView();
            this.tp2 = new System.Windows.Forms.TabPage();
            this.dg_Grid = new System.Windows.Forms.DataGridView();
            this.tp3 = new System.Windows.Forms.TabPage();
            this.dg_GridSm = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_TranSelect = new System.Windows.Forms.Button();
            this.btn_UnSelect = new System.Windows.Forms.Button();
            this.btn_AllSelect = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SplitContainer.Panel1.SuspendLayout();
            this.SplitContainer.Panel2.SuspendLayout();
            this.SplitContainer.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tp4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_GridC)).BeginInit();
            this.tp2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_Grid)).BeginInit();
            this.tp3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_GridSm)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SplitContainer);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(662, 477);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // SplitContainer
            // 
            this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer.Location = new System.Drawing.Point(3, 17);
            this.SplitContainer.Name = "SplitContainer";
            // 
            // SplitContainer.Panel1
            // 
            this.SplitContainer.Panel1.Controls.Add(this.tvUser);
            // 
            // SplitContainer.Panel2
            // 
            this.SplitContainer.Panel2.Controls.Add(this.tabControl);
            this.SplitContainer.Panel2.Controls.Add(this.panel1);
            this.SplitContainer.Size = new System.Drawing.Size(656, 457);
            this.SplitContainer.SplitterDistance = 192;
            this.SplitContainer.TabIndex = 3;
            // 
            // tvUser
            // 
            this.tvUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvUser.HideSelection = false;
            this.tvUser.Location = new System.Drawing.Point(0, 0);
            this.tvUser.Name = "tvUser";
            this.tvUser.Size = new System.Drawing.Size(192, 457);
            this.tvUser.TabIndex = 0;
            this.tvUser.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvUser_AfterSelect);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tp4);
            this.tabControl.Controls.Add(this.tp2);
            this.tabControl.Controls.Add(this.tp3);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(460, 424);
            this.tabControl.TabIndex = 0;
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            // 
            // tp4
            // 
            this.tp4.Controls.Add(this.dg_GridC);
            this.tp4.Location = new System.Drawing.Point(4, 21);
            this.tp4.Name = "tp4";
            this.tp4.Size = new System.Drawing.Size(452, 399);
            this.tp4.TabIndex = 3;
            this.tp4.Text = "常用功能授权";
            this.tp4.UseVisualStyleBackColor = true;
            // 
            // dg_GridC
            // 
            this.dg_GridC.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dg_GridC.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_GridC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_GridC.GridColor = System.Drawing.SystemColors.Control;
            this.dg_GridC.Location = new System.Drawing.Point(0, 0);
            this.dg_GridC.Name = "dg_GridC";
            this.dg_GridC.RowTemplate.Height = 23;
            this.dg_GridC.Size = new System.Drawing.Size(452, 399);
            this.dg_GridC.TabIndex = 3;
            // 
            // tp2
            // 
            this.tp2.Controls.Add(this.dg_Grid);
            this.tp2.Location = new System.Drawing.Point(4, 21);
            this.tp2.Name = "tp2";
            this.tp2.Padding = new System.Windows.Forms.Padding(3);
            this.tp2.Size = new System.Drawing.Size(452, 399);
            this.tp2.TabIndex = 1;
            this.tp2.Text = "工程类别授权";
            this.tp2.UseVisualStyleBackColor = true;
            // 
            // dg_Grid
            // 
            this.dg_Grid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dg_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_Grid.GridColor = System.Drawing.SystemColors.Control;
            this.dg_Grid.Location = new System.Drawing.Point(3, 3);
            this.dg_Grid.Name = "dg_Grid";
            this.dg_Grid.RowTemplate.Height = 23;
            this.dg_Grid.Size = new System.Drawing.Size(446, 393);
            this.dg_Grid.TabIndex = 1;
            // 
            // tp3
            // 
            this.tp3.Controls.Add(this.dg_GridSm);
            this.tp3.Location = new System.Drawing.Point(4, 21);
            this.tp3.Name = "tp3";
            this.tp3.Size = new System.Drawing.Size(452, 399);
            this.tp3.TabIndex = 2;
            this.tp3.Text = "表单模版维护授权";
            this.tp3.UseVisualStyleBackColor = true;
            // 
            // dg_GridSm
            // 
            this.dg_GridSm.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dg_GridSm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_GridSm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_GridSm.GridColor = System.Drawing.SystemColors.Control;
            this.dg_GridSm.Location = new System.Drawing.Point(0, 0);
            this.dg_GridSm.Name = "dg_GridSm";
            this.dg_GridSm.RowTemplate.Height = 23;
            this.dg_GridSm.Size = new System.Drawing.Size(452, 399);
            this.dg_GridSm.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_TranSelect);
            this.panel1.Controls.Add(this.btn_UnSelect);
            this.panel1.Controls.Add(this.btn_AllSelect);
            this.panel1.Controls.Add(this.btn_Save);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 424);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(460, 33);
            this.panel1.TabIndex = 3;
            // 
            // btn_TranSelect
            // 
            this.btn_TranSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_TranSelect.Location = new System.Drawing.Point(133, 7);
            this.btn_TranSelect.Name = "btn_TranSelect";
            this.btn_TranSelect.Size = new System.Drawing.Size(57, 23);
            this.btn_TranSelect.TabIndex = 4;
            this.btn_TranSelect.Text = "反选(&T)";
            this.btn_TranSelect.UseVisualStyleBackColor = true;
            this.btn_TranSelect.Click += new System.EventHandler(this.btn_TranSelect_Click);
            // 
            // btn_UnSelect
            // 
            this.btn_UnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_UnSelect.Location = new System.Drawing.Point(258, 7);
            this.btn_UnSelect.Name = "btn_UnSelect";
            this.btn_UnSelect.Size = new System.Drawing.Size(56, 23);
            this.btn_UnSelect.TabIndex = 3;
            this.btn_UnSelect.Text = "全消(&U)";
            this.btn_UnSelect.UseVisualStyleBackColor = true;
            this.btn_UnSelect.Click += new System.EventHandler(this.btn_UnSelect_Click);
            // 
            // btn_AllSelect
            // 
            this.btn_AllSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AllSelect.Location = new System.Drawing.Point(196, 7);
            this.btn_AllSelect.Name = "btn_AllSelect";
            this.btn_AllSelect.Size = new System.Drawing.Size(56, 23);
            this.btn_AllSelect.TabIndex = 2;
            this.btn_AllSelect.Text = "全选(&A)";
            this.btn_AllSelect.UseVisualStyleBackColor = true;
            this.btn_AllSelect.Click += new System.EventHandler(this.btn_AllSelect_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Save.Location = new System.Drawing.Point(320, 7);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(56, 23);
            this.btn_Save.TabIndex = 0;
            this.btn_Save.Text = "保存(&S)";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(382, 7);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(56, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消(&C)";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // FormFunctionAccredit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(662, 477);
            this.Controls.Add(this.groupBox1);
            this.GUID = "B89C0A23-A4B3-4d2c-B77C-544865C518E3";
            this.Name = "FormFunctionAccredit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "功能授权";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormFunctionAccredit_Load);
            this.groupBox1.ResumeLayout(false);
            this.SplitContainer.Panel1.ResumeLayout(false);
            this.SplitContainer.Panel2.ResumeLayout(false);
            this.SplitContainer.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tp4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg_GridC)).EndInit();
            this.tp2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg_Grid)).EndInit();
            this.tp3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg_GridSm)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private SplitContainer SplitContainer;
        /// <summary>
        /// Its nodes carry a Selection in Tag, which the select handler reads.
        /// </summary>
        private TreeView tvUser;
        private Panel panel1;
        private Button btn_Save;
        private Button btn_Cancel;
        private TabControl tabControl;
        private TabPage tp4;
        /// <summary>
        /// Bound to dt_Ctf; column 2 holds the tick that Accredit reads by row index.
        /// </summary>
        public DataGridView dg_GridC;
        private TabPage tp2;
        public DataGridView dg_Grid;
        private TabPage tp3;
        public DataGridView dg_GridSm;
        private Button btn_UnSelect;
        private Button btn_AllSelect;
        private Button btn_TranSelect;
        
    }
}
