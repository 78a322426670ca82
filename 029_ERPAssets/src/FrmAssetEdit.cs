/*
 * Edits one fixed-asset card on a tabbed form. The tabs are a free-layout header sheet, four
 * detail grids (depreciation, changes, overhaul, attachments) and a photo tab. The two-argument
 * constructor sets the static ASSETSControl.ID and fills every tab from its data-control object;
 * cell edits then set a dirty flag per grid. Save writes only the dirty sections. It uses the
 * SetValueTo* builders, which make fresh rows, while IsEited is false, and the Edit* builders,
 * which merge by row position, once it is true. Clicking a detail row records that row's stored ID
 * and grid index for the row-delete menus. The static ASSETSControl.ID is read by every load, save
 * and delete, and the static OfdepCode, OfdepName and IsComputation are read right after the
 * department and computation dialogs close.
 */
namespace ERPAssets
{
    using ERPAssets.BaseData;
    using Cyroto.Common.Encoder;
    using FarPoint.Win.Spread.CellType;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Each grid is paired with a data-control object, a dirty flag and a cached DataTable. Each
    /// detail grid also keeps the ID and row index of the last clicked stored row; these drive
    /// saving and row deletion.
    /// </summary>
    public class FrmAssetEdit : Form
    {
        /// <summary>
        /// Depreciation rows for the asset: fetched with GetAMORTIZESData, written with
        /// UpDataAmortizes, deleted one at a time with DeleteDataBYID.
        /// </summary>
        private AmortizesCalculation Amortizes = null;
        /// <summary>
        /// Used for the header only: insert or update, the two department updates that follow, and
        /// storing the photo.
        /// </summary>
        private ASSETSControl Assetscontor = null;
        /// <summary>
        /// Set by any change on the header sheet. While it is false, save skips the header
        /// entirely, including the check that a department was chosen.
        /// </summary>
        private bool AssetsDirty = false;
        private ATTACHMENTControl AttachmentControl = null;
        private bool AttachmentDirty = false;
        /// <summary>
        /// Empty string means no stored attachment row is selected, so the row-delete menu does
        /// nothing; filled only by clicks on rows that exist in dt_Attachment.
        /// </summary>
        private string AttachmentID = "";
        /// <summary>
        /// Grid row index paired with AttachmentID, used to remove the same row from the grid when
        /// deleting.
        /// </summary>
        private int AttachmentIndex = 0;
        private bool AmortizesDirty = false;
        /// <summary>
        /// Stored ID of the last clicked depreciation row that has a counterpart in dt_Amortizes;
        /// cleared after a row delete.
        /// </summary>
        private string AmortizesID = "";
        private int AmortizesIndex = 0;
        private CHANGESControl ChangsControl = null;
        private bool ChangsDirty = false;
        /// <summary>
        /// Stored ID of the last clicked change row that has a counterpart in dt_Changs; cleared
        /// after a row delete.
        /// </summary>
        private string ChangsID = "";
        private int ChangsIndex = 0;
        private MAINTAINControl MaintainControl = null;
        private bool MaintainDirty = false;
        private IContainer components = null;
        /// <summary>
        /// Result of GetASSETSData; only row 0 is ever read.
        /// </summary>
        private DataTable dt_Assets = null;
        private DataTable dt_Attachment = null;
        /// <summary>
        /// Cached detail tables, loaded when the card opens and refetched after a single-row
        /// delete. Click handlers use them to map a grid row position to a stored row ID.
        /// </summary>
        private DataTable dt_Amortizes = null;
        private DataTable dt_Changs = null;
        private DataTable dt_Maintain = null;
        private Button button1;
        private Button button2;
        private ContextMenuStrip contextMenuStrip1;
        private ContextMenuStrip contextMenuStrip2;
        private ContextMenuStrip contextMenuStrip3;
        private ContextMenuStrip contextMenuStrip4;
        /// <summary>
        /// Shared by all four detail grids. ExchangesEmptyRows sets it when an edit lands directly
        /// below a completely empty row. The next CellChanged on any detail grid then shows the
        /// in-order prompt and clears the flag instead of running the check again.
        /// </summary>
        private bool Ismove = false;
        /// <summary>
        /// False means save generates a new asset ID and uses the SetValueTo* builders. It becomes
        /// true from the editing constructor or after the first successful header insert.
        /// </summary>
        private bool IsEited = false;
        /// <summary>
        /// Public and static; read right after the AutoComputation dialog closes to decide whether
        /// the empty amount cell is filled with a computed value.
        /// </summary>
        public static bool IsComputation = false;
        /// <summary>
        /// Static backing fields, so values persist across all instances of the form and between
        /// dialog openings.
        /// </summary>
        private static string _OfdepCode;
        private static string _OfdepName;
        /// <summary>
        /// The picture currently shown; save passes it to UpdataImage, and it is null after the
        /// delete button is used.
        /// </summary>
        private System.Drawing.Image Img;
        private FarPoint.Win.Spread.FpSpread fpSpread1;
        private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpSpread2;
        private FarPoint.Win.Spread.SheetView fpSpread2_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpSpread3;
        private FarPoint.Win.Spread.SheetView fpSpread3_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpSpread4;
        private FarPoint.Win.Spread.SheetView fpSpread4_Sheet1;
        private FarPoint.Win.Spread.FpSpread fpSpread5;
        private FarPoint.Win.Spread.SheetView fpSpread5_Sheet1;
        /// <summary>
        /// Stored ID of the last clicked overhaul row that has a counterpart in dt_Maintain;
        /// cleared after a row delete.
        /// </summary>
        private string MaintainID = "";
        private int MaintainIndex = 0;
        private PictureBox pictureBox1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton10;
        private ToolStripButton toolStripButton11;
        private ToolStripButton toolStripButton12;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStripButton toolStripButton8;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private ToolStripMenuItem 删除全部ToolStripMenuItem;
        private ToolStripMenuItem 删除全部ToolStripMenuItem1;
        private ToolStripMenuItem 删除全部数据ToolStripMenuItem;
        private ToolStripMenuItem 删除一行ToolStripMenuItem;
        private ToolStripMenuItem 删除一行ToolStripMenuItem1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem 全部删除ToolStripMenuItem;
        private TabPage tabPage6;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// New-card constructor. No data is loaded, so every grid starts blank and IsEited stays
        /// false until the first header save.
        /// </summary>
        public FrmAssetEdit()
        {
            this.InitializeComponent();
            this.IninDataClass();
            // ASSETSControl.ID is static and may still hold the ID of a card opened earlier.
            // Clearing it keeps delete-all and the image save from acting on that asset before
            // this card's header is saved.
            ASSETSControl.ID = "";
            // Writes today's date into the header, with year, month and day markers between the
            // numbers.
            this.fpSpread1.Sheets[0].Cells[1, 7].Text = DateTime.Now.ToString("yyyy 年 MM 月 dd 日");
        }

        /// <summary>
        /// Editing constructor. IsEite decides whether save merges into stored rows (true) or
        /// inserts new ones (false).
        /// </summary>
        public FrmAssetEdit(string ID, bool IsEite)
        {
            this.InitializeComponent();
            this.IninDataClass();
            // Must be set before LoadTableFullData, because every loader and the image query read
            // the static ID.
            ASSETSControl.ID = ID;
            this.IsEited = IsEite;
            this.LoadTableFullData();
            this.fpSpread1.Sheets[0].Cells[1, 7].Text = DateTime.Now.ToString("yyyy 年 MM 月 dd 日");
        }

        /// <summary>
        /// Read right after the Frmofdeptree dialog closes and copied into the department cell's
        /// Tag. Save requires that Tag to be non-null and sends it to UpdataOPDEP.
        /// </summary>
        public static string OfdepCode
        {
            get
            {
                return _OfdepCode;
            }
            set
            {
                _OfdepCode = value;
            }
        }

        /// <summary>
        /// Read right after the Frmofdeptree dialog closes and copied into the text of department
        /// cell (6,1), which save requires to be non-empty.
        /// </summary>
        public static string OfdepName
        {
            get
            {
                return _OfdepName;
            }
            set
            {
                _OfdepName = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads a picture chosen from disk into the photo tab. FilterIndex is 1-based, so 2
        /// preselects the bmp filter. Image.FromFile keeps the file open until the image is
        /// disposed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = @"c:\";
            dialog.Filter = "jpg files (*.jpg)|*.jpg|bmp files (*.bmp)|*.bmp|Ico files (*.ico)|*.ico|gif files (*.gif)|*.gif|wmf files (*.wmf)|*.wmf|ALl files (*.*)|*.*";
            dialog.FilterIndex = 2;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The previous image is disposed before the new one is loaded so its file and GDI+
                // handle are released. Both branches end with Img and the picture box holding the
                // same new image.
                if (this.pictureBox1.Image != null)
                {
                    this.pictureBox1.Image.Dispose();
                    this.pictureBox1.Image = null;
                    this.Img = System.Drawing.Image.FromFile(dialog.FileName);
                    this.pictureBox1.Image = this.Img;
                }
                else
                {
                    this.Img = System.Drawing.Image.FromFile(dialog.FileName);
                    this.pictureBox1.Image = this.Img;
                }
            }
        }

        /// <summary>
        /// Clears the photo. With no image shown, Dispose throws on null and the empty catch
        /// swallows it. After this, save passes a null Img to UpdataImage.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                this.pictureBox1.Image.Dispose();
                this.pictureBox1.Image = null;
                this.Img = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns Money * 0.95 / 60 as text. Example: Money 1200 gives 1140 / 60 = 19, so "19".
        /// Used by the depreciation grid's auto-fill.
        /// </summary>
        private string ComputationAmortizes(double Money)
        {
            return ((Money * 0.95) / 60.0).ToString();
        }

        /// <summary>
        /// Counts whole 30-day blocks between the two dates and subtracts that many times (Money *
        /// 0.95 / 60) from Money. Example: Money 1200 and dates 90 days apart give i = 3, so 1200 -
        /// 19 * 3 = "1143". At i = 60 the result is 1200 - 1140 = "60"; from i = 61 on it is
        /// "0.00". DateTime.Parse throws on text it cannot read.
        /// </summary>
        private string ComputationAmortizes(string StartTime, string EndTime, double Money)
        {
            // Wrapping the tick counts in TimeSpans lets Subtract give the gap between the dates.
            // Duration makes it non-negative, so the argument order does not matter.
            TimeSpan ts1 = new TimeSpan(DateTime.Parse(StartTime).Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime.Parse(EndTime).Ticks);
            TimeSpan ts = ts1.Subtract(ts2).Duration();
            // Integer division drops partial blocks. For example, 29 days gives 0, so the full
            // Money comes back, and 59 days gives 1.
            int i = ts.Days / 30;
            if (i <= 60)
            {
                double d = Money - (((Money * 0.95) / 60.0) * i);
                return d.ToString();
            }
            return "0.00";
        }

        /// <summary>
        /// Merges the depreciation sheet into the stored rows for this asset. Sheet rows map to
        /// table rows by position. A sheet row past the end of the table is appended as a new row
        /// with a fresh Guid instead. On existing rows, an emptied date or
        /// amount cell keeps the stored value; on new rows those columns are not assigned.
        /// </summary>
        private System.Data.DataTable EditAmortizes()
        {
            // Reads the stored rows again instead of reusing dt_Amortizes. Stored rows beyond the
            // grid's row count stay in the returned table as fetched.
            System.Data.DataTable dt = this.Amortizes.GetAMORTIZESData(ASSETSControl.ID);
            for (int i = 0; i < this.fpSpread5.Sheets[0].NonEmptyRowCount; i++)
            {
                if (i >= dt.Rows.Count)
                {
                    System.Data.DataRow row = dt.NewRow();
                    row["ID"] = Guid.NewGuid();
                    row["ASSETSID"] = ASSETSControl.ID;
                    if (this.fpSpread5.Sheets[0].Cells[i, 0].Text != "")
                    {
                        row["STARTIME"] = this.fpSpread5.Sheets[0].Cells[i, 0].Text;
                    }
                    if (this.fpSpread5.Sheets[0].Cells[i, 1].Text != "")
                    {
                        row["ENDTIME"] = this.fpSpread5.Sheets[0].Cells[i, 1].Text;
                    }
                    row["AMORTIZESTYPE"] = this.fpSpread5.Sheets[0].Cells[i, 2].Text;
                    row["NEWDEGREE"] = this.fpSpread5.Sheets[0].Cells[i, 3].Text;
                    if (this.fpSpread5.Sheets[0].Cells[i, 4].Text != "")
                    {
                        row["AMORTIZESAMOUNT"] = this.fpSpread5.Sheets[0].Cells[i, 4].Text;
                    }
                    row["NOTE"] = this.fpSpread5.Sheets[0].Cells[i, 5].Text;
                    dt.Rows.Add(row);
                }
                else
                {
                    if (this.fpSpread5.Sheets[0].Cells[i, 0].Text != "")
                    {
                        dt.Rows[i]["STARTIME"] = this.fpSpread5.Sheets[0].Cells[i, 0].Text;
                    }
                    if (this.fpSpread5.Sheets[0].Cells[i, 1].Text != "")
                    {
                        dt.Rows[i]["ENDTIME"] = this.fpSpread5.Sheets[0].Cells[i, 1].Text;
                    }
                    dt.Rows[i]["AMORTIZESTYPE"] = this.fpSpread5.Sheets[0].Cells[i, 2].Text;
                    dt.Rows[i]["NEWDEGREE"] = this.fpSpread5.Sheets[0].Cells[i, 3].Text;
                    if (this.fpSpread5.Sheets[0].Cells[i, 4].Text != "")
                    {
                        dt.Rows[i]["AMORTIZESAMOUNT"] = this.fpSpread5.Sheets[0].Cells[i, 4].Text;
                    }
                    dt.Rows[i]["NOTE"] = this.fpSpread5.Sheets[0].Cells[i, 5].Text;
                }
            }
            return dt;
        }

