// The units of one project, opened from the unit-relation dialog ("维护"): it adds a unit to the
// project given in ProCode, as FormUnit does; after OK the relation dialog reloads its lists.
namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    /// <summary>
    /// 维护项目单位
    /// </summary>
    public class FormSelectUnit : FormUnit
    {
    }
}
