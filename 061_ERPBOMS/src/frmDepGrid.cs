/*
 * A tree-grid form identified by a fixed ViewID, which it passes to the base form each time it is
 * started, whether from the main menu list or from other code. After the base form loads, and
 * again after each data bind, it sets the CODE column's minimum and current width to zero, so the
 * column stays in the view but takes up no space.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using Cyroto.Client.BizUIS;
using Cyroto.Client.Report;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;

namespace ERPBOMS
{
    /// <summary>
    /// frmDep
    /// </summary>
    public class frmDepGrid : frmTreeGrid
    {
        private System.ComponentModel.IContainer components = null;

        public frmDepGrid()
        {
            InitializeComponent();
            base.GUID="";
        }
        /// <summary>
        /// 功能唯一标识
        /// </summary>
        public override string ViewID
        {
            get { return "b1c90fc0-5571-43ef-bed1-504484931d21"; }
        }

 #region 调用格式统一
        /// <summary>
        /// 从主界面MenuList功能列表调用这个Start方法
        /// </summary>
        /// <param name="args"></param>
        public override void Start(object[] args)
        {
            // The incoming args are ignored; the base form always receives a one-element array
            // holding this form's ViewID.
            object[] param = new object[1];
            param[0] = ViewID;
            base.Start(param);
        }

        /// <summary>
        /// 其他地方调用这个方法
        /// </summary>
        public void Start()
        {
            object[] param = new object[1];
            param[0] = ViewID;
            base.Start(param);
        }

        #endregion
        /// <summary>
        /// 窗体的自定义事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ((ColumnView)gridControl.Grid_View).Columns["CODE"].MinWidth=0;
            ((ColumnView)gridControl.Grid_View).Columns["CODE"].Width=0;
            this.gridControl.Grid_View.DoubleClick += this.Grid_View_DoubleClick;

        }


        private void Grid_View_DoubleClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 继承的父类的方法
        /// </summary>
        /// <param name="GridDataSet"></param>
        public override void BindData(DataSet GridDataSet)
        {
            // The zero widths are applied again after each base bind, so the CODE column stays
            // collapsed when data is bound after the form has loaded.
            base.BindData(GridDataSet);
            ((ColumnView)gridControl.Grid_View).Columns["CODE"].MinWidth = 0;
            ((ColumnView)gridControl.Grid_View).Columns["CODE"].Width = 0;

        }
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when disposing is true, and the base form's
            // Dispose is then called in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
        #endregion
    }
}
