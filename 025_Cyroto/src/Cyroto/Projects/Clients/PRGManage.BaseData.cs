/*
 * Builds table lists for a loader window and hands them over for upload, export to a file or full
 * backup, and opens the same loader to import or restore from a file. Each list maps a table name
 * to a TableProperty holding the same ID condition and an empty long-data column list. The base
 * data set has eleven tables covering permissions, departments, roles, users and staff, and the
 * full backup adds seven project item and plan tables. Every action creates its own
 * UpDownLoaderUI, calls one loader method on it and then shows it, so no state passes between
 * actions. Dispose releases the designer components before the base control.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Bases;

using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;

using Cyroto.Controls;

using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.CardInputDesigner;
using Cyroto.Client.InputItems;


using Cyroto.Service;

using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid;

using FarPoint.Excel;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;


using C1.Win.C1FlexGrid;

using Cyroto.Services;


namespace Cyroto.Projects.Clients
{
    /// <summary>
    /// PRGManage 的摘要说明。
    /// </summary>
    public partial class PRGManage : ControlStandard
    {
        /// <summary>
        /// Uploads the eleven base tables. The dictionary is filled in a fixed insertion order and
        /// passed to UpLoad with true as its second argument. ImportDataFromFile also receives
        /// true, in BaseDataIn and AllRestore, while both exports pass false, false.
        /// </summary>
        void BaseDataUp()
        {
            //基础数据上传
            Dictionary<string, TableProperty> tablesProperty = new Dictionary<string, TableProperty>();
            TableProperty tp;
            // A new TableProperty and a new list are made for every table because the dictionary
            // stores references. Reusing one instance would leave every key pointing at the same
            // object, so a later change to one table's settings would apply to all of them.
            tp = new TableProperty();
            List<string> LongDataColumns = new List<string>();
            // Every table in this file gets this exact condition text. To change one table, edit
            // only its own entry; because the instances are separate, the others stay as they are.
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            // Dictionary.Add throws ArgumentException if a table name is added twice, so each name
            // may appear only once per list.
            tablesProperty.Add("SYS_ASSEMBLYAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_TREEAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ACTIONAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_BIZCONFLICT", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROWAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_DEP_BASEINFO", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_DEP_POSITION", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROLES", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_USERS", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROLETYPE", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_PSN_BASEINFO", tp);
            // The loader receives its table list through UpLoad before Show is called. Each call
            // creates a fresh loader, so two calls give two independent windows.
            UpDownLoaderUI upDownLoader = new UpDownLoaderUI();
            upDownLoader.UpLoad(tablesProperty, true);
            upDownLoader.Show();
        }

        /// <summary>
        /// Import takes no table list, so which tables get written is decided by the chosen file
        /// and the loader, not by anything built in this class.
        /// </summary>
        void BaseDataIn()
        {
            UpDownLoaderUI upDownLoader = new UpDownLoaderUI();
            upDownLoader.ImportDataFromFile(true);
            upDownLoader.Show();
        }

        /// <summary>
        /// Exports the same eleven tables as BaseDataUp with identical conditions. A table added to
        /// one list has to be added to the other by hand to keep upload and export matching.
        /// </summary>
        void BaseDataOut()
        {
            Dictionary<string, TableProperty> tablesProperty = new Dictionary<string, TableProperty>();
            TableProperty tp;
            tp = new TableProperty();
            List<string> LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ASSEMBLYAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_TREEAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ACTIONAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_BIZCONFLICT", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROWAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_DEP_BASEINFO", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_DEP_POSITION", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROLES", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_USERS", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROLETYPE", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_PSN_BASEINFO", tp);
            UpDownLoaderUI upDownLoader = new UpDownLoaderUI();
            // Both flags are false here and in AllBackup, so a base-data export and a full backup
            // differ only in their table lists.
            upDownLoader.ExportDataToFile(tablesProperty, false, false);
            upDownLoader.Show();
        }


        /// <summary>
        /// Runs exactly the same calls as BaseDataIn, with the same true flag, so a full restore
        /// and a base-data import differ only in the file the user picks.
        /// </summary>
        void AllRestore()
        {
            UpDownLoaderUI upDownLoader = new UpDownLoaderUI();
            upDownLoader.ImportDataFromFile(true);
            upDownLoader.Show();
        }

        /// <summary>
        /// Builds eighteen entries: the eleven base tables in the same order as BaseDataOut, then
        /// seven more tables starting at BIZ_CDR_PRJITEM, each with the same condition and an empty
        /// long-data list.
        /// </summary>
        void AllBackup()
        {
            Dictionary<string, TableProperty> tablesProperty = new Dictionary<string, TableProperty>();
            TableProperty tp;
            tp = new TableProperty();
            List<string> LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ASSEMBLYAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_TREEAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ACTIONAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_BIZCONFLICT", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROWAUTH", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_DEP_BASEINFO", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_DEP_POSITION", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROLES", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_USERS", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("SYS_ROLETYPE", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_PSN_BASEINFO", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_CDR_PRJITEM", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_CDR_PRJITEMS", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_MSP_SUBSCT", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_PRG_PARTLIST", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_PRG_PLANMAIN", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_PRG_MPLAN", tp);
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            tablesProperty.Add("BIZ_PRG_PRG", tp);
            // The export call and flags match BaseDataOut, so the backup differs from a base-data
            // export only by the seven extra tables.
            UpDownLoaderUI upDownLoader = new UpDownLoaderUI();
            upDownLoader.ExportDataToFile(tablesProperty, false, false);
            upDownLoader.Show();
        }

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup runs only when disposing is true, which is the case for a Dispose
			// call from code rather than from a finalizer. The components container is then
			// disposed together with whatever it holds.
			if( disposing )
			{
				// The null check avoids a NullReferenceException when no components container was
				// created.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// base.Dispose runs in both cases and runs last, so the base control is torn down
			// after this control's own components.
			base.Dispose( disposing );
		}

        #region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.TipAppearance tipAppearance1 = new FarPoint.Win.Spread.TipAppearance();
            this.Panel_Tree = new System.Windows.Forms.Panel();
            this.Spread_Report = new FarPoint.Win.Spread.FpSpread();
            this.Spread_Report_Sheet = new FarPoint.Win.Spread.SheetView();
            this.Grid_PRGDetail = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid_PRGInput = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Grid_SubPlan = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.TreeView_List = new System.Windows.Forms.TreeView();
            this.Panel_Edit = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.Grid_CheckInput = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Panel_Main.SuspendLayout();
            this.Panel_Tree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Spread_Report)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Spread_Report_Sheet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_PRGDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_PRGInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_SubPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_CheckInput)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.splitter1);
            this.Panel_Main.Controls.Add(this.Panel_Edit);
            this.Panel_Main.Controls.Add(this.Panel_Tree);
            this.Panel_Main.Size = new System.Drawing.Size(544, 360);
            // 
            // Panel_Tree
            // 
            this.Panel_Tree.Controls.Add(this.Grid_CheckInput);
            this.Panel_Tree.Controls.Add(this.Spread_Report);
            this.Panel_Tree.Controls.Add(this.Grid_PRGDetail);
            this.Panel_Tree.Controls.Add(this.Grid_PRGInput);
            this.Panel_Tree.Controls.Add(this.Grid_SubPlan);
            this.Panel_Tree.Controls.Add(this.TreeView_List);
            this.Panel_Tree.Dock = System.Windows.Forms.DockStyle.Right;
            this.Panel_Tree.Location = new System.Drawing.Point(318, 0);
            this.Panel_Tree.Name = "Panel_Tree";
            this.Panel_Tree.Size = new System.Drawing.Size(226, 360);
            this.Panel_Tree.TabIndex = 1;
            // 
            // Spread_Report
            // 
            this.Spread_Report.About = "3.0.2003.2005";
            this.Spread_Report.AccessibleDescription = "";
            this.Spread_Report.Location = new System.Drawing.Point(126, 309);
            this.Spread_Report.Name = "Spread_Report";
            this.Spread_Report.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.Spread_Report_Sheet});
            this.Spread_Report.Size = new System.Drawing.Size(48, 35);
            this.Spread_Report.TabIndex = 0;
            tipAppearance1.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            tipAppearance1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.Spread_Report.TextTipAppearance = tipAppearance1;
            this.Spread_Report.Visible = false;
            // 
            // Spread_Report_Sheet
            // 
            this.Spread_Report_Sheet.Reset();
            this.Spread_Report_Sheet.SheetName = "Sheet1";
            // 
            // Grid_PRGDetail
            // 
            this.Grid_PRGDetail.ColumnInfo = "13,1,0,0,0,80,Columns:";
            this.Grid_PRGDetail.Location = new System.Drawing.Point(93, 316);
            this.Grid_PRGDetail.Name = "Grid_PRGDetail";
            this.Grid_PRGDetail.Rows.DefaultSize = 18;
            this.Grid_PRGDetail.Size = new System.Drawing.Size(27, 28);
            this.Grid_PRGDetail.TabIndex = 3;
            this.Grid_PRGDetail.Visible = false;
            // 
            // Grid_PRGInput
            // 
            this.Grid_PRGInput.ColumnInfo = "13,1,0,0,0,80,Columns:";
            this.Grid_PRGInput.Location = new System.Drawing.Point(50, 316);
            this.Grid_PRGInput.Name = "Grid_PRGInput";
            this.Grid_PRGInput.Rows.DefaultSize = 18;
            this.Grid_PRGInput.Size = new System.Drawing.Size(27, 28);
            this.Grid_PRGInput.TabIndex = 2;
            this.Grid_PRGInput.Visible = false;
            // 
            // Grid_SubPlan
            // 
            this.Grid_SubPlan.ColumnInfo = "13,1,0,0,0,80,Columns:";
            this.Grid_SubPlan.Location = new System.Drawing.Point(6, 316);
            this.Grid_SubPlan.Name = "Grid_SubPlan";
            this.Grid_SubPlan.Rows.DefaultSize = 18;
            this.Grid_SubPlan.Size = new System.Drawing.Size(27, 28);
            this.Grid_SubPlan.TabIndex = 1;
            this.Grid_SubPlan.Visible = false;
            // 
            // TreeView_List
            // 
            this.TreeView_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView_List.Location = new System.Drawing.Point(0, 0);
            this.TreeView_List.Name = "TreeView_List";
            this.TreeView_List.Size = new System.Drawing.Size(226, 360);
            this.TreeView_List.TabIndex = 0;
            // 
            // Panel_Edit
            // 
            this.Panel_Edit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_Edit.Location = new System.Drawing.Point(0, 0);
            this.Panel_Edit.Name = "Panel_Edit";
            this.Panel_Edit.Size = new System.Drawing.Size(318, 360);
            this.Panel_Edit.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(315, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 360);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // Grid_CheckInput
            // 
            this.Grid_CheckInput.ColumnInfo = "13,1,0,0,0,80,Columns:";
            this.Grid_CheckInput.Location = new System.Drawing.Point(180, 316);
            this.Grid_CheckInput.Name = "Grid_CheckInput";
            this.Grid_CheckInput.Rows.DefaultSize = 18;
            this.Grid_CheckInput.Size = new System.Drawing.Size(27, 28);
            this.Grid_CheckInput.TabIndex = 4;
            this.Grid_CheckInput.Visible = false;
            // 
            // PRGManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PRGManage";
            this.Size = new System.Drawing.Size(544, 409);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.Panel_Tree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Spread_Report)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Spread_Report_Sheet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_PRGDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_PRGInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_SubPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_CheckInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
