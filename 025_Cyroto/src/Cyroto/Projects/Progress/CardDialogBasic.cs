/*
 * Hosts a CardRuntime in a fixed dialog and fills it with one CardItem per entry of
 * ColumnDictionary each time ShowDialog runs. Callers set ColumnDictionary, ColumnDefaultValues,
 * ColumnDescription, NotNullColumns, TwoTextBoxColumns and CardItemValueChanged before showing,
 * because LayoutControls reads them while building the items. OK first checks the required items,
 * then raises OKing, closes and raises OKed. Cancel does the same with Canceling and Canceled, and
 * a handler that sets Handled in either -ing event keeps the dialog open. ReturnValue copies each
 * item's current value back into ColumnDictionary and returns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;
using System.Data;
using System.Drawing;

using C1.Win.C1FlexGrid;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;

using Cyroto.Client.CardInput;
using Cyroto.Services;

using Cyroto.Client.InputItems;
using Cyroto.Common.Encoder;
using Cyroto.Bases.ClassBases;
using Cyroto.Interfaces;
using Cyroto.Common.Split;
using Cyroto.Auths;
using Cyroto.Auths.Runtime;

namespace Cyroto.Projects.Progress
{
    /// <summary>
    /// Closes only after btnOk_Click or btnCancle_Click has set canClose; every other close attempt
    /// is cancelled in FormClosing.
    /// </summary>
    public class CardDialogBasic : Form, ICustomerDialog
    {
        /// <summary>
        /// LayoutControls adds the card items to its Panel_Main, and btnOk_Click and ReturnValue
        /// read their values back through it.
        /// </summary>
        public CardRuntime CardRuntime;

        /// <summary>
        /// Attached to the ValueChanged event of every item built by LayoutControls, so it has an
        /// effect only if it is set before ShowDialog.
        /// </summary>
        public Cyroto.Interfaces.Interfaces.ValueChangedHandler CardItemValueChanged;

        /// <summary>
        /// Gate checked by FormClosing: while it is false, every close is cancelled.
        /// </summary>
        bool canClose = false;
        List<String> _NotNullColumns = new List<string>();

        List<String> _TwoTextBoxColumns = new List<string>();

        private Dictionary<String, Cyroto.Client.BizUIS.Controls.ColumViewStruct> _ColumnDictionary;

        private Dictionary<String, String> _ColumnDescription;

        private Dictionary<String, Object> _ColumnDefaultValues;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel_CardContainer;

        public CardDialogBasic()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
            this.Text = "数据细节对话框";
            // CardRuntime fills the panel with its menu and toolbar hidden, so only its item panel
            // shows, and the form takes its white background.
            CardRuntime = new CardRuntime();
            this.panel_CardContainer.Controls.Add(CardRuntime);
            CardRuntime.Dock = DockStyle.Fill;
            CardRuntime.MenuStrip_Main.Visible = false;
            CardRuntime.ToolStrip_Main.Visible = false;
            CardRuntime.BackColor = Color.White;
            this.BackColor = CardRuntime.BackColor;
            // Hooked here so the gate also covers Close calls made from code.
            this.FormClosing += new FormClosingEventHandler(CardDialogBasic_FormClosing);
        }

        /// <summary>
        /// The OK and Cancel buttons also carry a DialogResult, so WinForms tries to close the
        /// modal dialog after their clicks. Cancelling here while canClose is false keeps the
        /// dialog open when a required field is empty or a handler sets Handled.
        /// </summary>
        void CardDialogBasic_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canClose)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <returns></returns>
        new public DialogResult ShowDialog()
        {
            // Declared with new, so these overloads run only through a CardDialogBasic reference.
            // Calling ShowDialog through a Form reference skips RequierSet and LayoutControls.
            // ColumnDictionary must already be set, because LayoutControls reads its Count.
            this.RequierSet();
            this.LayoutControls();
            return base.ShowDialog();
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <returns></returns>
        public new DialogResult ShowDialog(Dictionary<String, Cyroto.Client.BizUIS.Controls.ColumViewStruct> ColumnDictionary)
        {
            // Each call lays out again and adds new items and a new button pair to the existing
            // controls, so showing the same instance twice duplicates them.
            this.ColumnDictionary = ColumnDictionary;
            this.RequierSet();
            this.LayoutControls();
            return base.ShowDialog();
        }

        /// <summary>
        /// 字段状态
        /// </summary>
        public Dictionary<String, Cyroto.Client.BizUIS.Controls.ColumViewStruct> ColumnDictionary
        {
            get
            {
                return _ColumnDictionary;
            }

            set
            {
                _ColumnDictionary = value;
            }
        }

        /// <summary>
        /// 字段名描述
        /// </summary>
        public Dictionary<String, String> ColumnDescription
        {
            get
            {
                // When unset, a fresh empty dictionary is returned on every call and is never
                // stored, so entries added to it are lost; assign a dictionary through the setter
                // instead.
                if (this._ColumnDescription != null)
                {
                    return _ColumnDescription;
                }
                else
                {
                    return new Dictionary<string, string>();
                }
            }
            set
            {
                _ColumnDescription = value;
            }
        }

        /// <summary>
        /// 非空字段
        /// </summary>
        public List<String> NotNullColumns
        {
            get
            {
                // A null list, assigned or not, is replaced by a stored empty list, so callers can
                // add to the result directly.
                if (_NotNullColumns == null)
                {
                    _NotNullColumns = new List<string>();
                }
                return _NotNullColumns;
            }
            set
            {
                _NotNullColumns = value;
            }
        }


        /// <summary>
        /// 需要两个文本框来输入的字段，只支持IS系统，只支持模糊化输入
        /// </summary>
        public List<String> TwoTextBoxColumns
        {
            // Replaces null the same way as NotNullColumns. LayoutControls sets bool_TwoTextBox on
            // items whose full tag is listed here, and btnOk_Click checks only the second value of
            // those items.
            get
            {
                if (_TwoTextBoxColumns == null)
                {
                    _TwoTextBoxColumns = new List<string>();
                }
                return _TwoTextBoxColumns;
            }
            set
            {
                _TwoTextBoxColumns = value;
            }
        }


        /// <summary>
        /// 字段默认值
        /// </summary>
        public Dictionary<String, Object> ColumnDefaultValues
        {
            // In LayoutControls a value here takes precedence over ColumViewStruct.Value when an
            // item's starting value is chosen.
            get
            {
                if (this._ColumnDefaultValues == null)
                {
                    _ColumnDefaultValues = new Dictionary<string, object>();
                }
                return _ColumnDefaultValues;
            }
            set
            {
                _ColumnDefaultValues = value;
            }
        }

        #region 设置


        /// <summary>
        /// Item tops do not use this value; they start at 8. LayoutControls adds it twice below the
        /// lowest item when it sizes the dialog.
        /// </summary>
        int _topSpace = 20;
        /// <summary>
        /// 设置控件顶部预留距离，默认20
        /// </summary>
        [Category("自定义")]
        [Browsable(true)]
        public int TopSpace
        {
            get
            {
                return _topSpace;
            }
            set
            {
                _topSpace = value;
            }
        }

        /// <summary>
        /// The x position of left-column items. LayoutControls also adds it twice past the
        /// rightmost item when it sizes the dialog.
        /// </summary>
        int _leftSpace = 20;
        /// <summary>
        /// 设置控件左侧预留距离，默认20
        /// </summary>
        [Category("自定义")]
        [Browsable(true)]
        public int LeftSpace
        {
            get
            {
                return _leftSpace;
            }
            set
            {
                _leftSpace = value;
            }
        }


        int _controlSpace = 8;
        /// <summary>
        /// 控件之间的距离，默认8
        /// </summary>
        [Category("自定义")]
        [Browsable(true)]
        public int ControlSpace
        {
            get
            {
                return _controlSpace;
            }
            set
            {
                // Values below 1 throw. The value is the gap between the OK and Cancel buttons.
                if (value < 1)
                {
                    throw new Exception("大哥两个控件之间距离太短了吧！");
                }
                _controlSpace = value;
            }
        }


        int _colControlCount = 10;
        /// <summary>
        /// 设置列中控件数量，默认10
        /// </summary>
        [Category("自定义")]
        [Browsable(true)]
        public int ColumnControlCount
        {
            get
            {
                return _colControlCount;
            }
            set
            {
                _colControlCount = value;
            }
        }



        int labelWidth = 70;
        /// <summary>
        /// 如果想设置Lablel的宽度，跳出程序运行设置
        /// </summary>
        public int LabelWidth
        {
            get
            {
                return labelWidth;
            }
            set
            {
                // Negative values fall back to 70; zero is kept.
                if (value < 0) labelWidth = 70;
                else labelWidth = value;

            }
        }




        #endregion

        /// <summary>
        /// Runs before layout on every ShowDialog, so the dialog keeps the fixed size that
        /// LayoutControls computes.
        /// </summary>
        void RequierSet()
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// 布局控件
        /// </summary>
        public virtual void LayoutControls()
        {





            // tHeight ends up holding the total width and tWidth the total height, copied from
            // twidthtem and ytemp on each pass; these starting values are replaced once any item
            // is placed.
            int tWidth = _topSpace + _topSpace;
            int tHeight = _leftSpace + _leftSpace;

            int leftPoint = _leftSpace;
            int topPoint = _topSpace;




            int ystart = this.TopSpace;
            // Rows are yheight*2 = 24 px apart, so row n has its top at y = 24n + 8.
            int yheight = 12;
            int yline = 0;
            int xline = 0;
            int twidthtem = 0;
            int ytemp = 0;
            // i counts placed items only; columns with W == 0 are skipped without advancing it, so
            // they leave no gap.
            int i = 0;



            // Layout order follows the order in which the dictionary's Values enumerate.
            Cyroto.Client.BizUIS.Controls.ColumViewStruct[] viewList = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[this.ColumnDictionary.Count];
            this.ColumnDictionary.Values.CopyTo(viewList, 0);
            for (int j = 0; j < viewList.Length; j++)
            {

                Cyroto.Client.BizUIS.Controls.ColumViewStruct structView = viewList[j];
                // A width of zero means the column gets no card item at all.
                if (structView.W == 0)
                {
                    continue;
                }
                // TAG is expected in the form table.column; it is split here and again below for
                // the permission lookup.
                string fullColName = structView.TAG;
                string[] cCl = Cyroto.Common.Split.Spliter.SplitString(fullColName, ".");
                String tName = cCl[0];
                string colname = cCl[1];

                // The value starts as DBNull, is replaced by the struct's own Value when it has
                // one, then by ColumnDefaultValues. For example, Value 5 with default 7 gives 7,
                // Value 5 with no default gives 5, and neither gives DBNull. An exception in this
                // lookup is swallowed, and the value reached so far is kept.
                Object value = System.DBNull.Value;
                try
                {
                    if (structView.Value != null)
                    {
                        value = structView.Value;
                    }

                    if (ColumnDefaultValues.ContainsKey(fullColName))
                    {
                        object v = ColumnDefaultValues[fullColName];
                        value = v;
                    }
                }
                catch
                {
                }

                // Name and BindColumns both take the full tag; ReturnValue later asks CardRuntime
                // for values by that same TAG.
                CardItem citem = new CardItem();
                citem.BindColumns = fullColName;
                citem.Name = fullColName;
                citem.SetValue(value);



                // The description becomes the item caption, which the required-field warning in
                // btnOk_Click quotes.
                if (ColumnDescription.ContainsKey(fullColName))
                {
                    String colDes = ColumnDescription[fullColName];
                    citem.string_CardItemText = colDes;
                }

                if (CardItemValueChanged != null)
                {
                    citem.ValueChanged += CardItemValueChanged;
                }





                String[] scl = Spliter.SplitString(fullColName, ".");

                String stName = scl[0];
                String scolName = scl[1];

                // Permissions are looked up per table and column. A hidden item still takes its
                // grid slot because i still advances, and an item without edit rights stays
                // visible with a read-only editor.
                ColumnAuthType authType = AuthCommonRuntime.GetColumnAuth(stName, scolName);
                if (!authType.PermitSee)
                {
                    citem.Visible = false;
                }
                if (!authType.PermitEdit)
                {
                    citem.buttonEdit_Editor.Properties.ReadOnly = true;
                }

                // Even i goes in the left column at LeftSpace; odd i goes 16 px right of the
                // previous left item's right edge, on the same row. With 260-px items and
                // LeftSpace 20: i=0 at (20, 8), i=1 at (296, 8), i=2 at (20, 32).
                if (i % 2 == 0)
                {

                    leftPoint = _leftSpace;
                    topPoint = yline * (yheight * 2) + 8;

                }
                else
                {

                    leftPoint = xline + 16;
                    topPoint = yline * (yheight * 2) + 8;

                }

                citem.Location = new Point(leftPoint, topPoint);
                citem.Width = 260;
                citem.DisplayRectangle = false;
                citem.DisplayUnderline = true;
                if (TwoTextBoxColumns.Contains(fullColName))
                {
                    citem.bool_TwoTextBox = true;
                }
                this.CardRuntime.Panel_Main.Controls.Add(citem);
                if (i % 2 == 0)
                {
                    // Remembered so the next odd item is placed beside this one.
                    xline = citem.Right;

                }
                // Running maxima of the right and bottom edges, each plus two margins. With two
                // columns and LeftSpace 20, the right edge 556 gives a width of 596.
                if ((citem.Right + _leftSpace + _leftSpace > twidthtem))
                {
                    twidthtem = citem.Right + _leftSpace + _leftSpace;

                }
                if ((citem.Bottom + _topSpace + _topSpace > ytemp))
                { ytemp = citem.Bottom + _topSpace + _topSpace; }


                tHeight = twidthtem;
                tWidth = ytemp;
                // The row advances only after the right-hand item, so an odd item count leaves the
                // last row half filled.
                if (i % 2 == 1) yline++;

                i = i + 1;
            }


            // The panel gets 32 px of extra width and 64 of extra height, and the form takes the
            // panel's width. The form adds 64 to the panel's height, then the panel shrinks to
            // form height minus 74 to leave room for the buttons. In the example, width 596 makes
            // both the panel and the form 628 wide.
            this.panel_CardContainer.Width = tHeight + 32;
            this.panel_CardContainer.Height = tWidth + 64;
            this.Width = panel_CardContainer.Width;//新高度
            this.Height = panel_CardContainer.Height + 64;

            this.panel_CardContainer.Height = this.Height - 74; //重置
            // Both buttons are placed by position from the bottom-right corner: Cancel sits 32 px
            // in from the right and bottom edges, and OK sits to its left, ControlSpace apart.
            Button btn_Ok = new System.Windows.Forms.Button();
            Button btn_Cancle = new System.Windows.Forms.Button();
            this.Controls.Add(btn_Ok);
            this.Controls.Add(btn_Cancle);
            btn_Cancle.Text = "取消(&C)";
            // As CancelButton and AcceptButton, these buttons also receive Esc and Enter, so those
            // keys go through the same handlers and checks.
            btn_Cancle.DialogResult = DialogResult.Cancel;
            this.CancelButton = btn_Cancle;
            btn_Cancle.Click += new EventHandler(btnCancle_Click);
            btn_Cancle.Location = new Point(this.Width - btn_Cancle.Width - 32, this.Height - 32 - btn_Cancle.Height);
            btn_Ok.Text = "确定(&O)";
            btn_Ok.DialogResult = DialogResult.OK;
            this.AcceptButton = btn_Ok;
            btn_Ok.Click += new EventHandler(btnOk_Click);
            btn_Ok.Location = new Point(btn_Cancle.Left - _controlSpace - btn_Ok.Width, btn_Cancle.Top);

            btn_Ok.BringToFront();
            btn_Cancle.BringToFront();

            this.panel_CardContainer.Width = this.Width - 32;
        }

        void btnCancle_Click(object sender, EventArgs e)
        {
            // Reset first, so a Canceling handler that sets Handled leaves the gate closed.
            // Otherwise the form closes with Cancel, and Canceled is raised after Close returns.
            canClose = false;
            OkCancalArgs args = new OkCancalArgs();
            args.sender = this;
            this.OnCanceling(args);
            if (args.Handled == true)
            {
                return;
            }
            canClose = true;
            DialogResult = DialogResult.Cancel;
            this.Close();
            // Canceled gets a fresh args object, so a Handled flag set during Canceling does not
            // carry over.
            args = new OkCancalArgs();
            args.sender = this;
            this.OnCanceled(args);
            if (args.Handled == true)
            {

            }
        }

        /// <summary>
        /// Public and virtual, so a derived dialog can replace it. The base version checks each
        /// NotNullColumns entry and stops at the first empty one with a warning, which leaves the
        /// dialog open.
        /// </summary>
        public virtual void btnOk_Click(object sender, EventArgs e)
        {
            canClose = false;
            for (int i = 0; i < NotNullColumns.Count; i++ )
            {
                String colName = NotNullColumns[i];
                // Names with no matching CardItem are skipped rather than reported.
                CardItem citem = this.CardRuntime.GetCardItem(colName) as CardItem;
                if (citem == null)
                {
                    continue;
                }
                // A value counts as missing when it is null or its ToString is empty. DBNull.Value
                // converts to an empty string, so an item left at DBNull fails the check, while
                // whitespace passes.
                object val = citem.GetValue();
                    if (TwoTextBoxColumns.Contains(colName))
                    {
                        val = citem.GetSecondValue();
                        if (val == null || val.ToString() == "")
                        {
                           
                            MessageBoxs.ShowWarningMessage("字段【" + citem.string_CardItemText+ "】不得为空！");
                            return;
                        }
                    }
                    else
                    {
                        if (val == null || val.ToString() == "")
                        {
                            MessageBoxs.ShowWarningMessage("字段【" + citem.string_CardItemText + "】不得为空！");
                            return;
                        }
                    }
            }
            // The gate opens only after OKing returns without Handled; the dialog then closes with
            // OK and OKed is raised afterward.
            canClose = false;
            OkCancalArgs args = new OkCancalArgs();
            args.sender = this;
            this.OnOKing(args);
            if (args.Handled == true)
            {
                return;
            }
            canClose = true;
            DialogResult = DialogResult.OK;
            this.Close();
            args = new OkCancalArgs();
            args.sender = this;
            this.OnOKed(args);
            if (args.Handled == true)
            {
                
            }
            
            
        }

        public void InitUI()
        {
            
        }

        public void InitData()
        {
            
        }

        /// <summary>
        /// 在完成保存以后触发，当前控件类型和Sender一致，没有事件总线
        /// </summary>
        public event OK OKed;

        /// <summary>
        /// Handlers receive only the args, whose sender field carries this dialog.
        /// </summary>
        void OnOKed(OkCancalArgs args)
        {
            if (OKed != null)
            {
                this.OKed(args);
            }
        }

        /// <summary>
        /// 在完成退出以后触发，当前控件类型和Sender一致，没有事件总线
        /// </summary>
        public event Cancel Canceled;
        void OnCanceled(OkCancalArgs args)
        {
            if (Canceled != null)
            {
                this.Canceled(args);
            }
        }

        /// <summary>
        /// 在完成保存以前触发，Args.Handle为True的时候拦截保存动作，当前控件类型和Sender一致，没有事件总线
        /// </summary>
        public event OK OKing;

        void OnOKing(OkCancalArgs args)
        {
            if (OKing != null)
            {
                this.OKing(args);
            }
        }

        /// <summary>
        ///  在完成退出时候保存以前触发，Args.Handle为True的时候拦截Close动作，当前控件类型和Sender一致，没有事件总线
        /// </summary>
        public event Cancel Canceling;
        void OnCanceling(OkCancalArgs args)
        {
            if (Canceling != null)
            {
                this.Canceling(args);
            }
        }

        public object ReturnValue
        {
            get
            {
                // Keys are copied to an array first because assigning into the dictionary while
                // enumerating Keys would invalidate the enumerator. Every entry, including columns
                // skipped in layout, is refreshed from CardRuntime by its TAG and stored back
                // under its key. The same dictionary instance is returned, so the caller's
                // dictionary is updated too.
                String[] colList = new String[ColumnDictionary.Count];
                ColumnDictionary.Keys.CopyTo(colList, 0);
                for (int i = 0; i < colList.Length; i++)
                {
                    Cyroto.Client.BizUIS.Controls.ColumViewStruct view = ColumnDictionary[colList[i]];
                    object v = CardRuntime.GetItemValue(view.TAG);
                    view.Value = v;
                    ColumnDictionary[colList[i]] = view;
                }
                return ColumnDictionary;
            }
            set
            {
               
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off, so the title bar has no close button. The panel is anchored on all
        /// four sides, and LayoutControls resizes it later.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_CardContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel_CardContainer
            // 
            this.panel_CardContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_CardContainer.Location = new System.Drawing.Point(12, 12);
            this.panel_CardContainer.Name = "panel_CardContainer";
            this.panel_CardContainer.Size = new System.Drawing.Size(569, 257);
            this.panel_CardContainer.TabIndex = 0;
            // 
            // CardDialogBasic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 315);
            this.ControlBox = false;
            this.Controls.Add(this.panel_CardContainer);
            this.Name = "CardDialogBasic";
            this.Text = "DlgSaveBasic";
            this.ResumeLayout(false);
        }
    }
}
