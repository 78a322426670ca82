/*
 * Fills the category tree's right-click menu once, choosing some entries by the login's role type.
 * The method attaches the shared LeftConMenu strip to the given tree and appends items in display
 * order. It then hooks LeftConMenu_Opening, so that handler runs every time the menu opens. Each
 * actionable item carries one key string in both Name and Tag, while parent items that only hold
 * submenus get no key. CopyUseCaseItem and PasteUseCaseItem come from class fields, and the last
 * item is stored in thisRPT, so those fields must hold objects before the call.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using ContextCache = Cyroto.Common.ContextCache;
using StringExplorer = Cyroto.Common.Encoder.StringExplorer;
/*FarPoint.Win.Spread Use*/
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.DrawingSpace;
using System.Windows.Forms.Design;
/*IS.DNS.WinUI.DataExpress Use*/
using IS.VELVETO.WinUI.DataExpress;
namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 客户端数据管理
    /// </summary>
    public partial class DataManager : Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// 设置主菜单分类树右键菜单
        /// </summary>
        public virtual  void SetLeftMainTreeContextMenu(TreeView Tree)
        {
            // If any step throws, for example because CopyUseCaseItem or PasteUseCaseItem is null,
            // the empty catch ends the build at that step. Items already appended stay on the menu
            // and the caller sees no error.
            try
            {
                // The strip is attached first and only filled afterwards. Items are appended to
                // whatever LeftConMenu already holds, so a second call would add every entry
                // again.
                Tree.ContextMenuStrip = LeftConMenu;
                // The role type is read once while building, so entries and visibility chosen here
                // stay fixed until the menu is rebuilt. Role 0 gets an extra submenu placed above
                // everything else.
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleType == 0)
                {
                    // This submenu goes in before any other item, so for role 0 it is the first
                    // top-level entry, followed by a separator. Other roles never get these four
                    // keys.
                    ToolStripMenuItem DevelopMenu = new ToolStripMenuItem("开发商菜单【开发商登录时显示】");
                    LeftConMenu.Items.Add(DevelopMenu);
                    ToolStripMenuItem NewUpdate = new ToolStripMenuItem("时间更新");
                    // Name and Tag get the same key string. Because Name is set,
                    // ToolStripItemCollection.Find(key, true) can locate the item even though it
                    // sits inside a dropdown.
                    NewUpdate.Name = "@NewUpdate";
                    NewUpdate.Tag = "@NewUpdate";
                    DevelopMenu.DropDownItems.Add(NewUpdate);
                    ToolStripMenuItem TryTypes = new ToolStripMenuItem("更改试验类别");
                    // The key keeps this exact casing ("@Trytypes", lowercase t), which differs
                    // from the variable name. Any code comparing keys must match the string as
                    // written.
                    TryTypes.Name = "@Trytypes";
                    TryTypes.Tag = "@Trytypes";
                    DevelopMenu.DropDownItems.Add(TryTypes);
                    ToolStripMenuItem CorrectInsTance = new ToolStripMenuItem("数据所属与实例一致");
                    CorrectInsTance.Name = "@YIZHI";
                    CorrectInsTance.Tag = "@YIZHI";
                    DevelopMenu.DropDownItems.Add(CorrectInsTance);
                    ToolStripMenuItem DelJL3 = new ToolStripMenuItem("删除冗余JL3");
                    DelJL3.Name = "@DelJL3";
                    DelJL3.Tag = "@DelJL3";
                    DevelopMenu.DropDownItems.Add(DelJL3);
                    //添加分割线
                    LeftConMenu.Items.Add(new ToolStripSeparator());
                }
                //新建文件
                ToolStripMenuItem NewAdd = new ToolStripMenuItem("新建资料");
                // NewAdd is reused for several items further down. Each instance is added to a
                // collection before the variable is reassigned, so the earlier items stay on the
                // menu.
                NewAdd.Name = "@New";
                NewAdd.Tag = "@New";
                NewAdd.Image = Cyroto.Client.Resources.IcoResource.New;
                LeftConMenu.Items.Add(NewAdd);
                //添加分割线
                LeftConMenu.Items.Add(new ToolStripSeparator());
                //状态恢复
                NewAdd = new ToolStripMenuItem("找回丢失的实例");
                // The key "@zhdsdsl" is kept exactly as written. It is the only thing telling this
                // item apart, since the variable NewAdd is shared.
                NewAdd.Name = "@zhdsdsl";
                NewAdd.Tag = "@zhdsdsl";
                NewAdd.Image = Cyroto.Client.Resources.IcoResource.Undo;
                LeftConMenu.Items.Add(NewAdd);
                //自定义台帐挖掘
                ToolStripMenuItem ViewDesignModeUse = new ToolStripMenuItem("自定义台帐挖掘");
                // This item is added straight to the top level and closed off by a separator.
                // Everything after that separator begins the copy, paste and rename group.
                ViewDesignModeUse.Name = "@ViewDesignModeUse";
                ViewDesignModeUse.Tag = "@ViewDesignModeUse";
                ViewDesignModeUse.Image = Cyroto.Client.Resources.IcoResource.Chart;
                LeftConMenu.Items.Add(ViewDesignModeUse);
                //添加分割线
                LeftConMenu.Items.Add(new ToolStripSeparator());
                

                //右键菜单头部
                //复制菜单项
                ToolStripMenuItem Copy = new ToolStripMenuItem("复制(&C)");
                // Copy uses the &C access key and starts hidden (set below). It is still in the
                // collection, so it can be found by its "@Copy" key.
                Copy.Name = "@Copy";
                Copy.Tag = "@Copy";
                Copy.Image = Cyroto.Client.Resources.IcoResource.NewMore;
                // Hidden on creation; it appears only if something sets Visible to true later.
                Copy.Visible = false;
                LeftConMenu.Items.Add(Copy);
                //粘贴菜单项
                NewAdd = new ToolStripMenuItem("粘贴(&P)");
                // Paste mirrors Copy: the &P access key, the "@Paste" key, and hidden from the
                // start.
                NewAdd.Name = "@Paste";
                NewAdd.Tag = "@Paste";
                NewAdd.Image = Cyroto.Client.Resources.IcoResource.Paste;
                NewAdd.Visible = false;
                LeftConMenu.Items.Add(NewAdd);
                //重命名菜单项
                ToolStripMenuItem Rename = new ToolStripMenuItem("重命名");
                // Rename is the only visible entry in this group and is followed by a separator.
                Rename.Name = "@ReName";
                Rename.Tag = "@ReName";
                Rename.Image = Cyroto.Client.Resources.IcoResource.Col;
                LeftConMenu.Items.Add(Rename);
                //添加分割线
                LeftConMenu.Items.Add(new ToolStripSeparator());

                //主菜单项
                //工程单位菜单选择
                ToolStripMenuItem SelectUnit = new ToolStripMenuItem("选择单位");
                // SelectUnit is built here but only joins the menu through the AddRange call
                // further down. That call places it after the rename separator, ahead of the "new"
                // submenu.
                SelectUnit.Name = "@NewUnit";
                SelectUnit.Tag = "@NewUnit";
                SelectUnit.Image = Cyroto.Client.Resources.IcoResource.select;
                // Any role other than 0 gets the unit selector hidden. The item is still added
                // either way.
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleType != 0)
                {
                    SelectUnit.Visible = false;
                }
                //虚拟资源添加菜单
                ToolStripMenuItem PorjAdd = new ToolStripMenuItem("新建功能");
                // PorjAdd gets no Name or Tag. It only opens its three children, whose keys are
                // "@NewPro", "@NewCompact" and "@NewProType".
                PorjAdd.Image =Cyroto.Client.Resources.IcoResource.New;
                //添加工程子菜单
                ToolStripMenuItem NewProject = new ToolStripMenuItem("新建工程");
                NewProject.Name = "@NewPro";
                NewProject.Tag = "@NewPro";
                PorjAdd.DropDownItems.Add(NewProject);
                //添加合同段子菜单
                ToolStripMenuItem NewComPact = new ToolStripMenuItem("新建合同段");
                NewComPact.Name = "@NewCompact";
                NewComPact.Tag = "@NewCompact";
                PorjAdd.DropDownItems.Add(NewComPact);
                //添加工程划分树子菜单
                ToolStripMenuItem NewProTree = new ToolStripMenuItem("新建工程划分");
                NewProTree.Name = "@NewProType";
                NewProTree.Tag = "@NewProType";
                PorjAdd.DropDownItems.Add(NewProTree);

                //数据删除
                ToolStripMenuItem Delete = new ToolStripMenuItem("数据删除");
                // Delete is a keyless container for five removal entries: project, unit relations,
                // contract relations, project division and instance.
                Delete.Image = Cyroto.Client.Resources.IcoResource.del;
                //添加工程删除菜单
                ToolStripMenuItem Delpro = new ToolStripMenuItem("删除工程");
                Delpro.Name = "@DeleteProject";
                Delpro.Tag = "@DeleteProject";
                Delete.DropDownItems.Add(Delpro);
                //添加单位关系删除菜单
                ToolStripMenuItem DelUnits = new ToolStripMenuItem("删除单位关系");
                DelUnits.Name = "@DeleteUnits";
                DelUnits.Tag = "@DeleteUnits";
                Delete.DropDownItems.Add(DelUnits);
                //添加合同关系菜单
                ToolStripMenuItem DelCompacts = new ToolStripMenuItem("删除合同关系");
                DelCompacts.Name = "@DeleteCompacts";
                DelCompacts.Tag = "@DeleteCompacts";
                Delete.DropDownItems.Add(DelCompacts);
                //添加工程树删除子菜单
                ToolStripMenuItem DelProTree = new ToolStripMenuItem("删除工程划分");
                DelProTree.Name = "@DelProType";
                DelProTree.Tag = "@DelProType";
                Delete.DropDownItems.Add(DelProTree);
                //试验数据清除子菜单
                ToolStripMenuItem delinstance = new ToolStripMenuItem("删除实例");
                // The key "@DelTemlate" must be matched with exactly this spelling.
                delinstance.Name = "@DelTemlate";
                delinstance.Tag = "@DelTemlate";
                Delete.DropDownItems.Add(delinstance);


                //上传下载菜单
                ToolStripMenuItem DataFile = new ToolStripMenuItem("上传下载");
                // DataFile is a keyless container. Separators split it into four groups: data
                // upload and download, export and file import, structure transfer, and the two
                // statistics entries.
                DataFile.Image = Cyroto.Client.Resources.IcoResource.UpDown;
                //上传子菜单
                ToolStripMenuItem Update = new ToolStripMenuItem("数据上传");
                Update.Name = "@DataUpdate";
                Update.Tag = "@DataUpdate";
                Update.Image = Cyroto.Client.Resources.IcoResource.UpLoad;
                Update.Enabled = true;
                DataFile.DropDownItems.Add(Update);
                //添加下载菜单子菜单
                ToolStripMenuItem DataDown = new ToolStripMenuItem("数据下载");
                DataDown.Name = "@DataDownLoad";
                DataDown.Tag = "@DataDownLoad";
                DataDown.Image = Cyroto.Client.Resources.IcoResource.DownLoad;
                DataDown.Enabled = true;
                DataFile.DropDownItems.Add(DataDown);
                //分割线
                DataFile.DropDownItems.Add(new ToolStripSeparator());



                //添加数据导出菜单
                NewAdd = new ToolStripMenuItem("数据导出");
                // NewAdd is reused again here. This instance carries "@DATAOUT", and the next
                // reuse carries "@DATAINFROMFILE"; both are added to DataFile before the variable
                // moves on.
                NewAdd.Name = "@DATAOUT";
                NewAdd.Tag = "@DATAOUT";
                NewAdd.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
                NewAdd.Enabled = true;
                NewAdd.ToolTipText = "将数据导出，可以借用其他的机器上传";
                DataFile.DropDownItems.Add(NewAdd);
                //添加数据导入菜单
                NewAdd = new ToolStripMenuItem("从文件上传数据");
                NewAdd.Name = "@DATAINFROMFILE";
                NewAdd.Tag = "@DATAINFROMFILE";
                NewAdd.Image = Cyroto.Client.Resources.IcoResource.UpLoad;
                NewAdd.Enabled = true;
                NewAdd.ToolTipText = "浏览文件将数据上传到服务器";
                DataFile.DropDownItems.Add(NewAdd);
                //分割线
                DataFile.DropDownItems.Add(new ToolStripSeparator());


                //添加结构上传菜单
                ToolStripMenuItem MUpdate = new ToolStripMenuItem("结构上传");
                // The structure group has its own keys ("@StructureUpdate", "@StructureDownLoad",
                // "@StructureOut"), separate from the data upload and download keys above.
                MUpdate.Name = "@StructureUpdate";
                MUpdate.Tag = "@StructureUpdate";
                MUpdate.Image = Cyroto.Client.Resources.IcoResource.UpLoad;
                MUpdate.Enabled = true;
                DataFile.DropDownItems.Add(MUpdate);

                //添加结构下载菜单
                ToolStripMenuItem MDataDown = new ToolStripMenuItem("结构下载");
                MDataDown.Name = "@StructureDownLoad";
                MDataDown.Tag = "@StructureDownLoad";
                MDataDown.Image = Cyroto.Client.Resources.IcoResource.DownLoad;
                DataDown.Enabled = true;
                DataFile.DropDownItems.Add(MDataDown);
                //添加结构导出菜单
                ToolStripMenuItem SolitonOUT = new ToolStripMenuItem("结构导出");
                SolitonOUT.Name = "@StructureOut";
                SolitonOUT.Tag = "@StructureOut";
                SolitonOUT.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
                SolitonOUT.Enabled = true;
                DataFile.DropDownItems.Add(SolitonOUT);
                //分割线
                DataFile.DropDownItems.Add(new ToolStripSeparator());

                //数据统计报告
                ToolStripMenuItem Statics = new ToolStripMenuItem("数据统计报告");
                // Statics is reused. The first instance ("@TJBG") is added before the variable is
                // pointed at the second ("@WEEKCOMPARE"), so both stay in DataFile.
                Statics.Name = "@TJBG";
                Statics.Tag = "@TJBG";
                Statics.Image = Cyroto.Client.Resources.IcoResource.Static;
                Statics.Enabled = true;
                Statics.ToolTipText = "统计服务器或者本地的各种试验的报告数量";
                DataFile.DropDownItems.Add(Statics);

                //近两周试验对比
                Statics = new ToolStripMenuItem("近两周比较");
                Statics.Name = "@WEEKCOMPARE";
                Statics.Tag = "@WEEKCOMPARE";
                Statics.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_Timer;
                Statics.Enabled = true;
                Statics.ToolTipText = "比较近两周的各种试验，统计新增试验";
                DataFile.DropDownItems.Add(Statics);

                //报表菜单
                ToolStripMenuItem Rpt = new ToolStripMenuItem("下载报表");
                Rpt.Enabled = true;
                // This key is "ReportDown", with no "@" prefix, unlike most keys in this menu.
                // Code looking it up must use the exact string.
                Rpt.Name = "ReportDown";
                Rpt.Tag = "ReportDown";
                Rpt.Image = Cyroto.Client.Resources.IcoResource.DownLoad;
                //添加月报表下载
                ToolStripMenuItem RPTUp = new ToolStripMenuItem("月报表下载");
                // RPTUp, Middle and Group are each reused for the weekly branch below. Monthly
                // keys end in "MDown" and weekly keys end in "WDown", and that suffix is all that
                // separates the two otherwise matching labels.
                ToolStripMenuItem Middle = new ToolStripMenuItem("中心试验室月报(局)");
                Middle.Name = "@MidMDown";
                Middle.Tag = "@MidMDown";
                Middle.Image = Cyroto.Client.Resources.IcoResource.DownLoad;
                RPTUp.DropDownItems.Add(Middle);

                //添加集团指挥部月报下载
                ToolStripMenuItem Group = new ToolStripMenuItem("集团指挥部月报(部)");
                Group.Name = "@GroupMDown";
                Group.Tag = "@GroupMDown";
                Group.Image = Cyroto.Client.Resources.IcoResource.DownLoad;
                RPTUp.DropDownItems.Add(Group);
                // The monthly branch is added to Rpt before RPTUp is reassigned, so the separator
                // ends up between the monthly and weekly branches.
                Rpt.DropDownItems.Add(RPTUp);
                //分割线
                Rpt.DropDownItems.Add(new ToolStripSeparator());
                //添加周报表下载
                RPTUp = new ToolStripMenuItem("周报表下载");
                Middle = new ToolStripMenuItem("中心试验室周报(局)");
                Middle.Name = "@MidWDown";
                Middle.Tag = "@MidWDown";
                Middle.Image = Cyroto.Client.Resources.IcoResource.DownLoad;
                RPTUp.DropDownItems.Add(Middle);


                //添加集团指挥部周报下载
                Group = new ToolStripMenuItem("集团指挥部周报(部)");
                Group.Name = "@GroupWDown";
                Group.Tag = "@GroupWDown";
                Group.Image = Cyroto.Client.Resources.IcoResource.DownLoad;
                RPTUp.DropDownItems.Add(Group);
                Rpt.DropDownItems.Add(RPTUp);

                //导入导出菜单
                ToolStripMenuItem ImportOut = new ToolStripMenuItem("导入导出");
                // ImportOut is hidden, and both of its children are disabled. It is still added
                // last in the AddRange call.
                ImportOut.Visible = false;
                //添加工程导入菜单
                ToolStripMenuItem AdmitPro = new ToolStripMenuItem("导入工程");
                AdmitPro.Enabled = false;
                AdmitPro.Name = "@AdmitPro";
                AdmitPro.Tag = "@AdmitPro";
                AdmitPro.Image = Cyroto.Client.Resources.IcoResource.Conn;
                ImportOut.DropDownItems.Add(AdmitPro);
                //添加工程导出菜单
                ToolStripMenuItem ExportPro = new ToolStripMenuItem("导出工程");
                ExportPro.Enabled = false;
                ExportPro.Name = "@ExportPro";
                ExportPro.Tag = "@ExportPro";
                ExportPro.Image = Cyroto.Client.Resources.IcoResource.UnConnect;
                ImportOut.DropDownItems.Add(ExportPro);


                //施工单位报表
                ToolStripMenuItem ConstructRpt = new ToolStripMenuItem("施工单位报表");
                //月报表统计
                ToolStripMenuItem MRpt = new ToolStripMenuItem("月报表统计");
                // These statistics entries repeat the labels of the report downloads but use
                // different keys. "@MidStatistic" and "@GroupStatistic" here correspond to
                // "@MidMDown" and "@GroupMDown" in the download menu.
                ToolStripMenuItem Mp = new ToolStripMenuItem("中心试验室月报(局)");
                Mp.Name = "@MidStatistic";
                Mp.Tag = "@MidStatistic";
                Mp.Image = Cyroto.Client.Resources.IcoResource.Table;
                MRpt.DropDownItems.Add(Mp);
                ToolStripMenuItem Gp = new ToolStripMenuItem("集团指挥部月报(部)");
                Gp.Name = "@GroupStatistic";
                Gp.Tag = "@GroupStatistic";
                Gp.Image = Cyroto.Client.Resources.IcoResource.Table;
                MRpt.DropDownItems.Add(Gp);
                ConstructRpt.DropDownItems.Add(MRpt);

                //周报表统计
                MRpt = new ToolStripMenuItem("周报表统计");
                Mp = new ToolStripMenuItem("中心试验室周报(局)");
                Mp.Name = "@MidWStatistic";
                Mp.Tag = "@MidWStatistic";
                Mp.Image = Cyroto.Client.Resources.IcoResource.selectall;
                MRpt.DropDownItems.Add(Mp);
                Gp = new ToolStripMenuItem("集团指挥部周报(部)");
                Gp.Name = "@GroupWStatistic";
                Gp.Tag = "@GroupWStatistic";
                Gp.Image = Cyroto.Client.Resources.IcoResource.selectall;
                MRpt.DropDownItems.Add(Gp);
                ConstructRpt.DropDownItems.Add(MRpt);

                //监理单位报表
                ToolStripMenuItem SupervisionReport = new ToolStripMenuItem("监理单位报表");
                // Like "ReportDown", this container's key has no "@" prefix. The same holds for
                // "SuperAdminReport" below.
                SupervisionReport.Name = "SupervisionReport";
                SupervisionReport.Tag = "SupervisionReport";
                //月报表统计
                MRpt = new ToolStripMenuItem("月报统计");
                // Supervision keys end in MRO and MRT for the monthly pair and WRO and WRT for the
                // weekly pair; match them exactly as written.
                ToolStripMenuItem mpSp = new ToolStripMenuItem("二级月报统计(监理站)");
                mpSp.Name = "@SupervisionMRO";
                mpSp.Tag = "@SupervisionMRO";
                mpSp.Image = Cyroto.Client.Resources.IcoResource.Table;
                MRpt.DropDownItems.Add(mpSp);
                ToolStripMenuItem gpSp = new ToolStripMenuItem("三级月报统计(监理中心)");
                gpSp.Name = "@SupervisionMRT";
                gpSp.Tag = "@SupervisionMRT";
                gpSp.Image = Cyroto.Client.Resources.IcoResource.Table;
                MRpt.DropDownItems.Add(gpSp);
                SupervisionReport.DropDownItems.Add(MRpt);

                //周报表统计
                MRpt = new ToolStripMenuItem("周报统计");
                mpSp = new ToolStripMenuItem("二级周报统计(监理站)");
                mpSp.Name = "@SupervisionWRO";
                mpSp.Tag = "@SupervisionWRO";
                mpSp.Image = Cyroto.Client.Resources.IcoResource.selectall;
                MRpt.DropDownItems.Add(mpSp);
                gpSp = new ToolStripMenuItem("三级周报统计(监理中心)");
                gpSp.Name = "@SupervisionWRT";
                gpSp.Tag = "@SupervisionWRT";
                gpSp.Image = Cyroto.Client.Resources.IcoResource.selectall;
                MRpt.DropDownItems.Add(gpSp);
                SupervisionReport.DropDownItems.Add(MRpt);

                //超级管理员报表
                ToolStripMenuItem SuperAdminReport = new ToolStripMenuItem("超级管理员报表");
                // The super-admin container reuses MRpt again, for its own monthly and weekly
                // branches. Its four child keys are "@ConstructionUnitMR", "@SupervisionMR",
                // "@ConstructionUnitWR" and "@SupervisionWR".
                SuperAdminReport.Name = "SuperAdminReport";
                SuperAdminReport.Tag = "SuperAdminReport";
                //月报表统计
                MRpt = new ToolStripMenuItem("月报统计");
                ToolStripMenuItem ConstructionUnitMR = new ToolStripMenuItem("施工单位统计");
                ConstructionUnitMR.Name = "@ConstructionUnitMR";
                ConstructionUnitMR.Tag = "@ConstructionUnitMR";
                ConstructionUnitMR.Image = Cyroto.Client.Resources.IcoResource.Table;
                MRpt.DropDownItems.Add(ConstructionUnitMR);
                ToolStripMenuItem SupervisionMR = new ToolStripMenuItem("监理单位统计");
                SupervisionMR.Name = "@SupervisionMR";
                SupervisionMR.Tag = "@SupervisionMR";
                SupervisionMR.Image = Cyroto.Client.Resources.IcoResource.Table;
                MRpt.DropDownItems.Add(SupervisionMR);
                SuperAdminReport.DropDownItems.Add(MRpt);

                //周报表统计
                MRpt = new ToolStripMenuItem("周报统计");
                ToolStripMenuItem ConstructionUnitWR = new ToolStripMenuItem("施工单位统计");
                ConstructionUnitWR.Name = "@ConstructionUnitWR";
                ConstructionUnitWR.Tag = "@ConstructionUnitWR";
                ConstructionUnitWR.Image = Cyroto.Client.Resources.IcoResource.selectall;
                MRpt.DropDownItems.Add(ConstructionUnitWR);
                ToolStripMenuItem SupervisionWR = new ToolStripMenuItem("监理单位统计");
                SupervisionWR.Name = "@SupervisionWR";
                SupervisionWR.Tag = "@SupervisionWR";
                SupervisionWR.Image = Cyroto.Client.Resources.IcoResource.selectall;
                MRpt.DropDownItems.Add(SupervisionWR);
                SuperAdminReport.DropDownItems.Add(MRpt);

                // Roles 0 and 1 see the super-admin reports, and every other role has them hidden.
                // Unlike SelectUnit, this visibility is set in both branches.
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleType == 0 || Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleType == 1)
                {
                    SuperAdminReport.Visible = true;
                }
                else
                {
                    SuperAdminReport.Visible = false;
                }
                //综合下载   
                ToolStripMenuItem GeneralDownload = new ToolStripMenuItem("综合下载");
                // GeneralDownload is a keyless container for the people download and the
                // laboratory download.
                ToolStripMenuItem PeopleDownload = new ToolStripMenuItem("人员下载");
                PeopleDownload.Name = "@PeopleDownload";
                PeopleDownload.Tag = "@PeopleDownload";
                PeopleDownload.Image = Cyroto.Client.Resources.IcoResource.man;
                GeneralDownload.DropDownItems.Add(PeopleDownload);
                ToolStripMenuItem LaboratorysDownload = new ToolStripMenuItem("试验室综合下载");
                LaboratorysDownload.Name = "@LaboratorysDownload";
                LaboratorysDownload.Tag = "@LaboratorysDownload";
                LaboratorysDownload.Image = Cyroto.Client.Resources.IcoResource.dep;
                GeneralDownload.DropDownItems.Add(LaboratorysDownload);

                // Everything built since SelectUnit enters the menu here, in this order.
                // Reordering this array changes the on-screen order, and it is the only way these
                // items reach the menu.
                LeftConMenu.Items.AddRange(new ToolStripItem[] { SelectUnit,PorjAdd, Delete, new ToolStripSeparator(), DataFile, Rpt, new ToolStripSeparator(),ConstructRpt,SupervisionReport, SuperAdminReport, GeneralDownload, ImportOut });
                // The Opening handler is subscribed before the last items are appended. That is
                // harmless, because it only runs when the menu opens, by which time the build has
                // finished. Each call to this method adds one more subscription.
                LeftConMenu.Opening += new System.ComponentModel.CancelEventHandler(LeftConMenu_Opening);
                LeftConMenu.Items.Add(new ToolStripSeparator());
                //复制粘贴CopyUse_PasteUse
                ToolStripMenuItem CopyPaste = new ToolStripMenuItem("复制粘贴");
                // CopyPaste is a keyless container holding the two use-case items taken from class
                // fields.
                LeftConMenu.Items.Add(CopyPaste);
                //复制使用菜单
                CopyUseCaseItem.Name = "@COPYUSECASE";
                CopyUseCaseItem.Tag = "@COPYUSECASE";
                CopyUseCaseItem.Image = Cyroto.Client.Resources.IcoResource.NewMore;
                CopyPaste.DropDownItems.Add(CopyUseCaseItem);
                //粘贴使用菜单
                PasteUseCaseItem.Name = "@PASTEUSECASE";
                PasteUseCaseItem.Tag = "@PASTEUSECASE";
                PasteUseCaseItem.Image = Cyroto.Client.Resources.IcoResource.Paste;
                CopyPaste.DropDownItems.Add(PasteUseCaseItem);

                //输出报表菜单项
                ToolStripMenuItem TRPT = new ToolStripMenuItem();
                TRPT.Text = "输出该试验报表";
                TRPT.Tag = "@THISRPT";
                TRPT.Image = Cyroto.Client.Resources.IcoResource.selectall;
                LeftConMenu.Items.Add(TRPT);
                // thisRPT now points to the last top-level item, and the item starts hidden. Any
                // later change to thisRPT.Visible acts on this same menu entry.
                thisRPT = TRPT;
                thisRPT.Visible = false;
            }
            catch
            {
            }

        }
    }
}
