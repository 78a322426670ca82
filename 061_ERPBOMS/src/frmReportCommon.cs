/*
 * Builds column metadata for two data tables. PsnBaseInif and Jyxl each query sys_columns through
 * the service agent for one table name, and turn a DataColumnCollection into a list of description
 * captions. Each also returns a Hashtable holding the index array {1, 2, 3} under one fixed key.
 * Both create their ArrayList and Hashtable once in the constructor, so every call on an instance
 * returns those same objects, refilled. The other classes hold only an empty Hashtable and expose
 * nothing.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;

namespace ERPBOMS
{
    class TableDataCol
    {
        public TableDataCol()
        {
        }

    }

    class PsnBaseInif
    {
        /// <summary>
        /// Returned to callers by GetArrCol and cleared at the start of each call, so a list kept
        /// from an earlier call changes with the next one.
        /// </summary>
        ArrayList arr = null;
        Hashtable ht = null; 

        /// <summary>
        /// Set to {1, 2, 3} in the constructor and stored by reference in ht, so a change made
        /// through the returned table reaches this array.
        /// </summary>
        int[] index = null;
        public PsnBaseInif()
        {
            index = new int[3] { 1,2,3}; 
            ht = new Hashtable();
            arr = new ArrayList();
        }
        #region 单独处理特殊列
        /// <summary>
        /// The key is written again on each call, so repeated calls still leave one entry, and the
        /// same Hashtable instance is returned each time.
        /// </summary>
        public Hashtable GetHashtable()
        {
            ht["标准显示"] = index;
            return ht;
        }
        #endregion
        #region 获取中文列名加入到ArrayList
        /// <summary>
        /// Names are matched exactly and case-sensitively against colname, and the captions follow
        /// the order of Cols, not the query's. A column with no sys_columns row is left out, so the
        /// list can be shorter than Cols and its positions need not line up with column indexes. A
        /// name with two matching rows adds two captions.
        /// </summary>
        public ArrayList GetArrCol(DataColumnCollection Cols)
        {
            string sn = "Cyroto.BO.LoginBO.dll";
            string md = "GetDataTable";
            // The result is cast with as, so a reply that is not a DataTable leaves ds null and
            // the inner loop then throws.
            DataTable ds = Cyroto.Services.Agent.CallService(sn, md, new object[] { "select colname,description from sys_columns where tablename = 'biz_psn_baseinfo'" }) as DataTable;
            // Results are built on the shared field, which is emptied first so a later call
            // does not repeat captions.
            arr.Clear();
            for (int i = 0; i < Cols.Count; i++)
            {
                for (int k = 0; k < ds.Rows.Count; k++)
                {
                    if (Cols[i].ColumnName == ds.Rows[k][0].ToString())
                    {
                        // SCTS, ID and SCUS never get a caption, even when sys_columns describes
                        // them.
                        if (Cols[i].ColumnName != "SCTS" && Cols[i].ColumnName != "ID" && Cols[i].ColumnName != "SCUS")
                        {
                            arr.Add(ds.Rows[k][1].ToString());
                        }
                    }
                }
            }
            return arr;
        }
        #endregion
    }


    class Jyxl
    {
        ArrayList arr = null;
        Hashtable ht = null;

        int[] index = null;
        public Jyxl()
        {
            index = new int[3] { 1, 2, 3 };
            ht = new Hashtable();
            arr = new ArrayList();
        }
        #region 单独处理特殊列
        public Hashtable GetHashtable()
        {
            ht["标准显示"] = index;
            return ht;
        }
        #endregion
        #region 获取中文列名加入到ArrayList
        /// <summary>
        /// Same steps as PsnBaseInif.GetArrCol, but the captions come from the rows for
        /// BIZ_PSN_EDUCATION.
        /// </summary>
        public ArrayList GetArrCol(DataColumnCollection Cols)
        {
            string sn = "Cyroto.BO.LoginBO.dll";
            string md = "GetDataTable";
            DataTable ds = Cyroto.Services.Agent.CallService(sn, md, new object[] { "select colname,description from sys_columns where tablename = 'BIZ_PSN_EDUCATION'" }) as DataTable;
            arr.Clear();
            for (int i = 0; i < Cols.Count; i++)
            {
                for (int k = 0; k < ds.Rows.Count; k++)
                {
                    if (Cols[i].ColumnName == ds.Rows[k][0].ToString())
                    {
                        if (Cols[i].ColumnName != "SCTS" && Cols[i].ColumnName != "ID" && Cols[i].ColumnName != "SCUS")
                        {
                            arr.Add(ds.Rows[k][1].ToString());
                        }
                    }
                }
            }
            return arr;
        }
        #endregion

    }

    class Zzmm
    {
        Hashtable ht = new Hashtable();
        public Zzmm()
        {}
    }
    class Shgx
    {
        Hashtable ht = new Hashtable();
        public Shgx()
        {}
    }
    class Txlx
    {
        Hashtable ht = new Hashtable();
        public Txlx()
        {}
    }

    class Grjn
    {
        Hashtable ht = new Hashtable();
        public Grjn()
        {}
    }

    class Zyzc
    {
        Hashtable ht = new Hashtable();
        public Zyzc()
        {}
    }
    class Jlzz
    {
        Hashtable ht = new Hashtable();
        public Jlzz()
        {}
    }
    class JlLL
    {
        Hashtable ht = new Hashtable();
        public JlLL()
        {}
    }
    class Gzjl
    {
        Hashtable ht = new Hashtable();
        public Gzjl()
        {}
    }
    class Lzcg
    {
        Hashtable ht = new Hashtable();
        public Lzcg()
        {}
    }
    class Gwzw
    {
        Hashtable ht = new Hashtable();
        public Gwzw()
        {}
    }
    class Ddjl
    {
        Hashtable ht = new Hashtable();
        public Ddjl()
        {}
    }
    class Jljl
    {
        Hashtable ht = new Hashtable();
        public Jljl()
        {}
    }
    class Cfjl
    {
        Hashtable ht = new Hashtable();
        public Cfjl()
        {}
    }
    class Sybx
    {
        Hashtable ht = new Hashtable();
        public Sybx()
        {}
    }
    class Yprz
    {
        Hashtable ht = new Hashtable();
        public Yprz()
        {}
    }

}