        #region 修改
        /// <summary>
        /// Position merge for attachments. Every column of each matched row is overwritten with the
        /// cell text, empty text included, and SCTS is restamped with the current time on every
        /// save. Grid rows past the stored count become new rows with fresh Guids.
        /// </summary>
        private System.Data.DataTable EditAttachment()
        {
            // Fresh read at save time. Stored rows beyond the grid's row count are returned
            // unchanged.
            System.Data.DataTable dt = this.AttachmentControl.GetATTACHMENTData(ASSETSControl.ID);
            for (int i = 0; i < this.fpSpread2.Sheets[0].NonEmptyRowCount; i++)
            {
                if (i >= dt.Rows.Count)
                {
                    System.Data.DataRow row = dt.NewRow();
                    row["ID"] = Guid.NewGuid();
                    row["ASSETSID"] = ASSETSControl.ID;
                    row["UNITPRICE"] = this.fpSpread2.Sheets[0].Cells[i, 3].Text;
                    row["QUANTITY"] = this.fpSpread2.Sheets[0].Cells[i, 1].Text;
                    row["SCTS"] = DateTime.Now;
                    row["TOTALPRICE"] = this.fpSpread2.Sheets[0].Cells[i, 4].Text;
                    row["UNIT"] = this.fpSpread2.Sheets[0].Cells[i, 2].Text;
                    row["NAME"] = this.fpSpread2.Sheets[0].Cells[i, 0].Text;
                    row["NOTE"] = this.fpSpread2.Sheets[0].Cells[i, 5].Text;
                    dt.Rows.Add(row);
                }
                else
                {
                    dt.Rows[i]["UNITPRICE"] = this.fpSpread2.Sheets[0].Cells[i, 3].Text;
                    dt.Rows[i]["QUANTITY"] = this.fpSpread2.Sheets[0].Cells[i, 1].Text;
                    dt.Rows[i]["SCTS"] = DateTime.Now;
                    dt.Rows[i]["TOTALPRICE"] = this.fpSpread2.Sheets[0].Cells[i, 4].Text;
                    dt.Rows[i]["UNIT"] = this.fpSpread2.Sheets[0].Cells[i, 2].Text;
                    dt.Rows[i]["NAME"] = this.fpSpread2.Sheets[0].Cells[i, 0].Text;
                    dt.Rows[i]["NOTE"] = this.fpSpread2.Sheets[0].Cells[i, 5].Text;
                }
            }
            return dt;
        }

        /// <summary>
        /// Position merge for change records. MONEY goes through IsNull, so an empty cell stores 0
        /// and non-numeric text throws, which reaches save's catch. An empty date cell explicitly
        /// stores DBNull, so clearing a date clears it in storage, unlike the depreciation merge.
        /// </summary>
        private System.Data.DataTable EditChangs()
        {
            System.Data.DataTable dt = this.ChangsControl.GetCHANGESData(ASSETSControl.ID);
            for (int i = 0; i < this.fpSpread4.Sheets[0].NonEmptyRowCount; i++)
            {
                if (i >= dt.Rows.Count)
                {
                    System.Data.DataRow row = dt.NewRow();
                    row["ID"] = Guid.NewGuid();
                    row["ASSETSID"] = ASSETSControl.ID;
                    row["MONEY"] = this.IsNull(this.fpSpread4.Sheets[0].Cells[i, 2].Text);
                    if (this.fpSpread4.Sheets[0].Cells[i, 0].Text != "")
                    {
                        row["DATE"] = this.fpSpread4.Sheets[0].Cells[i, 0].Text;
                    }
                    else
                    {
                        row["DATE"] = DBNull.Value;
                    }
                    row["SCTS"] = DateTime.Now;
                    row["HANDLES"] = this.fpSpread4.Sheets[0].Cells[i, 3].Text;
                    row["TYPE"] = this.fpSpread4.Sheets[0].Cells[i, 1].Text;
                    row["CHANGEREASON"] = this.fpSpread4.Sheets[0].Cells[i, 4].Text;
                    row["ORIGINALDEP"] = this.fpSpread4.Sheets[0].Cells[i, 5].Text;
                    row["EXISTINGDEP"] = this.fpSpread4.Sheets[0].Cells[i, 6].Text;
                    dt.Rows.Add(row);
                }
                else
                {
                    dt.Rows[i]["MONEY"] = this.IsNull(this.fpSpread4.Sheets[0].Cells[i, 2].Text);
                    if (this.fpSpread4.Sheets[0].Cells[i, 0].Text != "")
                    {
                        dt.Rows[i]["DATE"] = this.fpSpread4.Sheets[0].Cells[i, 0].Text;
                    }
                    else
                    {
                        dt.Rows[i]["DATE"] = DBNull.Value;
                    }
                    dt.Rows[i]["SCTS"] = DateTime.Now;
                    dt.Rows[i]["HANDLES"] = this.fpSpread4.Sheets[0].Cells[i, 3].Text;
                    dt.Rows[i]["TYPE"] = this.fpSpread4.Sheets[0].Cells[i, 1].Text;
                    dt.Rows[i]["CHANGEREASON"] = this.fpSpread4.Sheets[0].Cells[i, 4].Text;
                    dt.Rows[i]["ORIGINALDEP"] = this.fpSpread4.Sheets[0].Cells[i, 5].Text;
                    dt.Rows[i]["EXISTINGDEP"] = this.fpSpread4.Sheets[0].Cells[i, 6].Text;
                }
            }
            return dt;
        }

        /// <summary>
        /// Position merge for overhaul records: column 0 is the date, 1 the reason, 2 the handler,
        /// 3 the acceptance and 4 the amount. An emptied date becomes DBNull on both new and
        /// existing rows, and SCTS is restamped each save.
        /// </summary>
        private System.Data.DataTable EditMaintain()
        {
            System.Data.DataTable dt = this.MaintainControl.GetMAINTAINData(ASSETSControl.ID);
            for (int i = 0; i < this.fpSpread3.Sheets[0].NonEmptyRowCount; i++)
            {
                if (i >= dt.Rows.Count)
                {
                    System.Data.DataRow row = dt.NewRow();
                    row["REASON"] = this.fpSpread3.Sheets[0].Cells[i, 1].Text;
                    row["MONEY"] = this.IsNull(this.fpSpread3.Sheets[0].Cells[i, 4].Text);
                    if (this.fpSpread3.Sheets[0].Cells[i, 0].Text != "")
                    {
                        row["DATE"] = this.fpSpread3.Sheets[0].Cells[i, 0].Text;
                    }
                    else
                    {
                        row["DATE"] = DBNull.Value;
                    }
                    row["SCTS"] = DateTime.Now;
                    row["HANDLE"] = this.fpSpread3.Sheets[0].Cells[i, 2].Text;
                    row["CHECKED"] = this.fpSpread3.Sheets[0].Cells[i, 3].Text;
                    row["ASSETSID"] = ASSETSControl.ID;
                    row["ID"] = Guid.NewGuid();
                    dt.Rows.Add(row);
                }
                else
                {
                    dt.Rows[i]["REASON"] = this.fpSpread3.Sheets[0].Cells[i, 1].Text;
                    dt.Rows[i]["MONEY"] = this.IsNull(this.fpSpread3.Sheets[0].Cells[i, 4].Text);
                    if (this.fpSpread3.Sheets[0].Cells[i, 0].Text != "")
                    {
                        dt.Rows[i]["DATE"] = this.fpSpread3.Sheets[0].Cells[i, 0].Text;
                    }
                    else
                    {
                        dt.Rows[i]["DATE"] = DBNull.Value;
                    }
                    dt.Rows[i]["SCTS"] = DateTime.Now;
                    dt.Rows[i]["HANDLE"] = this.fpSpread3.Sheets[0].Cells[i, 2].Text;
                    dt.Rows[i]["CHECKED"] = this.fpSpread3.Sheets[0].Cells[i, 3].Text;
                }
            }
            return dt;
        }
        #endregion

        /// <summary>
        /// Enforces row-by-row entry. After a change in RowIndex, it checks whether the row above
        /// is empty in every column. Row 0 is never checked. Example: with 6 columns, an edit in
        /// row 3 while row 2 is fully empty makes num reach 6 on the last column, so Ismove is set
        /// and the sheet's active cell, taken as the cell just edited, is cleared.
        /// </summary>
        private void ExchangesEmptyRows(FarPoint.Win.Spread.FpSpread sender, int RowIndex)
        {
            try
            {
                // Reset first, so a check that finds a filled row above leaves the flag false.
                this.Ismove = false;
                int num = 0;
                FarPoint.Win.Spread.FpSpread fpSpread = sender;
                if ((RowIndex != 0) && (fpSpread.Sheets[0].NonEmptyRowCount != 0))
                {
                    for (int i = 0; i < fpSpread.Sheets[0].ColumnCount; i++)
                    {
                        if (fpSpread.Sheets[0].Cells[RowIndex - 1, i].Text == "")
                        {
                            num++;
                        }
                        // Inside the loop, num can equal ColumnCount only at the last column, and
                        // only if every earlier cell was empty.
                        if (num == fpSpread.Sheets[0].ColumnCount)
                        {
                            this.Ismove = true;
                            fpSpread.Sheets[0].ActiveCell.Text = "";
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The header sheet has no ordering rule; any change just marks it for saving.
        /// </summary>
        private void FrmAssetEdit_CellChanged1(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
        {
            this.AssetsDirty = true;
        }

        /// <summary>
        /// The dirty flag is set even for the change that ExchangesEmptyRows itself makes when it
        /// clears a cell. Because Ismove is shared, a pending prompt from another grid is shown
        /// here.
        /// </summary>
        private void FrmAssetEdit_CellChanged2(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
        {
            this.AttachmentDirty = true;
            if (this.Ismove)
            {
                MessageBox.Show("请您顺序录入数据", "提示");
                this.Ismove = false;
            }
            else
            {
                this.ExchangesEmptyRows(this.fpSpread2, e.Row);
            }
        }

        /// <summary>
        /// Same ordering check as the attachment grid, applied to the overhaul grid, fpSpread3.
        /// </summary>
        private void FrmAssetEdit_CellChanged3(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
        {
            this.MaintainDirty = true;
            if (this.Ismove)
            {
                MessageBox.Show("请您顺序录入数据", "提示");
                this.Ismove = false;
            }
            else
            {
                this.ExchangesEmptyRows(this.fpSpread3, e.Row);
            }
        }

        /// <summary>
        /// Same ordering check applied to the change-record grid, fpSpread4.
        /// </summary>
        private void FrmAssetEdit_CellChanged4(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
        {
            this.ChangsDirty = true;
            if (this.Ismove)
            {
                MessageBox.Show("请您顺序录入数据", "提示");
                this.Ismove = false;
            }
            else
            {
                this.ExchangesEmptyRows(this.fpSpread4, e.Row);
            }
        }

        /// <summary>
        /// Same ordering check applied to the depreciation grid, fpSpread5.
        /// </summary>
        private void FrmAssetEdit_CellChanged5(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
        {
            this.AmortizesDirty = true;
            if (this.Ismove)
            {
                MessageBox.Show("请您顺序录入数据", "提示");
                this.Ismove = false;
            }
            else
            {
                this.ExchangesEmptyRows(this.fpSpread5, e.Row);
            }
        }

        /// <summary>
        /// Close from the toolbar raises this event, and the handler disposes the form directly.
        /// </summary>
        private void FrmAssetEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            base.Dispose();
        }

        /// <summary>
        /// Depreciation delete-all. It does nothing for a card whose header has no ID yet. After
        /// two Yes answers, it deletes every stored depreciation row for the asset through the
        /// static DeleteData, then removes the grid rows counted by NonEmptyRowCount.
        /// </summary>
        private void 全部删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ASSETSControl.ID != "")
            {
                DialogResult result = MessageBox.Show("是否删除此数据？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    DialogResult confirmation = MessageBox.Show("您确定要删除此数据吗？如果删除将无法恢复！", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (confirmation == DialogResult.Yes)
                    {
                        AmortizesCalculation.DeleteData(ASSETSControl.ID);
                        this.fpSpread5.Sheets[0].Rows.Remove(0, this.fpSpread5.Sheets[0].NonEmptyRowCount);
                        this.fpSpread5.Sheets[0].StartingRowNumber = 500;
                    }
                }
            }
        }

        /// <summary>
        /// Attachment delete-all, with the same two confirmations and the same empty-ID guard as
        /// the depreciation version. It works on fpSpread2 and ATTACHMENTControl.
        /// </summary>
        private void 删除全部ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (ASSETSControl.ID != "")
            {
                DialogResult result = MessageBox.Show("是否删除此数据？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    DialogResult confirmation = MessageBox.Show("您确定要删除此数据吗？如果删除将无法恢复！", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (confirmation == DialogResult.Yes)
                    {
                        ATTACHMENTControl.DeleteData(ASSETSControl.ID);
                        this.fpSpread2.Sheets[0].Rows.Remove(0, this.fpSpread2.Sheets[0].NonEmptyRowCount);
                        this.fpSpread2.Sheets[0].StartingRowNumber = 500;
                    }
                }
            }
        }

        /// <summary>
        /// Change-record delete-all on fpSpread4 through CHANGESControl.DeleteData, guarded by the
        /// asset ID and two confirmations.
        /// </summary>
        private void 删除全部ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ASSETSControl.ID != "")
            {
                DialogResult result = MessageBox.Show("是否删除此数据？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    DialogResult confirmation = MessageBox.Show("您确定要删除此数据吗？如果删除将无法恢复！", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (confirmation == DialogResult.Yes)
                    {
                        CHANGESControl.DeleteData(ASSETSControl.ID);
                        this.fpSpread4.Sheets[0].Rows.Remove(0, this.fpSpread4.Sheets[0].NonEmptyRowCount);
                        this.fpSpread4.Sheets[0].StartingRowNumber = 500;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected change row from the grid and from storage by ChangsID. Removing the
        /// grid row shifts every later row up one, and the old dt_Changs would still map those
        /// positions to the old IDs. That is why the table is refetched.
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ChangsID != "")
            {
                this.fpSpread4.Sheets[0].Rows[this.ChangsIndex].Remove();
                this.ChangsControl.DeleteDataBYID(this.ChangsID);
                this.ChangsID = "";
                this.dt_Changs = null;
                this.dt_Changs = this.ChangsControl.GetCHANGESData(ASSETSControl.ID);
            }
        }

        /// <summary>
        /// Single-row delete for overhaul records. It follows the change-row pattern, using
        /// MaintainIndex, MaintainID and a refetch of dt_Maintain.
        /// </summary>
        private void 删除一行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MaintainID != "")
            {
                this.fpSpread3.Sheets[0].Rows[this.MaintainIndex].Remove();
                this.MaintainControl.DeleteDataBYID(this.MaintainID);
                this.MaintainID = "";
                this.dt_Maintain = null;
                this.dt_Maintain = this.MaintainControl.GetMAINTAINData(ASSETSControl.ID);
            }
        }

        /// <summary>
        /// Single-row delete for attachments. It follows the change-row pattern, using
        /// AttachmentIndex, AttachmentID and a refetch of dt_Attachment.
        /// </summary>
        private void 删除一行ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.AttachmentID != "")
            {
                this.fpSpread2.Sheets[0].Rows[this.AttachmentIndex].Remove();
                this.AttachmentControl.DeleteDataBYID(this.AttachmentID);
                this.AttachmentID = "";
                this.dt_Attachment = null;
                this.dt_Attachment = this.AttachmentControl.GetATTACHMENTData(ASSETSControl.ID);
            }
        }

        /// <summary>
        /// Single-row delete for depreciation rows. It follows the change-row pattern, using
        /// AmortizesIndex, AmortizesID and a refetch of dt_Amortizes.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.AmortizesID != "")
            {
                this.fpSpread5.Sheets[0].Rows[this.AmortizesIndex].Remove();
                this.Amortizes.DeleteDataBYID(this.AmortizesID);
                this.AmortizesID = "";
                this.dt_Amortizes = null;
                this.dt_Amortizes = this.Amortizes.GetAMORTIZESData(ASSETSControl.ID);
            }
        }

        /// <summary>
        /// Overhaul delete-all on fpSpread3 through MAINTAINControl.DeleteData, guarded by the
        /// asset ID and two confirmations.
        /// </summary>
        private void 删除全部数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ASSETSControl.ID != "")
            {
                DialogResult result = MessageBox.Show("是否删除此数据？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    DialogResult confirmation = MessageBox.Show("您确定要删除此数据吗？如果删除将无法恢复！", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (confirmation == DialogResult.Yes)
                    {
                        MAINTAINControl.DeleteData(ASSETSControl.ID);
                        this.fpSpread3.Sheets[0].Rows.Remove(0, this.fpSpread3.Sheets[0].NonEmptyRowCount);
                        this.fpSpread3.Sheets[0].StartingRowNumber = 500;
                    }
                }
            }
        }

