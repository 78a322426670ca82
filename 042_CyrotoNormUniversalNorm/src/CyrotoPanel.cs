/*
 * Wraps a Windows Forms panel with the same guarded-property scheme: each listed setter raises a
 * cancellable BeforePropertyChanging, writes the base property or backing field only if no handler
 * set Handled, then raises AfterPropertyChanged with new arguments. Assigning 关联表单 raises
 * SheetsSetted between the write and the after event. Handlers are kept in the control's Events
 * list, keyed by objects created per instance. MarkSet, TableName and GlobleRelationXML are plain
 * fields that raise no events.
 */
using System.ComponentModel;
using System.Data;

using System.Drawing;
using System.Windows.Forms;
using Cyroto.Interfaces;
using System.Xml.XPath;

namespace Cyroto.Norm.UniversalNorm
{
	public class CyrotoPanel:System.Windows.Forms.Panel,INormContainer
	{
		/// <summary>
		/// Handed back exactly as assigned; nothing in the panel reads it.
		/// </summary>
		private System.Data.DataSet _MarkSet;
		public System.Data.DataSet MarkSet
		{
			get{ return _MarkSet; }
			set { _MarkSet=value;}
		}
		/// <summary>
		/// A non-null empty SheetSet at first; the setter accepts any replacement, null included,
		/// without a check.
		/// </summary>
		private SheetSet _Sheets=new SheetSet();
		protected object SheetsSettedObj=new object();
		/// <summary>
		/// -1 means no value has yet been assigned through FrontIndex.
		/// </summary>
		private int _FrontIndex=-1;
		private string _CrossFormulars="";
		/// <summary>
		/// Panel has no text alignment of its own, so this field is the only store behind 字体对齐方式.
		/// </summary>
		private ContentAlignment TextAlign=ContentAlignment.MiddleCenter;

		/// <summary>
		/// Only assignments through this property raise the events; code that writes Location
		/// directly, or layout that moves the panel, raises none.
		/// </summary>
		[PropertyView,Category("排布属性")]
		public System.Drawing.Point 位置
		{
			get { return this.Location;}
			set 
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="位置";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.Location=value;
				// Rebuilding e gives the after-event handlers a clean Handled flag instead of the
				// one left by the before event.
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="位置";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}
		/// <summary>
		/// Setting 大小 to 200×100: the before event carries "大小" and that Size. A handler that sets
		/// Handled keeps the old Size; otherwise Size is set and the after event sends the same
		/// name and value.
		/// </summary>
		[PropertyView,Category("排布属性")]
			public System.Drawing.Size 大小
		{
			get{ return this.Size; }
			set 
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="大小";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.Size=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="大小";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			}
		}
		/// <summary>
		/// Dock can change the panel's bounds through the base class, and no 位置 or 大小 events follow
		/// from that.
		/// </summary>
		[PropertyView,Category("排布属性")]
			public System.Windows.Forms.DockStyle 停靠方式
		{
			get{ return this.Dock; }
			set 
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="停靠方式";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.Dock=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="停靠方式";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}
		[PropertyView,Category("排布属性")]
			public System.Windows.Forms.AnchorStyles 自适应方式
		{
			get{ return this.Anchor; }
			set 
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="自适应方式";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.Anchor=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="自适应方式";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}

