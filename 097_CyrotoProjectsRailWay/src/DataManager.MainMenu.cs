/*
 * Builds the main window's two top-level menus and routes command tags to handlers depending on
 * which tree has focus. LoadMainMenu builds the Function and System menus in local variables and
 * attaches both to MenuStrip_Main in a single call at the end. Some items are shown only for
 * certain UserRoleType values. Excute takes a tag string, passes it to the handler for whichever
 * of MainListTree, SheetTree or TemplateTree is focused, and then always passes it to
 * ExcuteToolsTree. ExcuteLeftMainTree checks the selected node against the ZLGL permission unless
 * the node is the root, then maps each tag to creation, deletion, renaming, copy and paste,
 * statistic-report creation or an UpDownLoaderClass transfer on that node. The fields
 * FlagStatistic, CopyDataID and CopiedUseCaseID are written here, either before or by the calls
 * that follow.
 */
using System;

using System.Collections.Generic;



using System.Windows.Forms;






using Cyroto.Bases;

using Cyroto.Bases.ClassBases;



using Cyroto.Client;



using static Cyroto.Common.ContextCache.ClientLoginInfos;



using Cyroto.Common.BizCommon;









using Cyroto.Auths.Runtime;






using System.Resources;











using System.Drawing;
using Cyroto.Projects.RailWay.Classes;

namespace Cyroto.Projects.RailWay
{
    /// <summary>

    /// 系统主类

    /// </summary>

    public partial class DataManager : ControlStandard
    {

        #region 菜单

        /// <summary>
        /// 加载菜单
        /// </summary>

