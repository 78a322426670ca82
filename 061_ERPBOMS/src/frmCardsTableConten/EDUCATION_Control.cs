/*
 * EDUCATION_Control overrides SelectDAta and Save only to call the BaseData versions unchanged.
 */
namespace ERPBOMS.frmCardsTableConten
{
    class EDUCATION_Control:BaseData
    {
        public override System.Data.DataSet SelectDAta(string TableName, string NameCode)
        {
            return base.SelectDAta(TableName, NameCode);
        }

        public override void Save(System.Data.DataTable dt)
        {
            base.Save(dt);
        }
       
    }
}
