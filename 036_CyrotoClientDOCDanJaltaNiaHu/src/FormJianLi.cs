// The supervision-unit and construction-unit dialogs of a project (the resource manager's relation
// menus): the unit dialog starting on supervision units (FormJianLi) or construction units
// (FormShiGong) for the project in ProCode.
namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    /// <summary>
    /// 监理单位
    /// </summary>
    public class FormJianLi : FormUnit
    {
        public FormJianLi()
        {
            TabOder = "2";
        }
    }

    /// <summary>
    /// 施工单位
    /// </summary>
    public class FormShiGong : FormUnit
    {
        public FormShiGong()
        {
            TabOder = "1";
        }
    }
}