        public virtual void LoadMainMenu()
        {

            // Every item is built in a local variable, and the whole tree reaches MenuStrip_Main
            // only at the end of this block. An exception anywhere before that point therefore
            // leaves the strip without either top-level menu, and the full exception text is shown
            // as a warning instead.
            try
            {

                #region 功能菜单

                //创建功能菜单

                ToolStripMenuItem MainFunction = new ToolStripMenuItem("功能(&E)");



                // Alt+E is set as a shortcut on the top-level item on top of the &E mnemonic in
                // its text. The System menu below does the same with Alt+S.
                MainFunction.ShortcutKeys = Keys.Alt | Keys.E;



                // Query submenu opened with Ctrl+F. Parent items such as this one carry tags
                // without a leading @, while leaf commands carry @-prefixed tags.
                ToolStripMenuItem ToolStripMenuItem_Selecct = new ToolStripMenuItem("查询(&F)");

                ToolStripMenuItem_Selecct.Tag = "Selects";

                ToolStripMenuItem_Selecct.Image = global::Cyroto.Client.Resources.IcoResource.GoodSelect;

                ToolStripMenuItem_Selecct.ShortcutKeys = Keys.F | Keys.Control;

                ToolStripMenuItem_Selecct.ShowShortcutKeys = true;


                #region ""


                //查询资料

                ToolStripMenuItem MainMenu_SelectData = new ToolStripMenuItem("资料查询");

                // Data and personnel queries sit directly under the query menu, before the first
                // separator.
                MainMenu_SelectData.Tag = "@SelectData";

                ToolStripMenuItem_Selecct.DropDownItems.Add(MainMenu_SelectData);


                //查询人员

                ToolStripMenuItem MainMenu_SelectPersonnel = new ToolStripMenuItem("人员查询");

                MainMenu_SelectPersonnel.Tag = "@SelectPersonnel";

                ToolStripMenuItem_Selecct.DropDownItems.Add(MainMenu_SelectPersonnel);

                #endregion


                ToolStripMenuItem_Selecct.DropDownItems.Add(new ToolStripSeparator());


                #region 综合查询



                // Nested submenu that groups the laboratory and mix-proportion queries, then the
                // equipment and mixing-station queries after a separator. The query menu adds it
                // as one entry.
                ToolStripMenuItem ToolStripMenuItem_Lab = new ToolStripMenuItem("综合查询");

                ToolStripMenuItem_Lab.Tag = "SelectLaboratory";



                //查询试验室

                ToolStripMenuItem SelectLab = new ToolStripMenuItem("试验室综合查询");

                SelectLab.Tag = "@SelectLaboratoryComp";

                ToolStripMenuItem_Lab.DropDownItems.Add(SelectLab);



                //查询配合比综合

                ToolStripMenuItem SelectProto = new ToolStripMenuItem("配合比查询");

                SelectProto.Tag = "@SelectMix";

                ToolStripMenuItem_Lab.DropDownItems.Add(SelectProto);


                ToolStripMenuItem_Lab.DropDownItems.Add(new ToolStripSeparator());

                //查询仪器设备

                ToolStripMenuItem Equipment = new ToolStripMenuItem("仪器设备查询");

                Equipment.Tag = "@SelectEquipment";

                ToolStripMenuItem_Lab.DropDownItems.Add(Equipment);


                ToolStripMenuItem MixingStation = new ToolStripMenuItem("拌合站查询");

                MixingStation.Tag = "@SelectMixingStation";

                ToolStripMenuItem_Lab.DropDownItems.Add(MixingStation);



                ToolStripMenuItem_Lab.DropDownItems.Add(new ToolStripSeparator());



                ToolStripMenuItem_Selecct.DropDownItems.Add(ToolStripMenuItem_Lab);



                ToolStripMenuItem_Selecct.DropDownItems.Add(new ToolStripSeparator());

                #endregion

                #region 报表查询

                //报表查询

                ToolStripMenuItem MainMenu_SelectStatements = new ToolStripMenuItem("报表查询");

                // Report queries are split into a monthly entry (@SelectMonthReport) and a weekly
                // entry (@SelectWeekReport), each followed by its own separator.
                MainMenu_SelectStatements.Tag = "@SelectStatements";



                ToolStripMenuItem MainMenu_SelectStatementMonth = new ToolStripMenuItem("月报查询");

                MainMenu_SelectStatementMonth.Tag = "@SelectMonthReport";

                MainMenu_SelectStatements.DropDownItems.Add(MainMenu_SelectStatementMonth);

                MainMenu_SelectStatements.DropDownItems.Add(new ToolStripSeparator());

                ToolStripMenuItem MainMenu_SelectStatementWeek = new ToolStripMenuItem("周报查询");

                MainMenu_SelectStatementWeek.Tag = "@SelectWeekReport";

                MainMenu_SelectStatements.DropDownItems.Add(MainMenu_SelectStatementWeek);

                MainMenu_SelectStatements.DropDownItems.Add(new ToolStripSeparator());



                ToolStripMenuItem_Selecct.DropDownItems.Add(MainMenu_SelectStatements);

                ToolStripMenuItem_Selecct.DropDownItems.Add(new ToolStripSeparator());



                // The finished query menu becomes the first entry of the Function menu.
                MainFunction.DropDownItems.Add(ToolStripMenuItem_Selecct);

                MainFunction.DropDownItems.Add(new ToolStripSeparator());

                #endregion

                #region 公式统计

                // Template and formula update checks. Their shortcuts, Ctrl+Alt+M and Ctrl+Alt+F,
                // differ from the query menu's Ctrl+F only by the Alt key.
                ToolStripMenuItem ToolStripMenuItem_ModelTest = new ToolStripMenuItem("模板公式更新");

                ToolStripMenuItem_ModelTest.Tag = "CheckModelFormulaNew";







                //检查模板

                ToolStripMenuItem MainMenu_CheckModel = new ToolStripMenuItem("检查模板更新(&M)");

                MainMenu_CheckModel.Tag = "@CheckModelNew";

                MainMenu_CheckModel.ShowShortcutKeys = true;

                MainMenu_CheckModel.Image = global::Cyroto.Client.Resources.IcoResource.select;

                MainMenu_CheckModel.ShortcutKeys = Keys.M | Keys.Control | Keys.Alt;

                ToolStripMenuItem_ModelTest.DropDownItems.Add(MainMenu_CheckModel);

                ToolStripMenuItem_ModelTest.DropDownItems.Add(new ToolStripSeparator());





                //检查公式

                ToolStripMenuItem MainMenu_CheckFormula = new ToolStripMenuItem("检查公式更新(F)");

                MainMenu_CheckFormula.Tag = "@CheckFormulaNew";

                MainMenu_CheckFormula.ShowShortcutKeys = true;

                MainMenu_CheckFormula.Image = global::Cyroto.Client.Resources.IcoResource.Setting;

                MainMenu_CheckFormula.ShortcutKeys = Keys.F | Keys.Control | Keys.Alt;

                ToolStripMenuItem_ModelTest.DropDownItems.Add(MainMenu_CheckFormula);

                ToolStripMenuItem_ModelTest.DropDownItems.Add(new ToolStripSeparator());



                MainFunction.DropDownItems.Add(ToolStripMenuItem_ModelTest);

                MainFunction.DropDownItems.Add(new ToolStripSeparator());

                #endregion

                #region 加载菜单

                // The formula upload/download parent has an image but no Tag. Only its children,
                // @FormulaUpData and @FormulaDownload, carry commands.
                ToolStripMenuItem MainMenu_LoadXml = new ToolStripMenuItem("公式上传下载");

                MainMenu_LoadXml.Image = global::Cyroto.Client.Resources.IcoResource.cell;





                //公式上传

                ToolStripMenuItem MainMenu_SaveXml = new ToolStripMenuItem("公式上传");

                MainMenu_SaveXml.Tag = "@FormulaUpData";

                MainMenu_SaveXml.Image = global::Cyroto.Client.Resources.IcoResource.UpLoad;

                MainMenu_LoadXml.DropDownItems.Add(MainMenu_SaveXml);



                //公式下载

                ToolStripMenuItem mainmenu_formuladownLoad = new ToolStripMenuItem("公式下载");

                mainmenu_formuladownLoad.Tag = "@FormulaDownload";

                mainmenu_formuladownLoad.Image = global::Cyroto.Client.Resources.IcoResource.DownLoad;

                MainMenu_LoadXml.DropDownItems.Add(mainmenu_formuladownLoad);

                MainFunction.DropDownItems.Add(MainMenu_LoadXml);

                MainFunction.DropDownItems.Add(new ToolStripSeparator());



                #endregion



                #region 新建

                //新建

                ToolStripMenuItem MainMenu_New = new ToolStripMenuItem("新建功能");

                // Creation submenu. The tags @NewPro, @NewCompact, @NewProType and @New are the
                // same strings ExcuteLeftMainTree switches on, where they call ShowProJect,
                // ShowCompact, NewProType and New.
                MainMenu_New.Tag = "@NewFunction";



                ToolStripMenuItem MainMenu_NewPro = new ToolStripMenuItem("新建工程(&J)");

                MainMenu_NewPro.Tag = "@NewPro";

                MainMenu_NewPro.Image = global::Cyroto.Client.Resources.IcoResource.New;

                MainMenu_NewPro.ShortcutKeys = Keys.J | Keys.Control;



                MainMenu_New.DropDownItems.Add(MainMenu_NewPro);



                ToolStripMenuItem MainMenu_NewCom = new ToolStripMenuItem("新建合同段(&N)");

                MainMenu_NewCom.Tag = "@NewCompact";

                MainMenu_NewCom.Image = global::Cyroto.Client.Resources.IcoResource.NewMore;

                MainMenu_NewCom.ShortcutKeys = Keys.N | Keys.Control;



                MainMenu_New.DropDownItems.Add(MainMenu_NewCom);

                MainMenu_New.DropDownItems.Add(new ToolStripSeparator());



                ToolStripMenuItem MainMenu_ProType = new ToolStripMenuItem("新建工程划分(&S)");

                MainMenu_ProType.Tag = "@NewProType";

                MainMenu_ProType.Image = global::Cyroto.Client.Resources.IcoResource.NewMore;

                // Ctrl+S here and Alt+S on the System menu differ only by modifier.
                MainMenu_ProType.ShortcutKeys = Keys.S | Keys.Control;



                MainMenu_New.DropDownItems.Add(MainMenu_ProType);

                ToolStripMenuItem MainMenu_NewSetData = new ToolStripMenuItem("新建资料(&I)");

                MainMenu_NewSetData.Tag = "@New";

                MainMenu_NewSetData.Image = global::Cyroto.Client.Resources.IcoResource.NewMore;

                MainMenu_NewSetData.ShortcutKeys = Keys.I | Keys.Control;

                MainMenu_NewSetData.ShowShortcutKeys = true;



                MainMenu_New.DropDownItems.Add(MainMenu_NewSetData);



                MainMenu_New.DropDownItems.Add(new ToolStripSeparator());



                MainFunction.DropDownItems.Add(MainMenu_New);

                MainFunction.DropDownItems.Add(new ToolStripSeparator());



                #endregion



                #region 删除菜单

                //单位合同删除

                ToolStripMenuItem MainMenu_Del = new ToolStripMenuItem("单位合同删除");

                // The deletion parent has no Tag. Its two children carry @DelUnits and
                // @DelCompact, separated by a separator.
                MainMenu_Del.Image = global::Cyroto.Client.Resources.IcoResource.del;





                //单位删除

                ToolStripMenuItem MainMenu_DelUnit = new ToolStripMenuItem("单位删除");

                MainMenu_DelUnit.Tag = "@DelUnits";

                MainMenu_Del.DropDownItems.Add(MainMenu_DelUnit);

                MainMenu_Del.DropDownItems.Add(new ToolStripSeparator());



                //合同删除

                ToolStripMenuItem MainMenu_DelCompact = new ToolStripMenuItem("合同删除");

                MainMenu_DelCompact.Tag = "@DelCompact";

                MainMenu_Del.DropDownItems.Add(MainMenu_DelCompact);



                MainFunction.DropDownItems.Add(MainMenu_Del);



                #endregion



                #region "系统菜单"

                //系统菜单

                ToolStripMenuItem MainFunction1 = new ToolStripMenuItem("系统(&S)");

                // Second top-level menu, which holds conversion, permission, transfer, backup and
                // setting commands.
                MainFunction1.ShortcutKeys = Keys.S | Keys.Alt;

                // @ConvertOut. Its tooltip describes moving previously mined data out of the
                // database into files.
                ToolStripMenuItem maincontorl = new ToolStripMenuItem("转换挖掘数据");

                maincontorl.ToolTipText = "把以前挖掘的数据从数据库转换到文件，提高数据库性能";

                maincontorl.Tag = "@ConvertOut";

                MainFunction1.DropDownItems.Add(maincontorl);





                // Permission transfer parent with no Tag. It groups download, upload, export and
                // import.
                ToolStripMenuItem MainMenu_AuthUpDown = new ToolStripMenuItem("权限上传下载");

                MainMenu_AuthUpDown.Image = global::Cyroto.Client.Resources.IcoResource.UpDown;





                ToolStripMenuItem MainMenu_AutUpDown = new ToolStripMenuItem("权限下载");

                MainMenu_AutUpDown.Tag = "@AuthorDownload";

                MainMenu_AutUpDown.Image = global::Cyroto.Client.Resources.IcoResource.DownLoad;



                MainMenu_AuthUpDown.DropDownItems.Add(MainMenu_AutUpDown);



                ToolStripMenuItem MainMenu_AutUpLoad = new ToolStripMenuItem("权限上传");

                MainMenu_AutUpLoad.Tag = "@AuthorUpload";

                MainMenu_AutUpLoad.Image = global::Cyroto.Client.Resources.IcoResource.UpLoad;



                MainMenu_AuthUpDown.DropDownItems.Add(MainMenu_AutUpLoad);



                MainMenu_AuthUpDown.DropDownItems.Add(new ToolStripSeparator());



                ToolStripMenuItem MainMenu_AuthOutPut = new ToolStripMenuItem("权限导出");

                MainMenu_AuthOutPut.Tag = "@AuthorOut";

                MainMenu_AuthOutPut.Image = global::Cyroto.Client.Resources.IcoResource.SaveOut;



                MainMenu_AuthUpDown.DropDownItems.Add(MainMenu_AuthOutPut);



                ToolStripMenuItem MainMenu_AuthInput = new ToolStripMenuItem("权限导入");

                MainMenu_AuthInput.Tag = "@AuthorIn";

                MainMenu_AuthInput.Image = global::Cyroto.Client.Resources.IcoResource.System_Windows_Forms_down;

                // The import item is built and added to the dropdown but hidden, so it does not
                // appear in the menu.
                MainMenu_AuthInput.Visible = false;



                MainMenu_AuthUpDown.DropDownItems.Add(MainMenu_AuthInput);



                ToolStripMenuItem MainMenu_ModifyPassword = new ToolStripMenuItem("更改当前用户密码");

                MainMenu_ModifyPassword.Tag = "@MODIFYPASSWORD";

                MainMenu_ModifyPassword.Image = global::Cyroto.Client.Resources.IcoResource.Lock;



                // The password change item comes before the permission submenu in the System menu,
                // because of the order of these two Add calls.
                MainFunction1.DropDownItems.Add(MainMenu_ModifyPassword);

                MainFunction1.DropDownItems.Add(MainMenu_AuthUpDown);



                ToolStripMenuItem MainMenu_BIZDATAUP = new ToolStripMenuItem("数据自动上传配置");

                MainMenu_BIZDATAUP.Tag = "@AUTOUP";

                MainMenu_BIZDATAUP.Image = global::Cyroto.Client.Resources.IcoResource.UpLoad;

                MainFunction1.DropDownItems.Add(MainMenu_BIZDATAUP);



                ToolStripMenuItem MainMenu_OpenMonRate = new ToolStripMenuItem("历次数据传输报告");

                MainMenu_OpenMonRate.Tag = "@TRABSLIST";

                MainMenu_OpenMonRate.Image = global::Cyroto.Client.Resources.IcoResource.UpDown;

                MainFunction1.DropDownItems.Add(MainMenu_OpenMonRate);



                // Its tooltip states that the download goes to a temporary file first and updates
                // the system only after the download succeeds.
                ToolStripMenuItem MainMenu_collect = new ToolStripMenuItem("权限及结构安全下载");

                MainMenu_collect.Tag = "@AUTHSTRUDOWN";

                MainMenu_collect.ToolTipText = "先现在到临时文件，下载成功后再更新，这样可以防止下载失败影响系统";

                MainMenu_collect.Image = global::Cyroto.Client.Resources.IcoResource.UpDown;

                MainFunction1.DropDownItems.Add(MainMenu_collect);



                ToolStripMenuItem MainMenu_ResoUpDown = new ToolStripMenuItem("资源上传下载");

                // Hiding this parent also keeps its two mix-resource children out of view, because
                // they are reachable only through it.
                MainMenu_ResoUpDown.Visible = false;

                MainMenu_ResoUpDown.Image = global::Cyroto.Client.Resources.IcoResource.UpDown;



                ToolStripMenuItem MainMenu_MixDown = new ToolStripMenuItem("配合比资源下载");

                MainMenu_MixDown.Tag = "@DownloadMixReso";

                MainMenu_MixDown.Image = global::Cyroto.Client.Resources.IcoResource.DownLoad;

                MainMenu_ResoUpDown.DropDownItems.Add(MainMenu_MixDown);



                ToolStripMenuItem MainMenu_MixUp = new ToolStripMenuItem("配合比资源上传");

                MainMenu_MixUp.Tag = "@UpLoadMixReso";

                MainMenu_MixUp.Image = global::Cyroto.Client.Resources.IcoResource.UpLoad;

                MainMenu_ResoUpDown.DropDownItems.Add(MainMenu_MixUp);



                MainFunction1.DropDownItems.Add(MainMenu_ResoUpDown);

                MainFunction1.DropDownItems.Add(new ToolStripSeparator());



                //数据备份

                ToolStripMenuItem MainMenu_DataBackup = new ToolStripMenuItem("数据备份(&B)");

                // Backup (Ctrl+B) and restore (Ctrl+K) close a group, followed by a separator.
                MainMenu_DataBackup.Tag = "@DataBackup";

                MainMenu_DataBackup.ShortcutKeys = Keys.B | Keys.Control;

                MainMenu_DataBackup.Image = global::Cyroto.Client.Resources.IcoResource.SaveOut;

                MainMenu_DataBackup.ShowShortcutKeys = true;

                MainFunction1.DropDownItems.Add(MainMenu_DataBackup);



                //数据恢复

                ToolStripMenuItem MainMenu_DataRecover = new ToolStripMenuItem("数据恢复(&K)");

                MainMenu_DataRecover.Tag = "@DataComeback";

                MainMenu_DataRecover.ShortcutKeys = Keys.K | Keys.Control;

                MainMenu_DataRecover.Image = global::Cyroto.Client.Resources.IcoResource.Statics;

                MainMenu_DataRecover.ShowShortcutKeys = true;

                MainFunction1.DropDownItems.Add(MainMenu_DataRecover);

                MainFunction1.DropDownItems.Add(new ToolStripSeparator());

                #endregion



                #region 签名设置



                // Declared outside the role check so that it stays null for other roles. It is
                // created and added, with its trailing separator, only when UserRoleType is 0 or
                // 1.
                ToolStripMenuItem mainmenu_NameDesign=null;

                if (ClientLoginInfo.UserRoleType == 0 || ClientLoginInfo.UserRoleType == 1)
                {
                    mainmenu_NameDesign = new ToolStripMenuItem("签名设置(&G)");

                    mainmenu_NameDesign.Tag = "@NameDesign";

                    mainmenu_NameDesign.ShortcutKeys = Keys.G | Keys.Control;
                    mainmenu_NameDesign.Image = global::Cyroto.Client.Resources.IcoResource.ControlPanel;
                    mainmenu_NameDesign.ShowShortcutKeys = true;
                    MainFunction1.DropDownItems.Add(mainmenu_NameDesign);
                    MainFunction1.DropDownItems.Add(new ToolStripSeparator());
                }


                #endregion



                #region 信核



                // Mix-proportion info setting, opened with Ctrl+O. Every role sees it.
                ToolStripMenuItem MainMenu_InfoSetting = new ToolStripMenuItem("配合比信息设置(&O)");

                MainMenu_InfoSetting.Tag = "@SettingInfo";

                MainMenu_InfoSetting.ShortcutKeys = Keys.O | Keys.Control;

                MainMenu_InfoSetting.Image = global::Cyroto.Client.Resources.IcoResource.Setting;

                MainMenu_InfoSetting.ShowShortcutKeys = true;

                MainFunction1.DropDownItems.Add(MainMenu_InfoSetting);



                #endregion



                #region 公式维护



                // Formula maintenance is always added to the System menu, but visibility is
                // decided right after.
                ToolStripMenuItem MainMenu_FormulaMaintenance = new ToolStripMenuItem("公式维护(&H)");

                MainMenu_FormulaMaintenance.Tag = "@FormulaVindicate";

                MainMenu_FormulaMaintenance.ShortcutKeys = Keys.H | Keys.Control;

                MainMenu_FormulaMaintenance.Image = global::Cyroto.Client.Resources.IcoResource.cell;

                MainMenu_FormulaMaintenance.ShowShortcutKeys = true;

                MainFunction1.DropDownItems.Add(MainMenu_FormulaMaintenance);



                // The item stays visible only when UserRoleType is 0. This condition is narrower
                // than the 0-or-1 test used for the signature setting.
                if (ClientLoginInfo.UserRoleType != 0)

                {

                    MainMenu_FormulaMaintenance.Visible = false;

                }





                #endregion



                #region "信核"


                // Here the two top-level menus join MenuStrip_Main, Function first and System
                // second, which sets their left-to-right order. Calling this method again would
                // add a second pair of menus.
                MenuStrip_Main.Items.AddRange(new ToolStripItem[] { MainFunction, MainFunction1 });
                #endregion

                #endregion


            }


            catch (Exception ex)
            {

                // The warning shows ex.ToString(), including the stack trace, rather than just the
                // message.
                MessageBoxs.ShowWarningMessage(ex.ToString());

            }

        }
        #endregion


