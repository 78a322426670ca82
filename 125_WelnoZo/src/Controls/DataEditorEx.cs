/*
 * Sheet editor that opens a stored test record or starts a new one. OpenSheetData reads the
 * record's row, resolves its template instance name, and then loads the template into the
 * spreadsheet before filling it with the record's data. NewSheetData defers to the base and then
 * writes a header into the first cell. Failures surface as warnings rather than exceptions.
 */
using System;
using Cyroto.Common.ContextCache;
using Cyroto.Client;
using Cyroto.Common.BizCommon;
using Cyroto.Bases.ControlBases;
using Cyroto.Bases;
using System.Windows.Forms;
using WelnoZo.FormFold;
using Cyroto.Services;


using System.Data;
using Cyroto.Common.Encoder;
using IS.VELVETO.WinUI.DataExpress;
using Cyroto.Projects.RailwayCell;




namespace WelnoZo.Controls
{
    public class DataEditorEx : Cyroto.Projects.RailWay.DataEditor
    {
        public DataEditorEx()
            : base()
        { 
        
        }

        /// <summary>
        /// Doubles single quotes so IDs can be embedded in the queries below; null becomes an empty
        /// string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public override void OpenSheetData(string DataID)
        {
            try
            {
                string Sql = "select ID,DATANAME,PRJSORT,PRJMODE,SCPT,OFPRJITEM,OFDEP,CTNUM FROM BIZ_CDR_PRJDATA WHERE ID ='"
                    + SqlText(DataID) + "'";
                DataTable dt = DACClient.GetDataTable(Sql);
                // No row means the record is gone; the editor returns before changing any of its
                // state.
                if (dt.Rows.Count == 0)
                {
                    ShowWarningMessage("数据已经删除,无法打开!");
                    return;
                }

                DataRow dr = dt.Rows[0];
                // The record's fields are copied before the instance check below. If that check
                // fails, these values stay set even though no sheet is loaded.
                this.DataID = DataID;  
                this.ProjectCode = dr["OFPRJITEM"].ToString();
                this.DepartmentCode = dr["OFDEP"].ToString();
                this.CTCode = dr["CTNUM"].ToString();
                this.UseInstanceID = dr["SCPT"].ToString();
                this.TemplateID = dr["PRJMODE"].ToString();
                this.PrjSortCode = dr["PRJSORT"].ToString();


                string sqlInstance = "select MODE from BIZ_RWY_PROJECT_USEDREPORT where id = '" + SqlText(UseInstanceID) + "'";
                object objText = DACClient.ExcuteScalar(sqlInstance);

                // A null result means no instance row was found, so the open stops with a warning.
                if (objText == null)
                {
                    ShowWarningMessage("相关数据已经以外删除,无法打开!");
                    return;
                }
                this.UseInstanceText = objText.ToString();




                //加载模板
                CellLoaderUtility.OpenTemplate(this.Cell, TemplateID, out SheetNames, false);
                //加载数据
                CellLoaderUtility.OpenDateToSheet(Cell.Cell.Sheets, DataID);
              
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }

        }

        /// <summary>
        /// This is an overload with an extra Header argument, not an override of the base method.
        /// </summary>
        public virtual void NewSheetData(string UseInstanceID, string TempleteID, string DataID, string ProjectCode, string DepartmentCode, string CTCode,
    string PrjSortCode, string UseInstanceText, string Header)
        {
            try
            {
                base.NewSheetData(UseInstanceID, TempleteID, DataID, ProjectCode, DepartmentCode, CTCode,
                    PrjSortCode, UseInstanceText);
                // This line runs only if the base call did not throw; the top-left cell [0,0] of
                // the active sheet receives Header.
                Cell.Cell.ActiveSheet.Cells[0, 0].Value = Header;
            }
            catch (Exception e)
            {
                MessageEx.WaringMsg(e.Message);
            }
        }
    }
}
