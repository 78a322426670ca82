/*
 * A tree-based authorization designer control that takes a flag and a description in its
 * constructor and hands both to the base designer when the control loads. Outside design mode the
 * load handler runs the base load, names the right tree with SetRightTreeName(_Flag, _Desc), calls
 * LoadTree and then disables the button list; inside the forms designer none of this runs.
 */
namespace tt1 {
    using System;
    using System.Windows.Forms;
    using Cyroto.Bases;
    using Cyroto.Auths.AuthDesigner;
    using System.ComponentModel;


    public class DepControlauth : Cyroto.Auths.AuthDesigner.TreeAuthDesigner
    {

        /// <summary>
        /// Set only by the constructor and read only in TreeAuthDesigner_Load, so both values must
        /// be supplied when the control is created; FrmDep passes "DEP" as the flag.
        /// </summary>
        private string _Flag;
        private string _Desc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public DepControlauth(string Flag, string Desc)
        {
            InitializeComponent();
            _Flag = Flag;
            _Desc = Desc;
        }

        /// <summary>
        /// The DesignMode check keeps the base load and the tree loading from running while the
        /// control is shown in the forms designer.
        /// </summary>
        protected override void TreeAuthDesigner_Load(object sender, System.EventArgs e)
        {
            if (!this.DesignMode)
            {
                base.TreeAuthDesigner_Load(sender, e);
                // The right tree is named after the base load and before LoadTree is called, the
                // same order HumanControlauth uses.
                base.SetRightTreeName(_Flag, _Desc);
                base.LoadTree();
                this.ButtonListEnabled = false;
            }
        }
    }
}
