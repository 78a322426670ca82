/*
 * Subclasses the commands employee authorization designer without overriding any of its behaviour;
 * it only declares a component container and disposes it, when not null, before the base disposal.
 * FrmPersonMessage hosts it with UIType 1.
 */
namespace tt1 {
    using System.Windows.Forms;
    using Cyroto.Bases;
    using Cyroto.Auths.AuthDesigner;
    using System.ComponentModel;


    public class ErpCommandsauth : Cyroto.Auths.AuthDesigner.CommandsEmpAuthDesigner
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
