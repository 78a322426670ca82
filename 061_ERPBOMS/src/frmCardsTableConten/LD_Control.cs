/*
 * The data service of one more personnel card table; like its siblings it adds nothing of its own
 * to BaseData.
 */
namespace ERPBOMS
{
    class LD_Control : frmCardsTableConten.BaseData
    {
    }
}
