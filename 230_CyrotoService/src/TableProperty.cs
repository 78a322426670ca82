/*
 * What the callers hand to the loader for each table: the WHERE condition that picks its rows and
 * the long-data columns; and what the loader reports back for each table it moves (TransferArgs).
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Cyroto.Service
{
    /// <summary>
    /// 传输方式
    /// </summary>
    public enum UpDownType
    {
        上传,
        下载,
        导出,
        导入,
        从文件上传
    }

    /// <summary>
    /// 要传输的表：行条件与大数据列
    /// </summary>
    public class TableProperty
    {
        /// <summary>
        /// 行条件（where 后面的部分）
        /// </summary>
        public string Condition { get; set; }
        /// <summary>
        /// 大数据列
        /// </summary>
        public List<string> LongDataColumns { get; set; }
    }

    /// <summary>
    /// 一个表传输前后的通知
    /// </summary>
    public class TransferArgs : EventArgs
    {
        public TransferArgs(UpDownType Action, string TableName, DataSet Data)
        {
            this.Action = Action;
            this.TableName = TableName;
            this.Data = Data;
        }
        /// <summary>
        /// 传输方式
        /// </summary>
        public UpDownType Action { get; private set; }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; private set; }
        /// <summary>
        /// 本次传输的行（传输前可以修改）
        /// </summary>
        public DataSet Data { get; private set; }
    }

    public delegate void TransferHandler(object sender, TransferArgs e);
}
