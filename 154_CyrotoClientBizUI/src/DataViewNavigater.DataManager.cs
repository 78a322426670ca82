/*
 * Gives the navigator's position manager to its buttons (Buttons.CurrencyManager).
 */
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace Cyroto.Client.BizUI
{
    public partial class DataViewNavigater
    {
        protected override CurrencyManager DataManager
        {
            get { return _CurrencyManager; }
        }
    }
}
