/*
 * A tree authorization designer whose right tree always carries the fixed name "ERPTREE", with a
 * description and a top code given per instance. On load outside design mode it runs the base
 * load, names the right tree with the description, calls LoadTree and disables the button list.
 * LoadRightTree is overridden to clear FunctionTree and refill it through
 * BizUIS.LoadTreesByTopCode using the stored code, so instances built with different codes load
 * different nodes under the same tree name.
 */
namespace tt1 {
    using System;
    using System.Windows.Forms;
    using Cyroto.Bases;
    using Cyroto.Auths.AuthDesigner;
    using System.ComponentModel;


    public class HumanControlauth : Cyroto.Auths.AuthDesigner.TreeAuthDesigner
    {

        private string _Desc;
        /// <summary>
        /// Top code passed to LoadTreesByTopCode; FrmFinance supplies "0002" and FrmProperty
        /// "0003".
        /// </summary>
        private string _Code;

        private System.ComponentModel.IContainer components = null;



        public HumanControlauth(string Desc, string Code)
        {
            InitializeComponent();
            _Desc = Desc;
            _Code = Code;
        }
        protected override void TreeAuthDesigner_Load(object sender, System.EventArgs e)
        {
            if (!this.DesignMode)
            {
                base.TreeAuthDesigner_Load(sender, e);
                base.SetRightTreeName("ERPTREE", _Desc);
                base.LoadTree();
                this.ButtonListEnabled = false;
            }
        }

        /// <summary>
        /// A new BizUIS is created on each call, and TreeNodesAddedRemoved is subscribed before
        /// loading, so node changes it reports during this load reach biz_TreeNodesAddedRemoved.
        /// </summary>
        protected override void LoadRightTree()
        {
            Cyroto.Client.BizUIS.BizUIS biz = new Cyroto.Client.BizUIS.BizUIS();
            biz.TreeNodesAddedRemoved += new Cyroto.Client.BizUIS.BizUIS.TreeNodesAddedRemovedHandler(biz_TreeNodesAddedRemoved);
            // Clearing first makes each call replace the tree's contents rather than append to
            // nodes left from an earlier load.
            FunctionTree.Nodes.Clear();
            biz.LoadTreesByTopCode(FunctionTree, "ERPTREE", _Code);
        }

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
    }


}
