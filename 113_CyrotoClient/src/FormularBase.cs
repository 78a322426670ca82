/*
 * Spreadsheet functions that fetch one value from a database table, keyed by a cell's content.
 * Evaluate reads the key from the cell referenced by the first argument and takes the key field,
 * find field, table name and aggregate name from the next four. QueryTbl then builds a column
 * expression and an equality condition, runs the query, and returns the first row's first cell as
 * a string, or "" when nothing comes back. The GetField family only fixes the fifth argument to an
 * aggregate name. GetMaxByField instead overrides QueryTbl to sort descending on that argument and
 * keep one row.
 */
using System;
using System.Data;
using Cyroto.Common.ContextCache;
using FarPoint.CalcEngine;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client
{
    public class BaseFormular : DnsFormular
    {
        #region 局部函数
       public string wholeCondition
       {
           get
           {
               return "";
           }
       }

       /// <summary>
       /// Looks up the shared custom cache under this instance's GUID. DnsFormular gives each
       /// instance a fresh Guid string, so an entry is found only if it was stored under that same
       /// key or GUID was reassigned to match.
       /// </summary>
       public string RunTimeCondition
       {
           get
           {
               
                     return Cyroto.Common.ContextCache.Cache.CustomCache[GUID].ToString();
           }
       }

        /// <summary>
        /// 获得表字段函数
        /// </summary>
        /// <remarks>表字段中存在引用函数返回带参数的引用否则直接返回表字段</remarks>
        /// <param name="TableName">表名</param>
        /// <param name="ColName">字段名</param>
        /// <returns></returns>
        public string GetFieldByRefer(string TableName, string ColName)
        {
            // Example: with a registered reference, TableName "Emp " and ColName "Dept" yield
            // dbo.ReferTo('Emp ','Dept',Emp.Dept); without one they yield Emp.Dept. The table name
            // is trimmed only where it qualifies the column, not inside the quoted literal.
            if (BizCommon.HasRefer(TableName, ColName))//存在引用转换函数
            {
                return "dbo.ReferTo('" + TableName + "','" + ColName + "'," + TableName.Trim() + "." + ColName + ")";
            }
            else
                return TableName.Trim() + "." + ColName;
        }

        public virtual object QueryTbl(object sValue, string KeyField, string FindField, string sTableName, string CalFunc)
        {
            object res = null;
            // Keeps only the text after the first dot: "Emp.Dept" becomes "Dept" and "A.B.C"
            // becomes "B.C". A name without a dot stays whole, because IndexOf returns -1 and the
            // substring starts at 0.
            string tmpFindField = FindField.Substring(FindField.IndexOf(".") + 1);

            string FindFieldRefer = GetFieldByRefer(sTableName, tmpFindField);
            // A non-empty aggregate name wraps the expression, e.g. CalFunc "Sum" gives
            // Sum(Emp.Pay); an empty or null CalFunc leaves the plain column.
            if (!string.IsNullOrEmpty(CalFunc)) FindFieldRefer = CalFunc + "(" + FindFieldRefer + ")";
            try
            {
                string FindFieldRefer2 = FindFieldRefer;
                // Single quotes are doubled so the key stays one literal, e.g. O'Neil gives "
                // Code='O''Neil'". A null key converts to an empty literal.
                string condition = " " + KeyField + "='" + Convert.ToString(sValue).Replace("'", "''") + "'";
                res = Computer.GetData(FindFieldRefer2, condition, "", "");
            }
            catch
            {
                return "";
            }
            if (res == null) return "";
            // The result is expected to be a DataSet. This cast and the table access sit outside
            // the try, so a result of another type raises to the caller, and Evaluate turns that
            // into "Error2".
            DataTable dt = ((DataSet)res).Tables[0];
            if (dt.Rows.Count < 1) return "";
            return Convert.ToString(dt.Rows[0][0]);
          
        }
        #endregion
        
        /// <summary>
        /// Evaluate reads exactly five arguments (indexes 0 to 4). Calls with fewer end in its
        /// "Error2" path, and any arguments after the fifth are ignored.
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 8;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override string Name
        {
            get
            {
                
                return "BaseFormula";
            }
        }

        public override object Evaluate(object[] args)
        {
            string Key_Value = "";
            string KeyField = "";
            string FindField = "";
            string CalFunc = "";
            string cTable = "";

             try
            {
                // The first argument must arrive as a CalcReference. Its value is read at the
                // reference's own row and column, and a null cell leaves the key as "".
                CalcReference keyCell = (CalcReference)args[0];
                object keyCellValue = keyCell.GetValue(keyCell.Row, keyCell.Column);
                if (keyCellValue != null)
                {
                    Key_Value = keyCellValue.ToString();
                }
                
                 KeyField= args[1].ToString();
                FindField = args[2].ToString();
                cTable = args[3].ToString();
                CalFunc = args[4].ToString();
         
                return  QueryTbl(Key_Value, KeyField, FindField, cTable, CalFunc);
            }
            catch (Exception)
            {
                // Any exception returns the literal "Error2" instead of a lookup result. Examples
                // are a first argument that is not a reference, fewer than five arguments, or a
                // null argument in positions 1 to 4.
                return "Error2";
            }
        }



    }
    public class GetField : BaseFormular
    {
        public override string Name
        {
            get
            {
                return "GetField";
            }
        }

        public override object Evaluate(object[] args)
        {
            // Forwards the first four arguments with an empty aggregate name, so the plain column
            // value is returned; any further arguments are dropped.
            object[] o = { args[0], args[1], args[2], args[3], "" };
            return base.Evaluate(o);
        }
    }


    public class GetFieldSum : BaseFormular
    {
        public override string Name
        {
            get
            {
                return "GetFieldSum";
            }
        }

        public override object Evaluate(object[] args)
        {
            // Same forwarding as GetField, but with the aggregate fixed to Sum over the rows
            // matching the key. GetFieldCount, GetFieldAvg, GetFieldMax and GetFieldMin differ
            // only in this name.
            object[] o = { args[0], args[1], args[2], args[3], "Sum" };
            return base.Evaluate(o);
        }
    
    }
    public class GetFieldCount : BaseFormular
    {
        public override string Name
        {
            get
            {
                return "GetFieldCount";
            }
        }

        public override object Evaluate(object[] args)
        {
            object[] o = { args[0], args[1], args[2], args[3], "Count" };
            return base.Evaluate(o);
        }


    
    }

    public class GetFieldAvg : BaseFormular
    {
        public override string Name
        {
            get
            {
                return "GetFieldAvg";
            }
        }

        public override object Evaluate(object[] args)
        {
            object[] o = { args[0], args[1], args[2], args[3], "Avg" };
            return base.Evaluate(o);
        }


    }
    public class GetFieldMax : BaseFormular
    {
        public override string Name
        {
            get
            {
                return "GetFieldMax";
            }
        }

        public override object Evaluate(object[] args)
        {
            object[] o = { args[0], args[1], args[2], args[3], "Max"};
            return base.Evaluate(o);
        }


    }

    public class GetFieldMin : BaseFormular
    {
        public override string Name
        {
            get
            {
                return "GetFieldMin";
            }
        }

        public override object Evaluate(object[] args)
        {
            object[] o = { args[0], args[1], args[2], args[3], "Min" };
            return base.Evaluate(o);
        }


    }

    public class GetMaxByField : BaseFormular
    {
        public override string Name
        {
            get
            {
                return "GetMaxByField";
            }
        }

        public override object Evaluate(object[] args)
        {
            object[] o = { args[0], args[1], args[2], args[3], args[4]};
            return base.Evaluate(o);
        }

        public override object QueryTbl(object sValue, string KeyField, string FindField, string sTableName, string CalFunc)
        {
        
            try
            {
            

                object res = null;
                string tmpFindField = FindField.Substring(FindField.IndexOf(".") + 1);

                string FindFieldRefer = GetFieldByRefer(sTableName, tmpFindField);

                string sql = FindFieldRefer;
                string sWhere = " " + KeyField + "='" + Convert.ToString(sValue).Replace("'", "''") + "' ";

                // The fifth argument becomes the sort expression, e.g. "HireDate" gives " HireDate
                // Desc ", so the row with the largest value comes first.
                string sSort = " " + CalFunc + " Desc ";
                sql = Computer.GetData(sql, sWhere, sSort, "", 0);
                // Row limiting depends on the configured database type. For anything but SQLite,
                // every lowercase "select" in the text becomes "Select Top 1 ", and the match is
                // case-sensitive. SQLite instead gets " Limit 1" appended.
                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    sql = sql.Replace("select", "Select Top 1 ");
                }
                else
                {
               
                    sql+=" Limit 1";
                }

                res = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);

                if (res == null) return "";
                // A service result of another type becomes null here and fails on Rows, which the
                // catch below turns into "".
                DataTable dt = res as DataTable;
                if (dt.Rows.Count < 1) return "";
                return Convert.ToString(dt.Rows[0][0]);
            }
            catch (Exception)
            {
                return "";
            }   
            
        }
    }
}
