/*
 * Supplies lookup input controls: a combo box whose value is a Selection matched by Code, a
 * read-only text box with a small inner button, and a subclass that opens a picker dialog chosen
 * by ShowType. Enter, double-click and the inner button all lead to OnButtonClick, which raises
 * ButtonClick. ButtonEdit_OnlyForPrj subscribes to its own event so that it can open the dialog. A
 * person-picking edit can point RelationEdit at a unit-picking edit, and that edit's current Code
 * then goes to the person dialog as UnitCode. Values are held as Selection objects, and the
 * picker's Text shows their Description.
 */
using System;
using System.Windows.Forms;

using Cyroto.Client;
using WelnoZo.FormFold;
using System.ComponentModel;


namespace WelnoZo.Controls.CommonCtlEx
{
    public class ComboBoxEx : ComboBox,clsInterface
    {
        #region 通用功能
        /// <summary>
        /// 描述:初始化控件的基础数据结构以及控件事件相应的动作.
        /// </summary>
        public ComboBoxEx()
        {
            // Created here so that UserOperator is bound to this control and is not null after
            // construction unless a caller later sets it so.
            UserOperator = new clsCommonCtlEx(this);
        }

        private clsCommonCtlEx _UserOperator;
        /// <summary>
        /// Content visibility makes the designer write out the members of this object instead of
        /// assigning a new one, so the instance built in the constructor is the one that gets
        /// configured.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
        Description("扩展操作.")]
        public clsCommonCtlEx UserOperator
        {
            get
            {
                return _UserOperator;
            }
            set
            {
                _UserOperator = value;
            }
        }
        #endregion

        #region 数据操作属性

        private  Selection _ValueEx = new Selection();
        public Selection ValueEx
        {
            get
            {
                // The getter reflects only the current selection. With nothing selected it returns
                // a fresh empty Selection rather than whatever the setter last stored, so it never
                // returns null.
                if (this.SelectedItem == null) return new Selection();
                else
                {
                    // Every item must be a cmbItem, because any other item type makes this cast
                    // throw; the field is refreshed here as a side effect.
                    _ValueEx = ((cmbItem)this.SelectedItem).SelItem;
                    return _ValueEx;
                }
            }
            set
            {
                _ValueEx = value;
                
                // A null value is stored but leaves the selection as it was.
                if (value == null) return;
                // The match is on Code only and the loop takes the first hit. If no item has the
                // code, for example setting "03" when the items hold "01" and "02", the old
                // selection stays, and the getter reports that item rather than the value just
                // set.
                foreach (cmbItem c in Items)
                {
                    if (c.SelItem.Code == value.Code)
                    {
                        this.SelectedItem = c;
                        break;
                    }
                }
            }
        }

