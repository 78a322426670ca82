/*
 * Gives a Windows Forms Splitter the same localized layout, style and key properties, and each is
 * set through a before, apply and after sequence. BeforePropertyChanging receives a SheetSetArgs
 * that names the control, the property and the value. A handler that sets Handled stops the write;
 * otherwise the base member or backing field is updated and AfterPropertyChanged is raised with
 * new arguments. Assigning 关联表单 raises SheetsSetted between those two events. Handlers live in the
 * Control's Events list under key objects created per instance, while MarkSet and
 * GlobleRelationXML are plain storage that raise no events.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Cyroto.Norm.UniversalNorm;
using System.ComponentModel;
using Cyroto.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
    public class CyrotoSplitter : Splitter,INormContainer
    {
        #region INormContainer成员

        /// <summary>
        /// Null until assigned. MarkSet reads and writes only this field and raises no events.
        /// </summary>
        private System.Data.DataSet _MarkSet;
        public DataSet MarkSet
        {
            get { return _MarkSet; }
            set { _MarkSet = value; }
        }

        #endregion

        #region Sheet会用到的排布属性

        /// <summary>
        /// Carries only a Category attribute. In this class, only 停靠方式 and 背景颜色 also carry
        /// PropertyView.
        /// </summary>
        [Category("排布属性")]
        public System.Drawing.Point 位置
        {
            get { return this.Location; }
            set 
            {
                // One args object passes through every subscribed before-handler, so the Handled
                // value left by the last handler decides whether Location is written. A later
                // handler can undo an earlier veto.
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "位置";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                // Returning here skips both the write and the after-event. The value written is
                // the setter's parameter, not args.PropertyValue, so handlers can block a change
                // but cannot alter it.
                if (args.Handled) { return; }
                this.Location = value;

                // Building a new args object means after-handlers see the real name and the
                // applied value, even if a before-handler edited the first object.
                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "位置";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [Category("排布属性")]
        public System.Drawing.Size 大小
        {
            get { return this.Size; }
            set 
            {
                // Nothing compares the new size with the current one, so an unchanged size still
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
            set {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "停靠方式";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                // The base Splitter applies Dock, which may move or resize it. Those bound changes
                // bypass 位置 and 大小, so no events fire for them.
                this.Dock = value;

                args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "停靠方式";
                args.PropertyValue = value;
                OnAfterPropertyChanged(this, args);
                if (args.Handled) { return; }
            }
        }

        [Category("排布属性")]
        public AnchorStyles 自适应方式
        {
            get { return this.Anchor; }
            set {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                args.PropertyName = "自适应方式";
                args.PropertyValue = value;
                OnBeforePropertyChanging(this, args);
                if (args.Handled) { return; }
                // Writing Anchor, or any other base member, directly rather than through these
                // wrappers raises neither event.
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

        [Category("样式属性"), PropertyView()]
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

        [Category("样式属性")]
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

        [Category("样式属性")]
        public System.Drawing.Font 字体
        {
            get { return this.Font; }
            set 
            {
                SheetSetArgs args = new SheetSetArgs();
                args.Control = this;
                // Listeners can tell properties apart only by this literal, so it must stay equal
                // to the wrapper's name for the events to stay consistent.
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
        /// Holds an empty SheetSet from the start, so the getter is non-null unless null is
        /// assigned; the setter does not reject null.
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
                // SheetsSetted runs after _Sheets changes and before AfterPropertyChanged, so its
                // handlers already see the new set. The set goes into both Value and
                // PropertyValue, and this args object's Handled flag is never read.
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


        [Category("关键属性")]
        public string 描述
        {
            // Reads and writes the Splitter's Text.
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
        /// Handlers are stored in the Control's Events list under this instance's SheetsSettedObj
        /// key, not in a delegate field.
        /// </summary>
        public event SheetSetted SheetsSetted
        {
            add { this.Events.AddHandler(SheetsSettedObj, value); }
            remove { this.Events.RemoveHandler(SheetsSettedObj, value); }
        }
        /// <summary>
        /// Public and virtual, so subclasses can override it and outside code can call it. A direct
        /// call raises SheetsSetted without touching _Sheets.
        /// </summary>
        public virtual void OnSheetsSetted(object sender, SheetSetArgs e)
        {
            // The lookup gives null when no handler is subscribed, and then nothing is called.
            SheetSetted handle = this.Events[SheetsSettedObj] as SheetSetted;
            if (handle != null)
            {
                handle(sender, e);
            }
        }
        #endregion

        #region Sheet会用到的非必须属性

        /// <summary>
        /// Stays -1 until assigned; the setter accepts any int.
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
        /// Empty string until assigned; null is not rejected.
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
        /// Holds the value of 字体对齐方式 for this control and starts at MiddleCenter. The shown code
        /// reads it only in that property's getter.
        /// </summary>
        ContentAlignment TextAlign = ContentAlignment.MiddleCenter;

        /// <summary>
        /// Carries no Category or PropertyView attribute. Its setter only writes the TextAlign
        /// field declared above, between the two events.
        /// </summary>
        public ContentAlignment 字体对齐方式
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
        /// The field initializer runs before any constructor body, so the key exists before any
        /// handler is added. Every instance has its own key.
        /// </summary>
        protected object BeforePropertyChangingObj = new object();
        /// <summary>
        /// Private, so only the wrappers here raise the before event. Handlers run synchronously,
        /// and an exception from one leaves the setter before the value is written.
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
            // An exception from an after-handler leaves the setter with the value already written.
            AfterPropertyChangedHandler handle = this.Events[AfterPropertyChangedObj] as AfterPropertyChangedHandler;
            if (handle != null)
            {
                handle(sender, e);
            }
        }
        #endregion

        #region 辅助性属性

        /// <summary>
        /// Empty string until assigned. GlobleRelationXML stores values directly and raises no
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
