/*
 * The spread inside CellControl: a spread that also reports each key it is given (KeyInputed).
 */
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Cyroto.Client.BizUI
{
    public class MyCell : FpSpread
    {
        public delegate void KeyInput(Keys keyData);

        public event KeyInput KeyInputed;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (KeyInputed != null)
            {
                KeyInputed(keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
