/*
 * Collects personnel search criteria in a dialog and turns them into two filter strings for the
 * caller. Four tree-picker editors (project, unit, contract, project division) are filled through
 * TreeDialog popups and become AND-joined column tests in str_SqlWhere, which the caller reads via
 * ReturnValue. The name, gender, age, title, duty and education fields become OR-joined
 * COLNAME/COLVALUE tests in strOutviewdata. Both strings are rebuilt on each click of the save
 * button, which then closes the form with DialogResult.OK, so a caller reads them after ShowDialog
 * returns.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 人员信息查询
    /// </summary>
    public partial class FormSelectPersonnel :Cyroto.Bases.CyrotoForm 
    {
        public FormSelectPersonnel()
        {
            InitializeComponent();
        }

        #region 公共方法

        /// <summary>
        /// Empty until the save button has been clicked. Afterwards it holds the AND-joined clause
        /// with no leading WHERE keyword, e.g. " OFPRJITEM =  'P1'  AND OFDEP =  'D''X'" for
        /// project P1 and unit D'X.
        /// </summary>
        public string ReturnValue
        {
            get
            {
                return str_SqlWhere;
            }
        }

        public bool blnFlge
        {
            get { return _blnFlge; }
            set { _blnFlge = value; }
        }

        /// <summary>
        /// btn_Save_Click fills this with OR-joined (COLNAME, COLVALUE) pairs, one for each
        /// non-blank personnel field, in the order name, gender, age, title, duty, education. The
        /// public setter lets a caller overwrite it.
        /// </summary>
        public string strOutviewdata
        {
            get { return _strOutviewdata; }
            set { _strOutviewdata = value; }
        }
        #endregion

        #region  私有字段

        /// <summary>
        /// where条件
        /// </summary>
        private string str_SqlWhere = "";

        private bool _blnFlge = false;

        string _strOutviewdata = string.Empty;

        #endregion

        #region 界面事件

        /// <summary>
        /// Builds both filter strings from scratch from the current control contents, then closes
        /// the dialog.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            Boolean Flag = false;

            // Each picker's stored value has its single quotes doubled so it can sit inside a
            // quoted SQL literal, e.g. D'X becomes D''X.
            string strPrj = this.btnEditor_Prj.Getvalue().ToString().Replace("'", "''");
            string strDep = this.btnEditor_Dep.Getvalue().ToString().Replace("'", "''");
            string strCt = this.btnEditor_Subsct.Getvalue().ToString().Replace("'", "''");
            string strSort = this.btnEditor_Sort.Getvalue().ToString().Replace("'", "''");

            // Both outputs are cleared first, so a second click does not append to the previous
            // result.
            this.str_SqlWhere = "";
            this.strOutviewdata = "";
            // Whichever non-empty picker comes first starts the clause without AND, and each later
            // one is prefixed with AND. An empty project therefore still yields a clause that
            // begins with the unit test.
            if (strPrj != null && strPrj != "")
            {
                this.str_SqlWhere = this.str_SqlWhere + " OFPRJITEM =  '" + strPrj + "' ";
            }

            if (strDep != null && strDep != "")
            {
                if (str_SqlWhere == "")
                {
                    this.str_SqlWhere = this.str_SqlWhere + " OFDEP = '" + strDep + "' ";
                }
                else
                {
                    this.str_SqlWhere = this.str_SqlWhere + " AND OFDEP =  '" + strDep + "'";
                }
            }

            if (strCt != null && strCt != "")
            {
                if (str_SqlWhere == "")
                {
                    this.str_SqlWhere = this.str_SqlWhere + " CTNUM =  '" + strCt + "' ";
                }
                else
                {
                    this.str_SqlWhere = this.str_SqlWhere + " AND CTNUM = '" + strCt + "' ";
                }
            }

            // The division filter is a prefix match (the value followed by %), so choosing a
            // division also matches every code that starts with it.
            if (strSort != null && strSort != "")
            {
                if (str_SqlWhere == "")
                {
                    this.str_SqlWhere = this.str_SqlWhere + " PRJSORT like  '" + strSort + "%' ";
                }
                else
                {
                    this.str_SqlWhere = this.str_SqlWhere + " AND PRJSORT like  '" + strSort + "%' ";
                }
            }

            //姓名
            if (tb_Name.Text != null && this.tb_Name.Text.ToString().Trim() != "")
            {
                // The name is a substring match, with % on both sides, while the other personnel
                // fields below compare for equality. The text is trimmed and quote-doubled in the
                // same way as the picker values.
                if (this.strOutviewdata == "")
                {
                    this.strOutviewdata = this.strOutviewdata + "( COLNAME  = '姓名' and COLVALUE like '%" + this.tb_Name.Text.ToString().Trim().Replace("'", "''") + "%') ";
                }
                else
                {
                    this.strOutviewdata = this.strOutviewdata + "or ( COLNAME  = '姓名' and  COLVALUE like '%" + this.tb_Name.Text.ToString().Trim().Replace("'", "''") + "%') ";
                }
            }

            //性别
            if (this.cb_Gender.Text != null && this.cb_Gender.Text.ToString().Trim() != "")
            {
                // Each combo box starts with a blank item, so picking that item or leaving the box
                // empty adds no condition for that field.
                if (this.strOutviewdata == "")
                {
                    this.strOutviewdata = this.strOutviewdata + " ( COLNAME  = '性别' and COLVALUE =  '" + cb_Gender.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
                else
                {
                    this.strOutviewdata = this.strOutviewdata + " or(  COLNAME  = '性别' and COLVALUE = '" + cb_Gender.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
            }

            //年龄

            if (this.tb_Age.Text != null && this.tb_Age.Text.ToString().Trim() != "")
            {
                if (this.strOutviewdata == "")
                {
                    this.strOutviewdata = this.strOutviewdata + "  COLNAME  = '年龄' and COLVALUE  = '" + this.tb_Age.Text.ToString().Trim().Replace("'", "''") + "' ";
                }
                else
                {
                    this.strOutviewdata = this.strOutviewdata + " or (  COLNAME  = '年龄' and COLVALUE  = '" + this.tb_Age.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
            }

            //职称
            if (this.cb_Title.Text != null && this.cb_Title.Text.ToString().Trim() != "")
            {
                if (this.strOutviewdata == "")
                {
                    this.strOutviewdata = this.strOutviewdata + "( COLNAME  = '职称' and COLVALUE  = '" + this.cb_Title.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
                else
                {
                    this.strOutviewdata = this.strOutviewdata + " or ( COLNAME  = '职称' and COLVALUE  = '" + this.cb_Title.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
            }

            //职务
            if (this.tb_Duty.Text != null && this.tb_Duty.Text.ToString().Trim() != "")
            {
                if (this.strOutviewdata == "")
                {
                    this.strOutviewdata = this.strOutviewdata + "( COLNAME  = '职务' and COLVALUE  = '" + this.tb_Duty.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
                else
                {
                    this.strOutviewdata = this.strOutviewdata + " or ( COLNAME  = '职务' and COLVALUE  = '" + this.tb_Duty.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
            }
            // 学历
            if (this.cb_Qualifications.Text != null && this.cb_Qualifications.Text.ToString().Trim() != "")
            {
                if (this.strOutviewdata == "")
                {
                    this.strOutviewdata = this.strOutviewdata + "( COLNAME  = '学历' and COLVALUE  = '" + this.cb_Qualifications.Text.ToString().Trim().Replace("'", "''") + "' )";
                }
                else
                {
                    this.strOutviewdata = this.strOutviewdata + " or ( COLNAME  = '学历' and COLVALUE  = '" + this.cb_Qualifications.Text.ToString().Trim().Replace("'", "''") + "') ";
                }
            }

            if (!Flag)
            {
                // Setting OK before Close makes the caller's ShowDialog return OK, the signal that
                // ReturnValue and strOutviewdata have just been built.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else   
                this.DialogResult = DialogResult.No;
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so ShowDialog returns Cancel and
        /// both filter strings keep their previous values.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 选择项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditor_Prj_ButtonClicked(object sender, Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            // Opens a tree picker on the ZLGL tree for the @PRJ node type, placed relative to the
            // editor by SetWinFormPosition. The other three handlers differ only in TypeFlag,
            // description and target editor.
            Client.NewBizUIS.TreeDialog dlg = new Client.NewBizUIS.TreeDialog();
            dlg.NeedTreeAuth = true;
            Client.BizCommon.SetWinFormPosition(dlg, this.btnEditor_Prj, false);
            dlg.TreeName = "ZLGL";
            dlg.TypeFlag = "@PRJ";
            dlg.TypeFlagDesc = "工程";
            dlg.ShowDialog();
            // On any result but OK the dialog is disposed and the editor keeps its current value,
            // so cancelling the picker does not clear an earlier selection.
            if (dlg.DialogResult != DialogResult.OK)
            { dlg.Dispose(); return; };
            // The selection is taken from the dialog before it is disposed. SetValue then stores
            // its Text and Value in the editor, which btn_Save_Click later reads through Getvalue.
            Client.Selection selButton = dlg.ReturnSelection;
            dlg.Dispose();
            this.btnEditor_Prj.SetValue(selButton.Text, selButton.Value);
        }
        /// <summary>
        /// 选择单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditor_Dep_ButtonClicked(object sender, Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            // Same flow as the project picker but with the @DEP type; the chosen unit feeds the
            // OFDEP condition.
            Client.NewBizUIS.TreeDialog dlg = new Client.NewBizUIS.TreeDialog();
            dlg.NeedTreeAuth = true;
            Client.BizCommon.SetWinFormPosition(dlg, this.btnEditor_Dep, false);
            dlg.TreeName = "ZLGL";
            dlg.TypeFlag = "@DEP";
            dlg.TypeFlagDesc = "单位";
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            { dlg.Dispose(); return; };
            Client.Selection selButton = dlg.ReturnSelection;
            dlg.Dispose();
            this.btnEditor_Dep.SetValue(selButton.Text, selButton.Value);
        }

        /// <summary>
        /// 选择合同
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditor_Subsct_ButtonClicked(object sender, Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            // Same flow with the @PCT type; the chosen contract feeds the CTNUM condition.
            Client.NewBizUIS.TreeDialog dlg = new Client.NewBizUIS.TreeDialog();
            dlg.NeedTreeAuth = true;
            Client.BizCommon.SetWinFormPosition(dlg, this.btnEditor_Subsct, false);
            dlg.TreeName = "ZLGL";
            dlg.TypeFlag = "@PCT";
            dlg.TypeFlagDesc = "合同";
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            { dlg.Dispose(); return; };
            Client.Selection selButton = dlg.ReturnSelection;
            dlg.Dispose();
            this.btnEditor_Subsct.SetValue(selButton.Text, selButton.Value);
        }
        /// <summary>
        /// 选择工程划分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditor_Sort_ButtonClicked(object sender, Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonArgs e)
        {
            e.Hanled = true;
            // Same flow with the @PRJSORT type; the chosen division becomes the prefix for the
            // PRJSORT LIKE test.
            Client.NewBizUIS.TreeDialog dlg = new Client.NewBizUIS.TreeDialog();
            dlg.NeedTreeAuth = true;
            Client.BizCommon.SetWinFormPosition(dlg, this.btnEditor_Sort, false);
            dlg.TreeName = "ZLGL";
            dlg.TypeFlag = "@PRJSORT";
            dlg.TypeFlagDesc = "工程划分";
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            { dlg.Dispose(); return; };
            Client.Selection selButton = dlg.ReturnSelection;
            dlg.Dispose();
            this.btnEditor_Sort.SetValue(selButton.Text, selButton.Value);
        }
        #endregion

    }
}