        #region 权限
        /// <summary>
        /// Virtual permission hook keyed by the same tag strings that Excute receives. As written,
        /// it returns true for every tag.
        /// </summary>
        public virtual bool HaveActionAuth(string Tager)
        {
            return true;
        }
        #endregion

        #region 执行菜单



        /// <summary>

        /// 执行菜单

        /// </summary>

        public virtual void Excute(string Tager)
        {

            // The three focus checks are separate ifs, not an else chain, so each tree handler
            // runs only when its own tree has focus.
            if (MainListTree.Focused)
            {
                ExcuteLeftMainTree(Tager);
            }
            if (SheetTree.Focused)
            {
                ExcuteSheetTree(Tager);
            }
            if (TemplateTree.Focused)
            {
                ExcuteTemplateTree(Tager);
            }

            //固定执行
            ExcuteToolsTree(Tager);
        }

        /// <summary>
        /// Dispatches a tag against MainListTree's selected node. It returns early when there is
        /// nothing selected or when permission is denied.
        /// </summary>
        protected virtual void ExcuteLeftMainTree(string Tager)
        {
            // With no selection there is no target, so every tag is ignored, including tags whose
            // case does not use the node.
            if (MainListTree.SelectedNode == null)
            {
                return;
            }
            // The root node, Nodes[0], skips the node permission check. Any other selected node
            // must pass the ZLGL check before any tag is handled.
            if (MainListTree.SelectedNode != MainListTree.Nodes[0])
            {

                //检查权限
                bool IsRight = AuthCommonRuntime.NodeHaveAuth("ZLGL", MainListTree.SelectedNode);

                if (IsRight == false)
                {
                    // On failure, SetNoAuth runs before the warning and the method returns, so no
                    // case in the switch runs.
                    SetNoAuth();

                    ShowWarningMessage("您没有在左树当前选中节点上使用数据的权限");

                    return;
                }

            }
            // Each tag selects exactly one action. A tag with no matching case falls to default
            // and does nothing.
            switch (Tager)
            {
                case "@zhdsdsl":

                    zhdsdsl();

                    break;
                case "@DelJL3":
                    DelJL3();
                    break;
                case "@THISRPT":
                    ComputeThisRPT();
                    break;
                // Each transfer case creates a fresh UpDownLoaderClass and hands it the selected
                // node. No loader instance is kept between commands.
                case "@DataUpdate":
                    TreeNode dataUpNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass dataUpLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    dataUpLoader.ManyLiftUpTable(dataUpNode);
                    break;
                case "@DataDownLoad":
                    TreeNode dataDownNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass dataDownLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    dataDownLoader.ManyLiftDownTable(dataDownNode);
                    break;
                // Structure upload, export and download each use their own LiftStruct method on a
                // new loader with the same selected node.
                case "@StructureUpdate":
                    TreeNode structureUpNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass structureUpLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    structureUpLoader.LiftStructUpTable(structureUpNode);
                    break;
                case "@StructureOut":
                    TreeNode structureOutNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass structureOutLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    structureOutLoader.LiftStructOut(structureOutNode);
                    break;
                case "@StructureDownLoad":
                    TreeNode structureDownNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass structureDownLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    structureDownLoader.LiftStructDownTable(structureDownNode);
                    break;
                // Data export writes the selected node's data to a file through the loader.
                case "@DATAOUT":
                    TreeNode dataOutNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass dataOutLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    dataOutLoader.ExportDataToFile(dataOutNode);
                    break;
                case "@DATAINFROMFILE":
                    TreeNode dataInNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass dataInLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    // The file import call takes no node argument.
                    dataInLoader.UpLoadFromFile();
                    break;
                case "@TJBG":
                    TreeNode serverReportNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass serverReportLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    // @TJBG and @WEEKCOMPARE pass the selected node to the loader's server report
                    // and weekly comparison methods.
                    serverReportLoader.GetServerDataReport(serverReportNode);
                    break;
                case "@WEEKCOMPARE":
                    TreeNode weekCompareNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass weekCompareLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    weekCompareLoader.CompareWeekReport(weekCompareNode);
                    break;
                case "@MidMDown":

                    TreeNode midMonthNode = MainListTree.SelectedNode;

                    Classes.UpDownLoaderClass midMonthLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    // The six report-download cases call ReportDownData with one of two fixed GUID
                    // strings and a level label: 一级, 二级 or 三级. The M cases share one GUID, the W
                    // cases share the other, and the last argument is empty for all six.
                    midMonthLoader.ReportDownData(midMonthNode, "72d8b1c3-950b-43bf-9a69-02e44d84e21e", "一级", "");
                    break;
                case "@GroupMDown":

                    TreeNode groupMonthNode = MainListTree.SelectedNode;

                    Classes.UpDownLoaderClass groupMonthLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    groupMonthLoader.ReportDownData(groupMonthNode, "72d8b1c3-950b-43bf-9a69-02e44d84e21e", "二级", "");
                    break;
                case "@AdmiMDown":

                    TreeNode adminMonthNode = MainListTree.SelectedNode;

                    Classes.UpDownLoaderClass adminMonthLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    adminMonthLoader.ReportDownData(adminMonthNode, "72d8b1c3-950b-43bf-9a69-02e44d84e21e", "三级", "");
                    break;
                case "@MidWDown":

                    TreeNode midWeekNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass midWeekLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    // The weekly variants mirror the monthly ones above, with only the GUID string
                    // changed.
                    midWeekLoader.ReportDownData(midWeekNode, "64b3b18b-b7c9-489e-b376-8fc0dfc444de", "一级", "");
                    break;
                case "@GroupWDown":

                    TreeNode groupWeekNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass groupWeekLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    groupWeekLoader.ReportDownData(groupWeekNode, "64b3b18b-b7c9-489e-b376-8fc0dfc444de", "二级", "");
                    break;
                case "@AdmiWDown":

                    TreeNode adminWeekNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass adminWeekLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    adminWeekLoader.ReportDownData(adminWeekNode, "64b3b18b-b7c9-489e-b376-8fc0dfc444de", "三级", "");
                    break;

                case "@DeleteProject":

                    // The deletion cases delegate to methods of this class, with no arguments.
                    DeleteProject();

                    break;

                case "@DeleteUnits":
                    DeleteUnits();
                    break;

                case "@DeleteCompacts":
                    DeleteCompacts();
                    break;

                case "@DelProType":

                    DelProType();

                    break;

                case "@DelTemlate":

                    DelTemlate();

                    break;

                case "@New":

                    // @New calls New directly and leaves FlagStatistic unchanged, unlike the
                    // statistic cases further down.
                    New();



                    break;

                case "@NewPro":
                    // Project, unit, contract and project-type creation each open their own
                    // routine without passing the node.
                    ShowProJect();
                    break;

                case "@NewUnit":

                    SelectNewUnit();

                    break;

                case "@NewCompact":

                    ShowCompact();

                    break;

                case "@NewProType":

                    NewProType();

                    break;

                case "@UpdateProType":

                    break;

                case "@OrganSetting":

                    // @OrganSetting opens the unit form through ShowFormUnit.
                    ShowFormUnit();

                    break;

                case "@ReName":

                    // The selected node's Tag must hold a Selection. A Tag of another type makes
                    // the cast throw, and a null Tag makes the TypeFlag read throw.
                    Selection selIn = (Selection)(MainListTree.SelectedNode.Tag);

                    // Project-sort nodes (@PRJSORT) are renamed through UpdatePrjSort. The break
                    // inside the if leaves the switch, so inv.ReName is skipped for them.
                    if (selIn.TypeFlag == "@PRJSORT")
                    {
                        UpdatePrjSort(MainListTree.SelectedNode);
                        break;
                    }

                    inv.ReName(MainListTree.SelectedNode);

                    break;

                case "@Copy":
                    // The @PCT code is taken from the selected node and passed to Copy. Copy
                    // writes the copied id into the CopyDataID field through its out parameter,
                    // and the field keeps that value after this call returns.
                    string pctId = BizCommon.GetNodeCode(MainListTree.SelectedNode, "@PCT");
                    inv.Copy(MainListTree.SelectedNode, out CopyDataID, pctId);
                    break;

                case "@Paste":
                    // Paste computes its own @PCT code from the node selected when pasting, which
                    // can be a different node from the one that was copied.
                    string pctId2 = BizCommon.GetNodeCode(MainListTree.SelectedNode, "@PCT");
                    inv.Paste(MainListTree.SelectedNode, pctId2);
                    break;

                case "@COPYUSECASE":
                    // The node's display text is stored in CopiedUseCaseID before CopyUseCase runs
                    // on the same node.
                    CopiedUseCaseID = MainListTree.SelectedNode.Text;
                    inv.CopyUseCase(MainListTree.SelectedNode);
                    break;

                case "@PASTEUSECASE":
                    inv.PasteUseCase(MainListTree.SelectedNode);
                    break;

                case "@ViewDesignModeUse":
                    // Design-mode viewing gets the whole tree and GridViewSet rather than just the
                    // selected node.
                    inv.ViewDesignModeUse(MainListTree, GridViewSet);
                    break;

                case "@MidStatistic":
                    // All statistic cases go through New(), and each sets FlagStatistic first, so
                    // New runs with that flag already in place. Monthly and weekly variants share
                    // values: @MidStatistic and @MidWStatistic both set "A", and both Group cases
                    // set "B".
                    FlagStatistic = "A";
                    New();
                    break;

                case "@GroupStatistic":
                    FlagStatistic = "B";
                    New();
                    break;

                case "@MidWStatistic":
                    FlagStatistic = "A";
                    New();
                    break;

                case "@GroupWStatistic":
                    FlagStatistic = "B";
                    New();
                    break;



                case "@SupervisionMRO":
                    // The four supervision report cases set "jl1m", "jl2m", "jl1w" and "jl2w" in
                    // turn, then call New() the same way.
                    FlagStatistic = "jl1m";
                    New();
                    break;

                case "@SupervisionMRT":
                    FlagStatistic = "jl2m";
                    New();
                    break;

                case "@SupervisionWRO":
                    FlagStatistic = "jl1w";
                    New();
                    break;

                case "@SupervisionWRT":
                    FlagStatistic = "jl2w";
                    New();
                    break;
                //施工资料

                case "@ConstructionUnitMR":

                    // The construction-unit and supervision cases follow the same pattern with
                    // "tjm", "jlm", "tjw" and "jlw". Any new report type added here must set its
                    // flag before calling New.
                    FlagStatistic = "tjm";
                    New();
                    break;



                case "@SupervisionMR":

                    FlagStatistic = "jlm";
                    New();
                    break;



                case "@ConstructionUnitWR":

                    FlagStatistic = "tjw";
                    New();
                    break;



                case "@SupervisionWR":

                    FlagStatistic = "jlw";
                    New();
                    break;

                case "@PeopleDownload":

                    TreeNode peopleNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass peopleLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();
                    // @PeopleDownload uses a third fixed GUID string, an empty level label, and
                    // "1" as the last argument.
                    peopleLoader.ReportDownData(peopleNode, "3ce24a14-d9ab-4535-94db-3869ff89313e", "", "1");


                    break;

                case "@LaboratorysDownload":

                    TreeNode laboratoryNode = MainListTree.SelectedNode;
                    Classes.UpDownLoaderClass laboratoryLoader = new Cyroto.Projects.RailWay.Classes.UpDownLoaderClass();

                    // @LaboratorysDownload fills the slot that the other cases fill with a single
                    // GUID with a parenthesised condition ORing four OFMODE values. It passes "2"
                    // as the last argument.
                    string CottronTest = "( OFMODE  = 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a'or " +

                   " OFMODE  = '5098b439-ee3b-4ef3-a452-0e039f458353'or " +

                   " OFMODE  = '5bcfea34-48d6-45b7-ba75-d54313ad66f8'or " +

                   " OFMODE  = '28e7f274-0d3d-439c-ba8a-4d33bbc46486') ";
                    laboratoryLoader.ReportDownData(laboratoryNode, CottronTest, "", "2");


                    break;

                // When MainListTree is focused, Excute sends every tag here as well as to
                // ExcuteToolsTree, so tags meant only for the tools handler end up in default and
                // are ignored here.
                default: break;
            }

        }

        private void ComputeThisRPT()
        {

        }
        #endregion
    }
}