		[PropertyView,Category("样式属性")]
			public Color 背景颜色
		{
			get{ return this.BackColor;}
			set
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="背景颜色";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.BackColor=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="背景颜色";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			}
		}
		[PropertyView,Category("样式属性")]
			public Color 字体颜色
		{
			get{ return this.ForeColor; }
			set  
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="字体颜色";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.ForeColor=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="字体颜色";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}
		[PropertyView,Category("样式属性")]
			public Font 字体
		{
			get{ return this.Font; }
			set 
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="字体";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.Font=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="字体";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}
		/// <summary>
		/// No comparison with the current set is made, so reassigning the same SheetSet still
		/// raises the before, SheetsSetted and after events.
		/// </summary>
		[PropertyView,Category("关键属性")]
			public SheetSet 关联表单
		{
			get{ return _Sheets; }
			set  
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="关联表单";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				// Stored first, so SheetsSetted handlers already see the new set through the
				// getter.
				_Sheets=value;
				// Value and PropertyValue both carry the new set, and Handled on this object is
				// never checked.
				SheetSetArgs es=new SheetSetArgs();
				es.Control=this;
				es.Value=value;
				es.PropertyValue=value;
				es.PropertyName="关联表单";
				OnSheetsSetted(this,es);
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="关联表单";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}
		[PropertyView,Category("关键属性")]
			public string 描述
		{
			get{ return this.Text; }
			set 
			{	
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="描述";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.Text=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="描述";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}

		#region SheetsSetted 事件定义
		/// <summary>
		/// Handlers are stored in Events under SheetsSettedObj rather than in a delegate field.
		/// </summary>
		public event SheetSetted SheetsSetted
		{
			add
			{
				this.Events.AddHandler(SheetsSettedObj,value);
			}
			remove
			{
				this.Events.RemoveHandler(SheetsSettedObj,value);
			}

		}
		/// <summary>
		/// With no handler attached this does nothing; being public and virtual, it can be raised
		/// from outside or overridden.
		/// </summary>
		public virtual void OnSheetsSetted(object sender,SheetSetArgs e)
		{
			SheetSetted ha = (SheetSetted) (this.Events[SheetsSettedObj]);
			if (ha != null)
				ha(sender, e);
		}
		#endregion
		/// <summary>
		/// Carries no PropertyView or Category attribute, as with CrossFormulars and 字体对齐方式, but
		/// still raises the before and after events.
		/// </summary>
		public int FrontIndex
		{
			get
			{
				return _FrontIndex;
			}
			set
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="FrontIndex";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				_FrontIndex=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="FrontIndex";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			}
		}
		public string CrossFormulars
		{
			get{return _CrossFormulars;}
			set
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="CrossFormulars";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				_CrossFormulars=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="CrossFormulars";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			}
		}
		public ContentAlignment 字体对齐方式
		{
			get
			{
				return this.TextAlign;
			}
			set
			{
				SheetSetArgs e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="字体对齐方式";
				e.PropertyValue=value;
				OnBeforePropertyChanging(this,e);
				if(e.Handled)
					return;
				this.TextAlign=value;
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="字体对齐方式";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			}
		}
		#region BeforePropertyChanging 事件定义
		/// <summary>
		/// Initializers run before any constructor body, so this key is ready for the setters above
		/// despite being declared after them.
		/// </summary>
		protected object BeforePropertyChangingObj=new object();
		public event BeforePropertyChangingHandler BeforePropertyChanging
		{
			add
			{
				this.Events.AddHandler(BeforePropertyChangingObj,value);
			}
			remove
			{
				this.Events.RemoveHandler(BeforePropertyChangingObj,value);
			}

		}
		/// <summary>
		/// Handlers run synchronously on one shared args object, and a handler that throws stops
		/// the setter before the value is written.
		/// </summary>
		private  void OnBeforePropertyChanging(object sender,SheetSetArgs e)
		{
			BeforePropertyChangingHandler ha = (BeforePropertyChangingHandler) (this.Events[BeforePropertyChangingObj]);
			if (ha != null)
				ha(sender, e);
		}

		#endregion

		#region AfterPropertyChanged 事件定义
		protected object AfterPropertyChangedObj=new object();
		public event AfterPropertyChangedHandler AfterPropertyChanged
		{
			add
			{
				this.Events.AddHandler(AfterPropertyChangedObj,value);
			}
			remove
			{
				this.Events.RemoveHandler(AfterPropertyChangedObj,value);
			}

		}
		/// <summary>
		/// By the time this runs, the new value is already stored.
		/// </summary>
		private void OnAfterPropertyChanged(object sender,SheetSetArgs e)
		{
			AfterPropertyChangedHandler ha = (AfterPropertyChangedHandler) (this.Events[AfterPropertyChangedObj]);
			if (ha != null)
				ha(sender, e);
		}
		#endregion

		/// <summary>
		/// Starts as an empty string and is assigned directly, with no before or after event,
		/// unlike the properties shown in the grid.
		/// </summary>
		private string _TableName="";
		public string TableName
		{
			get{return _TableName;}
			set
			{
				_TableName=value;
			}
		}
		/// <summary>
		/// Plain stored string, empty by default, and no events are raised when it changes.
		/// </summary>
		private string _GlobleRelationXML="";
		public string GlobleRelationXML
		{
			get
			{
				return _GlobleRelationXML;
			}
			set
			{
				_GlobleRelationXML=value;
			}
		}
	}
}
