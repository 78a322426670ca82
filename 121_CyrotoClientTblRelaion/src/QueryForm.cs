/*
 * A query dialog that hides its first tab, opens on the second and fills that tab's tree with the
 * system tree. Its OK button copies the editor's text into Str, sets DialogResult to OK and
 * closes. SetRef reads that result and Str after ShowDialog returns.
 */
using System;
using System.Windows.Forms;

using Cyroto.Client.BizUI.TreeListEdit;


namespace Cyroto.Client.TblRelaion
{
	/// <summary>
	/// Summary description for QueryForm.
	/// </summary>
	public class QueryForm : Cyroto.Client.BizUI.TreeListEdit.SelectDialog
	{


		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Stays empty until OK is pressed; SetRef skips writing when it is empty.
		/// </summary>
		private string _str="";
		public string Str
		{
			set{_str=value;}
			get{return _str;}
		}

		public QueryForm()
		{}
		protected override void OnLoad(EventArgs e)
		{
			faTabStrip1.SelectedItem=faTabStripItem2;
			faTabStripItem1.Visible=false;

			TreeView tv=seniorHunterCtr1.treeView1;

			//数据显示

			Cyroto.Client.BizUI.BizTrees myBizTrees=new Cyroto.Client.BizUI.BizTrees();
			myBizTrees.GetSystemTree(tv, true);
		}

		public override void button1_Click(object sender, EventArgs e)
		{
			this._str=seniorHunterCtr1.textEditorControl1.Document.TextContent;
			DialogResult=System.Windows.Forms.DialogResult.OK;		
			Close();
		}
	}
}
