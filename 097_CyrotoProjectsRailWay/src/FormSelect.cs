/*
 * The query dialog of the data manager ("资料查询") and of the statistics reports ("统计报表"): the
 * project, unit, contract section and work division are picked from the resource tree, the data
 * name is typed, and a report-date range may be ticked. NoTimeWhere holds the conditions without
 * the dates, ReturnValue those with them (for a statistics window, blnFlge, only the dates);
 * strBing / strEnding are the start and end of the range and TheEndTime the day after its end,
 * the range's open bound.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 资料查询
    /// </summary>
    public class FormSelect : Cyroto.Bases.CyrotoForm
    {
        public BizCommonButtonEditor btnEditor_Prj = new BizCommonButtonEditor();
        public BizCommonButtonEditor btnEditor_Dep = new BizCommonButtonEditor();
        public BizCommonButtonEditor btnEditor_Subsct = new BizCommonButtonEditor();
        public BizCommonButtonEditor btnEditor_Sort = new BizCommonButtonEditor();
        /// <summary>
        /// 资料名称
        /// </summary>
        public TextBox txb_Name = new TextBox();
        private DateTimePicker dtpBegin = new DateTimePicker();
        private DateTimePicker dtpEnd = new DateTimePicker();

        /// <summary>
        /// 当前窗口为统计报表窗口
        /// </summary>
        public bool blnFlge = false;
        public string ReturnValue = "";
        public string NoTimeWhere = "";
        public string strBing = "";
        public string strEnding = "";
        public string TheEndTime = "";

        public FormSelect()
        {
            Text = "资料查询";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(400, 250);
            AddEditor("所属工程", btnEditor_Prj, "BIZ_CDR_PRJDATA|OFPRJITEM", "@PRJ", "工程", 15);
            AddEditor("所属单位", btnEditor_Dep, "BIZ_CDR_PRJDATA|OFDEP", "@DEP", "单位", 45);
            AddEditor("所属合同", btnEditor_Subsct, "BIZ_CDR_PRJDATA|CTNUM", "@PCT", "合同", 75);
            AddEditor("工程划分", btnEditor_Sort, "BIZ_CDR_PRJDATA|PRJSORT", "@PRJSORT", "工程划分", 105);
            AddRow("资料名称", txb_Name, 135);
            dtpBegin.Format = DateTimePickerFormat.Short;
            dtpBegin.ShowCheckBox = true;
            AddRow("起始日期", dtpBegin, 165);
            dtpEnd.Format = DateTimePickerFormat.Short;
            dtpEnd.ShowCheckBox = true;
            AddRow("终止日期", dtpEnd, 195);
            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.SetBounds(232, 222, 75, 23);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(313, 222, 75, 23);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void AddRow(string Caption, Control Editor, int Top)
        {
            Label label = new Label();
            label.Text = Caption;
            label.SetBounds(20, Top + 3, 70, 20);
            Editor.SetBounds(100, Top, 288, 21);
            Controls.Add(label);
            Controls.Add(Editor);
        }

        /// <summary>
        /// 按钮编辑器从资源树中选择 TypeFlag 类的结点
        /// </summary>
        private void AddEditor(string Caption, BizCommonButtonEditor Editor, string TableAndCol, string TypeFlag, string TypeFlagDesc, int Top)
        {
            Editor.TableNameAndColName = TableAndCol;
            Editor.Properties.ReadOnly = true;
            Editor.Value = "";
            Editor.ButtonClicked += delegate(object sender, BizCommonButtonEditor.ButtonArgs e)
            {
                e.Hanled = true;
                Cyroto.Client.NewBizUIS.TreeDialog dlg = new Cyroto.Client.NewBizUIS.TreeDialog();
                dlg.NeedTreeAuth = true;
                Cyroto.Client.BizCommon.SetWinFormPosition(dlg, Editor, false);
                dlg.TreeName = "ZLGL";
                dlg.TypeFlag = TypeFlag;
                dlg.TypeFlagDesc = TypeFlagDesc;
                if (dlg.ShowDialog() != DialogResult.OK)
                { dlg.Dispose(); return; }
                Cyroto.Client.Selection sel = dlg.ReturnSelection;
                dlg.Dispose();
                Editor.SetValue(sel.Text, sel.Value);
            };
            AddRow(Caption, Editor, Top);
        }

        private static string Value(BizCommonButtonEditor Editor)
        {
            object v = Editor.Getvalue();
            return v == null ? "" : v.ToString().Replace("'", "''");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> conds = new List<string>();
            if (Value(btnEditor_Prj) != "") conds.Add("OFPRJITEM = '" + Value(btnEditor_Prj) + "'");
            if (Value(btnEditor_Dep) != "") conds.Add("OFDEP = '" + Value(btnEditor_Dep) + "'");
            if (Value(btnEditor_Subsct) != "") conds.Add("CTNUM = '" + Value(btnEditor_Subsct) + "'");
            if (Value(btnEditor_Sort) != "") conds.Add("PRJSORT like '" + Value(btnEditor_Sort) + "%'");
            if (txb_Name.Enabled && txb_Name.Text.Trim() != "") conds.Add("DATANAME like '%" + txb_Name.Text.Trim().Replace("'", "''") + "%'");
            NoTimeWhere = string.Join(" AND ", conds.ToArray());

            List<string> times = new List<string>();
            strBing = dtpBegin.Value.Date.ToString("yyyy-MM-dd HH:mm:ss");
            strEnding = dtpEnd.Value.Date.ToString("yyyy-MM-dd HH:mm:ss");
            TheEndTime = dtpEnd.Value.Date.AddDays(1).ToString("yyyy-MM-dd");
            if (dtpBegin.Checked) times.Add("REPORTDATE >= '" + strBing + "'");
            if (dtpEnd.Checked) times.Add("REPORTDATE < '" + TheEndTime + "'");
            if (!blnFlge) times.InsertRange(0, conds);
            ReturnValue = string.Join(" AND ", times.ToArray());
            DialogResult = DialogResult.OK;
        }
    }
}
