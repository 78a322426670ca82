/*
 * Gives the cards-table screen an EXPERIENCE-specific type whose select and save calls pass
 * straight through to BaseData unchanged.
 */
using System.Data;

namespace ERPBOMS.frmCardsTableConten
{
    class EXPERIENCE_Control:BaseData
    {
        public override DataSet SelectDAta(string TableName, string  NameCode)
        { 
            return base.SelectDAta(TableName, NameCode); 
        }

        public override void Save(DataTable dt)
        {
            base.Save(dt);
        }
    }
}
