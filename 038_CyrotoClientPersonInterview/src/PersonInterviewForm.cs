/*
 * Sets up the applicant interview and hiring records screen on top of the shared person-records
 * form. The constructor builds the designer controls. On load, the base form finishes its own
 * loading, then this screen gives it a fixed list of columns to show.
 */
namespace Cyroto.Client.PersonInterview {
    using System;
    using System.Collections.Specialized;
    using System.Windows.Forms;
    using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
    using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
    using Cyroto.Client.PersonParty;

    /// <summary>
    /// 应聘入职记录
    /// </summary>
    public partial class PersonInterviewForm : frmPersonParty {
        public PersonInterviewForm() {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e) {
            // The base load runs first, so the column list below is assigned only after the shared
            // form has loaded.
            base.OnLoad(e);

            // StringCollection keeps insertion order and allows duplicates, so the names reach
            // DisplayColumns exactly as listed.
            StringCollection displayColumns = new StringCollection();
            displayColumns.Add("ID");
            displayColumns.Add("JOBDEP");
            displayColumns.Add("JOBPOSITION");
            displayColumns.Add("JOBPARTY");
            displayColumns.Add("VIEWDATE");
            displayColumns.Add("TEXTDATE");
            displayColumns.Add("VIEWEVAL");
            displayColumns.Add("TEXTRESULT");
            displayColumns.Add("VIEWMAN");
            displayColumns.Add("APPROVED");
            displayColumns.Add("WORKDATE");
            displayColumns.Add("OTHER");
            displayColumns.Add("NAME");
            displayColumns.Add("IFINSUR");
            displayColumns.Add("IFFORMERDEPCUT");
            displayColumns.Add("FORMERDEPTERM");
            displayColumns.Add("RECNUM");
            DisplayColumns = displayColumns;

            this.gridView1.Columns[0].Options = (ColumnOptions)160;
        }
    }
}
