/*
 * Lets the user define one form action. A fixed six-row table of action types fills the type list,
 * and each change of selection shows that type's help text and resets the parameter editor. The
 * data types DATA and DATAADD make the parameter box read-only and give it a button. That button
 * opens ActionVIew with MarkSet, Tables and any existing parameter text, and the designer's
 * serialized result replaces the text. Other types take typed text. OK closes with DialogResult.OK
 * only when Check finds a type, a description and parameters; the values stay in the public
 * controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Data;

using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using Cyroto.Bases;
using Cyroto.Common.Encoder;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class ActionItem : CyrotoForm
    {
        public ActionItem()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the combo box exists and its SelectedIndexChanged
            // handler is already wired when the list is bound.
            LoadActionTypes_Acion();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the type list is loaded before MarkSet and
        /// Tables are set; both are read only when the parameter designer opens.
        /// </summary>
        public ActionItem(DataSet MarkSet, List<string> Tbls)
            : this()
        {
            this.MarkSet = MarkSet;
            this.Tables = Tbls;
        }

        #region 界面显示逻辑

        /// <summary>
        /// 获取动作列表
        /// </summary>
        private void LoadActionTypes_Acion()
        {
            // NAME is displayed, VALUE is the code read back through SelectedValue, and HELP is
            // the tip text that TipUserCommandType finds by VALUE.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("NAME", typeof(String)));
            dt.Columns.Add(new DataColumn("VALUE", typeof(String)));
            dt.Columns.Add(new DataColumn("HELP", typeof(String)));

            DataRow row = dt.NewRow();
            row["NAME"] = "表数修改或删除操作";
            row["VALUE"] = "DATA";
            row["HELP"] = "修改或者删除特定数据表的数据";
            dt.Rows.Add(row);

            row = dt.NewRow();
            row["NAME"] = "表数据新增操作";
            row["VALUE"] = "DATAADD";
            row["HELP"] = "向特定数据表增加数据";
            dt.Rows.Add(row);

            row = dt.NewRow();
            row["NAME"] = "保存当前表历史记录";
            row["VALUE"] = "SAVECRTHISTORY";
            row["HELP"] = "保存当前表单的当前数据为历史记录";
            dt.Rows.Add(row);

            row = dt.NewRow();
            row["NAME"] = "询问消息";
            row["VALUE"] = "MESSAGEASK";
            row["HELP"] = "弹出对话框询问用户，只有用户同意后继续进行";
            dt.Rows.Add(row);

            row = dt.NewRow();
            row["NAME"] = "警告消息";
            row["VALUE"] = "MESSAGEWARNING";
            row["HELP"] = "弹出对话框警告用户注意";
            dt.Rows.Add(row);

            row = dt.NewRow();
            row["NAME"] = "提示消息";
            row["VALUE"] = "MESSAGEINFO";
            row["HELP"] = "弹出对话框提示用户发生了某事件";
            dt.Rows.Add(row);

            dt.AcceptChanges();
            this.comboBox_Type.DataSource = dt;
            this.comboBox_Type.DisplayMember = "NAME";
            this.comboBox_Type.ValueMember = "VALUE";
            this.comboBox_Type.SelectedIndex = 0;
            
            // Called directly so the tip label and parameter editor always match the first row,
            // DATA, once binding is complete.
            this.comboBox_Type_SelectedIndexChanged(this.comboBox_Type, new EventArgs());
        }

        /// <summary>
        /// 动作选择后界面变化
        /// </summary>
        private void comboBox_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            TipUserCommandType();
            // Buttons are cleared on every change, so moving from a data type to a message type
            // removes the designer button; Check uses that button count to choose its hint.
            this.buttonEdit_Para.Properties.Buttons.Clear();
            if (this.comboBox_Type.SelectedValue == null)
            {
                this.buttonEdit_Para.Text = "";
                this.buttonEdit_Para.Enabled = false;
                this.buttonEdit_Para.Properties.Enabled = false;
            }
            else
            {
                this.buttonEdit_Para.Enabled = true;
                this.buttonEdit_Para.Properties.Enabled = true;

                string mType = this.comboBox_Type.SelectedValue.ToString();
                // Example: choosing DATAADD adds one editor button, locks the text and clears it,
                // so data parameters can only come from ActionVIew. Choosing MESSAGEWARNING keeps
                // the current text and makes it editable.
                if (mType == "DATA" || mType == "DATAADD")
                {
                    this.buttonEdit_Para.Properties.Buttons.Add(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton());
                    this.buttonEdit_Para.Properties.ReadOnly = true;
                    this.buttonEdit_Para.Text = "";
                }
                else
                {
                    this.buttonEdit_Para.Properties.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// 告诉用户该动作的详细信息
        /// </summary>
        private void TipUserCommandType()
        {
            #region 获取类型 当前动作的信息
            if (!(this.comboBox_Type.DataSource is System.Data.DataTable)) return;

            System.Data.DataTable dt = this.comboBox_Type.DataSource as System.Data.DataTable;
            if (this.comboBox_Type.SelectedValue == null) return;

            string mType = this.comboBox_Type.SelectedValue.ToString();
            // The VALUE is quoted straight into the filter expression. If no row matches, the
            // label keeps its previous text.
            DataRow[] selectRows = dt.Select("VALUE = '" + mType + "'");
            if (selectRows.Length > 0)
            {
                string mToolTips = selectRows[0]["HELP"].ToString();
                this.label_CommTypeTip.Text = mToolTips;
            }
            #endregion
        }
        #endregion

        #region 确定及取消按钮

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            string mess = "";
            // On failure the dialog stays open, and all problems are shown in one warning.
            if (!Check(out mess))
            {
                MessageBoxs.ShowWarningMessage(mess);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                //把数据返回主界面
                this.Close();
            }
        }

        private bool Check(out string mess)
        {
            mess = "";
            // Numbers the problems in the order they are found. For example, an empty description
            // and empty parameters give "1. ..." then "2. ...", each on its own line.
            int faultint = 0;
            bool blnSuccess = true;

            //类别是必须的
            if (comboBox_Type.SelectedIndex == -1)
            {
                faultint++;
                mess += faultint.ToString() + ". 请选择动作类型；" + "\r\n";
                blnSuccess = false;
            }
            //动作
            if (textBox_ToolTip.Text == "")
            {
                faultint++;
                mess += faultint.ToString() + ". 请输入动作名称；" + "\r\n";
                blnSuccess = false;
            }
            //参数
            if (this.buttonEdit_Para.Text == "")
            {
                faultint++;
                // The hint depends on whether the designer button exists, which means on whether a
                // data type is selected.
                if (this.buttonEdit_Para.Properties.Buttons.Count > 0)
                    mess += faultint.ToString() + ". 请设置动作参数，点击动作参数录入框的按钮进行设计" + "\r\n";
                else
                    mess += faultint.ToString() + ". 请设置动作参数，直接在文本框内了录入即可" + "\r\n";
                blnSuccess = false;
            }

            return blnSuccess;
        }
        #endregion

        #region 表单对应值信息

        /// <summary>
        /// 数据定义的DataSet 源
        /// </summary>
        public DataSet MarkSet
        {
            get { return _MarkSet; }
            set { _MarkSet = value; }
        }

        /// <summary>
        /// 数据表列表
        /// </summary>
        public List<string> Tables
        {
            get { return _Tables; }
            set { _Tables = value; }
        }
        private DataSet _MarkSet = null;
        private List<string> _Tables = null;

        #endregion

        #region ide 显示公共动作参数
        private void buttonEdit_Para_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            ViewDesigner();
        }
        private void ViewDesigner()
        {
            // With no type selected there is nothing to design, so no window opens.
            if (this.comboBox_Type.SelectedValue == null) return;

            ActionVIew f = new ActionVIew(this.MarkSet, this.Tables);
            f.MainType = this.comboBox_Type.SelectedValue.ToString();
            f.InitFromTable();

            //命令维护的命令参数 
            if (this.buttonEdit_Para.Text != "")
            {
                // Loads the saved parameters into the designer so editing starts from them. With
                // empty text the designer keeps the state set by InitFromTable.
                f.DeSerialize(this.buttonEdit_Para.Text);
            }
            f.ShowDialog();
            // Closing the designer without OK leaves the parameter text unchanged.
            if (f.DialogResult != DialogResult.OK)
            {
                f.Dispose();
                return;
            }

            //设置命令参数
            this.buttonEdit_Para.Text = f.Serialize();
            f.Dispose();
        }
        #endregion
    }
}
