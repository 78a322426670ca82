/*
 * Single-group editor for the links between units within a project. Loading fills the project
 * combo from BIZ_CDR_PRJITEM, and a placeholder row with code "0" means no project is chosen.
 * Choosing a real project sets ProCode, enables btnWeiHu and binds the supervising combo and the
 * construction checklist. Choosing a supervising unit clears the checks and re-checks the units
 * already linked to it in BIZ_DEPRELATION. Submitting first looks up which checked units already
 * have a link in the project. If there are any, the user must confirm before the UnitRelation
 * service call, and the form then closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IDNS = IS.VELVETO.WinUI.DataExpress;
using Cyroto.Services;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUI;
using Cyroto.Client.Doc.DataManage;


namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    public partial class FormUnitRelation : Form
    {
        public FormUnitRelation()
        {
            TitleImageClass.TitleImage(this);  
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
            this.AutoScaleMode = AutoScaleMode.None;
        }

        private void FormUnitRelation_Load(object sender, EventArgs e)
        {
            InitPrj();
        }

        /// <summary>
        /// Null until a real project is picked in cbPrj; InitLoad and ShowUnitRelation do nothing
        /// while it is empty.
        /// </summary>
        private string ProCode=null;

        /// <summary>
        /// Doubles single quotes so that the value stays inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil. Null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void InitPrj()
        {
            // datalength counts bytes, so only projects whose CODE is four bytes long are listed,
            // ordered by code.
            string sql = "SELECT PRJNAME,CODE FROM BIZ_CDR_PRJITEM where datalength(CODE) = 4 ORDER BY CODE";
            object affix = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql);
            try
            {
                DataSet ds = affix as DataSet;
                // If the service returns something other than a DataSet, the combo is left unbound
                // and no message is shown.
                if (ds != null)
                {
                    DataTable dt = ds.Tables[0];
                    // The placeholder row is inserted at index 0 before binding, so it is shown
                    // first; its "0" code is the value that cbPrj_SelectedIndexChanged ignores.
                    DataRow dr = dt.NewRow();
                    dr["PRJNAME"] = "请选择";
                    dr["CODE"] = "0";
                    dt.Rows.InsertAt(dr, 0);
                    cbPrj.DisplayMember = "PRJNAME";
                    cbPrj.ValueMember = "CODE";
                    cbPrj.DataSource = dt;
                }
            }
            catch (Exception ex) { FrameManager.ShowWarning(ex.Message); }
        }

        private void InitLoad()
        {
            if (!string.IsNullOrEmpty(ProCode))
            {
                // The checklist is bound through the Relation variant, unlike FormDanWeiRelation,
                // which uses BindcbListShiGongUnit.
                UnitBasic.BindcbJianLiUnit(cbJianLiUnit,ProCode);
                UnitBasic.BindcbListShiGongUnitRelation(cbListShiGongUnit, ProCode);
                Activate();
            }
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (cbJianLiUnit.SelectedValue == null)
            {
                FrameManager.ShowInformation("请选择项目");
                return;
            }
            // The chosen supervising unit is the parent side of the link; the checked units are
            // the child side.
            string jianliCode = cbJianLiUnit.SelectedValue.ToString();
            string shiCode = "";
            // The query opens an IN list with "('"; each checked code adds "code','". For codes A
            // and B this builds ('A','B',' and the trim below turns it into ('A','B' ).
            string sql = "select distinct biz_cdr_orginfo.depname ,BIZ_DEPRELATION.LOWERDEP from biz_cdr_orginfo,BIZ_DEPRELATION where biz_cdr_orginfo.code=BIZ_DEPRELATION.LOWERDEP and BIZ_DEPRELATION.OFPRJ='" + EscapeSql(ProCode) + "'and BIZ_DEPRELATION.LOWERDEP in ('";
            if (cbListShiGongUnit.CheckedItems.Count != 0)
            {
                foreach (DataRowView drv in cbListShiGongUnit.CheckedItems)
                {
                   shiCode = shiCode + "&" + drv[0].ToString();
                   sql = sql + "" + EscapeSql(drv[0].ToString()) + "','";
                }  
            }
            // With no unit checked, the user is told to choose one and nothing is sent.
            if (string.IsNullOrEmpty(shiCode))
            {
                FrameManager.ShowInformation("请选择施工单位");
                return;
            }
            string str = "";
            // This holds whenever at least one unit is checked: cutting from the last ",'" and
            // adding " )" closes the IN list.
            if (sql.EndsWith(",'") == true)
            {
                int i = sql.LastIndexOf(",'");
                sql = sql.Substring(0, i);
                sql = sql + " )";
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
                try
                {
                    DataTable dt = obj as DataTable;
                    if (dt != null)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                // Builds the confirmation text, one "施工单位：name、" for each unit of
                                // this project that already has a link.
                                str = str + "施工单位：" + dt.Rows[j]["depname"].ToString() + "、";
                            }
                        }
                 
                    }
                }
                catch
                {
                    // If the lookup fails, the submit ends silently with no service call and the
                    // form stays open.
                    return;
                }
            }
           
            if (!string.IsNullOrEmpty(str))
            {
                MessageBoxButtons MessageStyle = MessageBoxButtons.YesNo;
                string mes = str + "将重新分配关系,确认吗?";
                string caption = "询问";
                DialogResult Result = FrameManager.ShowQuestion(caption, mes, MessageStyle, MessageBoxDefaultButton.Button1);
                // Answering No skips the call and leaves the form open with its choices intact.
                if (Result == DialogResult.Yes)
                {
                    // jianliCode, the '&'-joined codes and ProCode are sent together; a parsed
                    // result of 1 means success.
                    object re = Agent.CallService("Cyroto.BO.LoginBO.dll", "UnitRelation", jianliCode, shiCode,ProCode);
                    try
                    {
                        int val = int.Parse(re.ToString());
                        if (val == 1)
                        {
                            FrameManager.ShowInformation("单位关系添加成功");
                            cbJianLiUnit.SelectedIndex = 0;
                            cbListShiGongUnit.ClearSelected();
                            DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            FrameManager.ShowWarning("单位关系添加添加失败");
                        }
                    }
                    catch
                    {
                        FrameManager.ShowWarning("单位关系添加添加失败");
                        cbJianLiUnit.SelectedIndex = 0;
                        cbListShiGongUnit.ClearSelected();
                    }
                    finally
                    {
                        // The form closes whatever the outcome; DialogResult is OK only when the
                        // result was 1.
                        Close();
                    }   
                }
            }
            else
            {
                // With no existing links there is nothing to confirm, so the call is sent at once
                // and is handled the same way as the confirmed path.
                object re = Agent.CallService("Cyroto.BO.LoginBO.dll", "UnitRelation", jianliCode, shiCode, ProCode);
                try
                {
                    int val = int.Parse(re.ToString());
                    if (val == 1)
                    {
                        FrameManager.ShowInformation("单位关系添加成功");
                        cbJianLiUnit.SelectedIndex = 0;
                        cbListShiGongUnit.ClearSelected();
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        FrameManager.ShowWarning("单位关系添加添加失败");
                    }
                }
                catch
                {
                    FrameManager.ShowWarning("单位关系添加添加失败");
                    cbJianLiUnit.SelectedIndex = 0;
                    cbListShiGongUnit.ClearSelected();
                }
                finally
                {
                    Close();
                }   
                
            }
        }

        private void btnWeiHu_Click(object sender, EventArgs e)
        {
            FormSelectUnit formselectunit = new FormSelectUnit();
            // Only reachable after a real project was chosen, because the button starts disabled
            // and is enabled in cbPrj_SelectedIndexChanged.
            formselectunit.ProCode = cbPrj.SelectedValue.ToString();
            // The lists are rebound only if the dialog returns OK. Dispose is called explicitly
            // because a form shown with ShowDialog is not disposed when it closes.
            formselectunit.ShowDialog();
            if (formselectunit.DialogResult == DialogResult.OK)
            {
                InitLoad();
            }
            formselectunit.Dispose();
        }

        private void cbPrj_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking the placeholder again does nothing: the button stays enabled and ProCode
            // keeps the previous project.
            if (cbPrj.SelectedValue.ToString() != "0" )
            {
                btnWeiHu.Enabled=true;
                ProCode = cbPrj.SelectedValue.ToString();
                InitLoad();
              
             }
           
        }


        private void cbJianLiUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( cbJianLiUnit.SelectedValue.ToString() != "0")
           {
                string jianliCode=cbJianLiUnit.SelectedValue.ToString();
                // The old checks are cleared first, so that only the links of the newly chosen
                // supervising unit are shown.
                UnDisPlayRelation();
                ShowUnitRelation();
            }
        }
         


        private void UnDisPlayRelation()
        {
                // When at least one item is checked, every item is unchecked, whichever ones were
                // checked.
                if (cbListShiGongUnit.CheckedItems.Count != 0)
                {
                    for ( int i=0;i < cbListShiGongUnit.Items.Count ;i++)
                    {
                       cbListShiGongUnit.SetItemChecked(i,false);
                    }
                 }
            }

        private void ShowUnitRelation()
        {
            if (!string.IsNullOrEmpty(ProCode))
            {
                // Both values are quoted with EscapeSql. The result lists the construction units
                // linked to the selected supervising unit within ProCode.
                string sql = "select distinct LOWERDEP from BIZ_DEPRELATION where ofprj='" + EscapeSql(ProCode) + "' and UPPERDEP ='" + EscapeSql(cbJianLiUnit.SelectedValue.ToString()) + "' ";
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
                try
                {
                    DataTable dt = obj as DataTable;
                    if (dt != null)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // Compares each returned LOWERDEP with the first column of every list
                            // item and checks each match; a code not in the list is skipped.
                            foreach (DataRow dr in dt.Rows)
                            {
                                for (int j = 0; j < cbListShiGongUnit.Items.Count; j++  )
                                {
                                    DataRowView drv = cbListShiGongUnit.Items[j] as DataRowView;
                                    if (drv[0].ToString() == dr["LOWERDEP"].ToString())
                                    {
                                        cbListShiGongUnit.SetItemChecked(j,true);
                                    }
                                }
                                
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Query or binding errors are shown as a warning and leave any checks already
                    // made in place.
                    FrameManager.ShowWarning(ex.Message);
                }
            
            }
        }

    }
}
