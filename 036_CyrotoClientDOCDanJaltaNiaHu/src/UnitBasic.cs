/*
 * Static helpers that fill organisation pickers and open the organisation dialog. Each Bind method
 * gets a DataTable from DataBind or DataBindRelation, which send a SQL string to the remote
 * GetDataSet call and return its first table. The table is then bound with DEPNAME shown and CODE
 * as the value. DataBind lists every organisation of a type, while DataBindRelation keeps only
 * those joined to the project through BIZ_CDR_CTDEP. Combo boxes get a leading placeholder row
 * with CODE "0"; checked lists do not. When a query yields null, the control keeps its previous
 * items.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Cyroto.Client.BizUI;
using Cyroto.Client.Doc.DataManage;

namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    public  class UnitBasic
    {
        #region 展示单位窗体
        /// <summary>
        /// 展示单位窗体
        /// </summary>
        /// <param name="TabOder"></param>
        /// <param name="ProCode"></param>
        public static void ShowUnit(string TabOder, string ProCode)
        {
            // ShowDialog blocks until FormUnit closes, so a caller that rebinds its lists right
            // after this call sees whatever the dialog added.
            FormUnit fm = new FormUnit();
            fm.TabOder = TabOder;
            fm.ProCode = ProCode;
            fm.ShowDialog();
        }
        #endregion
        #region 绑定监理单位选择框
        /// <summary>
        /// 绑定监理单位选择框
        /// </summary>
        /// <param name="cbJianLiUnit"></param>
        /// <param name="ProCode"></param>
        /// 

        public static void BindcbJianLiUnit(ComboBox cbJianLiUnit, string ProCode)
        {
            // Only supervising organisations linked to ProCode are offered here.
            DataTable dt = DataBindRelation("2", ProCode);
            if (dt != null)
            {
                // A placeholder row with CODE "0" goes in at index 0, so it is the first item
                // shown; the relation form reads "0" as nothing chosen.
                DataRow dr = dt.NewRow();
                dr["DEPNAME"] = "请选择";
                dr["CODE"] = "0";
                dt.Rows.InsertAt(dr, 0);  
                cbJianLiUnit.DataSource = dt;
                cbJianLiUnit.DisplayMember = "DEPNAME";
                cbJianLiUnit.ValueMember = "CODE";
            }
        }
        #endregion
        #region 绑定施工单位选择框
        /// <summary>
        /// 绑定施工单位选择框
        /// </summary>
        /// <param name="cbShiGongUnit"></param>
        /// <param name="ProCode"></param>
        public static void BindcbShiGongUnit(ComboBox cbShiGongUnit, string ProCode)
        {
            // Unlike the supervising combo box, this one draws on DataBind, so it lists every
            // contractor whether or not it is linked to ProCode.
            DataTable dt = DataBind("1", ProCode);
            if (dt != null)
            {
                DataRow dr = dt.NewRow();
                dr["DEPNAME"] = "请选择";
                dr["CODE"] = "0";
                dt.Rows.InsertAt(dr, 0); 
                cbShiGongUnit.DataSource = dt;
                cbShiGongUnit.DisplayMember = "DEPNAME";
                cbShiGongUnit.ValueMember = "CODE";
            }
        }
        #endregion
        #region 监理单位对应关系绑定
        /// <summary>
        /// 监理单位对应关系绑定
        /// </summary>
        /// <param name="cbListShiGongUnit"></param>
        /// <param name="ProCode"></param>
        public static void BindcbListShiGongUnitRelation(CheckedListBox cbListShiGongUnit, string ProCode)
        {
            // Project-linked contractors for a checked list; no placeholder row is added, so an
            // empty set of checks stands for no choice.
            DataTable dt = DataBindRelation("1", ProCode);
            if (dt != null)
            {
                // Items become DataRowViews over CODE and DEPNAME in that column order, which lets
                // the submit handler read the code as column 0.
                cbListShiGongUnit.DataSource = dt;
                cbListShiGongUnit.DisplayMember = "DEPNAME";
                cbListShiGongUnit.ValueMember = "CODE";
            }
        }
        #endregion

        #region 绑定施工单位选择下拉列表
        /// <summary>
        /// 绑定施工单位选择下拉列表
        /// </summary>
        /// <param name="cbListShiGongUnit"></param>
        /// <param name="ProCode"></param>
        /// 
        public static void BindcbListShiGongUnit(CheckedListBox cbListShiGongUnit, string ProCode)
        {
            DataTable dt = DataBind("1", ProCode);
            if (dt != null)
            {
                cbListShiGongUnit.DataSource = dt;
                cbListShiGongUnit.DisplayMember = "DEPNAME";
                cbListShiGongUnit.ValueMember = "CODE";
            }
        }
        #endregion

        #region 绑定监理单位选择下拉列表
        /// <summary>
        /// 绑定监理单位选择下拉列表
        /// </summary>
        /// <param name="cbListJianLiUnit"></param>
        /// <param name="ProCode"></param>
        public static void BindcbListJianLiUnit(CheckedListBox cbListJianLiUnit, string ProCode)
        {
            DataTable dt = DataBind("2", ProCode);
            if (dt != null)
            {
                cbListJianLiUnit.DataSource = dt;
                cbListJianLiUnit.DisplayMember = "DEPNAME";
                cbListJianLiUnit.ValueMember = "CODE";
            }
        }
        #endregion

        #region 处理单位数据集
        /// <summary>
        /// 处理单位数据集
        /// </summary>
        /// <param name="DEPTYPE"></param>
        /// <param name="ProCode"></param>
        /// <returns></returns>
        private static DataTable DataBind(string DEPTYPE, string ProCode)
        {
            string sqltemp = "";
            // DEPTYPE "1" selects contractors, and any other value, whether "2" or null, selects
            // supervising organisations.
            if (DEPTYPE == "1")
            {
                sqltemp = "Select DISTINCT CODE,DEPNAME FROM BIZ_CDR_ORGINFO WHERE DEPTYPE LIKE '施工单位' ORDER BY CODE";
            }
            else
            {
                sqltemp = "Select DISTINCT CODE,DEPNAME FROM BIZ_CDR_ORGINFO WHERE DEPTYPE LIKE '监理单位' ORDER BY CODE";
            }
            // The service call sits outside the try, so an exception it throws reaches the caller;
            // only the cast and the table lookup are guarded.
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sqltemp);
            try
            {
                DataSet ds = obj as DataSet;
                if (ds != null)
                {
                    // A DataSet with no tables throws here, and the catch turns that into null,
                    // the same result as a reply that is not a DataSet.
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region 处理单位对应关系
        /// <summary>
        /// 处理单位对应关系
        /// </summary>
        /// <param name="DEPTYPE"></param>
        /// <param name="ProCode"></param>
        /// <returns></returns>
        private static DataTable DataBindRelation(string DEPTYPE, string ProCode)
        {
            string sqltemp = "";
            // Single quotes are doubled because the code is spliced into a SQL literal, so a code
            // like A'1 becomes A''1; a null ProCode becomes an empty string.
            string safeProCode = (ProCode ?? "").Replace("'", "''");
            if (DEPTYPE == "1")
            {
                // Organisations are matched through BIZ_CDR_CTDEP.ATDEP on rows whose OFPRJ equals
                // the project; DISTINCT folds an organisation linked more than once into one row.
                sqltemp = "Select DISTINCT BIZ_CDR_ORGINFO.CODE,DEPNAME FROM BIZ_CDR_ORGINFO ,BIZ_CDR_CTDEP WHERE BIZ_CDR_ORGINFO.CODE=BIZ_CDR_CTDEP.ATDEP AND BIZ_CDR_CTDEP.OFPRJ='" + safeProCode + "'  AND BIZ_CDR_ORGINFO.DEPTYPE LIKE '施工单位' ORDER BY CODE";
            }
            else
            {
                sqltemp = "Select DISTINCT BIZ_CDR_ORGINFO.CODE,DEPNAME FROM BIZ_CDR_ORGINFO ,BIZ_CDR_CTDEP WHERE BIZ_CDR_ORGINFO.CODE=BIZ_CDR_CTDEP.ATDEP AND BIZ_CDR_CTDEP.OFPRJ='" + safeProCode + "'  AND BIZ_CDR_ORGINFO.DEPTYPE LIKE '监理单位' ORDER BY CODE";
            }
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sqltemp);
            try
            {
                DataSet ds = obj as DataSet;
                if (ds != null)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
