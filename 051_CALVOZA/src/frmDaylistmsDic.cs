/*
 * A tree-and-grid dictionary view whose only behaviour of its own is to report a fixed view ID and
 * start the base view with that ID.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client;
using Cyroto.Client.BizUI;

namespace CALVOZA
{
	public class frmDaylistmsDic : Cyroto.Client.BizUIS.Forms.frmTreeGrid
	{
		private System.ComponentModel.IContainer components = null;
	
		public frmDaylistmsDic()
		{
			GUID="";
		}
			
		public override string ViewID
		{
			get
			{
				return "e627b00b-b8d8-4e64-a85d-e946393fdb23";
			}
		}
		
		public override void Start(object[] args)
		{
			// The caller's arguments are ignored, so the base view always starts with this form's
			// own view ID and nothing else.
			base.Start(new object[]{this.ViewID});
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on the explicit disposing path; the base cleanup
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "frmDaylistmsDic";
		}
		#endregion
	}
}
