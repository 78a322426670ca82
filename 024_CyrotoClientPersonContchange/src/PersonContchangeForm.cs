/*
 * Sets up the contract-change grid after the inherited load: it lists the fields to show, hands
 * them to the base screen, and then sets column options on the grid's first column.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Cyroto.Client.PersonParty;

namespace Cyroto.Client.PersonContchange
{
    public partial class PersonContchangeForm : frmPersonParty
    {
        public PersonContchangeForm()
        {
            //初始化
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            // Base loading runs first, so the settings below are applied after it.
            base.OnLoad(e);
            //显示字段列表
            StringCollection col = new StringCollection();
            // The order of these names is the order given to DisplayColumns.
            col.Add("NAME");
            col.Add("ID");
            col.Add("CONTNUM");
            col.Add("RECNUM");
            col.Add("CONTCHGUP");
            col.Add("CONTCHGEND");
            col.Add("CONTCHGUSEDATE");
            col.Add("CONTCHGRSN");
            col.Add("CONTCHGTYPE");
            col.Add("CONTCHGSBJ");
            col.Add("CONTNEWNUM");
            col.Add("CONTCHGDATE");
            this.DisplayColumns = col;
            // This needs the grid to already have at least one column; the three flags are
            // combined with a bitwise OR.
            this.gridView1.Columns[0].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSelected
                | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.EnableGridSelector
                | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.IndicatorColumn;


        }
    }
}
