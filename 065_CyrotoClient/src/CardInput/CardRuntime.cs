/*
 * Hosts an input card as a Windows Forms control and gives keyed access to the CardItem controls
 * nested anywhere inside it. Reads and writes by key go through GetCardItem, which searches the
 * control tree depth-first and returns the first CardItem whose control name matches. Custom
 * events take one of two routes: action-type Invokes become a CyrotoMessage carrying DataID and
 * the action tag, sent through InvokeMessage, while all other types go to ExcuteInvoke. Most ICard
 * members here are empty or return null so that subclasses can override them.
 */
using System;
using System.Collections.Generic;
using InputBase;
using Cyroto.Client.InputItems;
using System.Windows.Forms;
using System.Collections;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Interfaces;
using System.Data;
namespace Cyroto.Client.CardInput
{
    public class CardRuntime:InputRuntimeBase,ICard
    {
        private System.ComponentModel.IContainer components = null;
        public CardRuntime()
        {
            try
            {
                InitializeComponent();
            }
            catch { ;}
        }

        public override object InvokeMessage(CyrotoMessage Message)
        {
            return base.InvokeMessage(Message);
            
        }

        public override void Open(string ID)
        {
        }

        public override void Save(string ID, Dictionary<string, object> Parameters)
        {
        }

        public override void InitProperties()
        {
            base.InitProperties();


         }
        /// <summary>
        /// Returns the found item's GetValue result, or DBNull.Value when no CardItem has this key,
        /// so a missing item reads as a database null and not a .NET null.
        /// </summary>
        public override object GetItemValue(string Key)
        {
            CardItem ci = GetCardItem(Key) as CardItem;
            if(ci!=null)
            {
                return ci.GetValue();
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Uses the value's ToString as display text, so a value of 12.5 is shown as "12.5"; a null
        /// value gets an empty display text while null is still stored. A key with no matching
        /// CardItem is ignored without error.
        /// </summary>
        public override void SetItemValue(string Key, object Value)
        {
            CardItem ci = GetCardItem(Key) as CardItem;
            if (ci != null)
            {
                string DisplayText = "";
                if(Value!=null)
                DisplayText=Value.ToString();
                ci.SetValue(DisplayText, Value);
            }
           
        }

        public override void SetItemValue(string Key, string displayText, object Value)
        {
            CardItem ci = GetCardItem(Key) as CardItem;

            if (ci != null)
            {
                ci.SetValue(displayText, Value);
            }
        }


        #region ICard
        public virtual void ComputeFormular(string DataID, string Formular)
        {

        }
        public virtual string DataID { get {return _DataID;} set{_DataID=value;} }
       
        public virtual void Delete(string Where)
        {
            }
        public virtual void DeleteData(string DataID)
        {
        }
        public virtual void Forward() { }
        public virtual object GetCardItem(string Key)
        {
            return GetCardItem(Key,this);
        }
        private object GetCardItem(string Key,Control control)
        {
            // The table collects at most one match, and the recursive search stops as soon as it
            // holds the key.
            Hashtable hts = new Hashtable();

            GetCardItem(Key, control, ref hts);

            if (hts.Count > 0)
            {
                return hts[Key];
            }
            return null;
        }
        private void GetCardItem(string Key,Control control, ref Hashtable h)
        {
            if (h == null)
            {
                h = new Hashtable();
            }

            // Direct children are checked by name first, so at each level a direct child wins over
            // a deeper match inside an earlier child.
            var k = control.Controls.ContainsKey(Key);
            if (k)
            {
                var c = control.Controls[Key];
                // A child with the key that is not a CardItem does not end the search; the loop
                // below still descends into every child, that one included.
                if (c is CardItem)
                {
                    h.Add(Key, ((CardItem)c));
                    return;
                }
            }


            // Depth-first over children in collection order; the ContainsKey test stops the loop
            // once a recursive call has found the item, which also keeps Hashtable.Add from being
            // called twice for the same key.
            for (int i = 0; i < control.Controls.Count && !h.ContainsKey(Key); i++)
            {
                GetCardItem(Key, control.Controls[i], ref h);
            }
        }
        public virtual object[] GetCardItems() { return null; }
        public virtual string[] GetColItemsString() { return null; }
        public virtual void InitValues()
        {
        }
        //触发用户自定义命令，通过Invokes的类型区分：
       
        public virtual void InvokeItemCustomerEvent(string SenderKey, object SenderValue, Invokes Event)
        {
            // For example, an Invokes of type INVOKE_ACTION with value "@SAVE" becomes a message
            // with TypeFlag "@SAVE" and ID equal to DataID; the early return keeps it from also
            // reaching ExcuteInvoke.
            if (Event.InvokeType == InvokeType.INVOKE_ACTION)
            {
                CyrotoMessage msg = new CyrotoMessage();
                msg.ID = DataID;
                msg.TypeFlag = Event.InvokeValue;

                InvokeMessage(msg);

                return;
            }
            ExcuteInvoke(Event);
        }
        public virtual void InvokeLinkedRefrence(string SenderKey, object SenderValue, string RefrenceFormular)
        {
        }
        public virtual void Next() { }
        public virtual void ShowButtons(){}
        public virtual void HideButtons() { }
        public virtual void Print() { CreateGraphics(); }
        public virtual void PrintAll() { }
        public virtual void PrintPreview() { }
        public virtual void Save() { }
        public virtual DataSet SelectData() { return null; }
        public virtual DataSet SelectData(string WhereCondition) { return null; }
        public virtual void BindDataSet(DataSet datas) { }
        public virtual string TemplateID { get {return _TemplateID;} set{_TemplateID=value;} }
        public virtual void VerifyValue(string Key)
        {
        }

        #endregion
        #region 重载基类属性
        protected override void LoadMenu()
        {
        }
        public virtual void LoadToolBar()
        {
        }
        protected override void LoadContextMenu()
        {
        }
        public virtual void InvokeCustomerEvent(string SenderID, Invokes Event)
        {
            if (Event.InvokeType == InvokeType.INVOKE_ACTION)
            {
                CyrotoMessage msg = new CyrotoMessage();
                msg.ID = DataID;
                msg.TypeFlag = Event.InvokeValue;

                InvokeMessage(msg);

                return;
            }
            ExcuteInvoke(Event);
        }
        /// <summary>
        /// Both custom-event methods reach the base handler through this override, so a subclass
        /// that overrides it sees every non-action invoke.
        /// </summary>
        protected override void ExcuteInvoke(Invokes invoke)
        {
            base.ExcuteInvoke(invoke);
        }
        #endregion
        #region 增加一些场面控制的方法

        public virtual void SetControlEnable(string Key, bool Visible, bool CanEdit) {}

        #endregion
        #region 需要子窗口重新实现的成员
        private string _DataID = "";
        private string _TemplateID = "";
        #endregion

        /// <summary>
        /// Releases the designer container before the base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CardRuntime";
            this.Size = new System.Drawing.Size(608, 340);
            this.ResumeLayout(false);
        }
    }
}
