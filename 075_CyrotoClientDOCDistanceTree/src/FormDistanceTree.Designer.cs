namespace Cyroto.Client.DOC.DistanceTree
{
  partial class FormDistanceTree
  {
    private System.ComponentModel.IContainer components = null;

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
      this.panel1 = new System.Windows.Forms.Panel();
      this.MainTree = new System.Windows.Forms.TreeView();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.MainTree);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(525, 357);
      this.panel1.TabIndex = 0;
      // 
      // MainTree
      // 
      this.MainTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.MainTree.HideSelection = false;
      this.MainTree.Location = new System.Drawing.Point(0, 0);
      this.MainTree.Name = "MainTree";
      this.MainTree.Size = new System.Drawing.Size(525, 357);
      this.MainTree.TabIndex = 11;
      // 
      // FormDistanceTree
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(525, 357);
      this.Controls.Add(this.panel1);
      this.GUID = "7FF870F0-6C8B-4d72-99BB-6077170D65A9";
      this.Name = "FormDistanceTree";
      this.Text = "远程维护";
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TreeView MainTree;
  }
}
