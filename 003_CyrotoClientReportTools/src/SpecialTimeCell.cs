/*
 * The dialog that picks the format of a special time cell. It is fed parallel Keys, Values and
 * Samples arrays, which BindData turns into combo items; Value reads or sets the choice (a format
 * name of SpecialTimeCellType), so BindData must run first. The sheet designers (LayoutBase,
 * CellLoaderUtility) open it.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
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