        #endregion
    }



    public class ButtonEdit : TextBoxEx
    {

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("内部按钮")]
        public Button InnerButton
        {
            get
            {
                return btn;
            }
            set
            {
                btn = value;
            }
        }
        public event EventHandler ButtonClick;



        #region 数据操作属性

        private Button btn = new Button();
        #endregion
        public ButtonEdit()
        {
            // ReadOnly keeps the user from typing, so values arrive only through the ButtonClick
            // path. White restores the normal background that a read-only TextBox would otherwise
            // show in grey.
            this.ReadOnly = true;
            this.BackColor = System.Drawing.Color.White;
            this.btn.Parent = this;
            this.btn.Text = "…";
            this.btn.FlatStyle = FlatStyle.Popup;
            this.btn.Width =15;
            // The height is taken once, at construction; OnSizeChanged below moves only Left, so
            // later height changes don't resize the button.
            this.btn.Height = Height;
            // This pins the button to the right edge: with a box width of 100, the 15-pixel button
            // starts at x = 85.
            this.btn.Left = Width - btn.Width;
            this.btn.Top = this.Top;
            this.btn.BackColor = System.Drawing.Color.LightGray;

            // Forces the arrow cursor while the pointer moves over the inner button.
            this.btn.MouseMove += new MouseEventHandler(btn_MouseMove);
            this.btn.Click += new EventHandler(btn_Click);

            // Double-click and Enter give the same path to the lookup as pressing the button.
            this.DoubleClick+= new EventHandler(ButtonEdit_DoubleClick);
            this.KeyPress += new KeyPressEventHandler(ButtonEdit_KeyPress);
        }

        private void ButtonEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the carriage return produced by Enter starts the lookup; other keys fall
            // through to the read-only box.
            if(e.KeyChar =='\r')
            {
                OnButtonClick(e);
            }
        }

        private void ButtonEdit_DoubleClick(object sender, EventArgs e)
        {
            OnButtonClick(e);
        }

        private void btn_Click(object sender, EventArgs e)
        {
            OnButtonClick(e);
        }

        /// <summary>
        /// All three triggers raise the event from this one place, so a subclass override
        /// intercepts every trigger at once.
        /// </summary>
        protected virtual void OnButtonClick(EventArgs e)
        {
            if (this.ButtonClick !=null )
            {
                this.ButtonClick(this, e);
            }

        }

        private void btn_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.Arrow;
        }


        /// <summary>
        /// Left is recomputed before the base raises SizeChanged, so handlers of that event already
        /// see the button on the new right edge.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            btn.Left = this.Width - btn.Width;
            base.OnSizeChanged(e);
        }



    }/// <summary>
    /// 部门选择
    /// </summary>
    public class ButtonEdit_OnlyForPrj : ButtonEdit
    {
       
        /// <summary>
        /// Unit, KC, SG and JL open an frmUnit_Select-style list. The other four open a dialog that
        /// takes a UnitCode, read from RelationEdit.
        /// </summary>
        public enum ShowTypes
        {
            Unit=1,
            UnitFZR=2,
            KC=3,
            KCFZR=4,
            SG=5,
            SGR=6,
            JL=7,
            JLR=8
        }

        private ShowTypes _ShowType = ShowTypes.Unit;
        public ShowTypes ShowType
        {
            get
            {
                return _ShowType;
            }
            set
            {
                _ShowType = value;
            }
        }

        /// <summary>
        /// This is another lookup edit whose chosen Code is handed to the person dialog as
        /// UnitCode; if it is left null, the dialog opens without a code.
        /// </summary>
        private ButtonEdit_OnlyForPrj _RelationEdit;
        public ButtonEdit_OnlyForPrj RelationEdit
        {
            get
            {
                return _RelationEdit;
            }
            set { _RelationEdit = value; }
        }



        public ButtonEdit_OnlyForPrj()
        {
            
            // Because it is subscribed in the constructor, this dialog handler runs before any
            // ButtonClick handler that a form adds later.
            ButtonClick += new EventHandler(ButtonEdit_OnlyForPrj_ButtonClick);
        }

        private Selection _ValueEx;
        public override Selection ValueEx
        {
            get
            {
                // Never returns null: an unset or cleared value reads as a fresh Selection.
                if (_ValueEx == null) return new Selection();
                return _ValueEx;
            }
            set
            {
                _ValueEx = value;
                if (value == null) return;
                // Text mirrors Description. A null value keeps the old Text, even though ValueEx
                // then reads as empty.
                this.Text = value.Description; 
            } 
        }

        

        /// <summary>
        /// 关联按钮事件被触发以后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ButtonEdit_OnlyForPrj_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                frmUnit_Select f = null;

                switch (ShowType)
                {
                    case ShowTypes.Unit:
                        {
                            f = new frmUnit_Select();
                            break;
                        }
                    case ShowTypes.UnitFZR:
                        {
                            // The frmFZR_* dialogs compile into an frmUnit_Select variable, so
                            // each derives from it; the cast is needed to reach UnitCode.
                            f = new frmFZR_Select();
                            // The getter never returns null, so a code is passed whenever
                            // RelationEdit is set, including an empty Selection's code before any
                            // unit has been picked.
                            if (RelationEdit != null && RelationEdit.ValueEx != null)
                            {
                                Selection s = RelationEdit.ValueEx;
                                (f as frmFZR_Select).UnitCode = s.Code;
                            }
                            break;
                        }
                    case ShowTypes.KC:
                        {
                            f = new frmUnit_Select_KC();
                            break;
                        }
                    case ShowTypes.KCFZR:
                        {
                            f = new frmFZR_Select_KC();
                            if (RelationEdit != null && RelationEdit.ValueEx != null)
                            {
                                Selection s = RelationEdit.ValueEx;
                                (f as frmFZR_Select_KC).UnitCode = s.Code;
                            }
                            break;
                        }
                    case ShowTypes.SG:
                        {
                            f = new frmUnit_Select_SG();
                            break;
                        }
                    case ShowTypes.SGR:
                        {
                            f = new frmFZR_Select_SG();
                            if (RelationEdit != null && RelationEdit.ValueEx != null)
                            {
                                Selection s = RelationEdit.ValueEx;
                                (f as frmFZR_Select_SG).UnitCode = s.Code;
                            }
                            break;
                        }
                    case ShowTypes.JL:
                        {
                            f = new frmUnit_Select_JL();
                            break;
                        }
                    case ShowTypes.JLR:
                        {
                            f = new frmFZR_Select_JL();
                            if (RelationEdit != null && RelationEdit.ValueEx != null)
                            {
                                Selection s = RelationEdit.ValueEx;
                                (f as frmFZR_Select_JL).UnitCode = s.Code;
                            }
                            break;
                        }
                }

                // The dialog is modal. The value changes only when it ends with OK; any other
                // result leaves ValueEx and Text untouched.
                f.ShowDialog();
                if (f.DialogResult == DialogResult.OK)
                {
                    ValueEx = f.Result;
                }
                f.Dispose();
                

            }
            catch (Exception ex)
            {
                // Any failure while creating or showing the dialog is reported as a warning
                // instead of leaving the click handler.
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}
