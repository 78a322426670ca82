/*
 * Moves the rows of a set of tables between the client's own database (Agent.CallLocalService), the
 * remote server (Agent.CallRemoteService) and a file (a DataSet written as XML with its schema).
 * Each table's rows are read with its Condition, offered to TransferBeforeExcute, then written
 * into the target by ID: a row the target lacks is added; a row it has is overwritten when the
 * transfer is a redo or the source's version (SCAP) is higher. Each table then raises
 * TransferAfterExcute, or TransferError when reading or writing fails; TransferFinished ends the run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Services;

namespace Cyroto.Service
{
    /// <summary>
    /// 数据上传、下载、导出、导入
    /// </summary>
    public class UpDownLoader
    {
        /// <summary>
        /// This assembly name goes with every service call, whether Call sends it to the local
        /// agent or the remote agent.
        /// </summary>
        private const string BOBase = "Cyroto.BO.BOBase.dll";

        public event TransferHandler TransferBeforeExcute;
        public event TransferHandler TransferAfterExcute;
        public event TransferHandler TransferError;
        public event TransferHandler TransferFinished;

        /// <summary>
        /// 本地数据上传到服务器
        /// </summary>
        public void UpLoad(Dictionary<string, TableProperty> Tables, bool Redo)
        {
            // An upload reads from the local database and writes into the remote one.
            Transfer(UpDownType.上传, Tables, Redo, false, true);
        }
        /// <summary>
        /// 服务器数据下载到本地
        /// </summary>
        public void DownLoad(Dictionary<string, TableProperty> Tables, bool Redo)
        {
            // A download reads from the remote database and writes into the local one.
            Transfer(UpDownType.下载, Tables, Redo, true, false);
        }
        /// <summary>
        /// 本地数据导出到文件。OnlyModify/SetModify 是增量导出的两个标志；库中没有导出标记，各表按条件整体导出
        /// </summary>
        public void ExportDataToFile(Dictionary<string, TableProperty> Tables, string FileName, bool OnlyModify, bool SetModify, ref string RuleName)
        {
            // An export always reads the local database. An exception from Read is not caught
            // here, so it stops the export before the file is written.
            DataSet all = new DataSet("UpDownLoader");
            foreach (KeyValuePair<string, TableProperty> kv in Tables)
            {
                DataSet ds = Read(false, kv.Key, kv.Value);
                if (ds == null)
                {
                    Raise(TransferError, new TransferArgs(UpDownType.导出, kv.Key, null));
                    continue;
                }
                // Handlers see ds before it is copied, so any rows they change go into the file.
                Raise(TransferBeforeExcute, new TransferArgs(UpDownType.导出, kv.Key, ds));
                // The table is copied because it already belongs to ds. It is renamed to the key
                // so that FromFile later writes it back under that table name.
                DataTable dt = ds.Tables[0].Copy();
                dt.TableName = kv.Key;
                all.Tables.Add(dt);
                Raise(TransferAfterExcute, new TransferArgs(UpDownType.导出, kv.Key, ds));
            }
            // WriteSchema stores the column types, so ReadSchema in FromFile restores them.
            all.WriteXml(FileName, XmlWriteMode.WriteSchema);
            Raise(TransferFinished, new TransferArgs(UpDownType.导出, "", null));
        }
        /// <summary>
        /// 从文件导入本地库
        /// </summary>
        public void ImportDataFromFile(string FileName, bool Redo)
        {
            // An import writes the file's tables into the local database.
            FromFile(UpDownType.导入, FileName, Redo, false);
        }
        /// <summary>
        /// 从文件上传到服务器
        /// </summary>
        public void UpLoadFromFile(string FileName, bool Redo)
        {
            // An upload from file writes the file's tables into the remote database.
            FromFile(UpDownType.从文件上传, FileName, Redo, true);
        }

        private void Transfer(UpDownType Action, Dictionary<string, TableProperty> Tables, bool Redo, bool FromRemote, bool ToRemote)
        {
            foreach (KeyValuePair<string, TableProperty> kv in Tables)
            {
                DataSet ds = null;
                // A read that throws leaves ds null. Write then reports TransferError for that
                // table, and the loop carries on with the next one.
                try
                {
                    ds = Read(FromRemote, kv.Key, kv.Value);
                }
                catch (Exception)
                {
                }
                Write(Action, kv.Key, ds, Redo, ToRemote);
            }
            // TransferFinished is raised once, after every table, with an empty table name and
            // null Data.
            Raise(TransferFinished, new TransferArgs(Action, "", null));
        }

        private void FromFile(UpDownType Action, string FileName, bool Redo, bool ToRemote)
        {
            DataSet all = new DataSet();
            // No Condition applies here: every table in the file is written in full, under its own
            // TableName.
            all.ReadXml(FileName, XmlReadMode.ReadSchema);
            foreach (DataTable dt in all.Tables)
            {
                DataSet ds = new DataSet();
                // The copy detaches the table from all, because a DataTable can belong to only one
                // DataSet.
                ds.Tables.Add(dt.Copy());
                Write(Action, dt.TableName, ds, Redo, ToRemote);
            }
            Raise(TransferFinished, new TransferArgs(Action, "", null));
        }

        /// <summary>
        /// 写入一个表，并发出传输前、传输后或出错的通知
        /// </summary>
        private void Write(UpDownType Action, string TableName, DataSet ds, bool Redo, bool ToRemote)
        {
            // A missing set or a set with no tables gets TransferError with null Data, and
            // TransferBeforeExcute is not raised.
            if (ds == null || ds.Tables.Count == 0)
            {
                Raise(TransferError, new TransferArgs(Action, TableName, null));
                return;
            }
            // Handlers may edit the rows, because Merge reads ds.Tables[0] only after they return.
            Raise(TransferBeforeExcute, new TransferArgs(Action, TableName, ds));
            int result;
            try
            {
                result = Merge(ToRemote, TableName, ds.Tables[0], Redo);
            }
            catch (Exception)
            {
                // An exception counts as failure, the same as a negative Update result. Either way
                // the error event receives the same ds that the before event had.
                result = -1;
            }
            Raise(result < 0 ? TransferError : TransferAfterExcute, new TransferArgs(Action, TableName, ds));
        }

        private static object Call(bool Remote, string MethodName, params object[] Parameters)
        {
            return Remote ? Agent.CallRemoteService(BOBase, MethodName, Parameters) : Agent.CallLocalService(BOBase, MethodName, Parameters);
        }

        private static DataSet Read(bool Remote, string TableName, TableProperty Property)
        {
            // Condition is pasted verbatim after "where".
            return Call(Remote, "GetDataSet", "select * from " + TableName + " where " + Property.Condition) as DataSet;
        }

        /// <summary>
        /// 按ID把源表的行写入目标库：目标没有的行新增；已有的行在强制重传或源版本(SCAP)更高时覆盖。返回Update的结果
        /// </summary>
        private static int Merge(bool Remote, string TableName, DataTable Source, bool Redo)
        {
            DataTable target = null;
            // The target rows whose IDs appear in Source are fetched in batches of 100 parameters.
            // For example, 250 source rows give batches of 100, 100 and 50 IDs. The target == null
            // test makes an empty Source still run once, so that target gets the table's columns.
            for (int start = 0; start < Source.Rows.Count || target == null; start += 100)
            {
                List<string> names = new List<string>();
                List<object> ids = new List<object>();
                for (int i = start; i < Source.Rows.Count && i < start + 100; i++)
                {
                    // Parameter names restart at @p0 in every batch.
                    names.Add("@p" + ids.Count);
                    ids.Add(Source.Rows[i]["ID"]);
                }
                // With no IDs, "1 = 0" returns an empty table that still carries the table's
                // columns.
                string sql = "select * from " + TableName + " where " + (ids.Count == 0 ? "1 = 0" : "ID in (" + string.Join(",", names.ToArray()) + ")");
                DataSet part = Call(Remote, "GetDataSet", sql, ids.ToArray()) as DataSet;
                // A batch that returns no DataSet fails the whole table before anything is
                // written.
                if (part == null)
                    return -1;
                if (target == null)
                    target = part.Tables[0];
                else
                    target.Merge(part.Tables[0]);
            }
            target.TableName = TableName;
            Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
            foreach (DataRow row in target.Rows)
                rows[row["ID"].ToString()] = row;
            // Versions are compared only when both sides have SCAP; otherwise an existing row is
            // always overwritten.
            bool versioned = Source.Columns.Contains("SCAP") && target.Columns.Contains("SCAP");
            foreach (DataRow src in Source.Rows)
            {
                DataRow dst;
                if (!rows.TryGetValue(src["ID"].ToString(), out dst))
                {
                    dst = target.NewRow();
                    target.Rows.Add(dst);
                }
                else if (!Redo && versioned && Version(src) <= Version(dst))
                {
                    // Without Redo, an existing row is kept unless the source is newer. Example:
                    // source SCAP 3 against target 3 is skipped, while 4 against 3 overwrites.
                    continue;
                }
                foreach (DataColumn col in target.Columns)
                {
                    // Only columns present in both tables are copied. Target-only columns keep
                    // their value, or their default on a new row.
                    if (Source.Columns.Contains(col.ColumnName))
                        dst[col] = src[col.ColumnName];
                }
            }
            // The whole target set, holding new rows and overwritten ones, goes to Update. Write
            // treats a negative result as failure.
            return Convert.ToInt32(Call(Remote, "Update", target.DataSet));
        }

        private static decimal Version(DataRow row)
        {
            // A DBNull SCAP counts as version 0.
            return row["SCAP"] == DBNull.Value ? 0 : Convert.ToDecimal(row["SCAP"]);
        }

        private void Raise(TransferHandler handler, TransferArgs e)
        {
            if (handler != null)
                handler(this, e);
        }
    }
}
