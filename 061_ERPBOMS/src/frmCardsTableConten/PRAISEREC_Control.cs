/*
 * A BaseData subclass whose SelectDAta and Save overrides only forward to the base, so it behaves
 * exactly like BaseData.
 */
using System.Data;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid.Views;

namespace ERPBOMS.frmCardsTableConten
{
    class PRAISEREC_Control : BaseData
    {
        public override DataSet SelectDAta(string TableName, string NameCode)
        {
            return base.SelectDAta(TableName, NameCode);
        }

        public override void Save(DataTable dt)
        {
            base.Save(dt);
        }
    }
}
