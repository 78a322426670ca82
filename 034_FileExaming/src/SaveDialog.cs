/*
 * Extends DlgSave so that its file and standard lookups, and an added rule lookup, go through
 * work-list queries. LayoutControls adds a rule button beside the existing btnStandard button. The
 * rule button, OpenFile and OpenStandard each read WORKLIST from UpdateRow and fetch a stored blob
 * with their matching Get method. A non-empty blob is unwrapped into file bytes and a name,
 * written to a temporary file and opened. The Get methods return an empty array for an empty key
 * or missing data, and let query failures pass up to the Open method, which reports them in a
 * message box.
 */
using System;
using Cyroto.Client.BizUIS.Dialogs;
using System.Windows.Forms;
using Cyroto.Services;
using System.Data;
using System.Diagnostics;
using FileManage;
using WinWordBase;

namespace FileExaming
{
    public class SaveDialog : DlgSave
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public SaveDialog()
        {
        
        }

        /// <summary>
        /// 布局各个编辑框
        /// </summary>
        public override void LayoutControls()
        {
            // base.LayoutControls runs first because it creates btnStandard; Find(...)[0] throws
            // when no control of that name exists.
            base.LayoutControls();
            
            Control control = Controls.Find("btnStandard", true)[0];

            int xpos = control.Location.X;
            Button btnRule = new Button();
            btnRule.Name = "btnRule";
            btnRule.Text = "监理规则";
            // The new button sits 80 pixels left of btnStandard at the same height; for
            // btnStandard at X = 500 it lands at X = 420.
            xpos -= 80;
            btnRule.Location = new System.Drawing.Point(xpos, control.Location.Y);
            btnRule.Click += new EventHandler(btnRule_Click);
            Controls.Add(btnRule);
        }

        void btnRule_Click(object sender, EventArgs e)
        {
            OpenRule();
        }

