/*
 * Defines five spreadsheet functions that fetch data through the GetDataSet or GetDataTable
 * services. STORESQLCOMPUTE and SQLWITHSTRPARAS fill the placeholders @0, @1 and so on and return
 * the first value found. STOREGETDATA and STORESQLDATA write a whole result column into the sheet,
 * inserting and copying template rows so each result row gets its own block, and return the row
 * count. PingDing looks up a code taken from an XML cell and turns a named target cell into either
 * fixed text or a score drop-down.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
using Cyroto.Common.Encoder;
using System.Windows.Forms;
using Cyroto.Common.Split;
using Cyroto.Services;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client
{
    /// <summary>
    /// 将取数的公式描述成为  STORESQLCOMPUTE("select top 1 VDot from Biz_PingD where Code=@" ,"酒精度")
    /// </summary>
    public class SpuerSQLCompute : DnsFormular
    {
        public SpuerSQLCompute()
        {

        }

        public override string Name
        {
            get { return "STORESQLCOMPUTE"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 255;
            }
        }
        public override object Evaluate(object[] args)
        {
            string xmlSQL = CalcConvert.ToString(args[0]);

            object[] sqlparams = new object[args.Length - 1];

            // Each argument after the query is either a literal or a reference, whose top-left
            // cell value is used. A missing value becomes DBNull, whose ToString is empty, so its
            // placeholder is replaced by nothing.
            for (int i = 1; i < args.Length; i++)
            {
                CalcReference ca = args[i] as CalcReference;
                sqlparams[i-1] = ca != null ? ca.GetValue(ca.Row, ca.Column) : args[i];
                if (sqlparams[i-1] == null)
                {
                    sqlparams[i-1] = DBNull.Value;
                }
            }

            for (int i = sqlparams.Length - 1; i >= 0; i--)
            {
                // Single quotes are doubled so a value can sit inside a quoted SQL literal; for
                // example, "Code='@0'" with O'Neil becomes "Code='O''Neil'". The descending order
                // stops @1 from replacing the start of @10.
                xmlSQL = xmlSQL.Replace("@" + i.ToString(), sqlparams[i].ToString().Replace("'", "''"));
            }

            object retobj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", xmlSQL);

            System.Data.DataSet dt = (System.Data.DataSet)retobj;
            object cellValue = "";
            if (dt != null)
                if (dt.Tables[0].Rows.Count > 0)
                {
                    // Returns the raw first field rather than its text. A null DataSet or no rows
                    // gives an empty string.
                    cellValue = dt.Tables[0].Rows[0][0];
                }
            return cellValue;
        }
    }
    public class SQLWITHSTRPARAS : DnsFormular
    {
        public SQLWITHSTRPARAS()
        {

        }

        public override string Name
        {
            get { return "SQLWITHSTRPARAS"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 255;
            }
        }
        /// <summary>
        /// Works like STORESQLCOMPUTE, but all the values come from one comma-separated string in
        /// the second argument. They are spliced in as text and never read from cells.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            string sql = CalcConvert.ToString(args[0]);
            //得到传入进来的参数列表
            string strParams = CalcConvert.ToString(args[1]);
            //分割出来
            object[] parmlist = Spliter.SplitString(strParams, ",");
            //替换参数

            for (int i = parmlist.Length - 1; i >= 0; i--)
            {
                sql = sql.Replace("@" + i.ToString(), parmlist[i].ToString().Replace("'", "''"));
            }

            //得到sql的数据
            object ret = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql);
            DataSet ds = (DataSet)ret;

            object cellValue = "";
            if (ds != null)
                if (ds.Tables[0].Rows.Count > 0)
                {
                    cellValue = ds.Tables[0].Rows[0][0];
                }
            return cellValue;
        }
    }

    public class SpuerGetData : DnsFormular
    {
        public SpuerGetData()
        {

        }

        public override string Name
        {
            get { return "STOREGETDATA"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 255;
            }
        }
        /// <summary>
        /// 将结果给赋值到EXCEL中的单元格
        /// 算法：先得到数据，然后判断是否一维数组，如果不是则增行到一维数组，
        ///根据坐标赋值
        /// 参数：原理：参数中引用的单元格。读取数据
        /// </summary>
        /// <param name="args">
        /// 1.公式
        /// 2.插入行的位置
        /// 3.每次增加多少行（坐标间隔）
        /// 4.起始坐标（行）
        /// 5.起始坐标（列）
        /// </param>
        /// <returns></returns>
        public override object Evaluate(object[] args)
        {
            // The arguments are, in order: the query, the row where template blocks are inserted,
            // the block height, and the target row and column for the first value.
            string sql = CalcConvert.ToString(args[0]);
            int insertrow = CalcConvert.ToInt(args[1]);
            int addrowcount = CalcConvert.ToInt(args[2]);
            int row = CalcConvert.ToInt(args[3]);
            int column = CalcConvert.ToInt(args[4]);

            object[] sqlparams = new object[args.Length - 5];

            for (int i = 5; i < args.Length; i++)
            {
                CalcReference ca = args[i] as CalcReference;
                sqlparams[i-5] = ca != null ? ca.GetValue(ca.Row, ca.Column) : args[i];
                if (sqlparams[i-5] == null)
                {
                    sqlparams[i-5] = DBNull.Value;
                }
            }
            // The remaining values go to the service as a separate list instead of being spliced
            // into the query text.
            object retobj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql, sqlparams);
            DataSet dt = (DataSet)retobj;
            int resultc = 0;
            if (dt != null)
            {
                // For n result rows, n-1 blocks are added. Each AddRows call inserts addrowcount
                // rows at insertrow. CopyRange then copies the block that was pushed down to
                // insertrow+addrowcount back into the new rows, across every column.
                resultc = dt.Tables[0].Rows.Count;
                //增加行
                for (int i = 0; i < dt.Tables[0].Rows.Count - 1; i++)
                {
                    Sheet.AddRows(insertrow, addrowcount);

                    Sheet.CopyRange(insertrow + addrowcount, 0, insertrow, 0, addrowcount, Sheet.ColumnCount, false);
                }

                // Values are written every addrowcount rows: with three result rows, addrowcount 2
                // and row 5, they go to rows 5, 7 and 9. Only the first field of each result row
                // is written.
                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    Sheet.Cells[row + i * addrowcount, column].Value = dt.Tables[0].Rows[i][0];
                }
            }
            // The formula cell itself shows the number of result rows. A null DataSet gives 0 and
            // adds no rows.
            return resultc;
        }
    }

    public class SpuerSQLData : DnsFormular
    {
        public SpuerSQLData()
        {

        }

        public override string Name
        {
            get { return "STORESQLDATA"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 255;
            }
        }
        /// <summary>
        /// 将结果给赋值到EXCEL中的单元格
        /// 算法：先得到数据，然后判断是否一维数组，如果不是则增行到一维数组，
        ///根据坐标赋值
        /// </summary>
        /// <param name="args">
        /// 1.公式
        /// 2.插入行的位置
        /// 3.每次增加多少行（坐标间隔）
        /// 4.起始坐标（行）
        /// 5.起始坐标（列）
        /// </param>
        /// <returns>int</returns>
        public override object Evaluate(object[] args)
        {
            string sql = CalcConvert.ToString(args[0]);
            int insertrow = CalcConvert.ToInt(args[1]);
            int addrowcount = CalcConvert.ToInt(args[2]);
            int row = CalcConvert.ToInt(args[3]);
            int column = CalcConvert.ToInt(args[4]);

            object[] sqlparams = new object[args.Length - 5];

            for (int i = 5; i < args.Length; i++)
            {
                CalcReference ca = args[i] as CalcReference;
                sqlparams[i - 5] = ca != null ? ca.GetValue(ca.Row, ca.Column) : args[i];
                if (sqlparams[i - 5] == null)
                {
                    sqlparams[i - 5] = DBNull.Value;
                }
            }
            // Same as STOREGETDATA, except the values are spliced into the query text with doubled
            // quotes, highest index first. The service receives only the finished text.
            for (int i = sqlparams.Length - 1; i >= 0; i--)
            {
                sql = sql.Replace("@" + i.ToString(), sqlparams[i].ToString().Replace("'", "''"));
            }

            object retobj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql);

            System.Data.DataSet dt = (System.Data.DataSet)retobj;
            int resultc = 0;
            if (dt != null)
            {
                resultc = dt.Tables[0].Rows.Count;
                //增加行
                for (int i = 0; i < dt.Tables[0].Rows.Count - 1; i++)
                {
                    Sheet.AddRows(insertrow, addrowcount);

                    Sheet.CopyRange(insertrow + addrowcount, 0, insertrow, 0, addrowcount, Sheet.ColumnCount, false);
                }

                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    Sheet.Cells[row + i * addrowcount, column].Value = dt.Tables[0].Rows[i][0];
                }
            }
            return resultc;
        }
    }

    /// <summary>
    /// 饮料试验中icoption.dll打分使用到的公式。
    /// </summary>
    public class PingDing: GetField
    {
        public override string Name
        {
            get
            {
                return "PingDing";
            }
        }

        /// <summary>
        /// args[0] must be a cell reference. The CODE text taken from its XML value is looked up in
        /// Biz_PingD, with quotes doubled and a null code treated as empty. If the service throws,
        /// its message becomes the cell's value.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            string xmlCode = "";
            CalcReference ca = (CalcReference)args[0];
            object vcell = ca.GetValue(ca.Row,ca.Column);
            if(vcell!=null)
            {
                xmlCode = vcell.ToString();
            }
            xmlCode = XmlCoder.GetFistNodeInnerText(xmlCode, "CODE");
            string sql = "Select VDot,IsValue from Biz_PingD where Code='" + (xmlCode ?? "").Replace("'", "''") + "'";
            object ret = null;
            try
            {
                ret = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            string value = "";
            //得到结果
            if (ret != null)
            {
                System.Data.DataTable tbl = (System.Data.DataTable)ret;
                if (tbl.Rows.Count > 0)
                {
                    //是映射关系
                    if (Convert.ToBoolean(tbl.Rows[0]["IsValue"]))
                    {
                        value = Convert.ToString(tbl.Rows[0]["VDot"]);
                    }
                }
            }
            string CellName = Convert.ToString(args[1]);

            // args[1] names the target cell. A non-empty value, which requires IsValue to be true
            // on the first matching row, makes the cell a text cell holding VDot. Otherwise the
            // cell becomes a drop-down offering 0.5 to 6 and is cleared.
            if (!string.IsNullOrEmpty(value))
            {
                FarPoint.Win.Spread.CellType.TextCellType ctl = new FarPoint.Win.Spread.CellType.TextCellType();
                this.Sheet.Cells[CellName].CellType = ctl;
                this.Sheet.Cells[CellName].Value = value;
            }
            else
            {

                Cyroto.Client.BizUI.SpecialComboBoxCellType ctl =  new Cyroto.Client.BizUI.SpecialComboBoxCellType();
                ctl.Items = new string[] { "0.5", "1", "2", "3", "4", "5", "6" };
                this.Sheet.Cells[CellName].CellType = ctl;
                this.Sheet.Cells[CellName].Value = "";
            }

            return value;
        }
    }
}
