namespace Cyroto.Client.TableRelation
{
    partial class RelationPicture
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tfMain = new Cyroto.Client.TableRelation.TableFlow();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(503, 240);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // tfMain
            // 
            this.tfMain.AutoScroll = true;
            this.tfMain.AutoScrollMinSize = new System.Drawing.Size(665, 336);
            this.tfMain.BackColor = System.Drawing.Color.White;
            this.tfMain.DefLinkProp.Line = new Lassalle.Flow.Line(Lassalle.Flow.LineStyle.HV, false, false, false);
            this.tfMain.DefNodeProp.Alignment = (Lassalle.Flow.Alignment)6;
            this.tfMain.DefNodeProp.Dock = System.Windows.Forms.DockStyle.Top;
            this.tfMain.DefNodeProp.DrawWidth = 2;
            this.tfMain.DefNodeProp.FillColor = System.Drawing.Color.LightYellow;
            this.tfMain.DefNodeProp.HighlightChildren = false;
            this.tfMain.DefNodeProp.InLinkable = false;
            this.tfMain.DefNodeProp.LabelEdit = false;
            this.tfMain.DefNodeProp.OutLinkable = false;
            this.tfMain.DefNodeProp.Shape = new Lassalle.Flow.Shape(Lassalle.Flow.ShapeStyle.Rectangle, Lassalle.Flow.ShapeOrientation.so_0);
            this.tfMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tfMain.Location = new System.Drawing.Point(3, 21);
            this.tfMain.Name = "tfMain";
            this.tfMain.Size = new System.Drawing.Size(497, 216);
            this.tfMain.TabIndex = 0;
            this.tfMain.TableCount = 0;
            this.tfMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tfMain_KeyDown);
            // 
            // RelationPicture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "RelationPicture";
            this.Size = new System.Drawing.Size(503, 240);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private TableFlow tfMain;
    }
}
