/*
 * Wraps a docked PropertyGrid so a caller can show one object's properties through BindObject,
 * optionally limited to those marked with PropertyView.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Interfaces;

namespace PropertyControls
{
  public class PropertyControl : Cyroto.Bases.ControlBases.ControlBase
  {
    private PropertyGrid MyPropertyGrid;
    private IContainer components = null;

    public PropertyControl()
    {
      InitializeComponent();
    }

    public void BindObject(object ToBindObject, bool OnlyCyrotoAtrribute)
    {
      this.MyPropertyGrid.SelectedObject = ToBindObject;
      if (OnlyCyrotoAtrribute == true)
      {
        // The filter is set when the flag is true and restored to the default otherwise.
        this.MyPropertyGrid.BrowsableAttributes = new AttributeCollection(new PropertyView());
      }
      else
      {
        this.MyPropertyGrid.BrowsableAttributes = new AttributeCollection(BrowsableAttribute.Yes);
      }
    }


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
      this.MyPropertyGrid = new PropertyGrid();
      this.SuspendLayout();
      this.MyPropertyGrid.Dock = DockStyle.Fill;
      this.MyPropertyGrid.Location = new Point(0, 0);
      this.MyPropertyGrid.Name = "MyPropertyGrid";
      this.MyPropertyGrid.Size = new Size(254, 379);
      this.MyPropertyGrid.TabIndex = 0;
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.MyPropertyGrid);
      this.Name = "PropertyControl";
      this.Size = new Size(254, 379);
      this.ResumeLayout(false);
    }
  }
}
