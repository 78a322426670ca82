// The handler type of the relation dialogs' Closeing event, raised when a submit has ended and the
// dialog is about to close.
namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    /// <summary>
    /// 窗体关闭事件
    /// </summary>
    public delegate void CloseEventer();
}
