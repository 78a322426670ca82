/*
 * Hosts a Spread-based CellControl in a standard panel and adds toolbar buttons to export to
 * Excel, print, preview, confirm and cancel. LoadUI creates the cell control, LoadTool adds the
 * buttons, and InvokeMessage routes each message by its TypeFlag to the matching action. BindData
 * copies a DataTable into the active sheet under a header row and raises DataBinding once per data
 * row. FindColumn then locates columns by the table column names stored in each sheet column's
 * Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Cyroto.Bases;
using Cyroto.Client.BizUI;
using Cyroto.Client.Resources;
using Cyroto.Interfaces;
using FarPoint.Win.Spread;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 表格打印控件
    /// </summary>
    public partial class SheetControl : ControlStandard
    {
        private System.ComponentModel.IContainer components = null;

        public SheetControl()
        {
            InitializeComponent();
        }

        #region 数据绑定事件
        //数据绑定
        private object DataBindingObj = new object();
        /// <summary>
        /// Handlers are kept in the control's Events list under the DataBindingObj key, so adding
        /// and removing both go through that list.
        /// </summary>
        public event DataBindingHandler DataBinding
        {
            add { Events.AddHandler(DataBindingObj, value); }
            remove { Events.RemoveHandler(DataBindingObj, value); }
        }
        private void OnDataBinding(object sender, BindArgs e)
        {
            // With no handlers the lookup yields null and nothing is raised.
            DataBindingHandler handler = Events[DataBindingObj] as DataBindingHandler;
            if (handler != null)
                handler(sender, e);
        }
        #endregion

        /*------------变量------------*/
        protected bool _IsDirty = false;
        /// <summary>
        /// 表格变化了么
        /// </summary>
        public virtual bool IsDirty
        {
            get { return _IsDirty; }
        }
        /// <summary>
        /// Stays null until LoadControl runs, so Cell and the methods that use it need LoadUI to
        /// have run first.
        /// </summary>
        protected CellControl _Cell = null;
        /// <summary>
        /// 表格
        /// </summary>
        public virtual CellControl Cell
        {
            get { EnsureLoaded(); return _Cell; }
        }

        /// <summary>
        /// 验证权限
        /// </summary>
        public override bool AuthMessage(CyrotoMessage Message)
        {
            // Every message is allowed.
            return true;
        }

        protected override void LoadUI()
        {
            LoadControl();
        }

        protected virtual void LoadControl()
        {
            _Cell = new CellControl();
            Panel_Main.Controls.Add(_Cell);
            _Cell.Dock = DockStyle.Fill;
        }

        protected override void LoadTool()
        {
            // Each button's Tag matches a case in InvokeMessage.
            ToolStripButton tool = new ToolStripButton();
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tool.Text = "导出到EXCEL";
            tool.ToolTipText = "导出到EXCEL";
            tool.Image = IcoResource.SaveOut;
            tool.Tag = "@SAVEOUT";
            tool.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(tool);

            tool = new ToolStripButton();
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tool.Text = "打印";
            tool.ToolTipText = "打印表单";
            tool.Image = IcoResource.Print;
            tool.Tag = "@PRINT";
            tool.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(tool);
            tool = new ToolStripButton();
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tool.Text = "打印预览";
            tool.ToolTipText = "打印预览";
            tool.Image = IcoResource.select;
            tool.Tag = "@PRINTPREVIEW";
            tool.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());
            tool = new ToolStripButton();
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tool.Text = "确定";
            tool.ToolTipText = "确定";
            tool.Image = IcoResource.Property;
            tool.Tag = "@OK";
            tool.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(tool);

            tool = new ToolStripButton();
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tool.Text = "取消";
            tool.ToolTipText = "取消";
            tool.Image = IcoResource.del;
            tool.Tag = "@CANCEL";
            tool.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(tool);
        }

        public override object InvokeMessage(CyrotoMessage Message)
        {
            switch (Message.TypeFlag)
            {
                case "@SAVEOUT":
                    SaveOut();
                    break;
                case "@PRINTPREVIEW":
                    PrintPreview();
                    break;
                case "@PRINT":
                    Print();
                    break;
                case "@OK":
                    OK_Click();
                    break;
                case "@CANCEL":
                    Cancel_Click();
                    break;
            }
            // Returns the TypeFlag whether or not a case matched; unknown flags do nothing.
            return Message.TypeFlag;
        }

        /// <summary>
        /// 导出到Excel
        /// </summary>
        protected virtual void SaveOut()
        {
            this.Cell.SaveExcel();
        }

        public virtual void BindData(System.Data.DataTable t)
        {
            // Sheet row 0 is the header, so data row i lands on sheet row i+1. A table of 3 rows
            // and 2 columns gives a sheet of 4 rows and 2 columns, and an empty table leaves only
            // the header row.
            this.Cell.CellActiveSheet.ColumnCount = t.Columns.Count;
            this.Cell.CellActiveSheet.RowCount = t.Rows.Count+1;
            for (int i = 0; i < t.Rows.Count; i++)
            {
                BindArgs arg = new BindArgs();
                arg.Sheet = this.Cell.CellActiveSheet;
                arg.RowIndex = i+1;
                arg.ColumnIndex = -1;
                arg.r = t.Rows[i];
                for (int j = 0; j < t.Columns.Count; j++)
                {
                    this.Cell.CellActiveSheet.Cells[i+1, j].CellType = new FarPoint.Win.Spread.CellType.TextCellType();
                    // Values go in as plain text via ToString.
                    this.Cell.CellActiveSheet.Cells[i+1, j].Text = t.Rows[i][j].ToString();
                    
                }
                // The event fires once per row with ColumnIndex -1, after that row's cells are
                // written, so any cell type or text a handler sets in that row stays. Value is
                // left unset.
                OnDataBinding(this, arg);
            }
            for (int j = 0; j < this.Cell.CellActiveSheet.ColumnCount; j++)
            {
                // The header shows the Caption, while the Tag keeps the ColumnName for FindColumn.
                this.Cell.CellActiveSheet.Cells[0, j].Text = t.Columns[j].Caption;
                this.Cell.CellActiveSheet.Columns[j].Tag = t.Columns[j].ColumnName;
                this.Cell.CellActiveSheet.Cells[0, j].Font = new Font("宋体", 10, FontStyle.Bold);
                
            }
        }


        /// <summary>
        /// 根据列名查找列
        /// </summary>
        /// <param name="ColName">列名</param>
        /// <returns>列索引，未找到返回-1</returns>
        public int FindColumn(string ColName)
        {
            // Returns the first column whose Tag text equals ColName exactly, or -1; columns
            // without a Tag are skipped.
            for (int i = 0; i < this.Cell.CellActiveSheet.ColumnCount; i++)
            {
                if (this.Cell.CellActiveSheet.Columns[i].Tag != null &&
                    this.Cell.CellActiveSheet.Columns[i].Tag.ToString() == ColName)
                {
                    return i;
               }
            }
            return -1;
        }


        /// <summary>
        /// 打印
        /// </summary>
        public virtual void Print()
        {
            this.Cell.Print();
        }
        /// <summary>
        /// 打印预览
        /// </summary>
        public virtual void PrintPreview()
        {
            this.Cell.PrintPreview();
        }

        public override void Show()
        {
            base.Show();
            // The title is set after base.Show.
            Text = "表单打印";
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SheetDesignControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SheetDesignControl";
            this.Size = new System.Drawing.Size(541, 347);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 数据绑定事件
    /// </summary>
    public delegate void DataBindingHandler(object sender, BindArgs e);

    /// <summary>
    /// Data passed to DataBinding handlers: the target sheet, the sheet row (the data index plus
    /// one), the column (-1 from BindData) and the source row.
    /// </summary>
    public class BindArgs : EventArgs
    {
        public SheetView Sheet;
        public int RowIndex;
        public int ColumnIndex; 

        public DataRow r;
        
        /// <summary>
        /// BindData does not assign Value.
        /// </summary>
        public object Value;
    }
}
