/*
 * Hosts a fixed-height strip of command buttons, a record navigator with two labels and a
 * condition panel. Clicks from both the buttons and the navigator go out through one ButtonClicked
 * event that carries a SubToolBarArgs. A command is identified by the item's Tag string or by the
 * navigator's button type, so callers enable, hide and handle buttons by those strings.
 * SetToolBarWidth recomputes the layout at construction and on every resize. The paging and ID
 * properties are plain stores for the host, and SQL turns the condition panel's items into a
 * filter string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client.Resources;

namespace Cyroto.Norm.UniversalNorm
{
	public partial class SubToolBar : UserControl
	{
        /// <summary>
        /// The designer images are replaced with shared icons here, and Undo/Redo transparency
        /// changes from magenta to white to match them. Any exception is caught and ignored, so the
        /// steps after it are skipped.
        /// </summary>
        public SubToolBar()
		{
            try
            {
                InitializeComponent();
                toolStripButton_Add.Image = IcoResource.NewAdd1616;
                toolStripButton_AddSub.Image = IcoResource.NewAddSub1616;
                toolStripButton_OK.Image = IcoResource.save;
                toolStripButton_DEL.Image = IcoResource.del;
                toolStripButton_ReFresh.Image = IcoResource.refresh;
                toolStripButton_SaveOut.Image = IcoResource.System_Windows_Forms_PBEvent;
                toolStripButton_Redo.Image = IcoResource.Redo;
                toolStripButton_Redo.ImageTransparentColor = Color.White;
                toolStripButton_Undo.Image = IcoResource.Undo;
                toolStripButton_Undo.ImageTransparentColor = Color.White; 
                // Removing before adding ensures the handler is attached only once.
                this.Resize -= new EventHandler(SubToolBar_Resize);
                this.Resize += new EventHandler(SubToolBar_Resize);
                SetToolBarWidth();
            }
            catch
            { }
        }
        /// <summary>
        /// Neither data set is read by this control; they are only held for the host.
        /// </summary>
        private DataSet _SheetData = null;
        private DataSet _IDData = null;
        /// <summary>
        /// 分页全部数据
        /// 为页码,类型,记录数3个字段的表,与IDData只有1个结果差别
        /// </summary> 
        public DataSet SheetData
        {
            get { return _SheetData; }
            set { _SheetData = value;
           }
        }
        /// <summary>
        /// ID数据
        /// ID为主键
        /// 其他为查询字段
        /// 如果有子模板,也单独做存储表,并以ID关联
        /// </summary>
        public DataSet IDData
        {
            get { return _IDData; }
            set { _IDData = value; }
        }
        private string _DataID = null;
        /// <summary>
        /// 数据ID(定位例如JOBID RESULTID)
        /// </summary>
        public string DataID
        {
            get { return _DataID; }
            set { _DataID = value; }
        }
        /// <summary>
        /// Paging state starts at -1 and changes only through these setters; this control never
        /// reads it.
        /// </summary>
        private int _CurrentIndex = -1;
        /// <summary>
        /// 数据表记录序号
        /// </summary>
        public int CurrentIndex
        {
            get { return _CurrentIndex; }
            set { _CurrentIndex = value; }
        }
        private int _CurrentPageIndex = -1;
        /// <summary>
        /// 数据页码
        /// </summary>
        public int CurrentPageIndex
        {
            get { return _CurrentPageIndex; }
            set { _CurrentPageIndex = value; }
        }
        private int _PageCount = -1;
        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }
        /// <summary>
        /// This value is passed unchanged into every SubToolBarArgs, so subscribers see the sheet
        /// that was last assigned, or null.
        /// </summary>
        private SheetView _BindSheet = null;
        /// <summary>
        /// 绑定表单数据
        /// </summary>
        public SheetView BindSheet
        {
            get { return _BindSheet; }
            set { _BindSheet = value; }
        }
        private string _CurrentWhere = "";
        /// <summary>
        /// 当前查询条件
        /// </summary>
        public string CurrentWhere
        {
            get { return _CurrentWhere; }
            set { _CurrentWhere = value; }
        }
        public bool _UseIDS = false;
        /// <summary>
        /// 是否全部导航
        /// </summary>
        public bool UseIDS
        {
            get { return _UseIDS; }
            set { _UseIDS = value; }
        }
        private List<string> _IDS = new List<string>();
        /// <summary>
        /// IDS
        /// </summary>
        public List<string> IDS
        {
            get { return _IDS; }
            set { _IDS = value; }
        }
        private string _ParentID = "";
        /// <summary>
        /// 父ID
        /// </summary>
        public string ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        /// <summary>
        /// This is the key into Component.Events. Add, remove and raise must all use this same
        /// instance, so replacing it after subscription leaves existing handlers unreachable.
        /// </summary>
        public object ButtonClickedObj = new object();
        public event ButtonClickHandler ButtonClicked
        {
            add { this.Events.AddHandler(ButtonClickedObj, value); }
            remove { this.Events.RemoveHandler(ButtonClickedObj, value); }
        }
        /// <summary>
        /// Looks up the delegate by key; with no subscribers the lookup yields null and nothing is
        /// raised.
        /// </summary>
        public void OnButtonClicked(object sender, SubToolBarArgs e)
        {
            ButtonClickHandler hanlder = this.Events[ButtonClickedObj] as ButtonClickHandler;
            if (hanlder != null)
            {
                hanlder(sender, e);
            }
        }

        /// <summary>
        /// 设置工具栏项目属性
        /// </summary>
        /// <param name="TypeFlag"></param>
        /// <param name="Visible"></param>
        /// <param name="Enable"></param>
        public void SetToolItemEnable(string TypeFlag, bool Visible, bool Enable)
        {
            // Matches the first item whose Tag text equals TypeFlag exactly, case included, then
            // stops. For example, "@Undo" matches the undo button, while "@UNDO" matches nothing
            // and changes nothing. Separators have no Tag and are skipped; the export button's Tag
            // is empty, so an empty TypeFlag addresses it.
            for (int i = 0; i < toolStrip_Tools.Items.Count; i++)
            {
                object tag = toolStrip_Tools.Items[i].Tag;
                if (tag == null)
                { continue; }
                if (tag.ToString() == TypeFlag)
                {
                    toolStrip_Tools.Items[i].Enabled = Enable;
                    toolStrip_Tools.Items[i].Visible = Visible;
                    return;
                }
            }
        }
        private void toolStrip_Tools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // Items without a Tag raise nothing; the export button has an empty Tag, so its
                // clicks arrive with an empty TypeFlag.
                if (e.ClickedItem.Tag == null) { return; }
                string TypeFlag = e.ClickedItem.Tag.ToString();

                SubToolBarArgs Args = new SubToolBarArgs();
                Args.BindSheet = this.BindSheet;
                Args.Sender = this.toolStrip_Tools;
                Args.Button = e.ClickedItem;
                Args.TypeFlag = TypeFlag ;
                // This is a snapshot of the label text at click time; later label changes don't
                // reach it.
                Args.CurrentDetail = this.label_CurrentName.Text;
                Args.ContainerToolBar = this;
                // Args.Handled is not read back on this path, unlike the navigator path.
                this.OnButtonClicked(this.toolStrip_Tools, Args); 
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message); }
        }
        private void dataViewNavigater1_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            try
            {
                SubToolBarArgs Args = new SubToolBarArgs();
                Args.BindSheet = this.BindSheet;
                Args.Sender = this.dataViewNavigater_Nav;
                Args.Button = e.Button;
                // Here TypeFlag is the name of the navigator button-type enum, not an @-prefixed
                // Tag. Subscribers can tell the two sources apart by that form or by Args.Sender,
                // because the sender argument is the tool strip in both paths.
                Args.TypeFlag = e.Button.ButtonType.ToString();
                Args.CurrentDetail = this.label_CurrentName.Text;
                Args.ContainerToolBar = this;
                this.OnButtonClicked(this.toolStrip_Tools, Args);
                // Copying Handled back lets a subscriber stop the navigator's own handling of the
                // click.
                e.Handled = Args.Handled;
            }
            catch (Exception ex)
            {
                e.Handled = true;
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 设置宽度
        /// </summary>
        public void SetToolBarWidth()
        {
            // Setting Height can raise Resize and re-enter this method; the second pass finds
            // Height already at 40, so it goes no deeper.
            this.Height = 40;
            this.CurrentDescriptionCtrl.Font = new Font("宋体", 9);
            this.CurrentPageCtrl.Font = new Font("宋体", 9);
            this.dataViewNavigater_Nav.Width = 92;
            this.dataViewNavigater_Nav.Height = 25;
            // This reads the panel width before it is reset below: 291 - 50 = 241 on the first
            // call (the designer width), and 212 - 50 = 162 afterwards.
            this.label_CurrentName.Left = this.panel_DataViewtor.Width - 50;
            // The navigator sits at x 0 with width 92, so this label starts at 94.
            this.label_CuurentDetailTip.Left = this.dataViewNavigater_Nav.Right + 2;

            this.Tools.Width = 242;
            this.panel_DataViewtor.Width = 212;
            // The condition panel takes the remaining width. With the default width of 714 that is
            // 714 - 242 - 212 = 260; below 454 the result is negative.
            this.panel_ActiveCondition.Width = this.Width - this.Tools.Width - this.panel_DataViewtor.Width;
            // The tool strip is at x 0, so the navigator panel starts at 244 and the condition
            // panel at 244 + 212 + 2 = 458.
            this.panel_DataViewtor.Left = this.Tools.Right + 2;
            this.panel_ActiveCondition.Left = this.panel_DataViewtor.Right + 2;
        }
        public void SubToolBar_Resize(object sender, EventArgs e)
        {
            SetToolBarWidth();
        }
        /// <summary>
        /// 当前描述
        /// </summary>
        public string CurrentDetailName
        {
            get { return this.label_CurrentName.Text; }
            set { this.label_CurrentName.Text = value; }
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        public string CurrentPage
        {
            get { return this.label_CuurentDetailTip.Text; }
            set { this.label_CuurentDetailTip.Text = value; }
        }
        /// <summary>
        /// 条件选择条
        /// </summary>
        public CyrotoPanel ActiveConditionContainer
        {
            get { return this.panel_ActiveCondition; }
        }
        /// <summary>
        /// 数据导航
        /// </summary>
        public Cyroto.Client.BizUI.DataViewNavigater Navigater
        {
            get { return this.dataViewNavigater_Nav; }
        }
        /// <summary>
        /// 工具栏
        /// </summary>
        public ToolStrip Tools
        {
            get { return this.toolStrip_Tools; }
        }
        /// <summary>
        /// 导出按钮
        /// </summary>
        public ToolStripDropDownButton UserCommand
        {
            get { return this.toolStripButton_SaveOut; }
        }
        /// <summary>
        /// 当前记录描述控件
        /// </summary>
        public Label CurrentDescriptionCtrl
        {
            get { return this.label_CurrentName; }
        }
        /// <summary>
        /// 当前页码控件
        /// </summary>
        public Label CurrentPageCtrl
        {
            get { return this.label_CuurentDetailTip; }
        }
        //<summary>
        //数据导航容器控件
        //</summary> 
        public Panel DataNavigaterContainer
        {
            get { return this.panel_DataViewtor; }
        }

        private void panel_ActiveCondition_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.Gray, 0, 0, 0, this.panel_ActiveCondition.Height); 
            e.Graphics.DrawLine(Pens.White, 1, 0, 1, this.panel_ActiveCondition.Height);
        }
       

        /// <summary>
        /// Only direct children of the condition panel that are NormCardItem take part, in Controls
        /// collection order; deeper nested items are not searched. With none, an empty list is
        /// still passed to NormUtility.GetSQL.
        /// </summary>
        public string SQL
        {
            get
            {
                List<NormCardItem> items = new List<NormCardItem>();
                for (int i = 0; i < this.ActiveConditionContainer.Controls.Count; i++)
                {
                    Control c = this.ActiveConditionContainer.Controls[i];
                    if (!(c is NormCardItem))
                    { continue; }
                    NormCardItem item = c as NormCardItem; 
                    items.Add(item);
                }
                return NormUtility.GetSQL(items, true);
            }

        }
    }
}
