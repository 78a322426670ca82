/*
 * The work-division dialog of a contract section: it lists the top-level work divisions
 * (BIZ_CDS_PRJSORT). Opened for an existing section (ComPactCode), it ticks those already linked
 * to it (BIZ_CDR_CTITEM) and on OK writes the ticked set back as the section's links. Opened from
 * the new-contract dialog (InvokeForm "ComPact"), the section does not exist yet: OK only hands
 * the ticked codes back in PRJSORTS, which that dialog saves with the section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Services;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 合同段工程划分
    /// </summary>
    public class FormCreatWork : Form
    {
        private string _ComPactCode = "";
        private CheckedListBox lstWork = new CheckedListBox();
        private DataTable works;
        private DataTable links;

        /// <summary>
        /// 合同段编码
        /// </summary>
        public string ComPactCode
        {
            get { return _ComPactCode; }
            set { _ComPactCode = value; }
        }

        /// <summary>
        /// 调用窗口："ComPact" 为新建合同段
        /// </summary>
        public string InvokeForm = "";

        /// <summary>
        /// 选定的工程划分编码
        /// </summary>
        public string[] PRJSORTS = new string[0];

        public FormCreatWork()
        {
            Text = "合同段工程划分";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 360);
            lstWork.SetBounds(12, 12, 296, 300);
            lstWork.CheckOnClick = true;
            Button btnOK = new Button();
            btnOK.SetBounds(152, 325, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.SetBounds(233, 325, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lstWork, btnOK, btnCancel });
            Load += new EventHandler(FormCreatWork_Load);
        }

        private void FormCreatWork_Load(object sender, EventArgs e)
        {
            works = (Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "select CODE, PRJSORT from BIZ_CDS_PRJSORT where length(CODE) = 4 order by CODE", new object[0]) as DataSet).Tables[0];
            links = (Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "select * from BIZ_CDR_CTITEM where CTNUM = @p0", new object[] { _ComPactCode }) as DataSet).Tables[0];
            foreach (DataRow row in works.Rows)
            {
                bool linked = links.Select("PRJSORT = '" + row["CODE"].ToString().Replace("'", "''") + "'").Length > 0;
                lstWork.Items.Add(row["PRJSORT"] + "(" + row["CODE"] + ")", linked);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> sorts = new List<string>();
            for (int i = 0; i < lstWork.Items.Count; i++)
            {
                if (lstWork.GetItemChecked(i))
                    sorts.Add(works.Rows[i]["CODE"].ToString());
            }
            PRJSORTS = sorts.ToArray();
            if (InvokeForm != "ComPact")
            {
                foreach (DataRow row in links.Rows)
                    row.Delete();
                foreach (string sort in PRJSORTS)
                {
                    DataRow link = links.NewRow();
                    link["ID"] = Guid.NewGuid().ToString();
                    link["CTNUM"] = _ComPactCode;
                    link["PRJSORT"] = sort;
                    links.Rows.Add(link);
                }
                Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", links);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
