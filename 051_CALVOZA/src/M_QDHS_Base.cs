/*
 * Base screen for the measurement views. It blocks adding and deleting on the main grid, starts
 * with the subclass's view ID, and keeps every main-grid column read-only after a query.
 */
using System;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;

namespace CALVOZA
{
	public class M_QDHS_Base : ManyGridSBase
	{
		public M_QDHS_Base()
		{
		}

        //业务ID
        public override string ViewID
        {
            get
            {
                // The getter always returns this fixed ID. The setter still forwards to the base,
                // whose stored value this getter does not read.
                return "5ebee194-23bd-40d8-b0b9-57e291f2e633";
            }
            set
            {
                base.ViewID = value;
            }
        }

        public override void Start(object[] args)
        {
            // The incoming args are ignored. The virtual ViewID is passed instead, so each
            // subclass starts with its own ID.
            base.Start(new object[] { ViewID });
        }

        public override void gridControl_DataBeforeDelete(object sender, DataArgs args)
        {
            MessageBox.Show("不能在这里删除数据！如果要删除原始清单数据，请在原始清单业务里完成。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Handled = true cancels the delete after the warning. The add handler below works the
            // same way.
            args.Handled = true;
            return;
        }
        public override void gridControl_DataBeforeAdd(object sender, DataArgs args)
        {
            MessageBox.Show("不能在这里添加数据！如果要添加原始清单数据，请在原始清单业务里完成。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            args.Handled = true;
            return;
        }
        public override void btn_Query_Click(object sender, EventArgs e)
        {
            base.btn_Query_Click(sender, e);
            // The base query rebinds the grid, so read-only is applied again afterwards.
            this.SetColumnOlnyRead();
        }

        public void SetColumnOlnyRead()
        {
             for (int i = 0; i < this.gridControl.Grid_View.Columns.Count; i++)
            {
                // Assigning the options replaces every other flag the column had, leaving it
                // movable and sortable but not editable.
                this.gridControl.Grid_View.Columns[i].Options = (ColumnOptions.Movable | ColumnOptions.ReadOnly | ColumnOptions.Sortable);
                
            }
        }

        protected bool firstFlag = false;
        protected bool secondFlag = false;

    }
}
