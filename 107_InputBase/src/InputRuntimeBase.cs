/*
 * Holds a form control's per-item configuration in string-keyed dictionaries, together with the
 * hook objects for new, delete, save and item edits, all exposed through properties. Every
 * dictionary and hook field is created by its initializer, so a fresh instance never returns null
 * for them; only the two item-name arrays start as null. Nearly every setter ignores assignments
 * while DesignMode is true, so these values can only be replaced at runtime or through the
 * protected fields. The value accessors and InitProperties are empty virtual members, so any real
 * behaviour comes from an override.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;

namespace InputBase
{
    public class InputRuntimeBase : Cyroto.Bases.ControlStandard, Cyroto.Interfaces.IValue
    {
        public InputRuntimeBase()
        {
            try
            {
                // Any exception from InitializeComponent is caught and discarded, so the
                // constructor always completes, even if the layout settings after the failing step
                // were never applied.
                InitializeComponent();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取一个元素的值,没有则返回null
        /// </summary>
        /// <param name="Key">元素键值,唯一</param>
        /// <returns>值</returns>
        public virtual object GetItemValue(string Key)
        {
            // This base answer is the same for every key, known or not, so a caller cannot tell a
            // missing key from a stored null here.
            return null;
        }
        /// <summary>
        /// 设置一个元素的值
        /// </summary>
        /// <param name="Key">元素键值,唯一</param>
        /// <param name="Value">值</param>
        public virtual void SetItemValue(string Key, object Value)
        {
        }

        /// <summary>
        /// 获取和设置编码结构
        /// </summary>
        public virtual Dictionary<string, string> ItemCodeSchemas
        {
            get { return _ItemCodeSchemas; }
            set
            {
                // While DesignMode is true the assignment is silently dropped and the getter keeps
                // returning the current dictionary. Outside design mode the given reference,
                // including null, replaces the field without being copied, so later changes the
                // caller makes to that dictionary are seen through this property.
                if (DesignMode == false)
                {
                    _ItemCodeSchemas = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置默认值
        /// </summary>
        public virtual Dictionary<string, object> ItemDefaultValues
        {
            get { return _ItemDefaultValues; }
            set
            {
                // Values are typed object, unlike the string maps around it, so a default keeps
                // its own type; the same design-mode guard applies.
                if (DesignMode == false)
                {
                    _ItemDefaultValues = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置计算公式
        /// </summary>
        public virtual Dictionary<string, string> ItemExpressions
        {
            get { return _ItemExpressions; }
            set
            {
                if (DesignMode == false)
                {
                    _ItemExpressions = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置最大长度
        /// </summary>
        public virtual Dictionary<string, string> ItemMaxLength
        {
            get { return _ItemMaxLength; }
            set
            {
                // Example: assigning a filled dictionary here while DesignMode is true leaves the
                // initial empty one in place, so ItemMaxLength.Count still reads 0.
                if (DesignMode == false)
                {
                    _ItemMaxLength = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置参考表
        /// </summary>
        public virtual Dictionary<string, string> ItemRefrences
        {
            get { return _ItemRefrences; }
            set
            {
                if (DesignMode == false)
                {
                    _ItemRefrences = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置检查选项
        /// </summary>
        public virtual Dictionary<string, string> ItemVerifies
        {
            get { return _ItemVerifies; }
            set
            {
                if (DesignMode == false)
                {
                    _ItemVerifies = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置公共项描述
        /// </summary>
        public virtual Dictionary<string, string> PublicDescriptions
        {
            get { return _PublicDescriptions; }
            set
            {
                if (DesignMode == false)
                {
                    _PublicDescriptions = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置公共项
        /// </summary>
        public virtual Dictionary<string, Type> PublicItems
        {
            get { return _PublicItems; }
            set
            {
                // Maps each item key to a Type rather than to text; a null assignment outside
                // design mode makes the getter return null afterwards.
                if (DesignMode == false)
                {
                    _PublicItems = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置设置关系
        /// </summary>
        public virtual Dictionary<string, string> SetRelations
        {
            get { return _SetRelations; }
            set
            {
                if (DesignMode == false)
                {
                    _SetRelations = value;
                }
            }
        }

        #region 设置
        /// <summary>
        /// 获取和设置执行程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes AfterDeleteInvoke
        {
            get { return _AfterDeleteInvoke; }
            set
            {
                // As with the item maps, a hook cannot be replaced in design mode, so there the
                // instance created by the field initializer stays in place.
                if (DesignMode == false)
                {
                    _AfterDeleteInvoke = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置执行程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes AfterNewInvoke
        {
            get { return _AfterNewInvoke; }
            set
            {
                if (DesignMode == false)
                {
                    _AfterNewInvoke = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置执行程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes BeforeDeleteInvoke
        {
            get { return _BeforeDeleteInvoke; }
            set
            {
                if (DesignMode == false)
                {
                    _BeforeDeleteInvoke = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置执行程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes BeforeNewInvoke
        {
            get { return _BeforeNewInvoke; }
            set
            {
                if (DesignMode == false)
                {
                    _BeforeNewInvoke = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置执行程序
        /// </summary>
        public Cyroto.Interfaces.Invokes AfterSaveInvoke
        {
            // Unlike the four hooks above, this property and BeforeSaveInvoke are not virtual, so
            // a derived class can hide them but not override them. The getter reads
            // _AftereSaveInvoke.
            get { return _AftereSaveInvoke; }
            set
            {
                if (DesignMode == false)
                {
                    _AftereSaveInvoke = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置执行程序
        /// </summary>
        public Cyroto.Interfaces.Invokes BeforeSaveInvoke
        {
            get { return _BeforeSaveInvoke; }
            set
            {
                if (DesignMode == false)
                {
                    _BeforeSaveInvoke = value;
                }
            }
        }

        #region 公共项修改后的执行程序
        /// <summary>
        /// 获取和设置修改后的执行程序
        /// </summary>
        public virtual Dictionary<string, Cyroto.Interfaces.Invokes> AfterModifyItemInvokes
        {
            get { return _AfterModifyItemInvokes; }
            set
            {
                // The dictionary starts empty, so no item has a modify hook until a filled
                // dictionary is assigned outside design mode or a derived class adds entries to
                // the field.
                if (DesignMode == false)
                {
                    _AfterModifyItemInvokes = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置修改前的执行程序
        /// </summary>
        public virtual Dictionary<string, Cyroto.Interfaces.Invokes> BeforeModifyItemInvokes
        {
            get { return _BeforeModifyItemInvokes; }
            set
            {
                if (DesignMode == false)
                {
                    _BeforeModifyItemInvokes = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置不保存的项
        /// </summary>
        public virtual string[] NotSaveItems
        {
            get { return _NotSaveItems; }
            set
            {
                // The backing field has no initializer, so this getter returns null until a value
                // is assigned outside design mode.
                if (DesignMode == false)
                {
                    _NotSaveItems = value;
                }
            }
        }

        /// <summary>
        /// 获取和设置保存的项
        /// </summary>
        public virtual string[] SaveItems
        {
            get { return _SaveItems; }
            // This is the only setter in the class without the design-mode guard, so SaveItems can
            // be assigned in design mode as well. Like NotSaveItems, it reads null until something
            // is assigned.
            set { _SaveItems = value; }
        }

        #endregion

        #endregion

        /// <summary>
        /// 初始化属性
        /// </summary>
        public virtual void InitProperties()
        {
        }

        #region 属性
        /// <summary>
        /// Field initializers run before the constructor body, so each map is a separate empty
        /// dictionary from the start. Protected access lets derived classes fill or replace them
        /// directly, bypassing the DesignMode check the properties apply.
        /// </summary>
        protected Dictionary<string, string> _ItemCodeSchemas = new Dictionary<string, string>();
        protected Dictionary<string, object> _ItemDefaultValues = new Dictionary<string, object>();
        protected Dictionary<string, string> _ItemExpressions = new Dictionary<string, string>();
        protected Dictionary<string, string> _ItemMaxLength = new Dictionary<string, string>();
        protected Dictionary<string, string> _ItemRefrences = new Dictionary<string, string>();
        protected Dictionary<string, string> _ItemVerifies = new Dictionary<string, string>();
        protected Dictionary<string, string> _PublicDescriptions = new Dictionary<string, string>();
        protected Dictionary<string, Type> _PublicItems = new Dictionary<string, Type>();
        protected Dictionary<string, string> _SetRelations = new Dictionary<string, string>();
        private string[] _NotSaveItems;
        private string[] _SaveItems;

        #region 程序

        /// <summary>
        /// Each hook gets its own instance, so no two properties share one object unless a setter
        /// later assigns the same reference to both.
        /// </summary>
        protected Cyroto.Interfaces.Invokes _AfterDeleteInvoke = new Cyroto.Interfaces.Invokes();
        protected Cyroto.Interfaces.Invokes _AfterNewInvoke = new Cyroto.Interfaces.Invokes();
        protected Cyroto.Interfaces.Invokes _BeforeDeleteInvoke = new Cyroto.Interfaces.Invokes();
        protected Cyroto.Interfaces.Invokes _BeforeNewInvoke = new Cyroto.Interfaces.Invokes();
        protected Cyroto.Interfaces.Invokes _AftereSaveInvoke = new Cyroto.Interfaces.Invokes();
        protected Cyroto.Interfaces.Invokes _BeforeSaveInvoke = new Cyroto.Interfaces.Invokes();
        protected Dictionary<string, Cyroto.Interfaces.Invokes> _AfterModifyItemInvokes = new Dictionary<string, Cyroto.Interfaces.Invokes>();
        protected Dictionary<string, Cyroto.Interfaces.Invokes> _BeforeModifyItemInvokes = new Dictionary<string, Cyroto.Interfaces.Invokes>();

        #endregion
        #endregion

        /// <summary>
        /// Sizes Panel_Main, which comes from the base class, and the control itself inside a
        /// suspend/resume pair so that layout is performed once at the end. SetChildIndex with 0
        /// moves Panel_Main to the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Size = new System.Drawing.Size(593, 343);
            // 
            // InputRuntimeBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "InputRuntimeBase";
            this.Size = new System.Drawing.Size(593, 392);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 设置某个项的值
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="displayText"></param>
        /// <param name="Value"></param>
        public virtual void SetItemValue(string Key, string displayText, object Value)
        {
        }

        #region 公式
        /// <summary>
        /// Starts empty like the other maps. Being protected, it can be filled by derived classes
        /// without going through the design-mode guard on RelationFormulars.
        /// </summary>
        protected Dictionary<string, string> _RelationFormulars = new Dictionary<string, string>();

        public virtual Dictionary<string, string> RelationFormulars
        {
            get { return _RelationFormulars; }
            set
            {
                if (DesignMode == false)
                {
                    _RelationFormulars = value;
                }
            }
        }

        #endregion
    }
}
