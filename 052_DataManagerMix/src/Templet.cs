/*
 * Adds signature cells to the template sheets. Signature cells are those tagged "@Sign". Two
 * toolbar buttons let the user sign, or clear a signature, in the first such cell found in the
 * current selection. LoadDataToCell reads stored signatures from BIZ_CDR_DATASIGN, writes them
 * into locked cells, and caches them per sheet in DtSignLevel. The delete button compares sign
 * levels against that cache. saveSheetCell writes the signatures back, but only after the base
 * save has succeeded.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DataManager;
using Cyroto.Client.BizUI;
using SheetDesign;
using Cyroto.Client.BizUIS;
using System.Data;
using FarPoint.Win.Spread;
using System.Diagnostics;
using Cyroto.Services;
using Cyroto.Common.ContextCache;

namespace DataManagerMix
{
    public class Templet : TempletBasic
    {
        /// <summary>
        /// Holds signature rows for every sheet loaded so far; each sheet's rows are replaced on
        /// reload.
        /// </summary>
        DataTable DtSignLevel;
        public override void LoadToolBar()
        {
            base.LoadToolBar();

            ToolStripButton btnSign = new ToolStripButton(StringResource.Sign, ImgResource.Sign);
            btnSign.ToolTipText = StringResource.Sign;
            btnSign.Click += new EventHandler(btnSign_Click);
            // Inserted at toolbar position 6, with delete at 7, so the base toolbar must already
            // hold at least six items or Insert throws.
            this.MyToolStrip.Items.Insert(6, btnSign);

            //删除签名
            ToolStripButton btnDelSign = new ToolStripButton("删除签名", ImgResource.Delete);
            btnDelSign.ToolTipText = "删除签名";
            btnDelSign.Click += new EventHandler(btnDelete_Click);
            this.MyToolStrip.Items.Insert(7, btnDelSign);
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the value fits inside a SQL string literal; null stays null
            // and concatenates as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        public override void LoadDataToCell(SheetView sheet, string SheetID)
        {
            base.LoadDataToCell(sheet, SheetID);
            // Fetches the signature rows for this record, template and sheet.
            string vSql = "select CELLROW,CELLCOLUMN,SIGNATORY,SIGNCLAS,OFSHEET from BIZ_CDR_DATASIGN where OFDATA='" + EscapeSql(this.CureentID) + "' and OFMODE ='" + EscapeSql(this.TempletID) + "' and OFSHEET='" + EscapeSql(SheetID) + "'";
            DataTable dtSheet = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", vSql);
            // The first call creates an empty table with the same columns as the query result.
            if (DtSignLevel == null)
                DtSignLevel = dtSheet.Clone();
            // Drops this sheet's earlier cached rows before merging, so reloading a sheet does not
            // duplicate them. Select returns an array, so removing inside the loop is allowed.
            foreach (DataRow old in DtSignLevel.Select("OFSHEET='" + EscapeSql(SheetID) + "'"))
                DtSignLevel.Rows.Remove(old);
            DtSignLevel.Merge(dtSheet);
            foreach (DataRow dr in dtSheet.Rows)
            {
                // The casts unbox, so CELLROW and CELLCOLUMN must come back as Int32 values.
                int row = (int)dr["CELLROW"];
                int coloumn = (int)dr["CELLCOLUMN"];
                sheet.Cells[row, coloumn].Value = dr["SIGNATORY"];
                sheet.Cells[row, coloumn].Locked = true;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A sheet with no tag, or with no designer tags, is ignored without a message.
            string sText = this.Cell.Cell.ActiveSheet.Tag as string;
            if (string.IsNullOrEmpty(sText))
                return;
            Cyroto.Common.Encoder.DesignTager des = new Cyroto.Common.Encoder.DesignTager();
            des.Deserialize(sText);
            if (des.GetTagers().Length == 0)
            {//非封面区
                return;
            }
            //选中批注区
            int selRow, selColumn, rowSpan, colSpan;
            this.Cell.GetSelection(out selRow, out selColumn, out rowSpan, out colSpan);
            bool bFind = false;
            //批注区操作
            for (int row = selRow; row < selRow + rowSpan; row++)
            {
                for (int column = selColumn; column < selColumn + colSpan; column++)
                {
                    if (!bFind)
                    {
                        des.GetTager(row, column, "@Sign", ref bFind);
                        if (bFind)
                        {//找到需要填入签名
                            // Finds the cached signature for this cell, with the sheet identified
                            // by its @SheetID tag at cell 0,0.
                            DataRow[] drTemp = DtSignLevel.Select("OFSHEET='" + EscapeSql(cellUtility.GetSheetTagItem(this.Cell.Cell.ActiveSheet, 0, 0, "@SheetID").Content) + "' and CELLROW =" + row + " and CELLCOLUMN=" + column);
                            int iSignLevel = Cyroto.Client.BizCommon.GetUserSignLevel(ClientLoginInfos.ClientLoginInfo.UserName);
                            if (drTemp.Length > 0)
                            {
                                // Clears only when the stored level is below the user's. For
                                // example, stored 2 with user 3 is cleared, while stored 3 with
                                // user 3 is refused and returns before IsSave changes. A cell with
                                // no cached row is cleared freely.
                                if (int.Parse(drTemp[0]["SIGNCLAS"].ToString()) < iSignLevel)
                                    this.Cell.Cell.ActiveSheet.Cells[row, column].Value = null;
                                else
                                {
                                    MessageBox.Show("你没有权利删除此签名！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                            else
                                this.Cell.Cell.ActiveSheet.Cells[row, column].Value = null;
                        }
                    }
                }
            }
            // Marks the form unsaved even when no signature cell was found.
            this.IsSave = false;
        }

        //签名登录操作（加锁）
        void btnSign_Click(object sender, EventArgs e)
        {
            string sText = this.Cell.Cell.ActiveSheet.Tag as string;
            if (string.IsNullOrEmpty(sText))
            {
                MessageBox.Show("当前所选的表格并没有签名区！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cyroto.Common.Encoder.DesignTager des = new Cyroto.Common.Encoder.DesignTager();
            des.Deserialize(sText);
            if (des.GetTagers().Length == 0)
            {//非封面区
                MessageBox.Show("当前所选的表格并没有签名区！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //选中批注区
            int selRow, selColumn, rowSpan, colSpan;
            this.Cell.GetSelection(out selRow, out selColumn, out rowSpan, out colSpan);
            bool bFind = false;
            //批注区操作
            for (int row = selRow; row < selRow + rowSpan; row++)
            {
                for (int column = selColumn; column < selColumn + colSpan; column++)
                {
                    if (!bFind)
                    {
                        des.GetTager(row, column, "@Sign", ref bFind);
                        if (bFind)
                        {//找到需要填入签名
                            // An already signed cell cannot be overwritten.
                            if (!string.IsNullOrEmpty(this.Cell.Cell.ActiveSheet.Cells[row, column].Text))
                            {
                                MessageBox.Show("对不起，已经签过名，你不能更改此签名！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            // Writes the user's real name, then protects the sheet and locks the
                            // cell so it cannot be edited.
                            this.Cell.Cell.ActiveSheet.Cells[row, column].Value = ClientLoginInfos.ClientLoginInfo.UserTrueName;
                            this.Cell.Cell.ActiveSheet.Protect = true;
                            this.Cell.Cell.ActiveSheet.Cells[row, column].Locked = true;
                        }
                    }
                }
                // Leaves the outer loop as soon as one cell is signed.
                if (bFind)
                    break;
            }
            if (!bFind)
                MessageBox.Show("当前所选的表格并没有签名区！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Set whether or not a signature cell was found.
            this.IsSave = false;
        }

        public override bool saveSheetCell()
        {
            bool b = false;
            // Signatures are only saved if the base save succeeds.
            b = base.saveSheetCell();
            if (!b)
                return b;
            b = b && saveSigh();
            return b;
        }

        private bool saveSigh()
        {
            try
            {
                // Loads the existing signature rows for this record and template across every
                // sheet.
                string vSql = "select * from BIZ_CDR_DATASIGN where OFDATA='" + EscapeSql(this.CureentID) + "' and OFMODE ='" + EscapeSql(this.TempletID) + "'";
                DataTable dtSign = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", vSql);
                foreach (SheetView sheetView in this.Cell.Cell.Sheets)
                {
                    // Every @Sign cell of every sheet gets a row, even an unsigned one, whose
                    // SIGNATORY is stored as empty.
                    Cyroto.Common.Encoder.TagerStruct[] tags = cellUtility.GetSheeTagItems(sheetView, "@Sign");
                    foreach (Cyroto.Common.Encoder.TagerStruct temp in tags)
                    {
                        // Matches by sheet ID and cell; X is the row and Y is the column.
                        DataRow[] drTemp = dtSign.Select(" OFSHEET='" + cellUtility.GetSheetTagItem(sheetView, 0, 0, "@SheetID").Content + "' and CELLROW='" + temp.X + "' and CELLCOLUMN='" + temp.Y + "'");
                        if (drTemp.Length == 0)
                        {//新增数据DATASIGNID
                            // A new row also records the saving user, their sign level, the local
                            // site and a fresh GUID as its ID.
                            DataRow dr = dtSign.NewRow();
                            dr["ID"] = Guid.NewGuid().ToString();
                            dr["CELLROW"] = temp.X;
                            dr["CELLCOLUMN"] = temp.Y;
                            dr["SIGNATORY"] = sheetView.Cells[temp.X, temp.Y].Value == null ? "" : sheetView.Cells[temp.X, temp.Y].Value.ToString();
                            dr["SIGNCLAS"] = Cyroto.Client.BizCommon.GetUserSignLevel(ClientLoginInfos.ClientLoginInfo.UserName);
                            dr["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                            dr["SCSV"] = 0;
                            dr["OFSHEET"] = cellUtility.GetSheetTagItem(sheetView, 0, 0, "@SheetID").Content;
                            dr["OFMODE"] = this.TempletID;
                            dr["OFDATA"] = this.CureentID;
                            dr["SCST"] = Cyroto.Client.BizCommon.GetLocalSite();
                            dtSign.Rows.Add(dr);
                        }
                        else if (drTemp.Length == 1)
                        {
                            drTemp[0]["SIGNATORY"] = sheetView.Cells[temp.X, temp.Y].Value == null ? "" : sheetView.Cells[temp.X, temp.Y].Value.ToString();
                            drTemp[0]["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                            // An existing row takes the current user's name and level, even when
                            // the cell value is unchanged.
                            drTemp[0]["SIGNCLAS"] = Cyroto.Client.BizCommon.GetUserSignLevel(ClientLoginInfos.ClientLoginInfo.UserName);
                        }
                        else if (drTemp.Length > 1)
                        {//出现数据冗余
                            // More than one row for a cell is caught below, traced, and makes the
                            // save return false.
                            throw new Exception("数据库中产生数据冗余");
                        }
                    }
                }
                // Sends the whole table in one Update. A non-zero result counts as success and
                // commits the changes locally; zero returns false.
                int iTemp = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dtSign);
                if (iTemp != 0)
                {
                    dtSign.AcceptChanges();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
