/*
 * Wraps a Windows Forms group box so that each editable layout, style and sheet property goes
 * through a guarded setter. Each setter builds a SheetSetArgs holding the control, the property
 * name and the new value, and raises BeforePropertyChanging. If a handler set Handled, it returns
 * without changing anything. Otherwise it writes the value and raises AfterPropertyChanged with a
 * fresh args object. Handlers for all three events are kept in the control's Events list under key
 * objects created per instance, and assigning 关联表单 also raises SheetsSetted between the write and
 * the after event.
 */
using System.ComponentModel;
using System.Data;

using System.Drawing;
using System.Windows.Forms;
using Cyroto.Interfaces;
using Cyroto.Client.BizUI;

namespace Cyroto.Norm.UniversalNorm
{
	/// <summary>
	/// GroupBox 的摘要说明。
	/// </summary>
	public class CyrotoGroupBox:GroupBox,INormContainer
	{
		/// <summary>
		/// Held and returned exactly as assigned; nothing here reads it, and setting it raises no
		/// event.
		/// </summary>
		private System.Data.DataSet _MarkSet;
		/// <summary>
		/// Starts as an empty SheetSet rather than null, so 关联表单 returns an object before any
		/// assignment; the setter does no null check, so it can still be replaced with null.
		/// </summary>
		private SheetSet _Sheets=new SheetSet();
		/// <summary>
		/// Key for the SheetsSetted handlers in Events; a per-instance key is enough because the
		/// Events list also belongs to the instance.
		/// </summary>
		protected object SheetsSettedObj=new object();
		/// <summary>
		/// Stays -1 until something is assigned through FrontIndex.
		/// </summary>
		private int _FrontIndex=-1;
		private string _CrossFormulars="";
		/// <summary>
		/// GroupBox has no TextAlign of its own, so this private field is the only store behind
		/// 字体对齐方式, and nothing in this class draws with it.
		/// </summary>
		private ContentAlignment TextAlign=ContentAlignment.MiddleCenter;

		/// <summary>
		/// Setting 位置 to (10, 20): the before event sees PropertyName "位置" and PropertyValue (10,
		/// 20). If a handler sets Handled, Location stays as it was; otherwise the control moves
		/// and the after event reports the same pair.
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
				// A new args object is built so that a Handled flag left by the before event's
				// handlers does not reach the after event's handlers.
				e=new SheetSetArgs();
				e.Control=this;
				e.PropertyName="位置";
				e.PropertyValue=value;
				OnAfterPropertyChanged(this,e);
				if(e.Handled)
					return;
			
			}
		}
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
		/// Docking can move and resize the control through the base class, yet only this property's
		/// events are raised, not those of 位置 or 大小.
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
		/// The value is not compared with the current set, so assigning the same SheetSet again
		/// still raises all three events.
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
				// The field is replaced before SheetsSetted fires, so its handlers already see the
				// new set when they read 关联表单.
				_Sheets=value;
				// This args object fills Value as well as PropertyValue, both with the new set,
				// and its Handled flag is never read afterwards.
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
		/// <summary>
		/// Writes the base Text, which a group box shows as its caption.
		/// </summary>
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

		public System.Data.DataSet MarkSet
		{
			get{ return _MarkSet; }
			set { _MarkSet=value;}
		}

		#region SheetsSetted 事件定义
		/// <summary>
		/// The custom accessors keep handlers in the control's Events list instead of a delegate
		/// field.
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
		/// Public and virtual, unlike the before and after raisers, so outside code can raise it
		/// and subclasses can override it; with no handler attached it does nothing.
		/// </summary>
		public virtual void OnSheetsSetted(object sender,SheetSetArgs e)
		{
			SheetSetted ha = (SheetSetted) (this.Events[SheetsSettedObj]);
			if (ha != null)
				ha(sender, e);
		}
		#endregion
		/// <summary>
		/// Like CrossFormulars and 字体对齐方式 below, it has no PropertyView or Category attribute, but
		/// it still goes through the before and after events.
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
		/// Field initializers run before any constructor body, so this key exists before the
		/// setters above can use it, even though it is declared after them.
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
		/// Handlers run synchronously and all share one args object. An exception thrown by a
		/// handler stops the setter before the value is written.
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
		/// Runs only after the new value is already stored.
		/// </summary>
		private void OnAfterPropertyChanged(object sender,SheetSetArgs e)
		{
			AfterPropertyChangedHandler ha = (AfterPropertyChangedHandler) (this.Events[AfterPropertyChangedObj]);
			if (ha != null)
				ha(sender, e);
		}

		#endregion
		/// <summary>
		/// Stored and returned as given, starting as an empty string, with no before or after
		/// event.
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
