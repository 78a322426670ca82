/*
 * Creates a new project record after checking the form's input, then either reports success or
 * hands off to unit selection. On load, the grade combo box is filled from a dictionary query,
 * with a "0" placeholder row put at the top. Submit checks things in this order: the name is
 * present and not already in the table, the chainage text matches the pattern, a grade is chosen,
 * and mileage and investment parse as decimals. The two chainage fields are filled by
 * ZhuangHaoFenXi and read when the new row is built. A single inserted row sets ID to the new
 * GUID.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Cyroto.Client.BizUI.TreeListEdit;
using System.Text.RegularExpressions;

namespace Cyroto.Projects.RailWay
{
    public partial class FormCreatProJect : Cyroto.Bases.CyrotoForm
    {
        /// <summary>
        /// Returns the new record's GUID, or an empty string if no save returned exactly one
        /// affected row.
        /// </summary>
        public string ID
        {
            get { return this._ID; }
        }

        private string _ID = "";
        public FormCreatProJect()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// Start and end chainage, set by ZhuangHaoFenXi and copied into STARTNUM and ENDNUM of the
        /// new row.
        /// </summary>
        string QiZhuangHao;
        string ZhiZhuangHao;

        /// <summary>
        /// Splits on '~', drops empty pieces and trims each one, so "K0+000 ~ K6+999" gives
        /// "K0+000" and "K6+999". Any count other than two leaves both fields unchanged.
        /// </summary>
        private void ZhuangHaoFenXi(string QZZH)
        {
            char[] delimiterChars = { '~'};
            string[] words = QZZH.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2)
            {
                this.QiZhuangHao = words[0].Trim();
                this.ZhiZhuangHao = words[1].Trim();
            }
        }

        private void FormCreatProJect_Load(object sender, EventArgs e)
        {
            DataBind();
            // The same application value is used in the warning shown when no grade is chosen.
            label6.Text = Cyroto.Client.BizCommon.GetAppValue("@DLDJ_NAME"); 
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            #region 体检录入信息
            string sGUID = System.Guid.NewGuid().ToString();
            bool blret = false;
            //体检工程名称
            string sPRJNAME = this.txtPRJNAME.Text.Trim();
            if (string.IsNullOrEmpty(sPRJNAME))
            { 
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("工程名称不能为空");
                return;
            }
            //检查工程名称是否存在
            string sql_pro = "SELECT ID,PRJNAME FROM BIZ_CDR_PRJITEM WHERE PRJNAME = '" + sPRJNAME.Replace("'", "''") + "'";
            DataTable dt_pro = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql_pro }) as DataTable;
            // A null result is treated as a failure, not as "no duplicate found".
            if (dt_pro == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("新建工程失败!");
                return;
            }
            else if (dt_pro.Rows.Count > 0)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("该工程名称已经存在,请另选其他名称!");
                return;
            }
            //体检起讫桩号分析
            string Pattern = @"^\s*K\d+\+\d{3}\s*~\s*K\d+\+\d{3}$";
            Regex r = new Regex(Pattern, RegexOptions.IgnoreCase);
            Match m = r.Match(txtZhuangHao.Text);
            if (!m.Success)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("起讫桩号格式不对!\r\n举例如下：K0+000 ~ K6+999");
                return;
            }
            // This must run before the row is built, because STARTNUM and ENDNUM read the fields
            // it sets.
            ZhuangHaoFenXi(txtZhuangHao.Text);
            //公路等级
            string sROADRANK = this.txtROADRANK.SelectedValue == null ? "0" : this.txtROADRANK.SelectedValue.ToString();
            // "0" is the placeholder code that DataBind inserts, so it means nothing was chosen.
            if (sROADRANK == "0")
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选择" + Cyroto.Client.BizCommon.GetAppValue("@DLDJ_NAME")); 
                return;
            }
            //体检编码
            string sCode = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_CDR_PRJITEM", "CODE", "", ref blret);
            if (sCode == "")
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("新建工程失败!");
                return;
            }

            // If the next code is, say, "0005", PRJNUM becomes "A-0005".
            string strprojno = "A-" + sCode;

            //体检路线名称
            string sRoadName = this.txtRoadName.Text.Trim();
            //体检线路里程
            string sMILROAD = this.txtMILEAGE.Text.Trim();
            decimal isMil;
            try
            {
                // The parse only checks the input: the trimmed text, not the decimal, is stored.
                // Empty text fails the parse.
                isMil = decimal.Parse(sMILROAD);
            }
            catch
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("里程应为数字");
                return;
            }
            //总投资额（万）
            string sPLANINVEST = this.txtPLANINVEST.Text.Trim();
            try
            {
                isMil = decimal.Parse(sPLANINVEST);
            }
            catch
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("投资额应为数字");
                return;
            }

            // The condition 1<>1 returns no rows but gives the table schema, so NewRow has the
            // right columns.
            string sSql = "select ID,PRJNUM,CODE,PRJNAME,STARTNUM,ENDNUM,ROADNAME,MILEAGE,ROADRANK,PLANINVEST from BIZ_CDR_PRJITEM where 1<>1";

            DataSet dsTemp = Cyroto.Client.DACClient.GetDataSet(sSql);

            DataRow drNew = dsTemp.Tables[0].NewRow();
            drNew["ID"] = sGUID;
            drNew["PRJNUM"] = strprojno;
            drNew["CODE"] = sCode;
            drNew["PRJNAME"] = sPRJNAME;
            drNew["STARTNUM"] = this.QiZhuangHao;
            drNew["ENDNUM"] = this.ZhiZhuangHao;
            drNew["ROADNAME"] = sRoadName;
            drNew["MILEAGE"] = sMILROAD;
            drNew["ROADRANK"] = sROADRANK;
            drNew["PLANINVEST"] = sPLANINVEST;
            dsTemp.Tables[0].Rows.Add(drNew);

            // The result is compared with 1, the single row added.
            int i = Cyroto.Client.DACClient.UpdateRows100(dsTemp);
            try
            {
                if (i == 1)
                {
                    _ID = sGUID;
                    if (cbUnit.Checked)
                    {
                        // This dialog closes before the unit form opens modally with the new
                        // project's name and code.
                        this.Close();
                        FormSelectUnit frmSU = new FormSelectUnit();
                        frmSU.ProName = this.txtPRJNAME.Text.Trim();
                        frmSU.ProCode = sCode;
                        frmSU.StartPosition = FormStartPosition.CenterScreen;
                        frmSU.ShowDialog();
                        frmSU.Activate();
                        frmSU.Focus();
                    }
                    else
                    {
                        this.DialogResult = DialogResult.OK;
                        MessageBox.Show("新建工程成功", "提示");
                    }
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("新建工程失败!");
                }
            }
            catch { }
            finally 
            { 
                // DialogResult ends as OK only when the one row was saved; otherwise the dialog
                // stays open.
                if (i == 1)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            #endregion
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void DataBind()
        {
            // Rows with an empty code are left out, and the options follow cananylevel order.
            string sql = "select description,code  from SYS_DICTIONARY  where codeclass ='00000095' and code <>''" +
                " order by cananylevel";
            object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[]{sql});
            try
            {
                DataSet ds = o as DataSet;
                if (ds != null)
                {
                    DataTable dt = ds.Tables[0];
                    DataRow row= dt.NewRow();
                    // The placeholder sits at index 0, so it is selected by default until the user
                    // picks a grade.
                    row["description"] = "请选择";
                    row["code"] = "0";
                    dt.Rows.InsertAt(row,0);

                    this.txtROADRANK.DataSource = dt;
                    this.txtROADRANK.DisplayMember = "description";
                    this.txtROADRANK.ValueMember = "code";
                }
            }
            catch { }
        }
    }
}
