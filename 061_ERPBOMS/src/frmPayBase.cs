/*
 * Tree-and-cell form for salary base data that swaps the base form's input control for a
 * CellInputTables multi-table control. The constructor removes cellInputControl1 from panGrid,
 * builds and configures the new control, and stores it in cellInputControl1 so anything using that
 * field reaches it; it then adds the control to panGrid. Start ignores its args and starts the
 * base with the fixed ViewID, and LoadView goes straight to the new control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ERPBOMS
{
    public class frmPayBase : CellRunTime.frmTreeCell
    {
        Cyroto.Client.BizUIS.Controls.CellInputTables cellInputTables = null;
        private System.ComponentModel.IContainer components = null;
        public frmPayBase()
        {
            this.GUID = "";
            this.Text = "薪资基础数据";
            // The old control is taken off panGrid before the field is cleared, so it no longer
            // shows and the field is free to hold the replacement.
            this.panGrid.Controls.Remove(this.cellInputControl1);
            this.cellInputControl1 = null;
            cellInputTables = new Cyroto.Client.BizUIS.Controls.CellInputTables();
            this.cellInputTables.CellData = null;
            this.cellInputTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cellInputTables.InputTager = "";
            this.cellInputTables.Location = new System.Drawing.Point(0, 0);
            this.cellInputTables.Name = "cellInputTables";
            // The control starts in BatchEditing state, with empty table, tree and view settings
            // and no cell data.
            this.cellInputTables.NowEditState = Cyroto.Client.EditState.BatchEditing;
            this.cellInputTables.RelationCol = "";
            this.cellInputTables.SelectOrder = "";
            this.cellInputTables.Size = new System.Drawing.Size(198, 133);
            this.cellInputTables.TabIndex = 0;
            this.cellInputTables.TableNames = "";
            this.cellInputTables.TreeName = "";
            this.cellInputTables.ViewID = "";
            //多表录入控件代替基类的录入控件
            this.cellInputControl1 = this.cellInputTables;
            this.panGrid.Controls.Add(this.cellInputTables);
        }
        /// <summary>
        /// Only a getter is overridden, so ViewID always reads as this fixed identifier.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "e42f67c5-3a90-40d1-9076-8ea053e7e3bf";
            }
        }

        public override void Start(object[] args)
        {
            object[] objs = new object[1];
            objs[0] = this.ViewID;
            base.Start(objs);
        }

        public override void LoadView(string ViewID)
        {
            // The base implementation is not called; the view is loaded into cellInputTables only.
            cellInputTables.LoadView(ViewID);
        }

      

        #region 代码窗口生成代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Text = "frmPayBase";
        }
        #endregion

    }
}