        /// <summary>
        /// 打开监理规则
        /// </summary>
        public virtual void OpenRule()
        {
            string fileName = null;
            byte[] fileData = null;

            try
            {
                // WORKLIST must be a column of UpdateRow; ToString turns a DBNull value into an
                // empty string, which GetRuleData answers with an empty array.
                byte[] fileData1 = this.GetRuleData(this.UpdateRow["WORKLIST"].ToString());

                // GetRuleData returns an empty array for a missing key, no row or a null column,
                // so all of these reach this message.
                if (fileData1.Length == 0)
                {
                    MessageBox.Show("  当前清单不存在“监理规则”文件！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // 写入临时文件
                WordUtility.unWrapFileData(fileData1, ref fileData, ref fileName);
                // unWrapFileData fills fileData and fileName through their ref parameters, and the
                // temporary file name is prefixed with SaveOrderByID.
                string filePath = WordUtility.WriteFileToTem(fileData, this.SaveOrderByID + fileName);

                // 打开文件
                if (WordUtility.CanOpenInWord(fileName))
                {
                    // Files WordUtility accepts for Word open in a WordBaseForm, which is shown
                    // before LoadDocument is called.
                    WordBaseForm form = new WordBaseForm();
                    form.Show();
                    form.LoadDocument(filePath);
                }
                else
                {
                    // Process.Start passes the path to the program the shell associates with the
                    // file.
                    Process.Start(filePath);
                }
            }
            catch (Exception error)
            {
                // Any exception from the lookup, unwrapping, writing or opening is shown with its
                // full text, and the dialog stays open.
                MessageBox.Show("出现未处理的错误：" + error.ToString());
            }
        }

        public virtual byte[] GetRuleData(string worklist)
        {
            if (string.IsNullOrEmpty(worklist))
            {
                return new byte[0];
            }

            try
            {
                // Nested lookups lead from the MNGCODE to its LISTCODE, then to the RULES code in
                // BIZ_PRJ_WORKSTRUST, then to the EXPRESSION blob in BIZ_DOC_CLGTDOC; single
                // quotes in the key are doubled.
                string sql = "select EXPRESSION from BIZ_DOC_CLGTDOC where CODE =(select RULES from BIZ_PRJ_WORKSTRUST where LISTCODE = (select LISTCODE from BIZ_PRJ_WORKMANAG where MNGCODE ='" + worklist.Replace("'", "''") + "'))";
                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;

                // Only the first row is used; if the nested subqueries return more than one row,
                // SQL Server raises an error, which the catch passes on to the caller.
                if (dt.Rows.Count > 0 && dt.Rows[0]["EXPRESSION"] != DBNull.Value)
                {
                    return dt.Rows[0]["EXPRESSION"] as byte[];
                }
                else
                {
                    return new byte[0];
                }
            }
            catch
            {
                // The catch only rethrows and keeps the stack trace, so OpenRule's handler reports
                // the failure.
                throw;
            }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        public override void OpenFile()
        {
            string fileName = null;
            byte[] fileData = null;

            try
            {
                // Unlike the rule and standard lookups, the file lookup goes through
                // BIZ_PRJ_EXAMINE and BIZ_PRJ_FILES rather than BIZ_PRJ_WORKSTRUST.
                byte[] fileData1 = this.GetFileData(this.UpdateRow["WORKLIST"].ToString());

                // An empty array stands for an empty WORKLIST, no matching file row or a null
                // RELATEFILE.
                if (fileData1.Length == 0)
                {
                    MessageBox.Show("  当前记录并没有添加“文件”！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // 写入临时文件
                WordUtility.unWrapFileData(fileData1, ref fileData, ref fileName);
                string filePath = WordUtility.WriteFileToTem(fileData, this.SaveOrderByID + fileName);

                // 打开文件
                if (WordUtility.CanOpenInWord(fileName))
                {
                    WordBaseForm form = new WordBaseForm();
                    form.Show();
                    form.LoadDocument(filePath);
                }
                else
                {
                    Process.Start(filePath);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("出现未处理的错误：" + error.ToString());
            }
        }

        /// <summary>
        /// 获取文件内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override byte[] GetFileData(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return new byte[0];
            }

            try
            {
                // The inner select has to return at most one row for this WORKLIST; more than one
                // makes the query fail.
                string sql = "select RELATEFILE from BIZ_PRJ_FILES where FILECODE =(select FILENAME from BIZ_PRJ_EXAMINE where WORKLIST ='" + id.Replace("'", "''") + "')";
                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;

                if (dt.Rows.Count > 0)
                {
                    // A null RELATEFILE gives an empty array, so OpenFile shows its no-file
                    // message.
                    if (dt.Rows[0]["RELATEFILE"] == DBNull.Value)
                    {
                        return new byte[0];
                    }

                    return dt.Rows[0]["RELATEFILE"] as byte[];
                }
                else
                {
                    return new byte[0];
                }
            }
            catch
            {
                throw;
            }
        }

        
        /// <summary>
        /// 打开依据标准检验内容
        /// </summary>
        public override void OpenStandard()
        {
            string fileName = null;
            byte[] fileData = null;

            try
            {
                // Same steps as OpenRule, but it fetches the standard document.
                byte[] fileData1 = this.GetStandardFileData(this.UpdateRow["WORKLIST"].ToString());

                if (fileData1.Length == 0)
                {
                    MessageBox.Show("  当前清单不存在“依据标准”文件！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // 写入临时文件
                WordUtility.unWrapFileData(fileData1, ref fileData, ref fileName);
                string filePath = WordUtility.WriteFileToTem(fileData, this.SaveOrderByID + fileName);

                // 打开文件
                if (WordUtility.CanOpenInWord(fileName))
                {
                    WordBaseForm form = new WordBaseForm();
                    form.Show();
                    form.LoadDocument(filePath);
                }
                else
                {
                    Process.Start(filePath);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("出现未处理的错误：" + error.ToString());
            }
        }

        /// <summary>
        /// 获取文件内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override byte[] GetStandardFileData(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return new byte[0];
            }

            try
            {
                // Same chain as GetRuleData but through the STANDARD column, so the rule and the
                // standard are two documents named by the same BIZ_PRJ_WORKSTRUST row.
                string sql = "select EXPRESSION from BIZ_DOC_CLGTDOC where CODE =(select STANDARD from BIZ_PRJ_WORKSTRUST where LISTCODE = (select LISTCODE from BIZ_PRJ_WORKMANAG where MNGCODE ='" + id.Replace("'", "''") + "'))";
                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;

                if (dt.Rows.Count > 0 && dt.Rows[0]["EXPRESSION"] != DBNull.Value)
                {
                    return dt.Rows[0]["EXPRESSION"] as byte[];
                }
                else
                {
                    return new byte[0];
                }
            }
            catch
            {
                throw;
            }
        }
    }

}
