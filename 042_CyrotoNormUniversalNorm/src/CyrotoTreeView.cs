/*
 * Gives a Windows Forms TreeView the localized layout, style and key properties, each routed
 * through a before, apply and after sequence. A setter builds a SheetSetArgs with the control, the
 * property name and the value, raises BeforePropertyChanging, and returns if a handler left
 * Handled set. Otherwise it writes the TreeView member or backing field and raises
 * AfterPropertyChanged with new arguments. Assigning 关联表单 adds a SheetsSetted event between the
 * two. All three events are kept in the Control's Events list under per-instance keys, while
 * MarkSet and GlobleRelationXML are plain fields that raise nothing.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Cyroto.Norm.UniversalNorm;
using System.ComponentModel;
using Cyroto.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
    public class CyrotoTreeView : TreeView,INormContainer
    {
        #region INormContainer成员

        /// <summary>
        /// Null until a DataSet is assigned. MarkSet touches only this field and raises no events.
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
                // Every before-handler shares this args object, so whatever Handled holds after
                // the last handler runs decides whether Location changes. A later handler can
                // clear an earlier veto.
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "位置";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                // A veto skips the write and the after-event alike. The setter applies its own
                // value rather than args.PropertyValue, so handlers can refuse a point but cannot
                // replace it.
                if (args.Handled) { return; }
                this.Location = value;

                // The after-event gets a new args object, so after-handlers always see the true
                // property name and the value just applied, whatever a before-handler wrote.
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
                // No comparison with the current Size is made, so assigning an equal size still
                // raises both events. The struct is boxed into PropertyValue.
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
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "停靠方式";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                // The base TreeView applies Dock, which may move or resize it. Those bound changes
                // do not go through 位置 or 大小, so only the 停靠方式 events fire.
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
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "自适应方式";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                // Writes Anchor. Setting Anchor or other base members directly, instead of through
                // these wrappers, bypasses both events.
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
            set
            {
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
                // The name literal matches the wrapper's name, and it is the only thing listeners
                // can use to tell properties apart.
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
        /// Starts as an empty SheetSet, so the getter returns null only after null is assigned,
        /// which the setter allows.
        /// </summary>
        private Cyroto.Norm.UniversalNorm.SheetSet _Sheets = new SheetSet();
        /// <summary>
        /// This version carries PropertyView as well as Category.
        /// </summary>
        [PropertyView(), Category("关键属性")]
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
                // SheetsSetted fires after _Sheets is replaced and before AfterPropertyChanged, so
                // its handlers see the new set. The set is put in both Value and PropertyValue,
                // and this object's Handled flag is never checked.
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

        [PropertyView(), Category("关键属性")]
        public string 描述
        {
            // Reads and writes the TreeView's Text.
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
        /// Handlers go into the Control's Events list under this instance's SheetsSettedObj key,
        /// not into a delegate field.
        /// </summary>
        public event SheetSetted SheetsSetted
        {
            add { this.Events.AddHandler(SheetsSettedObj, value); }
            remove { this.Events.RemoveHandler(SheetsSettedObj, value); }
        }
        /// <summary>
        /// Public and virtual. Overriding it changes how the event is raised, and calling it
        /// directly raises SheetsSetted without changing _Sheets.
        /// </summary>
        public virtual void OnSheetsSetted(object sender, SheetSetArgs e)
        {
            // Null when nothing is subscribed, in which case no handler runs.
            SheetSetted handle = this.Events[SheetsSettedObj] as SheetSetted;
            if (handle != null)
            {
                handle(sender, e);
            }
        }
        #endregion

        #region Sheet会用到的非必须属性

        /// <summary>
        /// Stays -1 until assigned; the setter takes any int, negative values included.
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
        /// Starts empty; the setter does not reject null.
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

        /// <summary>
        /// Stores 字体对齐方式 for this control, starting at MiddleCenter. The shown code reads it only
        /// in that property's getter.
        /// </summary>
        ContentAlignment TextAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// Has no Category or PropertyView attribute. The setter only writes the TextAlign field
        /// above, between the two events.
        /// </summary>
        public System.Drawing.ContentAlignment 字体对齐方式
        {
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
        /// Field initializers run before any constructor body, so this per-instance key exists
        /// before the first handler is added.
        /// </summary>
        protected object BeforePropertyChangingObj = new object();
        /// <summary>
        /// Private, so only the wrappers in this class raise the before event. Handlers run
        /// synchronously, and an exception leaves the setter before the value is written.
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
            // An exception from an after-handler leaves the setter with the new value already in
            // place.
            AfterPropertyChangedHandler handle = this.Events[AfterPropertyChangedObj] as AfterPropertyChangedHandler;
            if (handle != null)
            {
                handle(sender, e);
            }
        }
        #endregion

        #region 辅助性属性

        /// <summary>
        /// Empty string until assigned. GlobleRelationXML stores any value directly and raises no
        /// events.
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
