/*
 * Lets the user change a diagram node's shape style and fill colour, writing both back to the node
 * only when OK is pressed. The constructor fills the owner-drawn combo with 45 entries, each
 * pairing a display name, an image index and a Lassalle.Flow.ShapeStyle value. It then selects the
 * entry that matches the node's current style and shows the node's fill colour as the read-only
 * text box's background. That background holds the pending colour: the colour button changes it,
 * and btnOK_Click copies it to the node together with the selected entry's style. Only btnOK_Click
 * writes to the node, so cancelling leaves the node's fill colour and shape style as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Security.AuthStruct
{
    public partial class dlgNodeStyle : Form
    {
        /// <summary>
        /// The node being edited. The constructor reads its current style and colour from it, and
        /// btnOK_Click writes the chosen values back to it.
        /// </summary>
        private ExNode node;

        /// <summary>
        /// in_node and its Shape must not be null, because the matching loop reads node.Shape.Style
        /// and would throw before the dialog is shown.
        /// </summary>
        public dlgNodeStyle(ExNode in_node)
        {
            InitializeComponent();

            // The list is rebuilt from scratch. Each entry's second argument equals the index at
            // which imgMain registers that shape's bitmap, so 11 pairs with Ellipse.bmp and 44
            // with TriangleRectangle.bmp. Adding or reordering an entry means keeping these
            // numbers in step with imgMain's indexes.
            cmbStyle.Items.Clear();
            cmbStyle.Items.Add(new ComboBoxExItem(@"AlternateProcess", 0, Lassalle.Flow.ShapeStyle.AlternateProcess));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Card", 1, Lassalle.Flow.ShapeStyle.Card));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Collate", 2, Lassalle.Flow.ShapeStyle.Collate));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Connector", 3, Lassalle.Flow.ShapeStyle.Connector));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Custom", 4, Lassalle.Flow.ShapeStyle.Custom));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Data", 5, Lassalle.Flow.ShapeStyle.Data));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Decision", 6, Lassalle.Flow.ShapeStyle.Decision));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Delay", 7, Lassalle.Flow.ShapeStyle.Delay));
            cmbStyle.Items.Add(new ComboBoxExItem(@"DirectAccessStorage", 8, Lassalle.Flow.ShapeStyle.DirectAccessStorage));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Display", 9, Lassalle.Flow.ShapeStyle.Display));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Document", 10, Lassalle.Flow.ShapeStyle.Document));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Ellipse", 11, Lassalle.Flow.ShapeStyle.Ellipse));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Extract", 12, Lassalle.Flow.ShapeStyle.Extract));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Hexagon", 13, Lassalle.Flow.ShapeStyle.Hexagon));
            cmbStyle.Items.Add(new ComboBoxExItem(@"InternalStorage", 14, Lassalle.Flow.ShapeStyle.InternalStorage));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Losange", 15, Lassalle.Flow.ShapeStyle.Losange));
            cmbStyle.Items.Add(new ComboBoxExItem(@"MagneticDisk", 16, Lassalle.Flow.ShapeStyle.MagneticDisk));
            cmbStyle.Items.Add(new ComboBoxExItem(@"ManualInput", 17, Lassalle.Flow.ShapeStyle.ManualInput));
            cmbStyle.Items.Add(new ComboBoxExItem(@"ManualOperation", 18, Lassalle.Flow.ShapeStyle.ManualOperation));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Merge", 19, Lassalle.Flow.ShapeStyle.Merge));
            cmbStyle.Items.Add(new ComboBoxExItem(@"MultiDocument", 20, Lassalle.Flow.ShapeStyle.MultiDocument));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Octogon", 21, Lassalle.Flow.ShapeStyle.Octogon));
            cmbStyle.Items.Add(new ComboBoxExItem(@"OffPageConnection", 22, Lassalle.Flow.ShapeStyle.OffPageConnection));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Or", 23, Lassalle.Flow.ShapeStyle.Or));
            cmbStyle.Items.Add(new ComboBoxExItem(@"OrGate", 24, Lassalle.Flow.ShapeStyle.OrGate));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Pentagon", 25, Lassalle.Flow.ShapeStyle.Pentagon));
            cmbStyle.Items.Add(new ComboBoxExItem(@"PredefinedProcess", 26, Lassalle.Flow.ShapeStyle.PredefinedProcess));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Preparation", 27, Lassalle.Flow.ShapeStyle.Preparation));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Process", 28, Lassalle.Flow.ShapeStyle.Process));
            cmbStyle.Items.Add(new ComboBoxExItem(@"ProcessIso9000", 29, Lassalle.Flow.ShapeStyle.ProcessIso9000));
            cmbStyle.Items.Add(new ComboBoxExItem(@"PunchedTape", 30, Lassalle.Flow.ShapeStyle.PunchedTape));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Rectangle", 31, Lassalle.Flow.ShapeStyle.Rectangle));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeBump", 32, Lassalle.Flow.ShapeStyle.RectEdgeBump));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeEtched", 33, Lassalle.Flow.ShapeStyle.RectEdgeEtched));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeRaised", 34, Lassalle.Flow.ShapeStyle.RectEdgeRaised));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeSunken", 35, Lassalle.Flow.ShapeStyle.RectEdgeSunken));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RoundRect", 36, Lassalle.Flow.ShapeStyle.RoundRect));
            cmbStyle.Items.Add(new ComboBoxExItem(@"SequentialAccessStorage", 37, Lassalle.Flow.ShapeStyle.SequentialAccessStorage));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Sort", 38, Lassalle.Flow.ShapeStyle.Sort));
            cmbStyle.Items.Add(new ComboBoxExItem(@"StoredData", 39, Lassalle.Flow.ShapeStyle.StoredData));
            cmbStyle.Items.Add(new ComboBoxExItem(@"SummingJunction", 40, Lassalle.Flow.ShapeStyle.SummingJunction));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Termination", 41, Lassalle.Flow.ShapeStyle.Termination));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Transport", 42, Lassalle.Flow.ShapeStyle.Transport));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Triangle", 43, Lassalle.Flow.ShapeStyle.Triangle));
            cmbStyle.Items.Add(new ComboBoxExItem(@"TriangleRectangle", 44, Lassalle.Flow.ShapeStyle.TriangleRectangle));

            // The field must be assigned before the loop below, which reads the node's current
            // style through it.
            node = in_node;
            // The loop looks for the entry whose stored style has the same enum name as the node's
            // style. For a node styled Ellipse, the twelfth entry matches because "Ellipse" equals
            // "Ellipse", so index 11 is selected and break stops the search. If no entry matches,
            // nothing is selected and SelectedItem stays null.
            foreach (object item in cmbStyle.Items)
            { 
                ComboBoxExItem cbi = (ComboBoxExItem)item;
                // obj holds the boxed ShapeStyle passed to the entry's constructor, and the cast
                // unboxes it. This means every item in the list must carry a ShapeStyle here.
                Lassalle.Flow.ShapeStyle style=(Lassalle.Flow.ShapeStyle)(cbi.obj);
                if (style.ToString() == node.Shape.Style.ToString())
                {
                    cmbStyle.SelectedItem = item;
                    break;
                }
            }
            // The colour is kept as the background rather than as text. Because the box is
            // read-only, the colour button is the only way the user can change it.
            txtColor.BackColor = node.FillColor;
        }

        /// <summary>
        /// The ColorDialog's Color is not set from the text box before it opens. It therefore
        /// starts from its own last colour instead of the node's current fill.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result=this.clrDlg.ShowDialog();
                // Only OK replaces the pending colour. Cancelling the colour picker keeps whatever
                // colour was shown before.
                if (result == DialogResult.OK)
                {
                    this.txtColor.BackColor = clrDlg.Color;
                }
            }
            catch (Exception ex)
            {
                // Any exception from showing the picker is reported through MessageEx.WaringMsg,
                // and the dialog stays open.
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// btnOK has no DialogResult set in the designer, so this handler sets it itself. Because
        /// btnOK is the form's AcceptButton, pressing Enter also runs this handler.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The colour is written before the style. If the next line throws, for example
                // because SelectedItem is null after no entry matched, the colour change stays on
                // the node. The catch then shows the message and the dialog remains open without
                // DialogResult.OK.
                node.FillColor=txtColor.BackColor;
                // The selected entry's obj is unboxed back to the ShapeStyle that the constructor
                // stored for it.
                node.Shape.Style = (Lassalle.Flow.ShapeStyle)(((ComboBoxExItem)(cmbStyle.SelectedItem)).obj);

                // Setting DialogResult to OK is what tells a caller using ShowDialog that the node
                // was changed.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Failures while applying the values are passed to MessageEx.WaringMsg, and the
                // dialog is not closed.
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Clears the combo and refills it with the same 45 entries as the constructor. Unlike the
        /// constructor, it does not reselect the node's current style, so the combo is left with
        /// nothing selected.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            cmbStyle.Items.Clear();
            cmbStyle.Items.Add(new ComboBoxExItem(@"AlternateProcess", 0, Lassalle.Flow.ShapeStyle.AlternateProcess));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Card", 1, Lassalle.Flow.ShapeStyle.Card));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Collate", 2, Lassalle.Flow.ShapeStyle.Collate));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Connector", 3, Lassalle.Flow.ShapeStyle.Connector));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Custom", 4, Lassalle.Flow.ShapeStyle.Custom));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Data", 5, Lassalle.Flow.ShapeStyle.Data));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Decision", 6, Lassalle.Flow.ShapeStyle.Decision));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Delay", 7, Lassalle.Flow.ShapeStyle.Delay));
            cmbStyle.Items.Add(new ComboBoxExItem(@"DirectAccessStorage", 8, Lassalle.Flow.ShapeStyle.DirectAccessStorage));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Display", 9, Lassalle.Flow.ShapeStyle.Display));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Document", 10, Lassalle.Flow.ShapeStyle.Document));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Ellipse", 11, Lassalle.Flow.ShapeStyle.Ellipse));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Extract", 12, Lassalle.Flow.ShapeStyle.Extract));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Hexagon", 13, Lassalle.Flow.ShapeStyle.Hexagon));
            cmbStyle.Items.Add(new ComboBoxExItem(@"InternalStorage", 14, Lassalle.Flow.ShapeStyle.InternalStorage));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Losange", 15, Lassalle.Flow.ShapeStyle.Losange));
            cmbStyle.Items.Add(new ComboBoxExItem(@"MagneticDisk", 16, Lassalle.Flow.ShapeStyle.MagneticDisk));
            cmbStyle.Items.Add(new ComboBoxExItem(@"ManualInput", 17, Lassalle.Flow.ShapeStyle.ManualInput));
            cmbStyle.Items.Add(new ComboBoxExItem(@"ManualOperation", 18, Lassalle.Flow.ShapeStyle.ManualOperation));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Merge", 19, Lassalle.Flow.ShapeStyle.Merge));
            cmbStyle.Items.Add(new ComboBoxExItem(@"MultiDocument", 20, Lassalle.Flow.ShapeStyle.MultiDocument));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Octogon", 21, Lassalle.Flow.ShapeStyle.Octogon));
            cmbStyle.Items.Add(new ComboBoxExItem(@"OffPageConnection", 22, Lassalle.Flow.ShapeStyle.OffPageConnection));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Or", 23, Lassalle.Flow.ShapeStyle.Or));
            cmbStyle.Items.Add(new ComboBoxExItem(@"OrGate", 24, Lassalle.Flow.ShapeStyle.OrGate));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Pentagon", 25, Lassalle.Flow.ShapeStyle.Pentagon));
            cmbStyle.Items.Add(new ComboBoxExItem(@"PredefinedProcess", 26, Lassalle.Flow.ShapeStyle.PredefinedProcess));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Preparation", 27, Lassalle.Flow.ShapeStyle.Preparation));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Process", 28, Lassalle.Flow.ShapeStyle.Process));
            cmbStyle.Items.Add(new ComboBoxExItem(@"ProcessIso9000", 29, Lassalle.Flow.ShapeStyle.ProcessIso9000));
            cmbStyle.Items.Add(new ComboBoxExItem(@"PunchedTape", 30, Lassalle.Flow.ShapeStyle.PunchedTape));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Rectangle", 31, Lassalle.Flow.ShapeStyle.Rectangle));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeBump", 32, Lassalle.Flow.ShapeStyle.RectEdgeBump));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeEtched", 33, Lassalle.Flow.ShapeStyle.RectEdgeEtched));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeRaised", 34, Lassalle.Flow.ShapeStyle.RectEdgeRaised));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RectEdgeSunken", 35, Lassalle.Flow.ShapeStyle.RectEdgeSunken));
            cmbStyle.Items.Add(new ComboBoxExItem(@"RoundRect", 36, Lassalle.Flow.ShapeStyle.RoundRect));
            cmbStyle.Items.Add(new ComboBoxExItem(@"SequentialAccessStorage", 37, Lassalle.Flow.ShapeStyle.SequentialAccessStorage));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Sort", 38, Lassalle.Flow.ShapeStyle.Sort));
            cmbStyle.Items.Add(new ComboBoxExItem(@"StoredData", 39, Lassalle.Flow.ShapeStyle.StoredData));
            cmbStyle.Items.Add(new ComboBoxExItem(@"SummingJunction", 40, Lassalle.Flow.ShapeStyle.SummingJunction));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Termination", 41, Lassalle.Flow.ShapeStyle.Termination));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Transport", 42, Lassalle.Flow.ShapeStyle.Transport));
            cmbStyle.Items.Add(new ComboBoxExItem(@"Triangle", 43, Lassalle.Flow.ShapeStyle.Triangle));
            cmbStyle.Items.Add(new ComboBoxExItem(@"TriangleRectangle", 44, Lassalle.Flow.ShapeStyle.TriangleRectangle));

        }

    }
}
