/*
 * Reloads the grid with the rows of the template that is open now (ModeID), for screens that
 * refresh without naming a template.
 */
namespace DataManager
{
    public partial class DataManageBasic
    {
        /// <summary>
        /// 重新载入当前模板（ModeID）的数据
        /// </summary>
        public virtual void LoadDatas()
        {
            LoadDatas(ModeID);
        }
    }
}
