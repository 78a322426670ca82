/*
 * Lets the user pick another data-entry form as the reference source for the current form and
 * confirm the field mapping drawn in the embedded reference control. A pick goes through a tree
 * dialog, a database lookup of the form's table name and description, and a mutual-reference check
 * before the control is loaded with that table's structure. The editor's Tag holds the picked
 * table name and tells the OK handler that a valid pick exists. Both buttons raise a cancellable
 * event before closing and another after.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Lassalle.Flow;
using Cyroto.Bases;

namespace Cyroto.Norm.UniversalNorm
{
	public partial class RefrenceDialog : CyrotoForm
	{
		/// <summary>
		/// Context menu for the flow diagram; its one item deletes the selected link.
		/// </summary>
		ContextMenuStrip Menu;
		ToolStripMenuItem DelItem;

		public RefrenceDialog()
		{
			InitializeComponent();

			Menu = new ContextMenuStrip();

			DelItem = new ToolStripMenuItem();
			DelItem.Text = "删除";
			DelItem.Click += new EventHandler(item_Click);
			Menu.Items.Add(DelItem);

			this.refrenceControl1.FlowControl.addFlow_Tables.ContextMenuStrip = this.Menu;

			refrenceControl1.FlowControl.addFlow_Tables.SelectionChange += new AddFlow.SelectionChangeEventHandler(addFlow_Tables_SelectionChange);
			this.refrenceControl1.FlowControl.addFlow_Tables.KeyDown += new KeyEventHandler(addFlow_Tables_KeyDown);
		}

		/// <summary>
		/// Delete removes the selection only when its exact type is Link, so tables in the diagram
		/// cannot be deleted this way.
		/// </summary>
		private void addFlow_Tables_KeyDown(object sender, KeyEventArgs e)
		{
			if (this.refrenceControl1.FlowControl.addFlow_Tables.SelectedItem == null)
				return;

			if (e.KeyCode == Keys.Delete)
			{
				if (this.refrenceControl1.FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link))
				{
					this.refrenceControl1.FlowControl.addFlow_Tables.DeleteSel();
				}
			}
		}

		private void item_Click(object sender, EventArgs e)
		{
			if (this.refrenceControl1.FlowControl.addFlow_Tables.SelectedItem == null)
				return;

			if (this.refrenceControl1.FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link))
			{
				this.refrenceControl1.FlowControl.addFlow_Tables.DeleteSel();
			}
		}

		/// <summary>
		/// Keeps the menu item in step with the selection: it is enabled for a link and disabled
		/// for null or any other item.
		/// </summary>
		void addFlow_Tables_SelectionChange(object sender, SelectionChangeArgs e)
		{
			if (e.Item == null)
			{
				DelItem.Enabled = false;
				return;
			}

			if (e.Item.GetType() == typeof(Link))
			{
				DelItem.Enabled = true;
				return;
			}

			DelItem.Enabled = false;
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
			args.sender = this;
			// A handler that sets Handled keeps the dialog open, with DialogResult unchanged.
			OnCanceling(args);
			if (args.Handled)
				return;

			this.DialogResult = DialogResult.Cancel;

			this.Close();

			args = new Cyroto.Interfaces.OkCancalArgs();
			args.sender = this;
			OnCanceled(args);
			if (args.Handled)
				return;
		}

		private void button_OK_Click(object sender, EventArgs e)
		{
			// Tag is set only after a pick passes every check, so null means no valid pick yet;
			// the red background is reset on the next valid pick.
			if (this.buttonEdit_Ref.Tag == null)
			{
				this.buttonEdit_Ref.Properties.Style.BackColor = Color.Red;

				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选择参照对象。");
				return;
			}

			string message;
			// The mapping must pass the control's own check, otherwise its message is shown and
			// the dialog stays open.
			if (!this.refrenceControl1.Check(out message))
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(message);
				return;
			}

			Cyroto.Interfaces.OkCancalArgs args = new Cyroto.Interfaces.OkCancalArgs();
			args.sender = this;
			OnOKing(args);
			if (args.Handled)
				return;

			this.DialogResult = DialogResult.OK;

			this.Close();

			args = new Cyroto.Interfaces.OkCancalArgs();
			args.sender = this;
			OnOKed(args);
			if (args.Handled)
				return;
		}

		private void buttonEdit_Ref_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
		{
			Cyroto.Client.NewBizUIS.TreeDialog dialog = new Cyroto.Client.NewBizUIS.TreeDialog();
			dialog.TreeName = "NORMINPUT";
			dialog.TypeFlag = "@INPUT";
			dialog.TypeFlagDesc = "录入表单";
			Cyroto.Client.BizCommon.SetWinFormPosition(dialog, this.buttonEdit_Ref, false);
			dialog.ShowDialog();

			// Cancelling the tree dialog leaves any earlier pick and mapping unchanged.
			if (dialog.DialogResult != DialogResult.OK)
			{
				dialog.Dispose();
				return;
			}

			Cyroto.Client.Selection selection = dialog.ReturnNode.Tag as Cyroto.Client.Selection;
			dialog.Dispose();

			string id = selection.ID;

			// Single quotes in the ID are doubled so the value stays inside the SQL string
			// literal.
			string sql = "select TABLENAME,DESCRIPTION FROM SYS_NORM_INPUT WHERE ID = '" + (id == null ? null : id.Replace("'", "''")) + "'";

			DataSet set = Cyroto.Client.DACClient.GetDataSet(sql);

			DataTable table = set.Tables[0];

			if (table.Rows.Count == 0)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容为空，不能参照引用。");
				return;
			}

			string tableName = table.Rows[0]["TABLENAME"].ToString();
			string tableDesc = table.Rows[0]["DESCRIPTION"].ToString();

			string fromTableName = this.refrenceControl1.TOTABLENAME;
			string fromTableDesc = this.refrenceControl1.TOTABLEDESC;

			// Example: if the current form is A and the picked form B already references A,
			// accepting B would make them reference each other, so the pick is refused.
			bool isRef = NormUtility.HaveRef(tableName, fromTableName);
			if (isRef)
			{
				string message = "您选择的表单【" + tableDesc + "】已经引用了当前表单【" + fromTableDesc + "】，如果您选择该表单引用，势必造成互相引用，这样无法确定主子关系，这样不利于您的后期设计，所以系统禁止您这么操作。";
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(message);
				return;
			}

			// These are set only after every check passes, so a refused pick never changes what OK
			// sees.
			this.buttonEdit_Ref.Text = tableDesc;
			this.buttonEdit_Ref.Tag = tableName;
			this.buttonEdit_Ref.Properties.Style.BackColor = Color.White;

			NormTableStruct struction = NormUtility.GetTableDictionary(tableName);

			this.refrenceControl1.InitFromAddedTable(struction, tableDesc, tableName);
		}
	}
}
