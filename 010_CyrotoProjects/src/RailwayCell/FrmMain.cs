/*
 * Holds two helpers for spreadsheet cells. ShapeTag ties a drawing shape to a cell range and a
 * chart form. ChartThread takes a sheet and the event for one changed cell, then scans the sheet's
 * drawing objects. Each tagged shape whose range holds that cell gets a fresh image from its form.
 * SpecialTimeCell is a dialog fed parallel Keys, Values and Samples arrays, which BindData turns
 * into combo items; Value reads or sets the choice, so BindData must run first.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Cyroto.Client.BizUI;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.Win;

namespace Cyroto.Projects.RailwayCell
{
    public class ShapeTag
    {
        /// <summary>
        /// Holds four colon-separated integers: start column, extra columns, start row and extra
        /// rows. For example, "2:3:5:4" covers columns 2 to 5 and rows 5 to 9, bounds inclusive.
        /// </summary>
        private string _DataArea;

        public string DataArea
        {
            get { return _DataArea; }
            set { _DataArea = value; }
        }

        /// <summary>
        /// The form whose GetChartImage supplies the picture drawn on the tagged shape.
        /// </summary>
        private Cyroto.Client.BizUI.CellDialogs.ZhanYB.frmChartNew _fm;

        public Cyroto.Client.BizUI.CellDialogs.ZhanYB.frmChartNew FM
        {
            get { return _fm; }
            set { _fm = value; }
        }
    }

    class ChartThread
    {
        FarPoint.Win.Spread.SheetView sheet;
        FarPoint.Win.Spread.SheetViewEventArgs e;

        public ChartThread(FarPoint.Win.Spread.SheetView in_sheet, FarPoint.Win.Spread.SheetViewEventArgs in_e)
        {
            this.sheet = in_sheet;
            this.e = in_e;
        }

        public void StartUp()
        {
            foreach (Object obj in ((PSObject)sheet.DrawingContainer).ContainedObjects)
            {
                if (!(obj is FarPoint.Win.Spread.DrawingSpace.PSShape))
                    continue;

                FarPoint.Win.Spread.DrawingSpace.PSShape shape = (FarPoint.Win.Spread.DrawingSpace.PSShape)obj;
                if (shape.Tag == null)
                    continue;
                ShapeTag tag = (ShapeTag)shape.Tag;

                String data = Convert.ToString(tag.DataArea);
                if (String.IsNullOrEmpty(data))
                    continue;
                // Each Substring cuts at the next colon. With fewer than three colons, IndexOf
                // returns -1 and Substring throws; a non-numeric part makes Convert.ToInt32 throw.
                // Either one ends the whole scan.
                String cellCol_1 = data.Substring(0, data.IndexOf(":"));
                data = data.Substring(data.IndexOf(":") + 1);

                int startCol = Convert.ToInt32(cellCol_1);
                String col_1 = data.Substring(0, data.IndexOf(":"));
                data = data.Substring(data.IndexOf(":") + 1);
                int endCol = startCol + Convert.ToInt32(col_1);

                String cellRow_1 = data.Substring(0, data.IndexOf(":"));
                data = data.Substring(data.IndexOf(":") + 1);

                int startRow = Convert.ToInt32(cellRow_1);
                String row_1 = data;
                int endRow = startRow + Convert.ToInt32(row_1);


                // Bounds are inclusive: with DataArea "2:3:5:4", a change at row 9, column 5
                // repaints this shape, while a change at row 10 skips it.
                if (e.Row < startRow || e.Row > endRow || e.Column < startCol || e.Column > endCol)
                {
                    continue;
                }

                Cyroto.Client.BizUI.CellDialogs.ZhanYB.frmChartNew fm = tag.FM;

                // The chart image is rebuilt from the form and stretched over the shape, and
                // Update repaints the shape.
                shape.BackgroundImage = new FarPoint.Win.Picture(fm.GetChartImage());
                shape.BackgroundImage.Style = RenderStyle.Stretch;
                ((ElementWindowless)shape).Update();
            }
        }
    }

    public partial class SpecialTimeCell : Cyroto.Bases.CyrotoForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox Com_TimeType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox Txt_TimeSample;
        private System.Windows.Forms.Button bt_Cancel;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// These are parallel arrays matched by index. They are empty by default, so BindData adds
        /// nothing until Keys is set.
        /// </summary>
        private string[] _Keys = new string[] { };
        private string[] _Values = new string[] { };
        private string[] _Samples = new string[] { };

        public SpecialTimeCell()
        {
            InitializeComponent();
        }

        public string[] Keys
        {
            get { return _Keys; }
            set { _Keys = value; }
        }

        public string[] Values
        {
            get { return _Values; }
            set { _Values = value; }
        }

        public string[] Samples
        {
            get { return _Samples; }
            set { _Samples = value; }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected. Setting picks the first item whose
        /// Value matches exactly and leaves the selection unchanged if none does.
        /// </summary>
        public string Value
        {
            get
            {
                Cyroto.Client.Selection temp = Com_TimeType.SelectedItem as Cyroto.Client.Selection;
                string value = "";
                if (temp != null)
                {
                    value = temp.Value;
                }

                return value;
            }
            set
            {
                for (int i = 0; i < Com_TimeType.Items.Count; i++)
                {
                    Cyroto.Client.Selection temp = Com_TimeType.Items[i] as Cyroto.Client.Selection;
                    if (temp != null)
                    {
                        if (temp.Value == value)
                        {
                            Com_TimeType.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one item per key, so a second call duplicates the list. With three keys and two
        /// values, the third item gets no assigned value.
        /// </summary>
        public virtual void BindData()
        {
            for (int i = 0; i < Keys.Length; i++)
            {
                Cyroto.Client.Selection temp = new Cyroto.Client.Selection();
                temp.Text = Keys[i];

                if (Values.Length >= i + 1)
                {
                    temp.Value = Values[i];
                }
                Com_TimeType.Items.Add(temp);
            }
        }
        private void SpecialTimeCell_Load(object sender, EventArgs e)
        {

        }

        private void Com_TimeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Com_TimeType.SelectedIndex == -1)
                return;

            // The sample index follows the combo index because items were added in Keys order. If
            // Samples is shorter, the box keeps the previous sample.
            if (Samples.Length >= Com_TimeType.SelectedIndex + 1)
            {
                Txt_TimeSample.Text = Samples[Com_TimeType.SelectedIndex];
            }
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // An OK result tells the caller to read Value. The Cancel button instead yields Cancel
            // through its designer setting.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
