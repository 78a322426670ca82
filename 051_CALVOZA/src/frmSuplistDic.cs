/*
 * Shows the supplier dictionary as a tree-and-grid form bound to one fixed view.
 */
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using IS.VELVETO.WinUI.DataExpress.Grid;
using System.Data.OleDb;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.JScript;
using FarPoint.Win.Spread.Model;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using System.Resources;
using Cyroto.Common.ContextCache;



using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using FarPoint.Win.Spread.CellType;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
namespace CALVOZA
{
    public class frmSuplistDic : Cyroto.Client.BizUIS.Forms.frmTreeGrid
    {
        private System.ComponentModel.IContainer components = null;

        public frmSuplistDic()
        {
            GUID = "";
        }
        /// <summary>
        /// Only a getter: this form always reports the same view id.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "d63b9e90-61f5-4cb4-a30b-873f84a166b3";
            }
        }

        /// <summary>
        /// Arguments passed in are discarded; the base form is always started with this form's own
        /// ViewID, so callers cannot point it at another view.
        /// </summary>
        public override void Start(object[] args)
        {


            base.Start(new object[] { ViewID });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the component container that Dispose releases when disposing is true.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmSuplistDic";
        }

    }

}
