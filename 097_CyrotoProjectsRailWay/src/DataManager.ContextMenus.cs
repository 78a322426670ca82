/*
 * Builds the right-click menus of a data-management control (the project tree on the left, the
 * records grid in the middle and the template tree) and decides, each time a menu opens, which of
 * its items can be clicked. The two Set methods add items keyed by Name strings such as @Delete or
 * @CopyMode and hook an Opening handler. Each handler runs just before its menu shows, selects or
 * inspects what is under the cursor, and enables items by the node's Selection.TypeFlag, by copied
 * IDs held on the control and, for one template item, by ClientLoginInfo.UserRoleType. The
 * handlers look items up by those same Name strings, so a key renamed in one place must be renamed
 * everywhere it is read. Tree menus are cancelled when no Selection-tagged node lies under the
 * cursor.
 */
using System;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.Resources;
using static Cyroto.Common.ContextCache.ClientLoginInfos;


namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : ControlStandard
    {
        /// <summary>
        /// 弹出左边树菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void LeftConMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every exception in this handler is caught below and shown as a warning, including a
            // NullReferenceException from an Items key that is not on the strip (the string
            // indexer returns null for an unknown name). Because e.Cancel is left unset in that
            // path, the menu still opens with whatever states were set before the failure.
            try
            {
                //获得鼠标邻近项
                System.Drawing.Point point = Control.MousePosition;
                // Control.MousePosition is in screen coordinates and must be converted to the
                // tree's client space; otherwise GetNodeAt would test the wrong point.
                System.Drawing.Point point2 = this.MainListTree.PointToClient(point);
                TreeNode node = this.MainListTree.GetNodeAt(point2);

                //选中鼠标邻近项
                this.MainListTree.SelectedNode = node;
                // Right-clicking empty tree space makes GetNodeAt return null, and the null
                // selection then cancels the menu so it never appears.
                if (this.MainListTree.SelectedNode == null)
                {
                    e.Cancel = true;
                    return;
                }

                //获取树节点类型
                Selection sel;
                // The as-cast yields null instead of throwing when the Tag is missing or is some
                // other type, and such nodes get no menu.
                Selection tempsel = this.MainListTree.SelectedNode.Tag as Selection;


                if (tempsel == null)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    sel = (Selection)tempsel;
                }

                // TypeFlag picks one of the cases below. An unlisted flag falls to default, which
                // changes nothing, so apart from the three use-case items reset next, every item
                // keeps the state left by the previous opening.
                string selType = sel.TypeFlag;

                //在右键菜单里隐藏用例工具
                CopyUseCaseItem.Enabled = false;
                PasteUseCaseItem.Enabled = false;
                this.thisRPT.Enabled = false;

                // Each case writes the complete set of tree items, so moving between node types
                // leaves no stale enabled state. The cases differ mainly in which create, delete
                // and rename actions fit the node's level, with upload, download and export
                // enabled at every level. The new-data item is named @New; Mono's item lookup by
                // name is case-sensitive, as .NET's is not.
                switch (selType)
                {
                    // Top node: creating a project is the only create action offered, nothing can
                    // be deleted or renamed, and the month and week report downloads are on while
                    // all statistic and supervision items are off.
                    case "@TOPNODE":
                        this.MainListTree.ContextMenuStrip.Enabled = true;
                        this.MainListTree.ContextMenuStrip.Items["@New"].Enabled = false;
                        this.MainListTree.ContextMenuStrip.Items["@NewUnit"].Enabled = false;

                        this.SetToolItemEnable("@NewPro", true);
                        this.SetToolItemEnable("@NewCompact", false);
                        this.SetToolItemEnable("@NewProType", false);
                        this.SetToolItemEnable("@DeleteProject", false);
                        this.SetToolItemEnable("@DeleteUnits", false);
                        this.SetToolItemEnable("@DeleteCompacts", false);
                        this.SetToolItemEnable("@DelProType", false);
                        this.SetToolItemEnable("@DelTemlate", false);
                        this.MainListTree.ContextMenuStrip.Items["@ReName"].Enabled = false;
                        this.SetToolItemEnable("@DataUpdate", true);
                        this.SetToolItemEnable("@DataDownLoad", true);
                        this.SetToolItemEnable("@StructureUpdate", true);
                        this.SetToolItemEnable("@StructureDownLoad", true);
                        this.SetToolItemEnable("@DATAOUT", true);
                        this.SetToolItemEnable("@ReportMonthDown", true);
                        this.SetToolItemEnable("@ReportWeekDown", true);
                        this.SetToolItemEnable("@MidStatistic", false);
                        this.SetToolItemEnable("@GroupStatistic", false);
                        this.SetToolItemEnable("@MidWStatistic", false);
                        this.SetToolItemEnable("@GroupWStatistic", false);
                        this.SetToolItemEnable("@SupervisionMRO", false);
                        this.SetToolItemEnable("@SupervisionMRT", false);
                        this.SetToolItemEnable("@SupervisionWRO", false);
                        this.SetToolItemEnable("@SupervisionWRT", false);
                        this.SetToolItemEnable("@ConstructionUnitMR", false);
                        this.SetToolItemEnable("@SupervisionMR", false);
                        this.SetToolItemEnable("@ConstructionUnitWR", false);
                        this.SetToolItemEnable("@SupervisionWR", false);
                        break;
                    // Project node: a unit can be added beneath it, and the project itself deleted
                    // or renamed.
                    case "@PRJ":
                        this.MainListTree.ContextMenuStrip.Enabled = true;
                        this.MainListTree.ContextMenuStrip.Items["@New"].Enabled = false;
                        this.MainListTree.ContextMenuStrip.Items["@NewUnit"].Enabled = true;

                        this.SetToolItemEnable("@NewPro", false);
                        this.SetToolItemEnable("@NewCompact", false);
                        this.SetToolItemEnable("@NewProType", false);
                        this.SetToolItemEnable("@DeleteProject", true);
                        this.SetToolItemEnable("@DeleteUnits", false);
                        this.SetToolItemEnable("@DeleteCompacts", false);
                        this.SetToolItemEnable("@DelProType", false);
                        this.SetToolItemEnable("@DelTemlate", false);
                        this.MainListTree.ContextMenuStrip.Items["@ReName"].Enabled = true;
                        this.SetToolItemEnable("@DataUpdate", true);
                        this.SetToolItemEnable("@DataDownLoad", true);
                        this.SetToolItemEnable("@StructureUpdate", true);
                        this.SetToolItemEnable("@StructureDownLoad", true);
                        this.SetToolItemEnable("@DATAOUT", true);
                        this.SetToolItemEnable("@ReportMonthDown", true);
                        this.SetToolItemEnable("@ReportWeekDown", true);
                        this.SetToolItemEnable("@MidStatistic", false);
                        this.SetToolItemEnable("@GroupStatistic", false);
                        this.SetToolItemEnable("@MidWStatistic", false);
                        this.SetToolItemEnable("@GroupWStatistic", false);
                        this.SetToolItemEnable("@SupervisionMRO", false);
                        this.SetToolItemEnable("@SupervisionMRT", false);
                        this.SetToolItemEnable("@SupervisionWRO", false);
                        this.SetToolItemEnable("@SupervisionWRT", false);
                        this.SetToolItemEnable("@ConstructionUnitMR", false);
                        this.SetToolItemEnable("@SupervisionMR", false);
                        this.SetToolItemEnable("@ConstructionUnitWR", false);
                        this.SetToolItemEnable("@SupervisionWR", false);
                        break;
                    // @DEP node: @NewCompact and @DeleteUnits are the only create and delete
                    // actions, and rename stays available.
                    case "@DEP":
                        this.MainListTree.ContextMenuStrip.Enabled = true;
                        this.MainListTree.ContextMenuStrip.Items["@New"].Enabled = false;
                        this.MainListTree.ContextMenuStrip.Items["@NewUnit"].Enabled = false;

                        this.SetToolItemEnable("@NewPro", false);
                        this.SetToolItemEnable("@NewCompact", true);
                        this.SetToolItemEnable("@NewProType", false);
                        this.SetToolItemEnable("@DeleteProject", false);
                        this.SetToolItemEnable("@DeleteUnits", true);
                        this.SetToolItemEnable("@DeleteCompacts", false);
                        this.SetToolItemEnable("@DelProType", false);
                        this.SetToolItemEnable("@DelTemlate", false);
                        this.MainListTree.ContextMenuStrip.Items["@ReName"].Enabled = true;
                        this.SetToolItemEnable("@DataUpdate", true);
                        this.SetToolItemEnable("@DataDownLoad", true);
                        this.SetToolItemEnable("@StructureUpdate", true);
                        this.SetToolItemEnable("@StructureDownLoad", true);
                        this.SetToolItemEnable("@DATAOUT", true);
                        this.SetToolItemEnable("@ReportMonthDown", true);
                        this.SetToolItemEnable("@ReportWeekDown", true);
                        this.SetToolItemEnable("@MidStatistic", false);
                        this.SetToolItemEnable("@GroupStatistic", false);
                        this.SetToolItemEnable("@MidWStatistic", false);
                        this.SetToolItemEnable("@GroupWStatistic", false);
                        this.SetToolItemEnable("@SupervisionMRO", false);
                        this.SetToolItemEnable("@SupervisionMRT", false);
                        this.SetToolItemEnable("@SupervisionWRO", false);
                        this.SetToolItemEnable("@SupervisionWRT", false);
                        this.SetToolItemEnable("@ConstructionUnitMR", false);
                        this.SetToolItemEnable("@SupervisionMR", false);
                        this.SetToolItemEnable("@ConstructionUnitWR", false);
                        this.SetToolItemEnable("@SupervisionWR", false);
                        break;
                    // @PCT node: @NewProType and @DeleteCompacts are the only create and delete
                    // actions.
                    case "@PCT":
                        this.MainListTree.ContextMenuStrip.Enabled = true;
                        this.MainListTree.ContextMenuStrip.Items["@New"].Enabled = false;
                        this.MainListTree.ContextMenuStrip.Items["@NewUnit"].Enabled = false;

                        this.SetToolItemEnable("@NewPro", false);
                        this.SetToolItemEnable("@NewCompact", false);
                        this.SetToolItemEnable("@NewProType", true);
                        this.SetToolItemEnable("@DeleteProject", false);
                        this.SetToolItemEnable("@DeleteUnits", false);
                        this.SetToolItemEnable("@DeleteCompacts", true);
                        this.SetToolItemEnable("@DelProType", false);
                        this.SetToolItemEnable("@DelTemlate", false);
                        this.MainListTree.ContextMenuStrip.Items["@ReName"].Enabled = true;
                        this.SetToolItemEnable("@DataUpdate", true);
                        this.SetToolItemEnable("@DataDownLoad", true);
                        this.SetToolItemEnable("@StructureUpdate", true);
                        this.SetToolItemEnable("@StructureDownLoad", true);
                        this.SetToolItemEnable("@DATAOUT", true);
                        this.SetToolItemEnable("@ReportMonthDown", true);
                        this.SetToolItemEnable("@ReportWeekDown", true);
                        this.SetToolItemEnable("@MidStatistic", false);
                        this.SetToolItemEnable("@GroupStatistic", false);
                        this.SetToolItemEnable("@MidWStatistic", false);
                        this.SetToolItemEnable("@GroupWStatistic", false);
                        this.SetToolItemEnable("@SupervisionMRO", false);
                        this.SetToolItemEnable("@SupervisionMRT", false);
                        this.SetToolItemEnable("@SupervisionWRO", false);
                        this.SetToolItemEnable("@SupervisionWRT", false);
                        this.SetToolItemEnable("@ConstructionUnitMR", false);
                        this.SetToolItemEnable("@SupervisionMR", false);
                        this.SetToolItemEnable("@ConstructionUnitWR", false);
                        this.SetToolItemEnable("@SupervisionWR", false);
                        break;
                    // @PRJSORT node: a project type can be created or deleted here, and this is
                    // the only case that can enable pasting a copied use case.
                    case "@PRJSORT":
                        this.MainListTree.ContextMenuStrip.Enabled = true;
                        this.MainListTree.ContextMenuStrip.Items["@New"].Enabled = false;
                        this.MainListTree.ContextMenuStrip.Items["@NewUnit"].Enabled = false;

                        this.SetToolItemEnable("@NewPro", false);
                        this.SetToolItemEnable("@NewCompact", false);
                        this.SetToolItemEnable("@NewProType", true);
                        this.SetToolItemEnable("@DeleteProject", false);
                        this.SetToolItemEnable("@DeleteUnits", false);
                        this.SetToolItemEnable("@DeleteCompacts", false);
                        this.SetToolItemEnable("@DelProType", true);
                        this.SetToolItemEnable("@DelTemlate", false);
                        this.MainListTree.ContextMenuStrip.Items["@ReName"].Enabled = true;
                        this.SetToolItemEnable("@DataUpdate", true);
                        this.SetToolItemEnable("@DataDownLoad", true);
                        this.SetToolItemEnable("@StructureUpdate", true);
                        this.SetToolItemEnable("@StructureDownLoad", true);
                        this.SetToolItemEnable("@DATAOUT", true);
                        this.SetToolItemEnable("@ReportMonthDown", true);
                        this.SetToolItemEnable("@ReportWeekDown", true);
                        this.SetToolItemEnable("@MidStatistic", false);
                        this.SetToolItemEnable("@GroupStatistic", false);
                        this.SetToolItemEnable("@MidWStatistic", false);
                        this.SetToolItemEnable("@GroupWStatistic", false);
                        this.SetToolItemEnable("@SupervisionMRO", false);
                        this.SetToolItemEnable("@SupervisionMRT", false);
                        this.SetToolItemEnable("@SupervisionWRO", false);
                        this.SetToolItemEnable("@SupervisionWRT", false);
                        this.SetToolItemEnable("@ConstructionUnitMR", false);
                        this.SetToolItemEnable("@SupervisionMR", false);
                        this.SetToolItemEnable("@ConstructionUnitWR", false);
                        this.SetToolItemEnable("@SupervisionWR", false);
                        // Paste is offered only after a use case has been copied. Null and empty
                        // both count as nothing copied, e.g. CopiedUseCaseID "" leaves
                        // PasteUseCaseItem disabled.
                        if (string.IsNullOrEmpty(this.CopiedUseCaseID))
                        {
                            this.PasteUseCaseItem.Enabled = false;
                        }
                        else
                        {
                            this.PasteUseCaseItem.Enabled = true;
                        }
                        break;
                    // Template node, the mirror image of the other levels: every create and delete
                    // action except @NEW and @DelTemlate is off, the month and week report
                    // downloads turn off, and all statistic, supervision and construction-unit
                    // report items turn on.
                    case "@TEMPLET":
                        this.MainListTree.ContextMenuStrip.Enabled = true;
                        this.MainListTree.ContextMenuStrip.Items["@NewUnit"].Enabled = false;

                        this.SetToolItemEnable("@NewPro", false);
                        this.SetToolItemEnable("@NewCompact", false);
                        this.SetToolItemEnable("@NewProType", false);
                        this.SetToolItemEnable("@DeleteProject", false);
                        this.SetToolItemEnable("@DeleteUnits", false);
                        this.SetToolItemEnable("@DeleteCompacts", false);
                        this.SetToolItemEnable("@DelProType", false);
                        this.SetToolItemEnable("@DelTemlate", true);
                        this.MainListTree.ContextMenuStrip.Items["@New"].Enabled = true;
                        this.MainListTree.ContextMenuStrip.Items["@ReName"].Enabled = true;
                        this.SetToolItemEnable("@DataUpdate", true);
                        this.SetToolItemEnable("@DataDownLoad", true);
                        this.SetToolItemEnable("@StructureUpdate", true);
                        this.SetToolItemEnable("@StructureDownLoad", true);
                        this.SetToolItemEnable("@DATAOUT", true);
                        this.SetToolItemEnable("@ReportMonthDown", false);
                        this.SetToolItemEnable("@ReportWeekDown", false);
                        this.SetToolItemEnable("@MidStatistic", true);
                        this.SetToolItemEnable("@GroupStatistic", true);
                        this.SetToolItemEnable("@MidWStatistic", true);
                        this.SetToolItemEnable("@GroupWStatistic", true);
                        this.SetToolItemEnable("@SupervisionMRO", true);
                        this.SetToolItemEnable("@SupervisionMRT", true);
                        this.SetToolItemEnable("@SupervisionWRO", true);
                        this.SetToolItemEnable("@SupervisionWRT", true);
                        this.SetToolItemEnable("@ConstructionUnitMR", true);
                        this.SetToolItemEnable("@SupervisionMR", true);
                        this.SetToolItemEnable("@ConstructionUnitWR", true);
                        this.SetToolItemEnable("@SupervisionWR", true);
                        // Copying a use case and thisRPT are enabled only here, after being reset
                        // at the top of the handler.
                        this.CopyUseCaseItem.Enabled = true;
                        this.thisRPT.Enabled = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type and stack trace, so the warning shows
                // more than the bare message.
                MessageBoxs.ShowWarningMessage(ex.ToString());
            }
        }

        /// <summary>
        /// 设置对象列表右键崔单：整个中间表格里面
        /// </summary>
        public virtual void SetMiddleContextMenu()
        {
            // Items and the Opening handler are added on every call, so a second call would
            // duplicate both. Run this once per control; each item's Name is the key
            // MiddleConMenu_Opening looks up, and Tag carries the same string.
            try
            {
                ToolStripMenuItem tScode = new ToolStripMenuItem("打开资料");
                tScode.Name = "@OPENDATA";
                tScode.Tag = "@OPENDATA";
                this.MiddleConMenu.Items.Add(tScode);
                // Uploads one or several selected records; it is never toggled by the opening
                // handler, so it stays enabled.
                ToolStripMenuItem tSupOld = new ToolStripMenuItem("单条或多条上传");
                tSupOld.Name = "@OnlyUpdata";
                tSupOld.Tag = "@OnlyUpdata";
                tSupOld.Image = IcoResource.UpLoad;
                this.MiddleConMenu.Items.Add(tSupOld);
                ToolStripMenuItem tSdel = new ToolStripMenuItem("删除资料");
                tSdel.Name = "@Delete";
                tSdel.Tag = "@Delete";
                this.MiddleConMenu.Items.Add(tSdel);

                // @New and @ReName are created hidden. The opening handler only changes Enabled,
                // so they remain invisible on this menu.
                ToolStripMenuItem tSnew = new ToolStripMenuItem("新建资料");
                tSnew.Visible = false;
                tSnew.Name = "@New";
                tSnew.Tag = "@New";
                this.MiddleConMenu.Items.Add(tSnew);

                ToolStripMenuItem tSRName = new ToolStripMenuItem("重命名资料");
                tSRName.Visible = false;
                tSRName.Name = "@ReName";
                tSRName.Tag = "@ReName";
                this.MiddleConMenu.Items.Add(tSRName);

                this.MiddleConMenu.Items.Add(new ToolStripSeparator());

                // Ctrl+C and Ctrl+V are set as shortcut keys, and the & in each caption marks C
                // and V as access keys while the menu is open.
                ToolStripMenuItem tScopy = new ToolStripMenuItem("复制资料(&C)");
                tScopy.Name = "@CopyDate";
                tScopy.Tag = "@CopyDate";
                tScopy.ShortcutKeys = Keys.C | Keys.Control;
                tScopy.Image = IcoResource.NewMore;
                this.MiddleConMenu.Items.Add(tScopy);

                ToolStripMenuItem tSpaste = new ToolStripMenuItem("粘贴资料(&V)");
                tSpaste.Name = "@PasteData";
                tSpaste.Tag = "@PasteData";
                tSpaste.ShortcutKeys = Keys.V | Keys.Control;
                tSpaste.Image = IcoResource.Paste;
                this.MiddleConMenu.Items.Add(tSpaste);

                this.MiddleConMenu.Items.Add(new ToolStripSeparator());

                // Print and print preview are also created hidden, which leaves export to Excel as
                // the visible ledger action.
                ToolStripMenuItem tSprint = new ToolStripMenuItem("打印台帐");
                tSprint.Visible = false;
                tSprint.Name = "@Print";
                tSprint.Tag = "@Print";
                this.MiddleConMenu.Items.Add(tSprint);

                ToolStripMenuItem tSppint = new ToolStripMenuItem("打印预览预览台帐");
                tSppint.Visible = false;
                tSppint.Name = "@PrePrint";
                tSppint.Tag = "@PrePrint";
                this.MiddleConMenu.Items.Add(tSppint);

                ToolStripMenuItem tSexport = new ToolStripMenuItem("导出台帐到EXCEL");
                tSexport.Name = "@ExportMenu";
                tSexport.Tag = "@ExportMenu";
                this.MiddleConMenu.Items.Add(tSexport);

                this.MiddleConMenu.Items.Add(new ToolStripSeparator());

                // Batch print works on the selected rows, as its tooltip text says, and is not
                // toggled by the opening handler.
                ToolStripMenuItem tSmulprint = new ToolStripMenuItem("批量打印");
                tSmulprint.Name = "@MULPRINT";
                tSmulprint.Tag = "@MULPRINT";
                tSmulprint.ToolTipText = "批量打印选中的数据";
                this.MiddleConMenu.Items.Add(tSmulprint);

                // The handler is attached to MiddleConMenu but reads items through
                // gridControl1.ContextMenuStrip, so the grid must be using this strip for the
                // @Delete, @CopyDate and @PasteData lookups to succeed.
                this.MiddleConMenu.Opening += new System.ComponentModel.CancelEventHandler(MiddleConMenu_Opening);
            }
            catch
            { }
        }

        /// <summary>
        /// Has no try/catch, so a missing item key throws out of the Opening event instead of being
        /// reported as a warning.
        /// </summary>
        protected virtual void MiddleConMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Delete and copy need a focused row. Only a non-negative row handle counts, so with
            // no focused row both are greyed out.
            if (this.gridView1.FocusedRowHandle >= 0)
            {
                this.gridControl1.ContextMenuStrip.Items["@Delete"].Enabled = true;
                this.gridControl1.ContextMenuStrip.Items["@CopyDate"].Enabled = true;
            }
            else
            {
                this.gridControl1.ContextMenuStrip.Items["@Delete"].Enabled = false;
                this.gridControl1.ContextMenuStrip.Items["@CopyDate"].Enabled = false;
            }

            // Paste depends only on something having been copied, not on the focused row, so it
            // can be enabled even when no row is focused. Only an exactly empty CopiedGridDataID
            // disables it.
            if (CopiedGridDataID != "")
            {
                this.gridControl1.ContextMenuStrip.Items["@PasteData"].Enabled = true;
            }
            else
            {
                this.gridControl1.ContextMenuStrip.Items["@PasteData"].Enabled = false;
            }
        }
        /// <summary>
        /// 设置左侧树(模板)的右键菜单
        /// </summary>
        /// <param name="Tree"></param>
        public virtual void SetRightTemplateTreeContextMenu(TreeView Tree)
        {
            try
            {
                // With a null tree the method returns before building anything, so no menu and no
                // Opening handler are set up.
                if (Tree == null)
                    return;

                // RightConMenu_Opening reads the TemplateTree field rather than this parameter, so
                // Tree is expected to be that same tree. Otherwise hit-testing and selection would
                // happen on a different control than the one showing the menu.
                Tree.ContextMenuStrip = this.RightTemplateConMenu;
                // Template maintenance (@BiaoDan) gets Ctrl+Alt+M and template search
                // (@AutoComplete) below gets Ctrl+Alt+F; ShowShortcutKeys displays them beside the
                // captions.
                ToolStripMenuItem tSm1 = new ToolStripMenuItem("模板维护(&M)");
                tSm1.Name = "@BiaoDan";
                tSm1.Tag = "@BiaoDan";
                tSm1.ShowShortcutKeys = true;
                tSm1.Image = IcoResource.Cells;
                tSm1.ShortcutKeys = Keys.M | Keys.Control | Keys.Alt;
                this.RightTemplateConMenu.Items.Add(tSm1);
                // 评表模板维护菜单
                ToolStripMenuItem tSm11 = new ToolStripMenuItem("评表模板维护");
                tSm11.Name = "@PingBiao";
                tSm11.Tag = "@PingBiao";
                tSm11.Image = IcoResource.ControlPanel;
                this.RightTemplateConMenu.Items.Add(tSm11);
                // @PingBiao is added but hidden, and the opening handler only ever disables it.
                tSm11.Visible = false;

                ToolStripMenuItem tSm2 = new ToolStripMenuItem("模板查找(&F)");
                tSm2.Name = "@AutoComplete";
                tSm2.Tag = "@AutoComplete";
                tSm2.ShowShortcutKeys = true;
                tSm2.Image = IcoResource.select;
                tSm2.ShortcutKeys = Keys.F | Keys.Control | Keys.Alt;
                this.RightTemplateConMenu.Items.Add(tSm2);

                ToolStripMenuItem tSm3 = new ToolStripMenuItem("新建模板");
                tSm3.Name = "@NewMode";
                tSm3.Tag = "@NewMode";
                tSm3.Image = IcoResource.New;
                this.RightTemplateConMenu.Items.Add(tSm3);

                //复制粘贴
                ToolStripMenuItem tSm5 = new ToolStripMenuItem("复制粘贴");
                // Copy and paste sit in an unnamed submenu, so the top-level string indexer on the
                // strip cannot find them. The opening handler toggles them only through
                // SetToolItemEnable, never through Items[...].
                ToolStripMenuItem tSm51 = new ToolStripMenuItem("复制模板");
                tSm51.Name = "@CopyMode";
                tSm51.Tag = "@CopyMode";
                tSm51.Image = IcoResource.NewMore;

                tSm5.DropDownItems.Add(tSm51);
                ToolStripMenuItem tSm55 = new ToolStripMenuItem("模板粘贴");
                tSm55.Name = "@PasteMode";
                tSm55.Tag = "@PasteMode";
                tSm55.Image = IcoResource.Paste;
                tSm5.DropDownItems.Add(tSm55);
                this.RightTemplateConMenu.Items.Add(tSm5);

                this.RightTemplateConMenu.Items.Add(new ToolStripSeparator());

                ToolStripMenuItem tSm4 = new ToolStripMenuItem("重命名模板");
                tSm4.Name = "@ReNameMode";
                tSm4.Tag = "@ReNameMode";
                tSm4.Image = IcoResource.Col;
                this.RightTemplateConMenu.Items.Add(tSm4);

                this.RightTemplateConMenu.Items.Add(new ToolStripSeparator());

                ToolStripMenuItem tSm6 = new ToolStripMenuItem("删除模板");
                tSm6.Name = "@DelMode";
                tSm6.Tag = "@DelMode";
                tSm6.Image = IcoResource.del;
                this.RightTemplateConMenu.Items.Add(tSm6);

                this.RightTemplateConMenu.Items.Add(new ToolStripSeparator());

                ToolStripMenuItem tSm7 = new ToolStripMenuItem("通用台帐挖掘");
                tSm7.Name = "@ViewDesignMode";
                tSm7.Tag = "@ViewDesignMode";
                tSm7.Image = IcoResource.Chart;
                this.RightTemplateConMenu.Items.Add(tSm7);


                // Upload and download are grouped under a second unnamed submenu and, like copy
                // and paste, are switched through SetToolItemEnable.
                ToolStripMenuItem tSm9 = new ToolStripMenuItem("上传下载");
                tSm9.Image = IcoResource.UpDown;
                ToolStripMenuItem tSm91 = new ToolStripMenuItem("模板上传");
                tSm91.Name = "@UpdateRightMode";
                tSm91.Tag = "@UpdateRightMode";
                tSm91.Image = IcoResource.UpLoad;
                tSm9.DropDownItems.Add(tSm91);
                ToolStripMenuItem tSm92 = new ToolStripMenuItem("模板下载");
                tSm92.Name = "@DownloadMode";
                tSm92.Tag = "@DownloadMode";
                tSm92.Image = IcoResource.DownLoad;
                tSm9.DropDownItems.Add(tSm92);
                this.RightTemplateConMenu.Items.Add(tSm9);

                //转换模板类型
                ToolStripMenuItem tSm13 = new ToolStripMenuItem("转化模板类型");
                // @TranslateMode converts the template type and is enabled only for @TEMPLET
                // nodes.
                tSm13.Name = "@TranslateMode";
                tSm13.Tag = "@TranslateMode";
                tSm13.Image = IcoResource.RedCell;
                this.RightTemplateConMenu.Items.Add(tSm13);


                // Like the middle menu, calling this method again would add a second set of items
                // and a second Opening handler.
                this.RightTemplateConMenu.Opening += new System.ComponentModel.CancelEventHandler(RightConMenu_Opening);
            }
            catch
            { }
        }

        private void RightConMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //获得鼠标邻近项
            System.Drawing.Point point = Control.MousePosition;
            // Screen coordinates are converted to the template tree's client space before
            // hit-testing, as in the project tree handler.
            System.Drawing.Point point2 = TemplateTree.PointToClient(point);
            TreeNode node = TemplateTree.GetNodeAt(point2);
            //选中鼠标邻近项
            TemplateTree.SelectedNode = node;
            // The first root node never gets a menu. On an empty tree GetNodeAt returns null and
            // || stops before Nodes[0] is read, so no index error occurs.
            if (TemplateTree.SelectedNode == null || TemplateTree.SelectedNode == TemplateTree.Nodes[0])
            {
                e.Cancel = true;
                return;
            }
            //获取树节点类型
            Selection sel;
            Selection tempsel = TemplateTree.SelectedNode.Tag as Selection;
            // A node whose Tag is not a Selection cancels the menu, the same rule as the project
            // tree.
            if (tempsel == null)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                sel = (Selection)tempsel;
            }
            // Any node that gets this far must have a parent whose Tag is a Selection. The direct
            // cast throws for another tag type, a null parent throws as well, and this handler has
            // no catch.
            TreeNode parentnode = node.Parent;
            //获取树节点类型
            Selection sel2 = (Selection)parentnode.Tag;

            string selType = sel.TypeFlag;
            //==================START================================
            //菜单中默认全部属性设置成灰色,然后根据权限设置颜色
            TemplateTree.ContextMenuStrip.Items["@BiaoDan"].Enabled = false;
            TemplateTree.ContextMenuStrip.Items["@PingBiao"].Enabled = false;
            TemplateTree.ContextMenuStrip.Items["@NewMode"].Enabled = false;
            TemplateTree.ContextMenuStrip.Items["@AutoComplete"].Enabled = false;
            // The nested copy, paste, upload and download items go through SetToolItemEnable,
            // while top-level items are reached directly through Items[...].
            SetToolItemEnable("@CopyMode", false);
            SetToolItemEnable("@PasteMode", false);
            TemplateTree.ContextMenuStrip.Items["@ReNameMode"].Enabled = false;
            TemplateTree.ContextMenuStrip.Items["@TranslateMode"].Enabled = false;
            TemplateTree.ContextMenuStrip.Items["@DelMode"].Enabled = false;

            TemplateTree.ContextMenuStrip.Items["@ViewDesignMode"].Enabled = false;

            SetToolItemEnable("@UpdateRightMode", false);
            SetToolItemEnable("@DownloadMode", false);
            TemplateTree.ContextMenuStrip.Enabled = true;


            //==================END================================

            switch (selType)
            {
                //1
                case "@TOPNODE":
                    // @TOPNODE disables the whole strip instead of cancelling, so the menu can
                    // still pop up with nothing clickable.
                    TemplateTree.ContextMenuStrip.Enabled = false;
                    break;

                //2
                case "@PUBLICMODE":
                    // Pasting a template is offered on container nodes once inv.CopiedTemplateID
                    // holds anything other than an empty string. Template nodes never enable
                    // paste.
                    if (inv.CopiedTemplateID != "")
                    {
                        this.SetToolItemEnable("@PasteMode", true);
                    }
                    // Public-template folders allow creating and searching templates as well as
                    // upload and download.
                    TemplateTree.ContextMenuStrip.Items["@NewMode"].Enabled = true;
                    TemplateTree.ContextMenuStrip.Items["@AutoComplete"].Enabled = true;
                    this.SetToolItemEnable("@UpdateRightMode", true);
                    this.SetToolItemEnable("@DownloadMode", true);
                    break;

                //3
                case "@PRIVATEMODE":
                    // Private-template folders offer only paste, upload and download, with no
                    // new-template or search action, unlike @PRIVATPCT below.
                    if (inv.CopiedTemplateID != "")
                    {
                        this.SetToolItemEnable("@PasteMode", true);
                    }
                    this.SetToolItemEnable("@UpdateRightMode", true);
                    this.SetToolItemEnable("@DownloadMode", true);
                    break;

                //4
                case "@PRIVATPRJ":
                    // @PRIVATPRJ nodes allow only upload and download; paste, new and search stay
                    // disabled.
                    this.SetToolItemEnable("@UpdateRightMode", true);
                    this.SetToolItemEnable("@DownloadMode", true);
                    break;

                //5 ### 私有模板权限控制
                case "@PRIVATPCT":
                    // @PRIVATPCT enables the same items as @PUBLICMODE: paste when something is
                    // copied, new template, search, upload and download.
                    if (inv.CopiedTemplateID != "")
                    {
                        this.SetToolItemEnable("@PasteMode", true);
                    }
                    TemplateTree.ContextMenuStrip.Items["@NewMode"].Enabled = true;
                    TemplateTree.ContextMenuStrip.Items["@AutoComplete"].Enabled = true;
                    this.SetToolItemEnable("@UpdateRightMode", true);
                    this.SetToolItemEnable("@DownloadMode", true);
                    break;

                //6
                case "@TEMPLET":
                    // A template node enables everything except paste and the hidden @PingBiao,
                    // with @ViewDesignMode depending on the user's role type.
                    this.SetToolItemEnable("@CopyMode", true);
                    TemplateTree.ContextMenuStrip.Items["@ReNameMode"].Enabled = true;
                    TemplateTree.ContextMenuStrip.Items["@BiaoDan"].Enabled = true;
                    TemplateTree.ContextMenuStrip.Items["@DelMode"].Enabled = true;
                    bool isViewUinAccess;
                    // Traced values: UserRoleType 0 or 1 gives false; -1 gives (-1 != -1) = false;
                    // any other value, e.g. 2, gives (2 != -1) = true.
                    if ((ClientLoginInfo.UserRoleType == 0) || (ClientLoginInfo.UserRoleType == 1))
                    {
                        isViewUinAccess = false;
                    }
                    else
                    {
                        isViewUinAccess = (ClientLoginInfo.UserRoleType != -1);
                    }
                    // A true flag disables @ViewDesignMode, so only role types 0, 1 and -1 get the
                    // ledger mining item; a role type of 2 sees it greyed out.
                    if (isViewUinAccess)
                    {
                        TemplateTree.ContextMenuStrip.Items["@ViewDesignMode"].Enabled = false;
                    }
                    else
                    {
                        TemplateTree.ContextMenuStrip.Items["@ViewDesignMode"].Enabled = true;
                    }
                    // Search, transfer and type conversion are enabled for every template node
                    // regardless of role.
                    TemplateTree.ContextMenuStrip.Items["@AutoComplete"].Enabled = true;
                    this.SetToolItemEnable("@UpdateRightMode", true);
                    this.SetToolItemEnable("@DownloadMode", true);
                    TemplateTree.ContextMenuStrip.Items["@TranslateMode"].Enabled = true;
                    break;

                default:
                    break;
            }
        }
    }
}