        /// <summary>
        /// Converts cell text to decimal: "" gives 0 and "12.5" gives 12.5. decimal.Parse uses the
        /// current culture and throws FormatException for text like " " or "abc". It throws
        /// ArgumentNullException for null, because null passes the != "" test.
        /// </summary>
        private decimal IsNull(string str)
        {
            if (str != "")
            {
                return decimal.Parse(str);
            }
            return 0.0M;
        }

        /// <summary>
        /// Double-clicking department cell (6,1) opens Frmofdeptree modally. Afterwards the static
        /// name and code are copied into the cell's text and Tag. Because they are static, whatever
        /// they held before the dialog, including a value from an earlier card, is copied if the
        /// dialog leaves them unchanged.
        /// </summary>
        private void fpSpread1_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if ((e.Row == 6) && (e.Column == 1))
            {
                Frmofdeptree frmofdeptree = new Frmofdeptree();
                frmofdeptree.StartPosition = FormStartPosition.CenterScreen;
                frmofdeptree.ShowDialog();
                if (OfdepName != null)
                {
                    this.fpSpread1.Sheets[0].Cells[6, 1].Text = OfdepName;
                }
                if (OfdepCode != null)
                {
                    this.fpSpread1.Sheets[0].Cells[6, 1].Tag = OfdepCode;
                }
            }
        }

        /// <summary>
        /// Selects a stored attachment row for deletion only when the clicked index exists in
        /// dt_Attachment. The highlight is applied for any row.
        /// </summary>
        private void fpSpread2_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if (this.dt_Attachment != null)
            {
                if (e.Row <= (this.dt_Attachment.Rows.Count - 1))
                {
                    this.AttachmentID = this.dt_Attachment.Rows[e.Row]["ID"].ToString();
                    this.AttachmentIndex = e.Row;
                }
            }
            this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
        }

        /// <summary>
        /// Same selection rule for overhaul rows, using dt_Maintain.
        /// </summary>
        private void fpSpread3_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if (this.dt_Maintain != null)
            {
                if (e.Row <= (this.dt_Maintain.Rows.Count - 1))
                {
                    this.MaintainID = this.dt_Maintain.Rows[e.Row]["ID"].ToString();
                    this.MaintainIndex = e.Row;
                }
            }
            this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
        }

        /// <summary>
        /// Auto-fills the net value. This runs only when the active cell is the empty column 2,
        /// header total (3,9) has text, and the row already holds data in another column. After
        /// AutoComputation closes, it needs both the header use date (5,5) and the row date.
        /// Example: total 1200 and dates 90 days apart fill "1143".
        /// </summary>
        private void fpSpread4_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // Tests the sheet's active cell, not e.Column, to decide whether the net-value column
            // was clicked.
            if (((this.fpSpread4.ActiveSheet.ActiveCell.Column.Index == 2) && (this.fpSpread4.ActiveSheet.ActiveCell.Text == string.Empty)) && (this.fpSpread1.Sheets[0].Cells[3, 9].Text != ""))
            {
                int activeRowIndex = this.fpSpread4.ActiveSheet.ActiveRowIndex;
                // An otherwise empty row is never auto-filled; its click only selects and
                // highlights the row.
                if ((((this.fpSpread4.Sheets[0].Cells[activeRowIndex, 0].Text != "") || (this.fpSpread4.Sheets[0].Cells[activeRowIndex, 1].Text != "")) || ((this.fpSpread4.Sheets[0].Cells[activeRowIndex, 3].Text != "") || (this.fpSpread4.Sheets[0].Cells[activeRowIndex, 4].Text != ""))) || ((this.fpSpread4.Sheets[0].Cells[activeRowIndex, 5].Text != "") || (this.fpSpread4.Sheets[0].Cells[activeRowIndex, 6].Text != "")))
                {
                    new AutoComputation().ShowDialog();
                    string text = this.fpSpread1.Sheets[0].Cells[3, 9].Text;
                    string useDate = this.fpSpread1.Sheets[0].Cells[5, 5].Text;
                    string rowDate = this.fpSpread4.ActiveSheet.Cells[e.Row, 0].Text;
                    // When either date is missing, the prompt is shown and both row selection and
                    // highlight are skipped for this click.
                    if (useDate == "")
                    {
                        MessageBox.Show("请您填写主表正确日期", "提示");
                    }
                    else if (rowDate == "")
                    {
                        MessageBox.Show("请您填写正确日期", "提示");
                    }
                    else
                    {
                        // The dialog's static result decides whether to write the computed value;
                        // either way the row is still selected below.
                        if (IsComputation)
                        {
                            this.fpSpread4.ActiveSheet.ActiveCell.Text = this.ComputationAmortizes(useDate, rowDate, Convert.ToDouble(text));
                        }
                        if (this.dt_Changs != null)
                        {
                            if (e.Row <= (this.dt_Changs.Rows.Count - 1))
                            {
                                this.ChangsID = this.dt_Changs.Rows[e.Row]["ID"].ToString();
                                this.ChangsIndex = e.Row;
                            }
                        }
                        this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
                    }
                }
                else
                {
                    if (this.dt_Changs != null)
                    {
                        if (e.Row <= (this.dt_Changs.Rows.Count - 1))
                        {
                            this.ChangsID = this.dt_Changs.Rows[e.Row]["ID"].ToString();
                            this.ChangsIndex = e.Row;
                        }
                    }
                    this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
                }
            }
            else
            {
                if (this.dt_Changs != null)
                {
                    if (e.Row <= (this.dt_Changs.Rows.Count - 1))
                    {
                        this.ChangsID = this.dt_Changs.Rows[e.Row]["ID"].ToString();
                        this.ChangsIndex = e.Row;
                    }
                }
                this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
            }
        }

        /// <summary>
        /// Auto-fills the depreciation amount (column 4) from header total (3,9) with the
        /// one-argument ComputationAmortizes, so no dates are needed. Example: total 1200 fills
        /// "19". Otherwise it only selects and highlights the clicked row.
        /// </summary>
        private void fpSpread5_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if (((this.fpSpread5.ActiveSheet.ActiveCell.Column.Index == 4) && (this.fpSpread5.ActiveSheet.ActiveCell.Text == string.Empty)) && (this.fpSpread1.Sheets[0].Cells[3, 9].Text != ""))
            {
                int activeRowIndex = this.fpSpread5.ActiveSheet.ActiveRowIndex;
                // Checks every column except the amount itself (0, 1, 2, 3 and 5). An empty row is
                // not auto-filled.
                if ((((this.fpSpread5.Sheets[0].Cells[activeRowIndex, 0].Text != "") || (this.fpSpread5.Sheets[0].Cells[activeRowIndex, 1].Text != "")) || ((this.fpSpread5.Sheets[0].Cells[activeRowIndex, 2].Text != "") || (this.fpSpread5.Sheets[0].Cells[activeRowIndex, 3].Text != ""))) || (this.fpSpread5.Sheets[0].Cells[activeRowIndex, 5].Text != ""))
                {
                    new AutoComputation().ShowDialog();
                    string str = this.fpSpread1.Sheets[0].Cells[3, 9].Text;
                    if (IsComputation)
                    {
                        this.fpSpread5.ActiveSheet.ActiveCell.Text = this.ComputationAmortizes(Convert.ToDouble(str));
                    }
                    if (this.dt_Amortizes != null)
                    {
                        if (e.Row <= (this.dt_Amortizes.Rows.Count - 1))
                        {
                            this.AmortizesID = this.dt_Amortizes.Rows[e.Row]["ID"].ToString();
                            this.AmortizesIndex = e.Row;
                        }
                    }
                    this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
                }
                else
                {
                    if (this.dt_Amortizes != null)
                    {
                        if (e.Row <= (this.dt_Amortizes.Rows.Count - 1))
                        {
                            this.AmortizesID = this.dt_Amortizes.Rows[e.Row]["ID"].ToString();
                            this.AmortizesIndex = e.Row;
                        }
                    }
                    this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
                }
            }
            else
            {
                if (this.dt_Amortizes != null)
                {
                    if (e.Row <= (this.dt_Amortizes.Rows.Count - 1))
                    {
                        this.AmortizesID = this.dt_Amortizes.Rows[e.Row]["ID"].ToString();
                        this.AmortizesIndex = e.Row;
                    }
                }
                this.SetRowsColor(sender as FarPoint.Win.Spread.FpSpread, e.Row);
            }
        }

        /// <summary>
        /// Builds the toolbar (print, preview, save, close, and first/previous/next/last tab) and
        /// six tabs in this order: header sheet, fpSpread5 depreciation, fpSpread4 changes,
        /// fpSpread3 overhaul, fpSpread2 attachments, and the photo. It wires CellClick and the
        /// context menus; CellChanged is wired in IninDataClass. The depreciation date columns get
        /// widths 1 and 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FrmAssetEdit));
            FarPoint.Win.Spread.TipAppearance tipAppearance8 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.ComplexBorder complexBorder20 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder21 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder22 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder23 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder24 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder25 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder26 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder27 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder28 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder29 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder30 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder31 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type2 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder32 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder33 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type3 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder34 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type4 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder35 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type5 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder36 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.Spread.CellType.NumberCellType cellType = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.ComplexBorder complexBorder37 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type6 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder38 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.Spread.CellType.NumberCellType type7 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.ComplexBorder complexBorder39 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.Spread.CellType.NumberCellType cellType2 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.ComplexBorder complexBorder40 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder41 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder42 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder43 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder44 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder45 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder46 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder47 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder48 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type8 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder49 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder50 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder51 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type9 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder52 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.Spread.CellType.NumberCellType cellType3 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.ComplexBorder complexBorder53 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.Spread.CellType.NumberCellType cellType4 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.ComplexBorder complexBorder54 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.Spread.CellType.NumberCellType cellType5 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.ComplexBorder complexBorder55 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.Spread.CellType.DateTimeCellType type11 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            FarPoint.Win.ComplexBorder complexBorder56 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder57 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder58 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder59 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder60 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type12 = new TextCellType();
            FarPoint.Win.ComplexBorder complexBorder61 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder62 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder63 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder64 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder65 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder66 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder67 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder68 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder69 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder70 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder71 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder72 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder73 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder74 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder75 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder76 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder77 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder78 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            FarPoint.Win.ComplexBorder complexBorder79 = new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.None), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat), new FarPoint.Win.ComplexBorderSide(FarPoint.Win.ComplexBorderSideStyle.Flat));
            TextCellType type13 = new TextCellType();
            FarPoint.Win.Spread.TipAppearance tipAppearance9 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.CellType.DateTimeCellType type14 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            FarPoint.Win.Spread.CellType.DateTimeCellType type15 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            FarPoint.Win.Spread.CellType.NumberCellType type16 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.TipAppearance tipAppearance10 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.CellType.DateTimeCellType type17 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            TextCellType type18 = new TextCellType();
            FarPoint.Win.Spread.CellType.NumberCellType type19 = new FarPoint.Win.Spread.CellType.NumberCellType();
            TextCellType type20 = new TextCellType();
            TextCellType type21 = new TextCellType();
            FarPoint.Win.Spread.TipAppearance tipAppearance11 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.CellType.DateTimeCellType type22 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            TextCellType type23 = new TextCellType();
            TextCellType type24 = new TextCellType();
            TextCellType type25 = new TextCellType();
            FarPoint.Win.Spread.CellType.NumberCellType type26 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.TipAppearance tipAppearance12 = new FarPoint.Win.Spread.TipAppearance();
            TextCellType type27 = new TextCellType();
            FarPoint.Win.Spread.CellType.NumberCellType type28 = new FarPoint.Win.Spread.CellType.NumberCellType();
            TextCellType type29 = new TextCellType();
            TextCellType type30 = new TextCellType();
            TextCellType type31 = new TextCellType();
            TextCellType type32 = new TextCellType();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton5 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton6 = new ToolStripButton();
            this.toolStripButton12 = new ToolStripButton();
            this.toolStripButton11 = new ToolStripButton();
            this.toolStripButton10 = new ToolStripButton();
            this.toolStripButton8 = new ToolStripButton();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.fpSpread1 = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.tabPage2 = new TabPage();
            this.fpSpread5 = new FarPoint.Win.Spread.FpSpread();
            this.contextMenuStrip4 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.全部删除ToolStripMenuItem = new ToolStripMenuItem();
            this.fpSpread5_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.tabPage3 = new TabPage();
            this.fpSpread4 = new FarPoint.Win.Spread.FpSpread();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new ToolStripMenuItem();
            this.删除全部ToolStripMenuItem = new ToolStripMenuItem();
            this.fpSpread4_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.tabPage4 = new TabPage();
            this.fpSpread3 = new FarPoint.Win.Spread.FpSpread();
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.删除一行ToolStripMenuItem = new ToolStripMenuItem();
            this.删除全部数据ToolStripMenuItem = new ToolStripMenuItem();
            this.fpSpread3_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.tabPage5 = new TabPage();
            this.fpSpread2 = new FarPoint.Win.Spread.FpSpread();
            this.contextMenuStrip3 = new ContextMenuStrip(this.components);
            this.删除一行ToolStripMenuItem1 = new ToolStripMenuItem();
            this.删除全部ToolStripMenuItem1 = new ToolStripMenuItem();
            this.fpSpread2_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.tabPage6 = new TabPage();
            this.button2 = new Button();
            this.button1 = new Button();
            this.pictureBox1 = new PictureBox();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.fpSpread1.BeginInit();
            this.fpSpread1_Sheet1.BeginInit();
            this.tabPage2.SuspendLayout();
            this.fpSpread5.BeginInit();
            this.contextMenuStrip4.SuspendLayout();
            this.fpSpread5_Sheet1.BeginInit();
            this.tabPage3.SuspendLayout();
            this.fpSpread4.BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.fpSpread4_Sheet1.BeginInit();
            this.tabPage4.SuspendLayout();
            this.fpSpread3.BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.fpSpread3_Sheet1.BeginInit();
            this.tabPage5.SuspendLayout();
            this.fpSpread2.BeginInit();
            this.contextMenuStrip3.SuspendLayout();
            this.fpSpread2_Sheet1.BeginInit();
            this.tabPage6.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton1, this.toolStripButton2, this.toolStripButton5, this.toolStripSeparator1, this.toolStripButton6, this.toolStripButton12, this.toolStripButton11, this.toolStripButton10, this.toolStripButton8 });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(916, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = (Image) manager.GetObject("toolStripButton1.Image");
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(35, 22);
            this.toolStripButton1.Text = "打印";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            this.toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Image = (Image) manager.GetObject("toolStripButton2.Image");
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(35, 22);
            this.toolStripButton2.Text = "预览";
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            this.toolStripButton5.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton5.Image = (Image) manager.GetObject("toolStripButton5.Image");
            this.toolStripButton5.ImageTransparentColor = Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new Size(35, 22);
            this.toolStripButton5.Text = "保存";
            this.toolStripButton5.Click += new EventHandler(this.toolStripButton5_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            this.toolStripButton6.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton6.Image = (Image) manager.GetObject("toolStripButton6.Image");
            this.toolStripButton6.ImageTransparentColor = Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new Size(35, 22);
            this.toolStripButton6.Text = "关闭";
            this.toolStripButton6.Click += new EventHandler(this.toolStripButton6_Click);
            this.toolStripButton12.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton12.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton12.Image = (Image) manager.GetObject("toolStripButton12.Image");
            this.toolStripButton12.ImageTransparentColor = Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new Size(35, 22);
            this.toolStripButton12.Text = "最后";
            this.toolStripButton12.Click += new EventHandler(this.toolStripButton12_Click);
            this.toolStripButton11.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton11.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton11.Image = (Image) manager.GetObject("toolStripButton11.Image");
            this.toolStripButton11.ImageTransparentColor = Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new Size(47, 22);
            this.toolStripButton11.Text = "下一个";
            this.toolStripButton11.Click += new EventHandler(this.toolStripButton11_Click);
            this.toolStripButton10.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton10.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton10.Image = (Image) manager.GetObject("toolStripButton10.Image");
            this.toolStripButton10.ImageTransparentColor = Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new Size(47, 22);
            this.toolStripButton10.Text = "上一个";
            this.toolStripButton10.Click += new EventHandler(this.toolStripButton10_Click);
            this.toolStripButton8.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton8.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton8.Image = (Image) manager.GetObject("toolStripButton8.Image");
            this.toolStripButton8.ImageTransparentColor = Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new Size(35, 22);
            this.toolStripButton8.Text = "最前";
            this.toolStripButton8.Click += new EventHandler(this.toolStripButton8_Click);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(916, 464);
            this.tabControl1.TabIndex = 2;
            this.tabPage1.Controls.Add(this.fpSpread1);
            this.tabPage1.Location = new Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(908, 439);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "基本情况";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.fpSpread1.About = "3.0.2003.2005";
            this.fpSpread1.AccessibleDescription = "fpSpread1, Sheet1, Row 0, Column 0, 固定资产卡片";
            this.fpSpread1.BackColor = SystemColors.Control;
            this.fpSpread1.Dock = DockStyle.Fill;
            this.fpSpread1.Location = new Point(3, 3);
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.RightToLeft = RightToLeft.No;
            this.fpSpread1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.fpSpread1_Sheet1 });
            this.fpSpread1.Size = new Size(902, 433);
            this.fpSpread1.TabIndex = 1;
            tipAppearance8.BackColor = SystemColors.Info;
            tipAppearance8.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            tipAppearance8.ForeColor = SystemColors.InfoText;
            this.fpSpread1.TextTipAppearance = tipAppearance8;
            this.fpSpread1.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread1_CellDoubleClick);
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.fpSpread1_Sheet1.RowCount = 497;
            this.fpSpread1_Sheet1.Cells.Get(0, 0).ColumnSpan = 10;
            this.fpSpread1_Sheet1.Cells.Get(0, 0).Font = new Font("SimSun", 14.25f, FontStyle.Bold | FontStyle.Underline);
            this.fpSpread1_Sheet1.Cells.Get(0, 0).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(0, 0).Value = "固定资产卡片";
            this.fpSpread1_Sheet1.Cells.Get(0, 0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Bottom;
            this.fpSpread1_Sheet1.Cells.Get(1, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(1, 0).Value = "资产编号：";
            this.fpSpread1_Sheet1.Cells.Get(1, 0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(1, 1).ColumnSpan = 3;
            this.fpSpread1_Sheet1.Cells.Get(1, 7).ColumnSpan = 3;
            this.fpSpread1_Sheet1.Cells.Get(1, 7).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(1, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            this.fpSpread1_Sheet1.Cells.Get(1, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Bottom;
            this.fpSpread1_Sheet1.Cells.Get(2, 0).Border = complexBorder20;
            type.Multiline = true;
            type.WordWrap = true;
            this.fpSpread1_Sheet1.Cells.Get(2, 0).CellType = type;
            this.fpSpread1_Sheet1.Cells.Get(2, 0).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 0).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 0).Locked = true;
            this.fpSpread1_Sheet1.Cells.Get(2, 0).RowSpan = 4;
            this.fpSpread1_Sheet1.Cells.Get(2, 0).Value = "资\r\n产\r\n说\r\n明\r\n右";
            this.fpSpread1_Sheet1.Cells.Get(2, 0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 1).Border = complexBorder21;
            this.fpSpread1_Sheet1.Cells.Get(2, 1).ColumnSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(2, 1).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 1).Value = "名称";
            this.fpSpread1_Sheet1.Cells.Get(2, 1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 2).Border = complexBorder22;
            this.fpSpread1_Sheet1.Cells.Get(2, 2).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 3).Border = complexBorder23;
            this.fpSpread1_Sheet1.Cells.Get(2, 3).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 3).Value = "厂牌";
            this.fpSpread1_Sheet1.Cells.Get(2, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 4).Border = complexBorder24;
            this.fpSpread1_Sheet1.Cells.Get(2, 4).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 4).Value = "型号";
            this.fpSpread1_Sheet1.Cells.Get(2, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 5).Border = complexBorder25;
            this.fpSpread1_Sheet1.Cells.Get(2, 5).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 5).Value = "规格";
            this.fpSpread1_Sheet1.Cells.Get(2, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 6).Border = complexBorder26;
            this.fpSpread1_Sheet1.Cells.Get(2, 6).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 6).Value = "数量";
            this.fpSpread1_Sheet1.Cells.Get(2, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 7).Border = complexBorder27;
            this.fpSpread1_Sheet1.Cells.Get(2, 7).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 7).Value = "单位";
            this.fpSpread1_Sheet1.Cells.Get(2, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 8).Border = complexBorder28;
            this.fpSpread1_Sheet1.Cells.Get(2, 8).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 8).Value = "单价（元）";
            this.fpSpread1_Sheet1.Cells.Get(2, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 9).Border = complexBorder29;
            this.fpSpread1_Sheet1.Cells.Get(2, 9).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(2, 9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(2, 9).Value = "总价（元）";
            this.fpSpread1_Sheet1.Cells.Get(2, 9).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(3, 0).Border = complexBorder30;
            this.fpSpread1_Sheet1.Cells.Get(3, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(3, 1).Border = complexBorder31;
            this.fpSpread1_Sheet1.Cells.Get(3, 1).CellType = type2;
            this.fpSpread1_Sheet1.Cells.Get(3, 1).ColumnSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(3, 2).Border = complexBorder32;
            this.fpSpread1_Sheet1.Cells.Get(3, 3).Border = complexBorder33;
            this.fpSpread1_Sheet1.Cells.Get(3, 3).CellType = type3;
            this.fpSpread1_Sheet1.Cells.Get(3, 4).Border = complexBorder34;
            this.fpSpread1_Sheet1.Cells.Get(3, 4).CellType = type4;
            this.fpSpread1_Sheet1.Cells.Get(3, 5).Border = complexBorder35;
            this.fpSpread1_Sheet1.Cells.Get(3, 5).CellType = type5;
            this.fpSpread1_Sheet1.Cells.Get(3, 6).Border = complexBorder36;
            this.fpSpread1_Sheet1.Cells.Get(3, 6).CellType = cellType;
            this.fpSpread1_Sheet1.Cells.Get(3, 7).Border = complexBorder37;
            this.fpSpread1_Sheet1.Cells.Get(3, 7).CellType = type6;
            this.fpSpread1_Sheet1.Cells.Get(3, 8).Border = complexBorder38;
            this.fpSpread1_Sheet1.Cells.Get(3, 8).CellType = type7;
            this.fpSpread1_Sheet1.Cells.Get(3, 9).Border = complexBorder39;
            this.fpSpread1_Sheet1.Cells.Get(3, 9).CellType = cellType2;
            this.fpSpread1_Sheet1.Cells.Get(4, 0).Border = complexBorder40;
            this.fpSpread1_Sheet1.Cells.Get(4, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(4, 1).Border = complexBorder41;
            this.fpSpread1_Sheet1.Cells.Get(4, 1).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(4, 1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 1).Value = "新旧程度";
            this.fpSpread1_Sheet1.Cells.Get(4, 1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 2).Border = complexBorder42;
            this.fpSpread1_Sheet1.Cells.Get(4, 2).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(4, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 2).Value = "耐用年限";
            this.fpSpread1_Sheet1.Cells.Get(4, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 3).Border = complexBorder43;
            this.fpSpread1_Sheet1.Cells.Get(4, 3).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(4, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 3).Value = "已用年限";
            this.fpSpread1_Sheet1.Cells.Get(4, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 4).Border = complexBorder44;
            this.fpSpread1_Sheet1.Cells.Get(4, 4).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(4, 4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 4).Value = "可用年限";
            this.fpSpread1_Sheet1.Cells.Get(4, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 5).Border = complexBorder45;
            this.fpSpread1_Sheet1.Cells.Get(4, 5).ColumnSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(4, 5).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(4, 5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 5).Value = "使用日期";
            this.fpSpread1_Sheet1.Cells.Get(4, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 6).Border = complexBorder46;
            this.fpSpread1_Sheet1.Cells.Get(4, 6).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(4, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 7).Border = complexBorder47;
            this.fpSpread1_Sheet1.Cells.Get(4, 7).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(4, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 7).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(4, 7).Value = "备注";
            this.fpSpread1_Sheet1.Cells.Get(4, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(4, 8).Border = complexBorder48;
            this.fpSpread1_Sheet1.Cells.Get(4, 8).CellType = type8;
            this.fpSpread1_Sheet1.Cells.Get(4, 8).ColumnSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(4, 8).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(4, 9).Border = complexBorder49;
            this.fpSpread1_Sheet1.Cells.Get(5, 0).Border = complexBorder50;
            this.fpSpread1_Sheet1.Cells.Get(5, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(5, 1).Border = complexBorder51;
            this.fpSpread1_Sheet1.Cells.Get(5, 1).CellType = type9;
            this.fpSpread1_Sheet1.Cells.Get(5, 2).Border = complexBorder52;
            this.fpSpread1_Sheet1.Cells.Get(5, 2).CellType = cellType3;
            this.fpSpread1_Sheet1.Cells.Get(5, 3).Border = complexBorder53;
            this.fpSpread1_Sheet1.Cells.Get(5, 3).CellType = cellType4;
            this.fpSpread1_Sheet1.Cells.Get(5, 4).Border = complexBorder54;
            this.fpSpread1_Sheet1.Cells.Get(5, 4).CellType = cellType5;
            this.fpSpread1_Sheet1.Cells.Get(5, 5).Border = complexBorder55;
            type11.Calendar = (Calendar) manager.GetObject("dateTimeCellType1.Calendar");
            type11.CalendarSurroundingDaysColor = SystemColors.GrayText;
            type11.DateDefault = new DateTime(2007, 10, 12, 14, 3, 35, 125);
            type11.TimeDefault = new DateTime(2007, 10, 12, 14, 3, 35, 125);
            this.fpSpread1_Sheet1.Cells.Get(5, 5).CellType = type11;
            this.fpSpread1_Sheet1.Cells.Get(5, 5).ColumnSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(5, 6).Border = complexBorder56;
            this.fpSpread1_Sheet1.Cells.Get(5, 7).Border = complexBorder57;
            this.fpSpread1_Sheet1.Cells.Get(5, 8).Border = complexBorder58;
            this.fpSpread1_Sheet1.Cells.Get(5, 9).Border = complexBorder59;
            this.fpSpread1_Sheet1.Cells.Get(6, 0).Border = complexBorder60;
            type12.Multiline = true;
            type12.WordWrap = true;
            this.fpSpread1_Sheet1.Cells.Get(6, 0).CellType = type12;
            this.fpSpread1_Sheet1.Cells.Get(6, 0).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(6, 0).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 0).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 0).Value = "主管部门";
            this.fpSpread1_Sheet1.Cells.Get(6, 0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 1).Border = complexBorder61;
            this.fpSpread1_Sheet1.Cells.Get(6, 1).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 2).Border = complexBorder62;
            this.fpSpread1_Sheet1.Cells.Get(6, 2).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(6, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 2).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 2).Value = "购置部门";
            this.fpSpread1_Sheet1.Cells.Get(6, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 3).Border = complexBorder63;
            this.fpSpread1_Sheet1.Cells.Get(6, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 3).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 4).Border = complexBorder64;
            this.fpSpread1_Sheet1.Cells.Get(6, 4).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(6, 4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 4).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 4).Value = "经手";
            this.fpSpread1_Sheet1.Cells.Get(6, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 5).Border = complexBorder65;
            this.fpSpread1_Sheet1.Cells.Get(6, 5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 5).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 6).Border = complexBorder66;
            this.fpSpread1_Sheet1.Cells.Get(6, 6).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(6, 6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 6).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 6).Value = "验收";
            this.fpSpread1_Sheet1.Cells.Get(6, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 7).Border = complexBorder67;
            this.fpSpread1_Sheet1.Cells.Get(6, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 7).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 8).Border = complexBorder68;
            this.fpSpread1_Sheet1.Cells.Get(6, 8).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(6, 8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 8).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 8).Value = "财务";
            this.fpSpread1_Sheet1.Cells.Get(6, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(6, 9).Border = complexBorder69;
            this.fpSpread1_Sheet1.Cells.Get(6, 9).RowSpan = 2;
            this.fpSpread1_Sheet1.Cells.Get(6, 9).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 0).Border = complexBorder70;
            this.fpSpread1_Sheet1.Cells.Get(7, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(7, 0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 1).Border = complexBorder71;
            this.fpSpread1_Sheet1.Cells.Get(7, 1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 2).Border = complexBorder72;
            this.fpSpread1_Sheet1.Cells.Get(7, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 3).Border = complexBorder73;
            this.fpSpread1_Sheet1.Cells.Get(7, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 4).Border = complexBorder74;
            this.fpSpread1_Sheet1.Cells.Get(7, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 5).Border = complexBorder75;
            this.fpSpread1_Sheet1.Cells.Get(7, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 6).Border = complexBorder76;
            this.fpSpread1_Sheet1.Cells.Get(7, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 7).Border = complexBorder77;
            this.fpSpread1_Sheet1.Cells.Get(7, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 8).Border = complexBorder78;
            this.fpSpread1_Sheet1.Cells.Get(7, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(7, 9).Border = complexBorder79;
            this.fpSpread1_Sheet1.Cells.Get(7, 9).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 0).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 0).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 1).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 2).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 3).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 4).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 5).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 6).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 7).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 7).ParseFormatString = "G";
            this.fpSpread1_Sheet1.Cells.Get(8, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 8).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 9).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(8, 9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(8, 9).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(9, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(10, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            this.fpSpread1_Sheet1.Cells.Get(11, 0).Font = new Font("SimSun", 9f, FontStyle.Bold);
            type13.Multiline = true;
            type13.WordWrap = true;
            this.fpSpread1_Sheet1.Cells.Get(12, 0).CellType = type13;
            this.fpSpread1_Sheet1.Cells.Get(12, 0).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 0).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 0).VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread1_Sheet1.Cells.Get(12, 1).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 2).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 3).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 4).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 5).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 6).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 7).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 8).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 9).Font = new Font("SimSun", 9f);
            this.fpSpread1_Sheet1.Cells.Get(12, 9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.Cells.Get(12, 9).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.ColumnHeader.Visible = false;
            this.fpSpread1_Sheet1.Columns.Get(0).Width = 91f;
            this.fpSpread1_Sheet1.Columns.Get(1).Width = 110f;
            this.fpSpread1_Sheet1.Columns.Get(2).Width = 107f;
            this.fpSpread1_Sheet1.Columns.Get(3).Width = 97f;
            this.fpSpread1_Sheet1.Columns.Get(4).Width = 97f;
            this.fpSpread1_Sheet1.Columns.Get(5).Width = 78f;
            this.fpSpread1_Sheet1.Columns.Get(6).Width = 65f;
            this.fpSpread1_Sheet1.Columns.Get(7).Width = 68f;
            this.fpSpread1_Sheet1.Columns.Get(8).Width = 96f;
            this.fpSpread1_Sheet1.Columns.Get(9).Width = 77f;
            this.fpSpread1_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread1_Sheet1.RowHeader.Visible = false;
            this.fpSpread1_Sheet1.Rows.Get(0).Height = 36f;
            this.fpSpread1_Sheet1.Rows.Get(1).Height = 25f;
            this.fpSpread1_Sheet1.Rows.Get(2).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(3).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(4).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(5).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(6).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(7).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(8).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(9).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(10).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(11).Height = 28f;
            this.fpSpread1_Sheet1.Rows.Get(12).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(13).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(14).Height = 27f;
            this.fpSpread1_Sheet1.Rows.Get(15).Height = 27f;
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.Default;
            this.fpSpread1.SetViewportLeftColumn(0, 0, 1);
            this.tabPage2.Controls.Add(this.fpSpread5);
            this.tabPage2.Location = new Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(908, 439);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "折旧情况";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.fpSpread5.About = "3.0.2003.2005";
            this.fpSpread5.AccessibleDescription = "fpSpread5, Sheet1, Row 0, Column 0, ";
            this.fpSpread5.BackColor = SystemColors.Control;
            this.fpSpread5.ContextMenuStrip = this.contextMenuStrip4;
            this.fpSpread5.Dock = DockStyle.Fill;
            this.fpSpread5.Location = new Point(3, 3);
            this.fpSpread5.Name = "fpSpread5";
            this.fpSpread5.RightToLeft = RightToLeft.No;
            this.fpSpread5.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.fpSpread5_Sheet1 });
            this.fpSpread5.Size = new Size(902, 433);
            this.fpSpread5.TabIndex = 3;
            tipAppearance9.BackColor = SystemColors.Info;
            tipAppearance9.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            tipAppearance9.ForeColor = SystemColors.InfoText;
            this.fpSpread5.TextTipAppearance = tipAppearance9;
            this.fpSpread5.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread5_CellClick);
            this.contextMenuStrip4.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem1, this.全部删除ToolStripMenuItem });
            this.contextMenuStrip4.Name = "contextMenuStrip4";
            this.contextMenuStrip4.Size = new Size(123, 48);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(122, 22);
            this.toolStripMenuItem1.Text = "删除一行";
            this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);
            this.全部删除ToolStripMenuItem.Name = "全部删除ToolStripMenuItem";
            this.全部删除ToolStripMenuItem.Size = new Size(122, 22);
            this.全部删除ToolStripMenuItem.Text = "全部删除";
            this.全部删除ToolStripMenuItem.Click += new EventHandler(this.全部删除ToolStripMenuItem_Click);
            this.fpSpread5_Sheet1.Reset();
            this.fpSpread5_Sheet1.SheetName = "Sheet1";
            this.fpSpread5_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.fpSpread5_Sheet1.ColumnCount = 6;
            this.fpSpread5_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "起始日期";
            this.fpSpread5_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "结束日期";
            this.fpSpread5_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "资产类别";
            this.fpSpread5_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "新旧程度";
            this.fpSpread5_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "折旧金额";
            this.fpSpread5_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "备注";
            type14.Calendar = (Calendar) manager.GetObject("dateTimeCellType2.Calendar");
            type14.CalendarSurroundingDaysColor = SystemColors.GrayText;
            type14.DateDefault = new DateTime(2007, 11, 8, 15, 22, 21, 937);
            type14.TimeDefault = new DateTime(2007, 11, 8, 15, 22, 21, 937);
            this.fpSpread5_Sheet1.Columns.Get(0).CellType = type14;
            this.fpSpread5_Sheet1.Columns.Get(0).Label = "起始日期";
            this.fpSpread5_Sheet1.Columns.Get(0).Width = 1f;
            type15.Calendar = (Calendar) manager.GetObject("dateTimeCellType3.Calendar");
            type15.CalendarSurroundingDaysColor = SystemColors.GrayText;
            type15.DateDefault = new DateTime(2007, 11, 8, 15, 22, 26, 921);
            type15.TimeDefault = new DateTime(2007, 11, 8, 15, 22, 26, 921);
            this.fpSpread5_Sheet1.Columns.Get(1).CellType = type15;
            this.fpSpread5_Sheet1.Columns.Get(1).Label = "结束日期";
            this.fpSpread5_Sheet1.Columns.Get(1).Width = 0f;
            this.fpSpread5_Sheet1.Columns.Get(2).Label = "资产类别";
            this.fpSpread5_Sheet1.Columns.Get(2).Width = 137f;
            this.fpSpread5_Sheet1.Columns.Get(3).Label = "新旧程度";
            this.fpSpread5_Sheet1.Columns.Get(3).Width = 132f;
            type16.LeadingZero = FarPoint.Win.Spread.CellType.LeadingZero.Yes;
            this.fpSpread5_Sheet1.Columns.Get(4).CellType = type16;
            this.fpSpread5_Sheet1.Columns.Get(4).Label = "折旧金额";
            this.fpSpread5_Sheet1.Columns.Get(4).Width = 136f;
            this.fpSpread5_Sheet1.Columns.Get(5).Label = "备注";
            this.fpSpread5_Sheet1.Columns.Get(5).Width = 215f;
            this.fpSpread5_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread5_Sheet1.RowHeader.Visible = false;
            this.fpSpread5_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.Default;
            this.tabPage3.Controls.Add(this.fpSpread4);
            this.tabPage3.Location = new Point(4, 21);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(908, 439);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "变更记录";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.fpSpread4.About = "3.0.2003.2005";
            this.fpSpread4.AccessibleDescription = "fpSpread4, Sheet1, Row 0, Column 0, ";
            this.fpSpread4.BackColor = SystemColors.Control;
            this.fpSpread4.ContextMenuStrip = this.contextMenuStrip1;
            this.fpSpread4.Dock = DockStyle.Fill;
            this.fpSpread4.Location = new Point(3, 3);
            this.fpSpread4.Name = "fpSpread4";
            this.fpSpread4.RightToLeft = RightToLeft.No;
            this.fpSpread4.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.fpSpread4_Sheet1 });
            this.fpSpread4.Size = new Size(902, 433);
            this.fpSpread4.TabIndex = 3;
            tipAppearance10.BackColor = SystemColors.Info;
            tipAppearance10.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            tipAppearance10.ForeColor = SystemColors.InfoText;
            this.fpSpread4.TextTipAppearance = tipAppearance10;
            this.fpSpread4.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread4_CellClick);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.删除ToolStripMenuItem, this.删除全部ToolStripMenuItem });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(123, 48);
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new Size(122, 22);
            this.删除ToolStripMenuItem.Text = "删除一行";
            this.删除ToolStripMenuItem.Click += new EventHandler(this.删除ToolStripMenuItem_Click);
            this.删除全部ToolStripMenuItem.Name = "删除全部ToolStripMenuItem";
            this.删除全部ToolStripMenuItem.Size = new Size(122, 22);
            this.删除全部ToolStripMenuItem.Text = "删除全部";
            this.删除全部ToolStripMenuItem.Click += new EventHandler(this.删除全部ToolStripMenuItem_Click);
            this.fpSpread4_Sheet1.Reset();
            this.fpSpread4_Sheet1.SheetName = "Sheet1";
            this.fpSpread4_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.fpSpread4_Sheet1.ColumnCount = 7;
            this.fpSpread4_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "日期";
            this.fpSpread4_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "类别";
            this.fpSpread4_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "净值";
            this.fpSpread4_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "经手";
            this.fpSpread4_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "变更原因";
            this.fpSpread4_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "原有部门";
            this.fpSpread4_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "现有部门";
            type17.Calendar = (Calendar) manager.GetObject("dateTimeCellType4.Calendar");
            type17.CalendarSurroundingDaysColor = SystemColors.GrayText;
            type17.DateDefault = new DateTime(2007, 10, 12, 14, 4, 49, 609);
            type17.TimeDefault = new DateTime(2007, 10, 12, 14, 4, 49, 609);
            this.fpSpread4_Sheet1.Columns.Get(0).CellType = type17;
            this.fpSpread4_Sheet1.Columns.Get(0).Label = "日期";
            this.fpSpread4_Sheet1.Columns.Get(0).Width = 142f;
            this.fpSpread4_Sheet1.Columns.Get(1).CellType = type18;
            this.fpSpread4_Sheet1.Columns.Get(1).Label = "类别";
            this.fpSpread4_Sheet1.Columns.Get(1).Width = 78f;
            this.fpSpread4_Sheet1.Columns.Get(2).CellType = type19;
            this.fpSpread4_Sheet1.Columns.Get(2).Label = "净值";
            this.fpSpread4_Sheet1.Columns.Get(2).Width = 80f;
            this.fpSpread4_Sheet1.Columns.Get(3).CellType = type20;
            this.fpSpread4_Sheet1.Columns.Get(3).Label = "经手";
            this.fpSpread4_Sheet1.Columns.Get(3).Width = 106f;
            this.fpSpread4_Sheet1.Columns.Get(4).CellType = type21;
            this.fpSpread4_Sheet1.Columns.Get(4).Label = "变更原因";
            this.fpSpread4_Sheet1.Columns.Get(4).Width = 152f;
            this.fpSpread4_Sheet1.Columns.Get(5).Label = "原有部门";
            this.fpSpread4_Sheet1.Columns.Get(5).Width = 132f;
            this.fpSpread4_Sheet1.Columns.Get(6).Label = "现有部门";
            this.fpSpread4_Sheet1.Columns.Get(6).Width = 161f;
            this.fpSpread4_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread4_Sheet1.RowHeader.Visible = false;
            this.fpSpread4_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.Default;
            this.tabPage4.Controls.Add(this.fpSpread3);
            this.tabPage4.Location = new Point(4, 21);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(908, 439);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "大修记录";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.fpSpread3.About = "3.0.2003.2005";
            this.fpSpread3.AccessibleDescription = "fpSpread3, Sheet1, Row 0, Column 0, ";
            this.fpSpread3.BackColor = SystemColors.Control;
            this.fpSpread3.ContextMenuStrip = this.contextMenuStrip2;
            this.fpSpread3.Dock = DockStyle.Fill;
            this.fpSpread3.Location = new Point(3, 3);
            this.fpSpread3.Name = "fpSpread3";
            this.fpSpread3.RightToLeft = RightToLeft.No;
            this.fpSpread3.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.fpSpread3_Sheet1 });
            this.fpSpread3.Size = new Size(902, 433);
            this.fpSpread3.TabIndex = 3;
            tipAppearance11.BackColor = SystemColors.Info;
            tipAppearance11.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            tipAppearance11.ForeColor = SystemColors.InfoText;
            this.fpSpread3.TextTipAppearance = tipAppearance11;
            this.fpSpread3.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread3_CellClick);
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] { this.删除一行ToolStripMenuItem, this.删除全部数据ToolStripMenuItem });
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new Size(123, 48);
            this.删除一行ToolStripMenuItem.Name = "删除一行ToolStripMenuItem";
            this.删除一行ToolStripMenuItem.Size = new Size(122, 22);
            this.删除一行ToolStripMenuItem.Text = "删除一行";
            this.删除一行ToolStripMenuItem.Click += new EventHandler(this.删除一行ToolStripMenuItem_Click);
            this.删除全部数据ToolStripMenuItem.Name = "删除全部数据ToolStripMenuItem";
            this.删除全部数据ToolStripMenuItem.Size = new Size(122, 22);
            this.删除全部数据ToolStripMenuItem.Text = "删除全部";
            this.删除全部数据ToolStripMenuItem.Click += new EventHandler(this.删除全部数据ToolStripMenuItem_Click);
            this.fpSpread3_Sheet1.Reset();
            this.fpSpread3_Sheet1.SheetName = "Sheet1";
            this.fpSpread3_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.fpSpread3_Sheet1.ColumnCount = 5;
            this.fpSpread3_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "日期";
            this.fpSpread3_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "原因";
            this.fpSpread3_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "经手人";
            this.fpSpread3_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "验收";
            this.fpSpread3_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "金额";
            type22.Calendar = (Calendar) manager.GetObject("dateTimeCellType5.Calendar");
            type22.CalendarSurroundingDaysColor = SystemColors.GrayText;
            type22.DateDefault = new DateTime(2007, 10, 12, 14, 6, 15, 234);
            type22.TimeDefault = new DateTime(2007, 10, 12, 14, 6, 15, 234);
            this.fpSpread3_Sheet1.Columns.Get(0).CellType = type22;
            this.fpSpread3_Sheet1.Columns.Get(0).Label = "日期";
            this.fpSpread3_Sheet1.Columns.Get(0).Width = 102f;
            this.fpSpread3_Sheet1.Columns.Get(1).CellType = type23;
            this.fpSpread3_Sheet1.Columns.Get(1).Label = "原因";
            this.fpSpread3_Sheet1.Columns.Get(1).Width = 157f;
            this.fpSpread3_Sheet1.Columns.Get(2).CellType = type24;
            this.fpSpread3_Sheet1.Columns.Get(2).Label = "经手人";
            this.fpSpread3_Sheet1.Columns.Get(2).Width = 127f;
            this.fpSpread3_Sheet1.Columns.Get(3).CellType = type25;
            this.fpSpread3_Sheet1.Columns.Get(3).Label = "验收";
            this.fpSpread3_Sheet1.Columns.Get(3).Width = 184f;
            this.fpSpread3_Sheet1.Columns.Get(4).CellType = type26;
            this.fpSpread3_Sheet1.Columns.Get(4).Label = "金额";
            this.fpSpread3_Sheet1.Columns.Get(4).Width = 267f;
            this.fpSpread3_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread3_Sheet1.RowHeader.Visible = false;
            this.fpSpread3_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.Default;
            this.tabPage5.Controls.Add(this.fpSpread2);
            this.tabPage5.Location = new Point(4, 21);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new Padding(3);
            this.tabPage5.Size = new Size(908, 439);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "资产附件";
            this.tabPage5.UseVisualStyleBackColor = true;
            this.fpSpread2.About = "3.0.2003.2005";
            this.fpSpread2.AccessibleDescription = "fpSpread2, Sheet1, Row 0, Column 0, ";
            this.fpSpread2.BackColor = SystemColors.Control;
            this.fpSpread2.ContextMenuStrip = this.contextMenuStrip3;
            this.fpSpread2.Dock = DockStyle.Fill;
            this.fpSpread2.Location = new Point(3, 3);
            this.fpSpread2.Name = "fpSpread2";
            this.fpSpread2.RightToLeft = RightToLeft.No;
            this.fpSpread2.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.fpSpread2_Sheet1 });
            this.fpSpread2.Size = new Size(902, 433);
            this.fpSpread2.TabIndex = 2;
            tipAppearance12.BackColor = SystemColors.Info;
            tipAppearance12.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            tipAppearance12.ForeColor = SystemColors.InfoText;
            this.fpSpread2.TextTipAppearance = tipAppearance12;
            this.fpSpread2.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread2_CellClick);
            this.contextMenuStrip3.Items.AddRange(new ToolStripItem[] { this.删除一行ToolStripMenuItem1, this.删除全部ToolStripMenuItem1 });
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new Size(123, 48);
            this.删除一行ToolStripMenuItem1.Name = "删除一行ToolStripMenuItem1";
            this.删除一行ToolStripMenuItem1.Size = new Size(122, 22);
            this.删除一行ToolStripMenuItem1.Text = "删除一行";
            this.删除一行ToolStripMenuItem1.Click += new EventHandler(this.删除一行ToolStripMenuItem1_Click);
            this.删除全部ToolStripMenuItem1.Name = "删除全部ToolStripMenuItem1";
            this.删除全部ToolStripMenuItem1.Size = new Size(122, 22);
            this.删除全部ToolStripMenuItem1.Text = "删除全部";
            this.删除全部ToolStripMenuItem1.Click += new EventHandler(this.删除全部ToolStripMenuItem1_Click);
            this.fpSpread2_Sheet1.Reset();
            this.fpSpread2_Sheet1.SheetName = "Sheet1";
            this.fpSpread2_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.fpSpread2_Sheet1.ColumnCount = 6;
            this.fpSpread2_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "附件名称";
            this.fpSpread2_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "数量";
            this.fpSpread2_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "单位";
            this.fpSpread2_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "单价";
            this.fpSpread2_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "总价";
            this.fpSpread2_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "备注";
            this.fpSpread2_Sheet1.Columns.Get(0).CellType = type27;
            this.fpSpread2_Sheet1.Columns.Get(0).Label = "附件名称";
            this.fpSpread2_Sheet1.Columns.Get(0).Width = 276f;
            this.fpSpread2_Sheet1.Columns.Get(1).CellType = type28;
            this.fpSpread2_Sheet1.Columns.Get(1).Label = "数量";
            this.fpSpread2_Sheet1.Columns.Get(1).Width = 113f;
            this.fpSpread2_Sheet1.Columns.Get(2).CellType = type29;
            this.fpSpread2_Sheet1.Columns.Get(2).Label = "单位";
            this.fpSpread2_Sheet1.Columns.Get(2).Width = 87f;
            this.fpSpread2_Sheet1.Columns.Get(3).CellType = type30;
            this.fpSpread2_Sheet1.Columns.Get(3).Label = "单价";
            this.fpSpread2_Sheet1.Columns.Get(3).Width = 93f;
            this.fpSpread2_Sheet1.Columns.Get(4).CellType = type31;
            this.fpSpread2_Sheet1.Columns.Get(4).Label = "总价";
            this.fpSpread2_Sheet1.Columns.Get(4).Width = 108f;
            this.fpSpread2_Sheet1.Columns.Get(5).CellType = type32;
            this.fpSpread2_Sheet1.Columns.Get(5).Label = "备注";
            this.fpSpread2_Sheet1.Columns.Get(5).Width = 207f;
            this.fpSpread2_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread2_Sheet1.RowHeader.Visible = false;
            this.fpSpread2_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.Default;
            this.tabPage6.Controls.Add(this.button2);
            this.tabPage6.Controls.Add(this.button1);
            this.tabPage6.Controls.Add(this.pictureBox1);
            this.tabPage6.Location = new Point(4, 21);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new Padding(3);
            this.tabPage6.Size = new Size(908, 439);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "资产照片";
            this.tabPage6.UseVisualStyleBackColor = true;
            this.button2.Location = new Point(762, 380);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "删除";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button1.Location = new Point(762, 342);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "浏览";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.pictureBox1.BackColor = Color.Gainsboro;
            this.pictureBox1.Location = new Point(25, 22);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(653, 382);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.ClientSize = new Size(916, 489);
            base.Controls.Add(this.tabControl1);
            base.Controls.Add(this.toolStrip1);
            base.Name = "FrmAssetEdit";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FrmAssetEdit";
            base.FormClosing += new FormClosingEventHandler(this.FrmAssetEdit_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.fpSpread1.EndInit();
            this.fpSpread1_Sheet1.EndInit();
            this.tabPage2.ResumeLayout(false);
            this.fpSpread5.EndInit();
            this.contextMenuStrip4.ResumeLayout(false);
            this.fpSpread5_Sheet1.EndInit();
            this.tabPage3.ResumeLayout(false);
            this.fpSpread4.EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.fpSpread4_Sheet1.EndInit();
            this.tabPage4.ResumeLayout(false);
            this.fpSpread3.EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.fpSpread3_Sheet1.EndInit();
            this.tabPage5.ResumeLayout(false);
            this.fpSpread2.EndInit();
            this.contextMenuStrip3.ResumeLayout(false);
            this.fpSpread2_Sheet1.EndInit();
            this.tabPage6.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Must run after InitializeComponent, because it attaches to sheets created there. Each
        /// CellChanged handler is attached to the grid whose dirty flag it sets: 2 for fpSpread2, 3
        /// for fpSpread3, 4 for fpSpread4, 5 for fpSpread5.
        /// </summary>
        private void IninDataClass()
        {
            this.Assetscontor = new ASSETSControl();
            this.AttachmentControl = new ATTACHMENTControl();
            this.ChangsControl = new CHANGESControl();
            this.MaintainControl = new MAINTAINControl();
            this.Amortizes = new AmortizesCalculation();
            this.fpSpread1.Sheets[0].CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(this.FrmAssetEdit_CellChanged1);
            this.fpSpread2.Sheets[0].CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(this.FrmAssetEdit_CellChanged2);
            this.fpSpread4.Sheets[0].CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(this.FrmAssetEdit_CellChanged4);
            this.fpSpread3.Sheets[0].CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(this.FrmAssetEdit_CellChanged3);
            this.fpSpread5.Sheets[0].CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(this.FrmAssetEdit_CellChanged5);
        }

        /// <summary>
        /// Fetches the asset row through the service agent and decodes its PICTURE bytes with
        /// Images.GetImage. If no row matches, Rows[0] throws, and the exception leaves the
        /// constructor.
        /// </summary>
        private void LoadImage()
        {
            // A null ID becomes empty, and each single quote is doubled so an apostrophe in the ID
            // stays inside the quoted SQL literal.
            string assetId = (ASSETSControl.ID ?? "").Replace("'", "''");
            System.Data.DataSet dataSet = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { "select * from BIZ_ASS_ASSETS where  ID  = '" + assetId + "'" }) as System.Data.DataSet;
            this.Img = Images.GetImage(dataSet.Tables[0].Rows[0]["PICTURE"] as byte[]);
            this.pictureBox1.Image = this.Img;
        }

        /// <summary>
        /// Header first, then photo, then the four grids. An exception in any step stops the
        /// remaining loads and propagates out of the constructor.
        /// </summary>
        private void LoadTableFullData()
        {
            this.LoadValueFromAssets();
            this.LoadImage();
            this.LoadValueFromAttachment();
            this.LoadValueFromChangs();
            this.LoadValueFromMaintain();
            this.LoadValueFromAmortizes();
        }

        /// <summary>
        /// Copies stored asset columns into fixed header cells, the reverse of SetValueToAssets
        /// plus the department, code and sign-off cells. A null table is skipped; an empty one
        /// throws at Rows[0].
        /// </summary>
        private void LoadValueFromAssets()
        {
            this.dt_Assets = this.Assetscontor.GetASSETSData(ASSETSControl.ID);
            if (this.dt_Assets != null)
            {
                this.fpSpread1_Sheet1.Cells[5, 2].Text = this.dt_Assets.Rows[0]["SERVICEABLELIFE"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 1].Text = this.dt_Assets.Rows[0]["ASSETNAME"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 8].Text = this.dt_Assets.Rows[0]["PRICE"].ToString();
                this.fpSpread1_Sheet1.Cells[5, 1].Text = this.dt_Assets.Rows[0]["NEWOLDDEGREE"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 6].Text = this.dt_Assets.Rows[0]["AMOUNT"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 5].Text = this.dt_Assets.Rows[0]["STANDARD"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 7].Text = this.dt_Assets.Rows[0]["UNIT"].ToString();
                this.fpSpread1_Sheet1.Cells[1, 1].Text = this.dt_Assets.Rows[0]["ASSETCODE"].ToString();
                this.fpSpread1_Sheet1.Cells[5, 4].Text = this.dt_Assets.Rows[0]["USENUMBEROFYEARS"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 9].Text = this.dt_Assets.Rows[0]["TOTAL"].ToString();
                this.fpSpread1_Sheet1.Cells[4, 8].Text = this.dt_Assets.Rows[0]["NOTE"].ToString();
                // USEDATE is reformatted as yyyy-MM-dd when present. A DBNull date leaves cell
                // (5,5) as it was.
                if (this.dt_Assets.Rows[0]["USEDATE"] != DBNull.Value)
                {
                    this.fpSpread1_Sheet1.Cells[5, 5].Text = DateTime.Parse(this.dt_Assets.Rows[0]["USEDATE"].ToString()).ToString("yyyy-MM-dd");
                }
                this.fpSpread1_Sheet1.Cells[5, 3].Text = this.dt_Assets.Rows[0]["USEDNUMBEROFYEARS"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 3].Text = this.dt_Assets.Rows[0]["PRODUCTER"].ToString();
                this.fpSpread1_Sheet1.Cells[3, 4].Text = this.dt_Assets.Rows[0]["MODELNO"].ToString();
                this.fpSpread1_Sheet1.Cells[6, 1].Text = this.dt_Assets.Rows[0]["OFDEPNAME"].ToString();
                // DBNull.ToString() is "", so the Tag is always non-null after a load. Save then
                // only needs the department text to be non-empty.
                this.fpSpread1_Sheet1.Cells[6, 1].Tag = this.dt_Assets.Rows[0]["OFDEP"].ToString();
                this.fpSpread1_Sheet1.Cells[6, 3].Text = this.dt_Assets.Rows[0]["PURCHASEDEP"].ToString();
                this.fpSpread1_Sheet1.Cells[6, 5].Text = this.dt_Assets.Rows[0]["HANDLES"].ToString();
                this.fpSpread1_Sheet1.Cells[6, 7].Text = this.dt_Assets.Rows[0]["CHECKED"].ToString();
                this.fpSpread1_Sheet1.Cells[6, 9].Text = this.dt_Assets.Rows[0]["FINANCE"].ToString();
            }
        }

        /// <summary>
        /// Puts stored row i into grid row i. The Edit* merge and the click handlers rely on this
        /// position mapping. Empty dates and amounts leave their cells untouched, and dates are
        /// reformatted as yyyy-MM-dd.
        /// </summary>
        private void LoadValueFromAmortizes()
        {
            this.dt_Amortizes = this.Amortizes.GetAMORTIZESData(ASSETSControl.ID);
            if (this.dt_Amortizes != null)
            {
                for (int i = 0; i < this.dt_Amortizes.Rows.Count; i++)
                {
                    if (this.dt_Amortizes.Rows[i]["STARTIME"].ToString() != "")
                    {
                        this.fpSpread5.Sheets[0].Cells[i, 0].Text = DateTime.Parse(this.dt_Amortizes.Rows[i]["STARTIME"].ToString()).ToString("yyyy-MM-dd");
                    }
                    if (this.dt_Amortizes.Rows[i]["ENDTIME"].ToString() != "")
                    {
                        this.fpSpread5.Sheets[0].Cells[i, 1].Text = DateTime.Parse(this.dt_Amortizes.Rows[i]["ENDTIME"].ToString()).ToString("yyyy-MM-dd");
                    }
                    this.fpSpread5.Sheets[0].Cells[i, 2].Text = this.dt_Amortizes.Rows[i]["AMORTIZESTYPE"].ToString();
                    this.fpSpread5.Sheets[0].Cells[i, 3].Text = this.dt_Amortizes.Rows[i]["NEWDEGREE"].ToString();
                    if (this.dt_Amortizes.Rows[i]["AMORTIZESAMOUNT"].ToString() != "")
                    {
                        this.fpSpread5.Sheets[0].Cells[i, 4].Text = this.dt_Amortizes.Rows[i]["AMORTIZESAMOUNT"].ToString();
                    }
                    this.fpSpread5.Sheets[0].Cells[i, 5].Text = this.dt_Amortizes.Rows[i]["NOTE"].ToString();
                }
            }
        }

        /// <summary>
        /// Same positional fill for attachments: name, quantity, unit, unit price, total price and
        /// note.
        /// </summary>
        private void LoadValueFromAttachment()
        {
            this.dt_Attachment = this.AttachmentControl.GetATTACHMENTData(ASSETSControl.ID);
            if (this.dt_Attachment != null)
            {
                for (int i = 0; i < this.dt_Attachment.Rows.Count; i++)
                {
                    this.fpSpread2.Sheets[0].Cells[i, 3].Text = this.dt_Attachment.Rows[i]["UNITPRICE"].ToString();
                    this.fpSpread2.Sheets[0].Cells[i, 1].Text = this.dt_Attachment.Rows[i]["QUANTITY"].ToString();
                    this.fpSpread2.Sheets[0].Cells[i, 4].Text = this.dt_Attachment.Rows[i]["TOTALPRICE"].ToString();
                    this.fpSpread2.Sheets[0].Cells[i, 2].Text = this.dt_Attachment.Rows[i]["UNIT"].ToString();
                    this.fpSpread2.Sheets[0].Cells[i, 0].Text = this.dt_Attachment.Rows[i]["NAME"].ToString();
                    this.fpSpread2.Sheets[0].Cells[i, 5].Text = this.dt_Attachment.Rows[i]["NOTE"].ToString();
                }
            }
        }

        /// <summary>
        /// Same positional fill for change records. The date is written with the value's default
        /// ToString, not reformatted like the depreciation dates.
        /// </summary>
        private void LoadValueFromChangs()
        {
            this.dt_Changs = this.ChangsControl.GetCHANGESData(ASSETSControl.ID);
            if (this.dt_Changs != null)
            {
                for (int i = 0; i < this.dt_Changs.Rows.Count; i++)
                {
                    this.fpSpread4.Sheets[0].Cells[i, 2].Text = this.dt_Changs.Rows[i]["MONEY"].ToString();
                    if (this.dt_Changs.Rows[i]["DATE"] != DBNull.Value)
                    {
                        this.fpSpread4.Sheets[0].Cells[i, 0].Text = this.dt_Changs.Rows[i]["DATE"].ToString();
                    }
                    this.fpSpread4.Sheets[0].Cells[i, 3].Text = this.dt_Changs.Rows[i]["HANDLES"].ToString();
                    this.fpSpread4.Sheets[0].Cells[i, 1].Text = this.dt_Changs.Rows[i]["TYPE"].ToString();
                    this.fpSpread4.Sheets[0].Cells[i, 4].Text = this.dt_Changs.Rows[i]["CHANGEREASON"].ToString();
                    this.fpSpread4.Sheets[0].Cells[i, 5].Text = this.dt_Changs.Rows[i]["ORIGINALDEP"].ToString();
                    this.fpSpread4.Sheets[0].Cells[i, 6].Text = this.dt_Changs.Rows[i]["EXISTINGDEP"].ToString();
                }
            }
        }

        /// <summary>
        /// Same positional fill for overhaul records. As with changes, the date uses its default
        /// ToString and DBNull dates are skipped.
        /// </summary>
        private void LoadValueFromMaintain()
        {
            this.dt_Maintain = this.MaintainControl.GetMAINTAINData(ASSETSControl.ID);
            if (this.dt_Maintain != null)
            {
                for (int i = 0; i < this.dt_Maintain.Rows.Count; i++)
                {
                    this.fpSpread3.Sheets[0].Cells[i, 1].Text = this.dt_Maintain.Rows[i]["REASON"].ToString();
                    this.fpSpread3.Sheets[0].Cells[i, 4].Text = this.dt_Maintain.Rows[i]["MONEY"].ToString();
                    if (this.dt_Maintain.Rows[i]["DATE"] != DBNull.Value)
                    {
                        this.fpSpread3.Sheets[0].Cells[i, 0].Text = this.dt_Maintain.Rows[i]["DATE"].ToString();
                    }
                    this.fpSpread3.Sheets[0].Cells[i, 2].Text = this.dt_Maintain.Rows[i]["HANDLE"].ToString();
                    this.fpSpread3.Sheets[0].Cells[i, 3].Text = this.dt_Maintain.Rows[i]["CHECKED"].ToString();
                }
            }
        }

        /// <summary>
        /// Resets every row of the sheet to white, then marks the clicked row in a distinct color.
        /// As a result, only the most recent click stays highlighted.
        /// </summary>
        private void SetRowsColor(FarPoint.Win.Spread.FpSpread sender, int index)
        {
            FarPoint.Win.Spread.FpSpread spread = sender;
            foreach (FarPoint.Win.Spread.Row row in spread.Sheets[0].Rows)
            {
                row.BackColor = Color.White;
            }
            spread.Sheets[0].Rows[index].BackColor = Color.Peru;
        }

        /// <summary>
        /// Insert builder for attachments. Each grid row up to NonEmptyRowCount becomes a new row
        /// with a fresh Guid, the current asset ID and the current time in SCTS.
        /// </summary>
        private System.Data.DataTable SetValueToAttachment()
        {
            System.Data.DataTable aTTACHMENTTable = this.AttachmentControl.GetATTACHMENTTable;
            for (int i = 0; i < this.fpSpread2.Sheets[0].NonEmptyRowCount; i++)
            {
                System.Data.DataRow row = aTTACHMENTTable.NewRow();
                row["ID"] = Guid.NewGuid();
                row["ASSETSID"] = ASSETSControl.ID;
                row["UNITPRICE"] = this.fpSpread2.Sheets[0].Cells[i, 3].Text;
                row["QUANTITY"] = this.fpSpread2.Sheets[0].Cells[i, 1].Text;
                row["SCTS"] = DateTime.Now;
                row["TOTALPRICE"] = this.fpSpread2.Sheets[0].Cells[i, 4].Text;
                row["UNIT"] = this.fpSpread2.Sheets[0].Cells[i, 2].Text;
                row["NAME"] = this.fpSpread2.Sheets[0].Cells[i, 0].Text;
                row["NOTE"] = this.fpSpread2.Sheets[0].Cells[i, 5].Text;
                aTTACHMENTTable.Rows.Add(row);
            }
            return aTTACHMENTTable;
        }

        /// <summary>
        /// Insert builder for depreciation rows. Empty date and amount cells leave those columns
        /// unassigned, the same rule EditAmortizes applies to new rows.
        /// </summary>
        private System.Data.DataTable SetValueToAmortizes()
        {
            System.Data.DataTable aMORTIZESTable = this.Amortizes.GetAMORTIZESTable;
            for (int i = 0; i < this.fpSpread5.Sheets[0].NonEmptyRowCount; i++)
            {
                System.Data.DataRow row = aMORTIZESTable.NewRow();
                if (this.fpSpread5.Sheets[0].Cells[i, 0].Text != "")
                {
                    row["STARTIME"] = this.fpSpread5.Sheets[0].Cells[i, 0].Text;
                }
                if (this.fpSpread5.Sheets[0].Cells[i, 1].Text != "")
                {
                    row["ENDTIME"] = this.fpSpread5.Sheets[0].Cells[i, 1].Text;
                }
                row["AMORTIZESTYPE"] = this.fpSpread5.Sheets[0].Cells[i, 2].Text;
                row["NEWDEGREE"] = this.fpSpread5.Sheets[0].Cells[i, 3].Text;
                if (this.fpSpread5.Sheets[0].Cells[i, 4].Text != "")
                {
                    row["AMORTIZESAMOUNT"] = this.fpSpread5.Sheets[0].Cells[i, 4].Text;
                }
                row["NOTE"] = this.fpSpread5.Sheets[0].Cells[i, 5].Text;
                row["ASSETSID"] = ASSETSControl.ID;
                row["ID"] = Guid.NewGuid();
                aMORTIZESTable.Rows.Add(row);
            }
            return aMORTIZESTable;
        }

        /// <summary>
        /// Insert builder for change records. MONEY goes through IsNull, and an empty date is set
        /// to DBNull explicitly.
        /// </summary>
        private System.Data.DataTable SetValueToChangs()
        {
            System.Data.DataTable cHANGESTable = this.ChangsControl.GetCHANGESTable;
            for (int i = 0; i < this.fpSpread4.Sheets[0].NonEmptyRowCount; i++)
            {
                System.Data.DataRow row = cHANGESTable.NewRow();
                row["ID"] = Guid.NewGuid();
                row["ASSETSID"] = ASSETSControl.ID;
                row["MONEY"] = this.IsNull(this.fpSpread4.Sheets[0].Cells[i, 2].Text);
                if (this.fpSpread4.Sheets[0].Cells[i, 0].Text != "")
                {
                    row["DATE"] = this.fpSpread4.Sheets[0].Cells[i, 0].Text;
                }
                else
                {
                    row["DATE"] = DBNull.Value;
                }
                row["SCTS"] = DateTime.Now;
                row["HANDLES"] = this.fpSpread4.Sheets[0].Cells[i, 3].Text;
                row["TYPE"] = this.fpSpread4.Sheets[0].Cells[i, 1].Text;
                row["CHANGEREASON"] = this.fpSpread4.Sheets[0].Cells[i, 4].Text;
                row["ORIGINALDEP"] = this.fpSpread4.Sheets[0].Cells[i, 5].Text;
                row["EXISTINGDEP"] = this.fpSpread4.Sheets[0].Cells[i, 6].Text;
                cHANGESTable.Rows.Add(row);
            }
            return cHANGESTable;
        }

        /// <summary>
        /// Copies header cells into ASSETSControl's static properties, which ASSETSSavaData and
        /// ASSETSUpData read. Numeric cells go through IsNull, so non-numeric text throws. The
        /// asset code cell is not copied; ASSETCODE is set to "0000", and cell (1,1) travels
        /// separately through UpdataManagerDep.
        /// </summary>
        private void SetValueToAssets()
        {
            if (!this.IsEited)
            {
                // A new Guid is made on every call while IsEited is false. So a save rejected for
                // a missing department, and then retried, uses a different ID.
                ASSETSControl.ID = Guid.NewGuid().ToString();
            }
            ASSETSControl.SERVICEABLELIFE = this.IsNull(this.fpSpread1_Sheet1.Cells[5, 2].Text);
            ASSETSControl.ASSETNAME = this.fpSpread1_Sheet1.Cells[3, 1].Text;
            ASSETSControl.PRICE = this.IsNull(this.fpSpread1_Sheet1.Cells[3, 8].Text);
            ASSETSControl.NEWOLDDEGREE = this.fpSpread1_Sheet1.Cells[5, 1].Text;
            ASSETSControl.AMOUNT = this.IsNull(this.fpSpread1_Sheet1.Cells[3, 6].Text);
            ASSETSControl.STANDARD = this.fpSpread1_Sheet1.Cells[3, 5].Text;
            ASSETSControl.UNIT = this.fpSpread1_Sheet1.Cells[3, 7].Text;
            ASSETSControl.ASSETCODE = "0000";
            ASSETSControl.USENUMBEROFYEARS = this.IsNull(this.fpSpread1_Sheet1.Cells[5, 4].Text);
            ASSETSControl.TOTAL = this.IsNull(this.fpSpread1_Sheet1.Cells[3, 9].Text);
            ASSETSControl.NOTE = this.fpSpread1_Sheet1.Cells[4, 8].Text;
            ASSETSControl.USEDATE = this.fpSpread1_Sheet1.Cells[5, 5].Text;
            ASSETSControl.USEDNUMBEROFYEARS = this.IsNull(this.fpSpread1_Sheet1.Cells[5, 3].Text);
            ASSETSControl.PRODUCTER = this.fpSpread1_Sheet1.Cells[3, 3].Text;
            ASSETSControl.MODELNO = this.fpSpread1_Sheet1.Cells[3, 4].Text;
        }

        /// <summary>
        /// Previous tab. It re-enables Next, and on the first tab it disables itself instead of
        /// moving. Tabs chosen by clicking directly do not update these button states.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            this.toolStripButton11.Enabled = true;
            if (this.tabControl1.SelectedIndex != 0)
            {
                int selectedIndex = this.tabControl1.SelectedIndex - 1;
                this.tabControl1.SelectedIndex = selectedIndex;
            }
            else
            {
                this.toolStripButton10.Enabled = false;
            }
        }

        /// <summary>
        /// Next tab. It re-enables Previous, and on the last tab (SelectedIndex + 1 equal to
        /// TabCount) it disables itself instead of moving.
        /// </summary>
        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            this.toolStripButton10.Enabled = true;
            if ((this.tabControl1.SelectedIndex + 1) != this.tabControl1.TabCount)
            {
                int selectedIndex = this.tabControl1.SelectedIndex + 1;
                this.tabControl1.SelectedIndex = selectedIndex;
            }
            else
            {
                this.toolStripButton11.Enabled = false;
            }
        }

        /// <summary>
        /// Jumps to the last tab and sets the buttons the way the Next handler does at the end.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            this.tabControl1.SelectedIndex = this.tabControl1.TabCount - 1;
            this.toolStripButton11.Enabled = false;
            this.toolStripButton10.Enabled = true;
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the header first, because a new card gets its asset ID there and the detail rows
        /// carry that ID. Each detail section is written only if its dirty flag is set. The flags
        /// are not cleared afterwards, so a later save writes those sections again. Any exception
        /// is caught and its full text is shown.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.AssetsDirty)
                {
                    this.SetValueToAssets();
                    if (!this.IsEited)
                    {
                        // A department name and a non-null code Tag are required. Without them,
                        // the cell turns yellow and the method returns before any detail section
                        // or the image is saved.
                        if ((this.fpSpread1.Sheets[0].Cells[6, 1].Tag != null) && (this.fpSpread1.Sheets[0].Cells[6, 1].Text != ""))
                        {
                            this.fpSpread1.Sheets[0].Cells[6, 1].BackColor = Color.White;
                            this.Assetscontor.ASSETSSavaData();
                            this.Assetscontor.UpdataOPDEP(ASSETSControl.ID, this.fpSpread1.Sheets[0].Cells[6, 1].Tag as string, this.fpSpread1.Sheets[0].Cells[6, 1].Text);
                            this.Assetscontor.UpdataManagerDep(ASSETSControl.ID, this.fpSpread1.Sheets[0].Cells[1, 1].Text, this.fpSpread1.Sheets[0].Cells[6, 3].Text, this.fpSpread1.Sheets[0].Cells[6, 5].Text, this.fpSpread1.Sheets[0].Cells[6, 7].Text, this.fpSpread1.Sheets[0].Cells[6, 9].Text);
                            // Flipping IsEited here also affects the detail sections below in this
                            // same call: they now go through the Edit* merge against the rows just
                            // keyed to the new ID.
                            this.IsEited = true;
                        }
                        else
                        {
                            this.fpSpread1.Sheets[0].Cells[6, 1].BackColor = Color.Yellow;
                            MessageBox.Show("请您选择部门", "提示");
                            return;
                        }
                    }
                    else if ((this.fpSpread1.Sheets[0].Cells[6, 1].Tag != null) && (this.fpSpread1.Sheets[0].Cells[6, 1].Text != ""))
                    {
                        this.fpSpread1.Sheets[0].Cells[6, 1].BackColor = Color.White;
                        this.Assetscontor.ASSETSUpData();
                        this.Assetscontor.UpdataOPDEP(ASSETSControl.ID, this.fpSpread1.Sheets[0].Cells[6, 1].Tag as string, this.fpSpread1.Sheets[0].Cells[6, 1].Text);
                        this.Assetscontor.UpdataManagerDep(ASSETSControl.ID, this.fpSpread1.Sheets[0].Cells[1, 1].Text, this.fpSpread1.Sheets[0].Cells[6, 3].Text, this.fpSpread1.Sheets[0].Cells[6, 5].Text, this.fpSpread1.Sheets[0].Cells[6, 7].Text, this.fpSpread1.Sheets[0].Cells[6, 9].Text);
                    }
                    else
                    {
                        this.fpSpread1.Sheets[0].Cells[6, 1].BackColor = Color.Yellow;
                        MessageBox.Show("请您选择部门", "提示");
                        return;
                    }
                }
                if (this.ChangsDirty)
                {
                    this.SetValueToChangs();
                    // New cards insert fresh rows. Edited cards merge grid rows into stored rows
                    // by position, so existing rows keep their IDs.
                    if (!this.IsEited)
                    {
                        this.ChangsControl.CHANGESSavaData(this.SetValueToChangs());
                    }
                    else
                    {
                        this.ChangsControl.CHANGESSavaData(this.EditChangs());
                    }
                }
                if (this.MaintainDirty)
                {
                    this.SetValueToMaintain();
                    if (!this.IsEited)
                    {
                        this.MaintainControl.MAINTAINSavaData(this.SetValueToMaintain());
                    }
                    else
                    {
                        this.MaintainControl.MAINTAINSavaData(this.EditMaintain());
                    }
                }
                if (this.AttachmentDirty)
                {
                    this.SetValueToAttachment();
                    if (!this.IsEited)
                    {
                        this.AttachmentControl.ATTACHMENTSavaData(this.SetValueToAttachment());
                    }
                    else
                    {
                        this.AttachmentControl.ATTACHMENTSavaData(this.EditAttachment());
                    }
                }
                if (this.AmortizesDirty)
                {
                    this.SetValueToAmortizes();
                    if (!this.IsEited)
                    {
                        this.Amortizes.UpDataAmortizes(this.SetValueToAmortizes());
                    }
                    else
                    {
                        this.Amortizes.UpDataAmortizes(this.EditAmortizes());
                    }
                }
                // The image is written for any saved asset ID, even when no section was dirty. Img
                // may be null after the photo was deleted.
                if (ASSETSControl.ID != "")
                {
                    this.Assetscontor.UpdataImage(ASSETSControl.ID, this.Img);
                }
                MessageBox.Show("保存成功", "提示");
            }
            catch (Exception exception)
            {
                MessageBox.Show("保存失败 : " + exception.ToString(), "提示");
            }
        }

        /// <summary>
        /// Close raises FormClosing, whose handler disposes the form.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            //关闭卡片：在卡片自己的模态循环中 Dispose 会使 Mono 下的列表窗口一直不可用
            this.Close();
        }

        /// <summary>
        /// Insert builder for overhaul records. Unlike the change builder, an empty date cell
        /// leaves DATE unassigned rather than setting DBNull.
        /// </summary>
        private System.Data.DataTable SetValueToMaintain()
        {
            System.Data.DataTable mAINTAINTable = this.MaintainControl.GetMAINTAINTable;
            for (int i = 0; i < this.fpSpread3.Sheets[0].NonEmptyRowCount; i++)
            {
                System.Data.DataRow row = mAINTAINTable.NewRow();
                row["REASON"] = this.fpSpread3.Sheets[0].Cells[i, 1].Text;
                row["MONEY"] = this.IsNull(this.fpSpread3.Sheets[0].Cells[i, 4].Text);
                if (this.fpSpread3.Sheets[0].Cells[i, 0].Text != "")
                {
                    row["DATE"] = this.fpSpread3.Sheets[0].Cells[i, 0].Text;
                }
                row["SCTS"] = DateTime.Now;
                row["HANDLE"] = this.fpSpread3.Sheets[0].Cells[i, 2].Text;
                row["CHECKED"] = this.fpSpread3.Sheets[0].Cells[i, 3].Text;
                row["ASSETSID"] = ASSETSControl.ID;
                row["ID"] = Guid.NewGuid();
                mAINTAINTable.Rows.Add(row);
            }
            return mAINTAINTable;
        }

        /// <summary>
        /// Previews the grid behind the selected tab, using the tab-to-grid order set in
        /// InitializeComponent. The photo tab, index 5, has no case, so nothing happens there.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    this.fpSpread1.Sheets[0].PrintInfo.Preview = true;
                    this.fpSpread1.PrintSheet(0);
                    return;

                case 1:
                    this.fpSpread5.Sheets[0].PrintInfo.Preview = true;
                    this.fpSpread5.PrintSheet(0);
                    return;

                case 2:
                    this.fpSpread4.Sheets[0].PrintInfo.Preview = true;
                    this.fpSpread4.PrintSheet(0);
                    return;

                case 3:
                    this.fpSpread3.Sheets[0].PrintInfo.Preview = true;
                    this.fpSpread3.PrintSheet(0);
                    return;

                case 4:
                    this.fpSpread2.Sheets[0].PrintInfo.Preview = true;
                    this.fpSpread2.PrintSheet(0);
                    return;
            }
        }

        /// <summary>
        /// Prints the selected tab's grid directly, without preview; the tab mapping and the no-op
        /// on the photo tab match the preview handler.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    this.fpSpread1.Sheets[0].PrintInfo.Preview = false;
                    this.fpSpread1.PrintSheet(0);
                    return;

                case 1:
                    this.fpSpread5.Sheets[0].PrintInfo.Preview = false;
                    this.fpSpread5.PrintSheet(0);
                    return;

                case 2:
                    this.fpSpread4.Sheets[0].PrintInfo.Preview = false;
                    this.fpSpread4.PrintSheet(0);
                    return;

                case 3:
                    this.fpSpread3.Sheets[0].PrintInfo.Preview = false;
                    this.fpSpread3.PrintSheet(0);
                    return;

                case 4:
                    this.fpSpread2.Sheets[0].PrintInfo.Preview = false;
                    this.fpSpread2.PrintSheet(0);
                    return;
            }
        }

        /// <summary>
        /// Jumps to the first tab, enabling Next and disabling Previous as the Previous handler
        /// does at the start.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            this.tabControl1.SelectedIndex = 0;
            this.toolStripButton11.Enabled = true;
            this.toolStripButton10.Enabled = false;
        }
    }
}
