/*
 * The edit state of a grid or card: browsing, adding a new row or changing rows. The screens name
 * the same three states in several ways, so each state has all of those names.
 */
namespace Cyroto.Client
{
    /// <summary>
    /// 编辑状态
    /// </summary>
    public enum EditState
    {
        /// <summary>
        /// 浏览
        /// </summary>
        Browse = 0,
        Browsing = 0,
        Browsed = 0,
        BROWSER = 0,
        Normal = 0,
        None = 0,
        iNone = 0,
        NO = 0,
        NoEdit = 0,
        NouseState = 0,
        View = 0,
        Reading = 0,
        Watching = 0,
        DisplayState = 0,
        Design = 0,
        Save = 0,
        Saved = 0,
        /// <summary>
        /// 新增
        /// </summary>
        New = 1,
        NEW = 1,
        Add = 1,
        Adding = 1,
        NewAdded = 1,
        Insert = 1,
        EditNew = 1,
        /// <summary>
        /// 修改
        /// </summary>
        Modify = 2,
        Modifing = 2,
        Edit = 2,
        EDIT = 2,
        Editing = 2,
        BatchEditing = 2,
        Update = 2,
        iUpdate = 2
    }
}
