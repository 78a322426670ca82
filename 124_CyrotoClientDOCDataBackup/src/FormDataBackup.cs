/*
 * Backup and restore of the resource manager's data ("@OnLoadSetting" and "@BackUpSetting"): the
 * platform's transfer window (Cyroto.Service.UpDownLoaderUI) set to export the document tables to
 * a backup file, or to import such a file back into the client's database, overwriting its rows.
 */
using System.Collections.Generic;
using Cyroto.Service;

namespace Cyroto.Client.DOC.DataBackup
{
    /// <summary>
    /// 资料数据备份
    /// </summary>
    public class FormDataBackup : UpDownLoaderUI
    {
        /// <summary>
        /// 资料管理的表：工程划分、模板、表单、资料及其单元格、签名、视图数据，项目、单位与合同段
        /// </summary>
        internal static readonly string[] DocTables = new string[] { "BIZ_CDS_PRJSORT", "BIZ_CDR_PRJMODE",
            "BIZ_CDR_PRJMODEUSE", "BIZ_CDR_PRJSHEET", "BIZ_CDR_PRJDATA", "BIZ_SYS_SHEETCELL", "BIZ_CDR_DATASIGN",
            "BIZ_CDR_OUTVIEWDATA", "BIZ_CDR_PRJITEM", "BIZ_CDR_ORGINFO", "BIZ_CDR_CTDEP", "BIZ_MSP_SUBSCT", "BIZ_CDR_CTITEM" };

        public FormDataBackup()
        {
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            foreach (string table in DocTables)
            {
                TableProperty tp = new TableProperty();
                tp.Condition = "ID<>''";
                tp.LongDataColumns = new List<string>();
                Tables.Add(table, tp);
            }
            ExportDataToFile(Tables, false, false);
            Text = "数据备份";
            IntImage = 1;
        }
    }

    /// <summary>
    /// 资料数据还原（覆盖）
    /// </summary>
    public class FormRestore : UpDownLoaderUI
    {
        public FormRestore()
        {
            ImportDataFromFile(true);
            Text = "数据还原";
            IntImage = 2;
        }
    }
}
