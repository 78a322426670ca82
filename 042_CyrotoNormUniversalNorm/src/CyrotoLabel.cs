/*
 * Adds localized layout, style and key properties to a Windows Forms Label, and every change goes
 * through the same three steps. Each setter builds a SheetSetArgs holding the control, the
 * property name and the new value, then raises BeforePropertyChanging. If a handler leaves Handled
 * set, the setter returns without changing anything. Otherwise it writes the base Label member or
 * backing field and raises AfterPropertyChanged with a new args object. Assigning 关联表单 also raises
 * SheetsSetted between those two events. All three events keep their handlers in the Control's
 * Events list under key objects that each instance creates, while MarkSet and GlobleRelationXML
 * are plain storage that raise no events.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Cyroto.Norm.UniversalNorm;
using System.ComponentModel;
using Cyroto.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
    public class CyrotoLabel : Label,INormContainer
    {
        #region INormContainer成员

        /// <summary>
        /// Backing field for MarkSet. It has no initializer, so it is null until a caller assigns a
        /// DataSet, and MarkSet's getter and setter touch only this field.
        /// </summary>
        private System.Data.DataSet _MarkSet;
        public DataSet MarkSet
        {
            get { return _MarkSet; }
            set { _MarkSet = value; }
        }

        #endregion

        #region Sheet会用到的排布属性

        [PropertyView(), Category("排布属性")]
        public System.Drawing.Point 位置
        {
            get { return this.Location; }
            set 
            {
                // Every handler in the BeforePropertyChanging chain receives this one args object,
                // so the Handled value left by the last handler decides the outcome. A later
                // handler can clear a veto set by an earlier one.
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "位置";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this,args);
                // A veto returns before Location moves and before any after-event fires. The
                // setter applies its own value, not args.PropertyValue, so a handler can cancel
                // the change but cannot substitute a different point.
                if (args.Handled) { return; }
                this.Location = value;

                // The after-event gets a new args object, so any name or value a before-handler
                // wrote is not seen by after-handlers. They always receive the real property name
                // and the value just applied.
                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "位置";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [PropertyView(), Category("排布属性")]
        public System.Drawing.Size 大小
        {
            get { return this.Size; }
            set 
            {
                // Size is a struct, so it is boxed into PropertyValue. Nothing compares the old
                // and new sizes, so assigning the current size still raises both events.
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "大小";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                this.Size = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "大小";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [PropertyView(), Category("排布属性")]
        public DockStyle 停靠方式
        {
            get { return this.Dock; }
            set 
            {
                // Dock is applied through the base Label, which may itself move or resize the
                // control. Those bound changes do not pass through 位置 or 大小, so only the 停靠方式
                // events fire.
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "停靠方式";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                this.Dock = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "停靠方式";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [PropertyView(), Category("排布属性")]
        public AnchorStyles 自适应方式
        {
            get { return this.Anchor; }
            set 
            {
                // Writes Anchor. Assigning Anchor, BackColor or any other base member directly,
                // instead of through these wrappers, raises neither event.
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "自适应方式";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                this.Anchor = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "自适应方式";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }
        #endregion

        #region Sheet会用到的样式属性

        [PropertyView(), Category("样式属性")]
        public System.Drawing.Color 背景颜色
        {
            get { return this.BackColor; }
            set {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "背景颜色";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                this.BackColor = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "背景颜色";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [PropertyView(), Category("样式属性")]
        public System.Drawing.Color 字体颜色
        {
            get { return this.ForeColor; }
            set 
            {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "字体颜色";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                this.ForeColor = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "字体颜色";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [PropertyView(), Category("样式属性")]
        public System.Drawing.Font 字体
        {
            get { return this.Font; }
            set 
            {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                // PropertyName repeats the wrapper's own name as a literal, and listeners can tell
                // properties apart only by this string. A rename that leaves the literal unchanged
                // keeps the old name in the events.
                args.PropertyName = "字体";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                this.Font = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "字体";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }
        #endregion

        #region Sheet会用到的关键属性

        /// <summary>
        /// Starts as an empty SheetSet, so 关联表单 returns null only if a caller assigns null, which
        /// the setter does not reject.
        /// </summary>
        private Cyroto.Norm.UniversalNorm.SheetSet _Sheets = new SheetSet();
        [Category("关键属性")]
        public SheetSet 关联表单
        {
            get { return _Sheets; }
            set
            {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "关联表单";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                _Sheets = value;
                // SheetsSetted fires after _Sheets is stored and before AfterPropertyChanged, so
                // its handlers already read the new set through 关联表单. Its args carry the set in
                // both Value and PropertyValue, and its Handled flag is never read.
                SheetSetArgs args1 = new SheetSetArgs();
                args1.Control = this;
                args1.Value = value;
                args1.PropertyValue = value;
                args1.PropertyName = "关联表单";
                OnSheetsSetted(this, args1);

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "关联表单";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [PropertyView(),Category("关键属性")]
        public string 描述
        {
            // Reads and writes the Label's Text.
            get { return this.Text; }
            set 
            {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "描述";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                this.Text = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "描述";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        //当设置关联表单后触发此事件
        protected object SheetsSettedObj = new object();
        /// <summary>
        /// Handlers are kept in the Control's Events list under SheetsSettedObj, a key object each
        /// instance creates for itself, rather than in a delegate field.
        /// </summary>
        public event SheetSetted SheetsSetted
        {
            add { this.Events.AddHandler(SheetsSettedObj, value); }
            remove { this.Events.RemoveHandler(SheetsSettedObj, value); }
        }
        /// <summary>
        /// Public and virtual, so a subclass can override it and outside code can call it. A direct
        /// call raises SheetsSetted without changing _Sheets.
        /// </summary>
        public virtual void OnSheetsSetted(object sender, SheetSetArgs e)
        {
            // Events returns the combined delegate for the key, or null when nothing has
            // subscribed. In the null case the cast and the check skip the call.
            SheetSetted handle = this.Events[SheetsSettedObj] as SheetSetted;
            if (handle != null)
            {
                handle(sender, e);
            }
        }
        #endregion

        #region Sheet会用到的非必须属性

        /// <summary>
        /// FrontIndex stays -1 until it is assigned, and the setter accepts any int, including
        /// negative values.
        /// </summary>
        private int _FrontIndex = -1;

        public int FrontIndex
        {
            get { return _FrontIndex; }
            set {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "FrontIndex";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                _FrontIndex = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "FrontIndex";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        /// <summary>
        /// Starts as an empty string; the setter does not check for null.
        /// </summary>
        private string _CrossFormulars = "";
        public string CrossFormulars
        {
            get { return _CrossFormulars; }
            set {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "CrossFormulars";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                _CrossFormulars = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "CrossFormulars";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [PropertyView(), Category("样式属性")]
        public System.Drawing.ContentAlignment 字体对齐方式
        {
            // Wraps the Label's own TextAlign, so a change realigns the displayed text.
            get { return TextAlign; }
            set { 
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "字体对齐方式";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this,args);
                if (args.Handled) { return; }
                TextAlign = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "字体对齐方式";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this,args);
                if (args.Handled) { return; }
            }
        }

        #endregion

        #region 设计器中控制属性harldle

        /// <summary>
        /// 属性改变前触发的事件
        /// </summary>
        public event BeforePropertyChangingHandler BeforePropertyChanging
        {
            add { this.Events.AddHandler(BeforePropertyChangingObj, value); }
            remove { this.Events.RemoveHandler(BeforePropertyChangingObj, value); }
        }

        /// <summary>
        /// A field initializer runs before any constructor body, so this key exists before the
        /// first handler is added. Each instance gets its own key object.
        /// </summary>
        protected object BeforePropertyChangingObj = new object();
        /// <summary>
        /// Private, so only the wrappers in this class can raise the before event. Handlers run
        /// synchronously, and an exception from one leaves the setter before the value is applied.
        /// </summary>
        private void OnBeforePropertyChanging(object sender, SheetSetArgs e)
        {
            BeforePropertyChangingHandler handle = this.Events[BeforePropertyChangingObj] as BeforePropertyChangingHandler;
            if (handle != null)
            {
                handle(sender, e);
            }
        }

        /// <summary>
        /// 属性修改后触发的事件
        /// </summary>
        public event AfterPropertyChangedHandler AfterPropertyChanged
        {
            add { this.Events.AddHandler(AfterPropertyChangedObj, value); }
            remove { this.Events.RemoveHandler(AfterPropertyChangedObj, value); }
        }

        protected object AfterPropertyChangedObj = new object();
        private void OnAfterPropertyChanged(object sender, SheetSetArgs e)
        {
            // Uses the same lookup as the before event. An exception from an after-handler leaves
            // the setter with the new value already applied.
            AfterPropertyChangedHandler handle = this.Events[AfterPropertyChangedObj] as AfterPropertyChangedHandler;
            if (handle != null)
            {
                handle(sender, e);
            }
        }
        #endregion

        #region 辅助性属性

        /// <summary>
        /// Backs GlobleRelationXML and starts as an empty string. Its setter stores any value
        /// directly and raises no events.
        /// </summary>
        private string _GlobleRelationXML = "";
        /// <summary>
        /// 全局连接
        /// </summary>
        public string GlobleRelationXML
        {
            get { return _GlobleRelationXML; }
            set { _GlobleRelationXML = value; }
        }

        #endregion
    }
}
