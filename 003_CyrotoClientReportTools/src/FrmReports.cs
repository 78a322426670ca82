/*
 * Hosts a cell editor inside the docked view panel and fills it from a stored template when the
 * window loads. The constructor subscribes the Load handler. That handler first creates and docks
 * the editor, and only then queries the template table through the remote agent, so the editor
 * exists before its data is assigned. If the query yields no table or no rows, the editor stays as
 * created.
 */
using System;
using System.Windows.Forms;
using Cyroto.Services;
using Cyroto.Client.BizUI;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using System.Data;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using Cyroto.Client.ReportTools;
namespace Cyroto.Client.ReportTools
{
    public class FrmReports : N2DogDockBase
    {
        /// <summary>
        /// Created in LoadCell rather than in InitializeComponent, so it is null until the Load
        /// event fires.
        /// </summary>
        CellControl cellControl1; 
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private System.ComponentModel.IContainer components = null;

        public FrmReports()
        {
            InitializeComponent();
            this.GUID = "B3E1C7A2-5D4F-4a8e-9C61-2F7D0E8A4B15";
            this.Load += new EventHandler(FrmReports_Load);
        }

        void FrmReports_Load(object sender, EventArgs e)
        {
            LoadCell();

            string dllName = "Cyroto.BO.BOBase.dll";
            string ClassName = "GetDataTable";
            DataTable data;
            // The remote call names a library and a method and passes the SQL as its only
            // argument; any result that is not a DataTable becomes null through the as cast.
            data = Agent.CallService(dllName, ClassName, new object[] { "select * from  SYS_CELLMOD where FLAGER='t1'" }) as DataTable;
            if (data == null || data.Rows.Count <= 0)
            {
                return;
            }                  

            // When several rows match, only the first is read; a DBNull or non-binary column value
            // gives null here.
            byte[] cellByte = data.Rows[0]["EXPRESSION"] as byte[];
            cellControl1.CellData = cellByte;
        }

        private void LoadCell()
        {
            cellControl1 = new CellControl();
            MessageBox.Show(cellControl1.CellActiveSheet.Rows.Count.ToString());
            pnlViewHost.Controls.Add(cellControl1);            
            cellControl1.Dock = DockStyle.Fill;
        }


        private void edit_Fml_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

        }

        private void cellControl1_ToolItemClicked(object sender, CellControl.ToolItemEventAgers e)
        {

        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer; the base class then releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }




}
