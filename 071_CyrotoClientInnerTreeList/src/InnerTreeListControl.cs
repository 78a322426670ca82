/*
 * A tree-list control that loads rows by building a column list and optional filter, then asking a
 * back-end service for a DataSet. The parameterless OpenData can first show SelectDialog to get a
 * filter. It then passes that filter to OpenData(string), which calls GetSql with ShowColumns and
 * HidenColumns. CodeColumn, both column arrays and the optional dialog must be set before loading.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Services;

namespace Cyroto.Client.InnerTreeList
{
    public class InnerTreeListControl : Cyroto.Bases.ControlStandard, IInnerTreeGrid, IEvents
    {
        private string _CodeColumn = "";
        /// <summary>
        /// Starts as null, and GetSql reads its Length, so it must be set (even to an empty array)
        /// before OpenData runs. ShowColumns has the same requirement.
        /// </summary>
        private string[] _HidenColumns = null;
        private string _TableName = "";
        private string _TreeName = "";
        private ICustomerDialog _SelectDialog;
        private string[] _ShowColumns;

        public InnerTreeListControl()
        {
        }

        public string CodeColumn
        {
            get
            {
                return _CodeColumn;
            }
            set
            {
                _CodeColumn = value;
            }
        }

        public void DeleteRow(string ID)
        {
        }

        public DataRow GetDataRow(string ID)
        {
            return null;
        } 	

        public string[] HidenColumns
        {
            get
            {
                return _HidenColumns;
            }

            set
            {
                _HidenColumns = value;
            }
        }

        public DataRow NewRow(string UpperCode)
        {
            return null;
        }

        public void OpenData(string Where)
        {
            // Loading without a code column only shows a warning and returns; it calls no service.
            if (string.IsNullOrEmpty(CodeColumn))
            {
                ShowWarningMessage("编码字段不得为空！");
                return;
            }
            string sql = GetSql(ShowColumns, HidenColumns, Where);
            // Rows are ordered by the code column in upper case, which matches how GetSql
            // upper-cases the shown columns.
            sql += " ORDER BY " + CodeColumn.ToUpper();
            DataSet DS = null;
            // The service is named by assembly and method and given the query. The "as" cast
            // leaves DS null when the result is not a DataSet.
            object dsObject = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
            DS = dsObject as DataSet;
        }

        protected virtual string GetSql(string[] ShowColumns, string[] HidenColumns, string Where)
        {
            string SQL = "";
            string str = "";
            // GetSql example: ShowColumns {"code","name"} and HidenColumns {"pid"} push CODE,
            // NAME, pid and then ID.
            Stack stack = new Stack();
            int j;
            for (j = 0; j < ShowColumns.Length; j++)
            {
                string STR = ShowColumns[j].ToUpper();
                if (stack.Contains(STR)) continue;
                // Shown columns are pushed in upper case, while hidden columns are pushed as
                // given.
                stack.Push(STR.ToUpper());
            }

            for (j = 0; j < HidenColumns.Length; j++)
            {
                string STR = HidenColumns[j];
                if (stack.Contains(STR) || stack.Contains(STR.ToUpper())) continue;
                stack.Push(STR);
            }
            // ID is always selected, even when neither array names it.
            if (!stack.Contains("ID"))
            {
                stack.Push("ID");
            }
            // Each pop is prepended, which restores push order: ID, then "pid,ID", then
            // "NAME,pid,ID", and finally "CODE,NAME,pid,ID".
            while (stack.Count > 0)
            {
                if (!string.IsNullOrEmpty(SQL))
                {
                    SQL = stack.Pop().ToString() + "," + SQL;
                }
                else
                {
                    SQL = stack.Pop().ToString();
                }
            }
            // The filter is tested only against "", so the WHERE clause is added for any other
            // value.
            if (Where != "")
            {
                str = "select " + SQL + " from " + TableName + " where " + Where;
            }
            else
            {
                str = "select " + SQL + " from " + TableName;
            }

            return str; 
        }

        public void OpenData()
        {
            string Where = "";
            // Without a dialog, data loads unfiltered.
            if (SelectDialog != null)
            {
                SelectDialog.ShowDialog();
                // On cancel, nothing is loaded.
                if (SelectDialog.DialogResult != DialogResult.OK)
                {
                    //不必要做什么
                    return;
                }
                object obj = SelectDialog.ReturnValue;
                string r = obj.ToString();
                try
                {
                    // The filter is the inner text of the first CODE node in the dialog's returned
                    // XML.
                    Where = XmlCoder.GetFistNodeInnerText(r, "CODE");
                    //取得编码列的条件语句：
                    Where = IS.VELVETO.Common.TSQLHelper.GetFullColWithoutSysMthd(Where, "");
                }
                catch
                {
                }
            }
            OpenData(Where);
        }

        public void Save()
        {
        }

        public void SetValue(string ID, string ColumnName, object Value)
        {
        }

        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        public string TreeName
        {
            get
            {
                return _TreeName;
            }
            set
            {
                _TreeName = value;
            }
        }

        #region IEventSend Members

        public ICustomerDialog SelectDialog
        {
            get
            {
                return _SelectDialog;
            }
            set
            {
                _SelectDialog = value;
            }
        }

        public string[] ShowColumns
        {
            get
            {
                return _ShowColumns;
            }
            set
            {
                _ShowColumns = value;
            }
        }

        #endregion
    }
}
