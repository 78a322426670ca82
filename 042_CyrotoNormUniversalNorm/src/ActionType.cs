/*
 * Fills a combo box with three action types, each row carrying a display name, a VALUE code (COPY,
 * ADD or SUBTRACT) and a help text, all in one DataTable that is also the combo's data source.
 * Every change of selection looks the chosen code up in that same table and shows its help text in
 * the tip label. OK runs Check and closes with DialogResult.OK only when a type is selected.
 * Callers then read the chosen code through ReturnValue.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;
using Cyroto.Client.NewBizUIS;
using Cyroto.Interfaces;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Client.InputItems;
using Lassalle.Flow;
using Cyroto.Client.DicBrowser;

using System.Xml.Serialization;

using IS.VELVETO.WinUI.DataExpress.Common;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class ActionType : Cyroto.Bases.CyrotoForm
    {
        public ActionType()
        {
            InitializeComponent();
            LoadActionTypes_Acion();
        }

        /// <summary>
        /// Rows are added in display order, so index 0 (COPY) is the default. The explicit handler
        /// call at the end fills the tip label even if selecting index 0 raised no
        /// SelectedIndexChanged.
        /// </summary>
        private void LoadActionTypes_Acion()
        {
            DataTable dtCommTypes = new DataTable();
            dtCommTypes.Columns.Add(new DataColumn("NAME", typeof(string)));
            dtCommTypes.Columns.Add(new DataColumn("VALUE", typeof(string)));
            dtCommTypes.Columns.Add(new DataColumn("HELP", typeof(string)));

            DataRow drCommType = dtCommTypes.NewRow();
            drCommType["NAME"] = "相同";
            drCommType["VALUE"] = "COPY";
            drCommType["HELP"] = "复制当前表单数据到特定表";
            dtCommTypes.Rows.Add(drCommType);

            drCommType = dtCommTypes.NewRow();
            drCommType["NAME"] = "累加";
            drCommType["VALUE"] = "ADD";
            drCommType["HELP"] = "将特定表某单元格数据与当前某单元格的数据相加并保存到特定表";
            dtCommTypes.Rows.Add(drCommType);

            drCommType = dtCommTypes.NewRow();
            drCommType["NAME"] = "累减";
            drCommType["VALUE"] = "SUBTRACT";
            drCommType["HELP"] = "将特定表某单元格数据与当前某单元格的数据相减并保存到特定表";
            dtCommTypes.Rows.Add(drCommType);

            dtCommTypes.AcceptChanges();

            this.comboBox_Type.DataSource = dtCommTypes;
            this.comboBox_Type.DisplayMember = "NAME";
            this.comboBox_Type.ValueMember = "VALUE";
            this.comboBox_Type.SelectedIndex = 0;
            this.comboBox_Type_SelectedIndexChanged(this.comboBox_Type, new EventArgs());
        }


        private void comboBox_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            TipUserCommandType();
        }
        /// <summary>
        /// Uses the combo's own DataSource as the lookup table, so the hint always matches the rows
        /// built in LoadActionTypes_Acion. This handler can fire while binding is still incomplete.
        /// At that point the table or SelectedValue may be missing, or SelectedValue may be the
        /// whole row rather than a VALUE string; the early returns or an empty Select result then
        /// leave the label untouched.
        /// </summary>
        private void TipUserCommandType()
        {
            DataTable dtCommTypes = comboBox_Type.DataSource as DataTable;
            if (dtCommTypes == null) return;
            if (this.comboBox_Type.SelectedValue == null) return;
            string sValue = this.comboBox_Type.SelectedValue.ToString();
            // Filters on the VALUE column; for example, ADD matches the second row, and its help
            // text goes to the label.
            DataRow[] drr = dtCommTypes.Select("VALUE = '" + sValue + "'");
            if (drr.Length > 0)
            {
                string sMessageTip = drr[0]["HELP"].ToString();
                this.label_CommTypeTip.Text = sMessageTip;
            }
        }
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            string strMess;
            if (!this.Check(out strMess))
            {
                MessageBoxs.ShowWarningMessage(strMess);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Messages are numbered ("1. " before the first) so further checks can append to mess; a
        /// missing selection (index -1) is the only failure.
        /// </summary>
        private bool Check(out string mess)
        {
            mess = "";
            int iMessNo = 0;
            bool bReturn = true;
            if (this.comboBox_Type.SelectedIndex == -1)
            {
                iMessNo++;
                mess += iMessNo.ToString() + ". " + "请选择动作类型；";
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// Gives the VALUE code of the selected row (COPY, ADD or SUBTRACT) as an object, or null
        /// when nothing is selected; assigning has no effect.
        /// </summary>
        public override object ReturnValue
        {
            get
            {
                return this.comboBox_Type.SelectedValue;
            }
            set
            {
            }
        }
    }
}
