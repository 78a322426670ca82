/*
 * Builds the right-click menus of a data-entry screen and runs the commands that those menus and
 * other callers send. SetContextMenu gives the main table and the sub table each its own menu with
 * the same commands, and gives the three trees small menus of their own. Each menu item carries
 * its command code, such as @PRINT, in Tag. LoadActions registers the command codes with display
 * names in three named groups in UIActions. InvokeMessage lets OnBeforeExcute cancel a message,
 * matches its TypeFlag against those codes, does the work for that code, then raises
 * OnAfterExcute; codes it doesn't match go to the base class first.
 */
namespace Cyroto.Norm.UniversalNorm
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using FarPoint.Win.Spread.Model;
    using FarPoint.Win.Spread.Refrence;
    using Cyroto.Services;
    using Cyroto.Client.BizUI;
    using Cyroto.Client.InputItems;
    using Cyroto.Client.NewBizUIS;
    using IS.VELVETO.WinUI.DataExpress;
    using IS.VELVETO.WinUI.DataExpress.Common;
    using IS.VELVETO.WinUI.DataExpress.Editors;
    using IS.VELVETO.WinUI.DataExpress.Grid;
    using Cyroto.Client.DicBrowser;
    using Cyroto.Interfaces;
    using Cyroto.Interfaces.Interfaces;
    using Cyroto.Common.Encoder;
    using Cyroto.Common.ContextCache;
    using Cyroto.Client.BizUIS;


    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        /// <summary>
        /// 公共化函数，向表格和树添加右键菜单
        /// </summary>
        protected override void SetContextMenu()
        {
            // Menu for the main table. Opening and ItemClicked are hooked on this strip and on the
            // sub table's strip, but the three tree menus further down hook ItemClicked only, so
            // menu_Opening is never attached to a tree menu.
            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Opening += new CancelEventHandler(menu_Opening);
            strip.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            ToolStripMenuItem item;



            // The Tag codes are the same strings InvokeMessage compares TypeFlag against. A code
            // with no branch there ends in its final else, which hands the message to
            // base.InvokeMessage.
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "转成Grid模型";
            item.Tag = "@TOGRID";
            item.Image = Cyroto.Client.Resources.IcoResource.Table;

            strip.Items.Add(new ToolStripSeparator());



            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "动态树";
            item.Tag = "@ADDTREE";
            item.Image = Cyroto.Client.Resources.IcoResource.dll;



            // The two quick tip and quick select items use main-table codes here (@MAINQUICKTIP,
            // @MAINQUICKSELECT). The sub table menu gives the same texts the @SUB codes, and these
            // two tags are the only difference between the two menus. None of the four codes has a
            // branch in InvokeMessage, so they reach base.InvokeMessage.
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "快捷提示";
            item.Tag = "@MAINQUICKTIP";
            item.Image = Cyroto.Client.Resources.IcoResource.RedCell;


            strip.Items.Add(new ToolStripSeparator());


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "快速查询";
            item.Tag = "@MAINQUICKSELECT";
            item.Image = Cyroto.Client.Resources.IcoResource.selectall;


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "自定义查询";
            item.Tag = "@SEARCH";
            item.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;


            // Only the two formula items get a Name. Name is what ToolStripItemCollection's string
            // indexer and Find match on, so renaming these items changes any lookup by that key.
            // The sub table menu uses the same two names on its own strip.
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Name = "ToolStripMenuItem_@Formula";
            item.Text = "使用公式";
            item.Tag = "@FORMULA";
            item.Image = Cyroto.Client.Resources.IcoResource.Property;
            item.ToolTipText = "使用单元格中附带的公式";

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Name = "ToolStripMenuItem_@NoFormula";
            item.Text = "禁用公式";
            item.Tag = "@NOFORMULA";
            item.Image = Cyroto.Client.Resources.IcoResource.Property;
            item.ToolTipText = "禁用单元格中的公式";


            strip.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "保存历史记录";
            item.Tag = "@HIS";
            item.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "查看历史记录";
            item.Tag = "@VIEWHIS";
            item.Image = Cyroto.Client.Resources.IcoResource.Statics;
            item.ToolTipText = "如果当前数据存在历史版本，您可以查看到以前的数据";


            strip.Items.Add(new ToolStripSeparator());

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "调动";
            item.Tag = "@GOTO";
            item.Image = Cyroto.Client.Resources.IcoResource.Redo;
            item.ToolTipText = "将数据转换到其他数据之下，比如将张三从A部门转移（调动）到B部门";

            strip.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "打印";
            item.Tag = "@PRINT";
            item.Image = Cyroto.Client.Resources.IcoResource.Print;
            item.ToolTipText = "将表单输出到打印机";


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "打印预览";
            item.Tag = "@PRINTPREVIEW";
            item.Image = Cyroto.Client.Resources.IcoResource.select;
            item.ToolTipText = "将表单输出到打印预览窗口";

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "页面设置";
            item.Tag = "@PRINTSET";
            item.Image = Cyroto.Client.Resources.IcoResource.dll;
            item.ToolTipText = "页面设置";

            strip.Items.Add(new ToolStripSeparator());

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "数据报告";
            item.Tag = "@DATARPT";
            item.Image = Cyroto.Client.Resources.IcoResource.Table;
            item.ToolTipText = "将表单内容显示在一个文本文件中";

            strip.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "导出到EXCEL";
            item.Tag = "@SAVEEXCEL";
            item.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            item.ToolTipText = "将表单导出到一个EXCEL文件";


            // Assigning the strip to the container makes it appear on right-click anywhere inside
            // the container.
            MainTableContainer.ContextMenuStrip = strip;



            // A new strip and new items are built for the sub table rather than reusing the ones
            // above, because a ToolStripItem belongs to one owner at a time; adding it to a second
            // strip would take it off the first.
            strip = new ContextMenuStrip();
            strip.Opening += new CancelEventHandler(menu_Opening);
            strip.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "转成Grid模型";
            item.Tag = "@TOGRID";
            item.Image = Cyroto.Client.Resources.IcoResource.Table;

            strip.Items.Add(new ToolStripSeparator());


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "动态树";
            item.Tag = "@ADDTREE";
            item.Image = Cyroto.Client.Resources.IcoResource.dll;


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "快捷提示";
            item.Tag = "@SUBQUICKTIP";
            item.Image = Cyroto.Client.Resources.IcoResource.RedCell;

            strip.Items.Add(new ToolStripSeparator());

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "快速查询";
            item.Tag = "@SUBQUICKSELECT";
            item.Image = Cyroto.Client.Resources.IcoResource.selectall;


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "自定义查询";
            item.Tag = "@SEARCH";
            item.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Name = "ToolStripMenuItem_@Formula";
            item.Text = "使用公式";
            item.Tag = "@FORMULA";
            item.Image = Cyroto.Client.Resources.IcoResource.Property;
            item.ToolTipText = "使用单元格中附带的公式";

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Name = "ToolStripMenuItem_@NoFormula";
            item.Text = "禁用公式";
            item.Tag = "@NOFORMULA";
            item.Image = Cyroto.Client.Resources.IcoResource.Property;
            item.ToolTipText = "禁用单元格中的公式";
            strip.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "保存历史记录";
            item.Tag = "@HIS";
            item.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "查看历史记录";
            item.Tag = "@VIEWHIS";
            item.Image = Cyroto.Client.Resources.IcoResource.Statics;
            item.ToolTipText = "如果当前数据存在历史版本，您可以查看到以前的数据";


            strip.Items.Add(new ToolStripSeparator());

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "调动";
            item.Tag = "@GOTO";
            item.Image = Cyroto.Client.Resources.IcoResource.Redo;
            item.ToolTipText = "将数据转换到其他数据之下，比如将张三从A部门转移（调动）到B部门";

            strip.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "打印";
            item.Tag = "@PRINT";
            item.Image = Cyroto.Client.Resources.IcoResource.Print;
            item.ToolTipText = "将表单输出到打印机";


            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "打印预览";
            item.Tag = "@PRINTPREVIEW";
            item.Image = Cyroto.Client.Resources.IcoResource.select;
            item.ToolTipText = "将表单输出到打印预览窗口";

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "页面设置";
            item.Tag = "@PRINTSET";
            item.Image = Cyroto.Client.Resources.IcoResource.dll;
            item.ToolTipText = "页面设置";

            strip.Items.Add(new ToolStripSeparator());

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "数据报告";
            item.Tag = "@DATARPT";
            item.Image = Cyroto.Client.Resources.IcoResource.Table;
            item.ToolTipText = "将表单内容显示在一个文本文件中";

            strip.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "导出到EXCEL";
            item.Tag = "@SAVEEXCEL";
            item.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            item.ToolTipText = "将表单导出到一个EXCEL文件";


            SubTableContainer.ContextMenuStrip = strip;


            //主表/建议单目录树
            strip = new ContextMenuStrip();
            // Menu for InputListTreeView with a single @PROPERTY item. InvokeMessage has no
            // @PROPERTY branch, so that code goes to base.InvokeMessage.
            strip.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            item = new ToolStripMenuItem();
            item.Text = "属性(&P)";
            item.ToolTipText = "显示属性";
            item.Tag = "@PROPERTY";
            strip.Items.Add(item);
            this.InputListTreeView.ContextMenuStrip = strip;

            // Navigation tree menu. @OPENNVDATE calls RefreshData for NavigateTree, and
            // @REFRESHTREE resets the tree's 关联表单 property.
            strip = new ContextMenuStrip();
            strip.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "打开数据";
            item.Tag = "@OPENNVDATE";
            // ImageTransparentColor set to white makes the white pixels of the icon draw as
            // transparent.
            item.ImageTransparentColor = Color.White;
            item.Image = Cyroto.Client.Resources.IcoResource.Forlder;

            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "刷新树";
            item.Tag = "@REFRESHTREE";
            item.ImageTransparentColor = Color.White;
            item.Image = Cyroto.Client.Resources.IcoResource.refresh;
            this.NavigateTree.ContextMenuStrip = strip;


            // Dynamic tree menu with a single @OPENDYDATE item. InvokeMessage acts on it only when
            // DynamicTree.Tag holds a SheetView.
            strip = new ContextMenuStrip();
            strip.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            item = new ToolStripMenuItem();
            strip.Items.Add(item);
            item.Text = "打开数据";
            item.Tag = "@OPENDYDATE";
            item.ImageTransparentColor = Color.White;
            item.Image = Cyroto.Client.Resources.IcoResource.Forlder;
            this.DynamicTree.ContextMenuStrip = strip;
        }

        /// <summary>
        /// 加载虚方法，增加个性菜单
        /// </summary>
        protected override void LoadActions()
        {
            //构建菜单            
            this.UIActions.Clear();
            //************************************    公共命令    ***************************************************>>>
            Dictionary<string, string> lst = new Dictionary<string, string>();
            // Keys are command codes and values are display names. UIActions is cleared just
            // above, so a second run of LoadActions rebuilds the three groups instead of adding
            // them again. Dictionary.Add throws ArgumentException on a repeated key, so a code may
            // appear only once per group.
            lst.Add("@HIS", "保存历史记录");
            lst.Add("@VIEWHIS", "查看历史记录");
            lst.Add("@GOTO", "调动");
            lst.Add("@ADDTREE", "动态树");
            lst.Add("@MAINQUICKTIP", "快捷提示");
            lst.Add("@MAINQUICKSELECT", "快速查询");
            lst.Add("@SEARCH", "自定义查询");

            lst.Add("@PRINT", "打印");
            lst.Add("@PRINTPREVIEW", "打印预览");
            lst.Add("@PRINTSET", "页面设置");
            lst.Add("@DATARPT", "数据报告");
            lst.Add("@SAVEEXCEL", "导出到");
            lst.Add("@LAYOUTSAVE", "布局保存");
            
            // These five workflow codes are the ones whose tool items InvokeMessage enables or
            // disables on @OPEN; their own branches there only raise OnAfterExcute.
            lst.Add("@CREATE", "发起工作");
            lst.Add("@PASS", "审批工作");
            lst.Add("@SENDBOSS", "报送工作");
            lst.Add("@CANCELSEND", "撤回工作");
            lst.Add("@FINISH", "结束工作");


            this.UIActions.Add("公共命令", lst);
            //************************************    公共命令    ***************************************************<<<

            //************************************    右键菜单    ***************************************************>>>
            Dictionary<string, string> lst2 = new Dictionary<string, string>();
            // @FORMULA and @NOFORMULA are matched in InvokeMessage after ToUpper, so their case
            // doesn't matter. @PROPERTY has no branch there.
            lst2.Add("@FORMULA", "使用公式");
            lst2.Add("@NOFORMULA", "禁用公式");
            lst2.Add("@PROPERTY", "右树属性显示");

            this.UIActions.Add("右键菜单", lst2);
            //************************************    右键菜单    ***************************************************<<<

            //************************************    特定表单    ***************************************************>>>
            Dictionary<string, string> lst3 = new Dictionary<string, string>();
            // Of these codes only @DEL and @REFRESH have a branch in InvokeMessage, and those only
            // raise OnAfterExcute. @ADD, @ADDSUB, @SAVE, @Undo and @Redo end in
            // base.InvokeMessage. @Undo and @Redo are compared exactly as written, mixed case
            // included.
            lst3.Add("@ADD", "在表单中添加新记录");
            lst3.Add("@ADDSUB", "在表单中添加下级新记录");
            lst3.Add("@SAVE", "保存表单中数据的数据");
            lst3.Add("@DEL", "删除表单中的当前记录");
            lst3.Add("@REFRESH", "刷新当前表单数据");
            lst3.Add("@Undo", "撤销表单中的数据编辑");
            lst3.Add("@Redo", "重复表单中的数据编辑");


            this.UIActions.Add("特定表单", lst3);
            //************************************    特定表单    ***************************************************<<<
        }


        /// <summary>
        /// 重载执行命令函数
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // Every args object in this method is filled the same way: this form's GUID, this form
            // as Sender, and the message's TypeFlag.
            ExcuteActionArgs args = new ExcuteActionArgs();
            args.CurrentGuid = this.GUID;
            args.Sender = this;
            args.TypeFalg = Message.TypeFlag;
            OnBeforeExcute(this, args);
            // A before-event subscriber that sets Handled stops the command here, before any
            // branch runs, and no after-event is raised.
            if (args.Handled)
                return null;
            #region 加载指定数据
            // @OPEN is a separate if with no return. After OpenBiz the message goes on through the
            // chain below, matches none of its codes, and ends in the final else, which calls
            // base.InvokeMessage and raises OnAfterExcute.
            if (Message.TypeFlag == "@OPEN")
            {
                // Parameters is cast to Dictionary<string, object> in both checks, so a non-null
                // Parameters of any other type throws InvalidCastException. Without a PXML entry,
                // the else branch below runs with no workflow instance.
                if (Message.Parameters != null && ((Dictionary<string, object>)Message.Parameters).ContainsKey("PXML"))
                {
                    string pXml = ((Dictionary<string, object>)Message.Parameters)["PXML"].ToString();
                    // GetFistNodeInnerText reads the first node with each name from the PXML text.
                    string PASSBUTTONVISIBLE = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(pXml, "PASSBUTTONVISIBLE");
                    string INSTANCEID = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(pXml, "INSTANCEID");
     
                    string name = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(pXml, "NAME");
                    string FINISHValue = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(pXml, "FINISH");
                    // Only the exact text "1" counts as true; "0", an empty string or any other
                    // text gives false. Example: PASSBUTTONVISIBLE "1" and FINISH "0" give passM
                    // true and finishValue false. @SENDBOSS, @CANCELSEND and @FINISH are then
                    // passed false, and @CREATE and @PASS are passed (false, true).
                    bool finishValue = FINISHValue == "1" ? true : false;
                    bool passM = PASSBUTTONVISIBLE == "1" ? true : false;
                    this.IsCheck = passM;
                    // @CREATE always gets false on this path, whatever the XML says. The third
                    // argument, passM, goes only to @CREATE and @PASS.
                    this.SetToolItemEnable("@CREATE", false, passM);
                    this.SetToolItemEnable("@SENDBOSS", finishValue);
                    this.SetToolItemEnable("@CANCELSEND", finishValue);
                    this.SetToolItemEnable("@FINISH", finishValue);
                    this.SetToolItemEnable("@PASS", finishValue, passM);
        
                    // InstanceID and the workflow info are set before OpenBiz runs at the end of
                    // the @OPEN block.
                    this.InstanceID = INSTANCEID;
                    this.ResetWorkflowInfo(false, name);
                }
                else
                {
                    // With no PXML every workflow item is passed true, and @PASS also gets false
                    // as its third argument. The instance id is reset to an empty string, so an id
                    // from a previously opened record does not stay on the form.
                    this.SetToolItemEnable("@CREATE", true);
                    this.SetToolItemEnable("@SENDBOSS", true);
                    this.SetToolItemEnable("@CANCELSEND", true);
                    this.SetToolItemEnable("@FINISH", true);
                    this.SetToolItemEnable("@PASS", true, false);

                    this.InstanceID = "";
                    this.ResetWorkflowInfo(true, "");
                }
                this.OpenBiz(Message);
            }
            #endregion
            // From here each branch handles one code, and every branch returns
            // null itself.
            if (Message.TypeFlag == "@ADDTREE")
            {
                // With no active cell there is no sheet to pass to AddNormREFTree, so the command
                // returns without raising OnAfterExcute.
                if (this.ActiveCell == null)
                    return null;
                AddNormREFTree(this.ActiveCell.ActiveSheet);

                // The after-event gets a new args object, so nothing a before-handler set on the
                // first one, such as Handled, carries over. Every branch below repeats this
                // pattern.
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
            
                return null;
            }
            else if (Message.TypeFlag == "@REFRESHTREE")
            {
                // The sheet is kept in a local so it can be restored. The property is set to null
                // and then back to the same sheet, so its setter runs once with null and once with
                // the original value.
                SheetSet s = this.NavigateTree.关联表单;
                this.NavigateTree.关联表单 = null;
                this.NavigateTree.关联表单 = s;

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@OPENDYDATE")
            {
                try
                {
                    // A Tag that is null or is not a SheetView ends the command quietly, with no
                    // after-event.
                    if (!(this.DynamicTree.Tag is FarPoint.Win.Spread.SheetView))
                        return null;
                    FarPoint.Win.Spread.SheetView s = (this.DynamicTree.Tag as FarPoint.Win.Spread.SheetView);
                    // This overload takes the tree together with the sheet stored in its Tag; the
                    // @OPENNVDATE branch uses an overload without a sheet.
                    this.RefreshData(this.DynamicTree,s, false, true, "", true);

                    args = new ExcuteActionArgs();
                    args.CurrentGuid = this.GUID;
                    args.Sender = this;
                    args.TypeFalg = Message.TypeFlag;
                    OnAfterExcute(this, args);
                }
                catch
                {
                    // Any exception from RefreshData or from an after-event handler is swallowed
                    // after UnLockSave is called. OnAfterExcute is skipped if the exception comes
                    // before it, and the method still returns null.
                    this.UnLockSave();
                 }
                return null;
            }
            else if (Message.TypeFlag == "@LAYOUTSAVE")
            {
                try
                {
                    // Layout files go in a cfg\Docks folder under the executable's folder; the
                    // folder is created on first use.
                    string sLayoutDir = System.Windows.Forms.Application.StartupPath + "\\cfg\\Docks\\";
                    if (!System.IO.Directory.Exists(sLayoutDir))
                    {
                        System.IO.Directory.CreateDirectory(sLayoutDir);
                    }

                    string sLayoutFilePath = sLayoutDir + Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName + "_" + ViewID + ".dc";
                    // The string returned by NormUtility.SerializeMainSubInputUI for this form is
                    // encoded as UTF-8 and written to that path.
                    string sLayout = NormUtility.SerializeMainSubInputUI(this);
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sLayout);
                    Cyroto.Common.Encoder.FileIO.WriteFile(bytes, sLayoutFilePath);
                    // The success box is shown only when every step above has completed. The
                    // catch below shows the error message of any failure.
                    System.Windows.Forms.MessageBox.Show("你的布局已经保存成功", "成功");
                    args = new ExcuteActionArgs();
                    args.CurrentGuid = this.GUID;
                    args.Sender = this;
                    args.TypeFalg = Message.TypeFlag;
                    OnAfterExcute(this, args);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "错误");
                }
                return null;
            }
            // This if starts a new chain after the @LAYOUTSAVE branch, which returns on its
            // own.
            if (Message.TypeFlag == "@OPENNVDATE")
            {
                try
                {
                    // Uses the RefreshData overload without a sheet, called with NavigateTree.
                    RefreshData(this.NavigateTree, false, true, "", true);

                    args = new ExcuteActionArgs();
                    args.CurrentGuid = this.GUID;
                    args.Sender = this;
                    args.TypeFalg = Message.TypeFlag;
                    OnAfterExcute(this, args);
                }
                catch
                {
                    // As with @OPENDYDATE, UnLockSave runs on any exception, the exception is not
                    // rethrown, and the method returns null.
                    this.UnLockSave();
                }
                return null;
            }
            #region 通用单据框架
            else if (Message.TypeFlag == "@NEW")
            {
                // @NEW, @NEWSUB, @REFRESH, @DEL and @ADDFILTER do no work in this class. Each only
                // raises OnAfterExcute and returns, so base.InvokeMessage is never called for them
                // and any effect comes from after-event subscribers.
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                
                return null;
            }
            else if (Message.TypeFlag == "@NEWSUB")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@REFRESH")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@DEL")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            #endregion
            else if (Message.TypeFlag == "@ADDFILTER")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
              
                return null;
            }
            else if (Message.TypeFlag == "@HIS")
            {
                // Only @HIS saves here, passing true and HISACTIONTYPE.HIS. @HISANDDEL and
                // @HISANDNEW below only raise OnAfterExcute.
                SaveHistory(true, HISACTIONTYPE.HIS);

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@HISANDDEL")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@HISANDNEW")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@VIEWHIS")
            {
                this.ViewHistory();
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@GOTO")
            {
                GoTo();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@PASS")
            {
                // Like @NEW, the five workflow codes only raise OnAfterExcute here. Their enabled
                // state is set in the @OPEN branch.
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@SENDBOSS")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@CANCELSEND")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@CREATE")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@FINISH")
            {
                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@PRINT")
            {
                // The view-history, transfer, print, preview, page-setup, Excel, data-report and
                // search branches each call one method of this form and then raise the
                // after-event. None of them has a try block, so an exception from that method
                // propagates out of InvokeMessage and no after-event is raised.
                this.Print();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);

                return null;
            }
            else if (Message.TypeFlag == "@PRINTPREVIEW")
            {
                this.PrintPreview();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@PRINTSET")
            {
                this.PrintSet();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@SAVEEXCEL")
            {
                this.SaveToExcel();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@DATARPT")
            {
                this.ViewDataRPT();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag == "@SEARCH")
            {
                this.Search();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag.ToUpper() == "@FORMULA")
            {
                this.SetFormula();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag.ToUpper() == "@NOFORMULA")
            {
                this.ClearFormula();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else if (Message.TypeFlag.ToUpper() == "@TOGRID")
            {
                this.ToGrid();

                args = new ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                return null;
            }
            else
            {
                // Every code not matched above, including @OPEN after its own block, goes to the
                // base class. The base return value is discarded, so this method returns null on
                // every path.
                base.InvokeMessage(Message);
                    args = new ExcuteActionArgs();
                    args.CurrentGuid = this.GUID;
                    args.Sender = this;
                    args.TypeFalg = Message.TypeFlag;
                OnAfterExcute(this, args);
                    return null;
            }


        }
    }
}
