/*
 * Holds the six hooks for new, delete and save on the designer side, each backed by a private
 * field that is created at construction. Unlike the runtime control, its setters have no
 * DesignMode check, so assignments take effect in design mode too, and a null assignment is stored
 * as given.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Interfaces;


namespace InputBase
{
    public class InputDesignerBase : Cyroto.Bases.ControlStandard, Cyroto.Interfaces.IDesignerValue
    {
        private System.ComponentModel.IContainer components;

        public InputDesignerBase()
        {
            try
            {
                // Exceptions from InitializeComponent are caught and dropped, so construction
                // always completes.
                InitializeComponent();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets only scaling, name and size inside a suspend/resume pair; no child controls are
        /// created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // InputDesignerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "InputDesignerBase";
            this.Size = new System.Drawing.Size(579, 339);
            this.ResumeLayout(false);
        }

        #region 设置
        /// <summary>
        /// The fields are private, so derived classes reach the hooks only through the properties,
        /// and each hook starts as a distinct instance.
        /// </summary>
        private Cyroto.Interfaces.Invokes _AfterDeleteInvoke = new Cyroto.Interfaces.Invokes();
        private Cyroto.Interfaces.Invokes _AfterNewInvoke = new Cyroto.Interfaces.Invokes();
        private Cyroto.Interfaces.Invokes _BeforeDeleteInvoke = new Cyroto.Interfaces.Invokes();
        private Cyroto.Interfaces.Invokes _BeforeNewInvoke = new Cyroto.Interfaces.Invokes();
        private Cyroto.Interfaces.Invokes _AfterSaveInvoke = new Cyroto.Interfaces.Invokes();
        private Cyroto.Interfaces.Invokes _BeforeSaveInvoke = new Cyroto.Interfaces.Invokes();


        /// <summary>
        /// 获取和设置程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes AfterDeleteInvoke
        {
            get { return _AfterDeleteInvoke; }
            set { _AfterDeleteInvoke = value; }
        }

        /// <summary>
        /// 获取和设置程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes AfterNewInvoke
        {
            get { return _AfterNewInvoke; }
            set { _AfterNewInvoke = value; }
        }

        /// <summary>
        /// 获取和设置程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes BeforeDeleteInvoke
        {
            get { return _BeforeDeleteInvoke; }
            set { _BeforeDeleteInvoke = value; }
        }

        /// <summary>
        /// 获取和设置程序
        /// </summary>
        public virtual Cyroto.Interfaces.Invokes BeforeNewInvoke
        {
            get { return _BeforeNewInvoke; }
            set { _BeforeNewInvoke = value; }
        }

        /// <summary>
        /// 获取和设置程序
        /// </summary>
        public Cyroto.Interfaces.Invokes AfterSaveInvoke
        {
            // This property and BeforeSaveInvoke are not virtual, unlike the four hooks above.
            get { return _AfterSaveInvoke; }
            set { _AfterSaveInvoke = value; }
        }

        /// <summary>
        /// 获取和设置程序
        /// </summary>
        public Cyroto.Interfaces.Invokes BeforeSaveInvoke
        {
            get { return _BeforeSaveInvoke; }
            set { _BeforeSaveInvoke = value; }
        }

        #endregion
    }
}
