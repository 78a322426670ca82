/*
 * Builds the set of database tables to move in a bulk transfer and hands it to UpDownLoaderUI for
 * backup, download or upload, while restore goes straight to the UI with no table set.
 * BackUp_SetTables picks one of two builders: a fixed list of named tables, or a list drawn from
 * the cached table dictionary. Each entry maps an upper-case table name to a TableProperty whose
 * Condition is the row filter ID<>'' and whose LongDataColumns names the columns holding large
 * text or binary values. Every entry point builds a fresh dictionary, fills it, starts the UI
 * operation, and only then sets the caption and image index and shows the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Service;
using Cyroto.Common.ContextCache;


namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Every member is virtual, so a derived class can replace the table set or any single step of
    /// a transfer.
    /// </summary>
    public class UpDownLoaderClass
    {
        /// <summary>
        /// 设置备份对象
        /// </summary>
        /// <param name="Tables"></param>
        public virtual void BackUp_SetTables(ref System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty> Tables)
        {
            // The path is LocalStartPath\cfg\SYSConfig\<AppKey>\MainConfig.cfg. Only whether the
            // file exists is used below; its contents are not read here.
            string strClientConfigFile = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\cfg\\SYSConfig\\"
                                                       + ClientLoginInfos.ClientLoginInfo.AppKey + "\\MainConfig.cfg";

            bool isClientAppConfigExist = System.IO.File.Exists(strClientConfigFile);

                                          
            // The backup key is read whether or not the config file exists, so this call runs on
            // both paths.
            string strConfigValue = ClientConfig.GetBackupKey();


            // The fixed list is used when the config file is missing or the key reads RAILWAY
            // after upper-casing and trimming. For example, "railway\r\n" becomes "RAILWAY" and
            // selects the fixed list, while any other value with the file present selects the
            // dictionary-driven list.
            if (!isClientAppConfigExist || strConfigValue.ToUpper().TrimEnd("\r\n".ToCharArray()).Trim() == "RAILWAY")
            {
                BackUp_SetTablesRailWay(ref Tables);
            }
            else
            {
                BackUp_Platform_SetTables(ref Tables);
            }

        }

        /// <summary>
        /// Derives the table set from Cache.TableDictionary. Table 0 supplies the table names and
        /// table 1 supplies the column rows used to find long-data columns. Unlike the fixed list,
        /// this method accepts a null dictionary and replaces whatever the dictionary held before.
        /// </summary>
        public virtual void BackUp_Platform_SetTables(ref System.Collections.Generic.Dictionary<string, TableProperty> Tables)
        {
            TableProperty tp = new TableProperty();
            List<string> LongDataColumns = new List<string>();

            // In a DataTable.Select expression only % and * are wildcards and _ is a literal
            // character. So 'BIZ_NRM_%' matches names that start with exactly BIZ_NRM_.
            System.Data.DataRow[] drw = Cache.TableDictionary.Tables[0].Select("(TABLENAME Like 'BIZ_NRM_%') or (TABLENAME Like 'SYS_NORM%') or (TABLENAME Like 'SYS_SOL%')");

            List<string> LstTables = new List<string>();

            foreach (System.Data.DataRow dr in drw)
            {
                // Names are upper-cased before the duplicate check, so entries that differ only in
                // case collapse into one.
                if (!LstTables.Contains(dr["TABLENAME"].ToString().ToUpper()))
                    LstTables.Add(dr["TABLENAME"].ToString().ToUpper());
            }

            // Also adds the names of the cached DataSet's own DataTables, using the same
            // case-insensitive de-duplication.
            foreach (System.Data.DataTable dtt in Cache.TableDictionary.Tables)
            {
                if (!LstTables.Contains(dtt.TableName.ToUpper()))
                    LstTables.Add(dtt.TableName.ToUpper());
            }

            // A null reference gets a new dictionary, and an existing one is emptied, so the
            // result contains only the tables found here.
            if (Tables == null)
            {
                Tables = new Dictionary<string, TableProperty>();
            }
            else
            {
                Tables.Clear();
            }

            foreach (string strTableName in LstTables)
            {
                tp = new TableProperty();
                LongDataColumns = new List<string>();
                // The name being tested is upper case. DataTable string comparisons ignore case
                // unless the table's CaseSensitive flag is set, so mixed-case TABLENAME values
                // still match. Only columns whose DISPTYPE is one of the five large-value types
                // are collected.
                foreach (System.Data.DataRow dr in Cache.TableDictionary.Tables[1].Select(" TableName='" + strTableName + "' AND (DISPTYPE='BIGTEXT'or DISPTYPE='IMAGEUSER'or DISPTYPE='BIGBINARY'or DISPTYPE='PICTURE'or DISPTYPE='HASHSIGN')"))
                {
                    LongDataColumns.Add(dr["COLNAME"].ToString());
                }
                // ID<>'' selects every row that has a non-empty ID, which amounts to the whole
                // table for rows keyed by ID.
                tp.Condition = "ID<>''";
                tp.LongDataColumns = LongDataColumns;
                // Dictionary.Add throws on a repeated key. LstTables holds no duplicates, so each
                // name is added once.
                Tables.Add(strTableName, tp);
               
            }
        }

        /// <summary>
        /// Appends a fixed, ordered set of tables. Every entry gets its own TableProperty and list.
        /// This method does not clear the dictionary, and Add throws if a name is already present,
        /// so callers pass a new, empty dictionary.
        /// </summary>
        protected virtual void BackUp_SetTablesRailWay(ref System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty> Tables)
        {
            TableProperty tp = new TableProperty();
            List<string> LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_ASSEMBLYAUTH", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_TREEAUTH", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_ACTIONAUTH", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_BIZCONFLICT", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_ROWAUTH", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_DEP_BASEINFO", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_DEP_POSITION", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_ROLES", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_USERS", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_ROLETYPE", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_PSN_BASEINFO", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_PRJITEM", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_PRJITEMS", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_MSP_SUBSCT", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_PRG_PARTLIST", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_CTDEP", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_CTITEM", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_ORGINFO", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDS_PRJSORT", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_PRJMODEUSE", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_SETINGINFO", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_TC", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_MATERIALNAME", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_PRJMODE", tp);

            // BIZ_CDR_PRJSHEET is the first table in this list with a long-data column:
            // EXPRESSION.
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            LongDataColumns.Add("EXPRESSION");
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_PRJSHEET", tp);

            // BIZ_CDR_PRJDATA carries two long-data columns.
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            LongDataColumns.Add("CONTENT");
            LongDataColumns.Add("OUTVIEWDATA");
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);

            //新增格式化公式的2张表
            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_CELLMETHOD", tp);

            tp = new TableProperty();
            LongDataColumns = new List<string>();
            tp.Condition = "ID<>''";
            tp.LongDataColumns = LongDataColumns;
            Tables.Add("SYS_CELLSYSMTHD", tp);
        }

        /// <summary>
        /// 备份
        /// </summary>
        public virtual void BackUp()
        {

            // A fresh dictionary means the Add calls in the fixed-list builder never meet existing
            // keys.
            var Tables = new Dictionary<string, TableProperty>();
            BackUp_SetTables(ref Tables);
            UpDownLoaderUI ud = new UpDownLoaderUI();
            // The export is set up on the UI object before the caption is set and the dialog is
            // shown. The two false arguments are passed through unchanged.
            ud.ExportDataToFile(Tables, false, false);
            ud.Text = "数据备份";
            ud.IntImage = 1;
            // Modal, so BackUp returns only after the dialog closes.
            ud.ShowDialog();
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="NoCareVersion">是否不考顾版本，必须选择同一版本</param>
        public virtual void DownLoadData(bool NoCareVersion)
        {
            var Tables = new Dictionary<string, TableProperty>();

            // Download uses the same table set as backup and upload, so all three always cover
            // identical tables.
            BackUp_SetTables(ref Tables);

            UpDownLoaderUI ud = new UpDownLoaderUI();
            // NoCareVersion is passed through as given. This class does not check versions itself.
            ud.DownLoad(Tables, NoCareVersion);
            ud.Text = "下载";
            ud.IntImage = 0;
            ud.ShowDialog();
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="NoCareVersion">是否不考顾版本，必须选择同一版本</param>
        public virtual void UpLoadData(bool NoCareVersion)
        {
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();

            BackUp_SetTables(ref Tables);

            UpDownLoaderUI ud = new UpDownLoaderUI();
            // Same flow as DownLoadData, but starts the upload operation on the dialog.
            ud.UpLoad(Tables, NoCareVersion);
            ud.Text = "上传";
            ud.IntImage = 0;
            ud.ShowDialog();
        }

        /// <summary>
        /// 还原
        /// </summary>
        public virtual void Renew()
        {
            // Restore builds no table set. ImportDataFromFile(true) is called before the dialog is
            // displayed.
            UpDownLoaderUI ud = new UpDownLoaderUI();
            ud.ImportDataFromFile(true);
            ud.Text = "数据恢复";
            ud.IntImage = 2;
            // Show, not ShowDialog, so Renew returns at once while the restore window stays open.
            ud.Show();
        }
    }
}
