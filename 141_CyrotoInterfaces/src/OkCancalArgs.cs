/*
 * The OK/Cancel events of the platform's dialogs and the dialog contract that a cell editor opens:
 * a handler sets Handled to stop the dialog from going on.
 */
using System.Windows.Forms;

namespace Cyroto.Interfaces
{
    public class OkCancalArgs
    {
        public object sender;
        public bool Handled;
    }

    public delegate void OK(OkCancalArgs args);

    public delegate void Cancel(OkCancalArgs args);

    /// <summary>
    /// 自定义对话框
    /// </summary>
    public interface ICustomerDialog
    {
        void InitUI();
        void InitData();
        DialogResult ShowDialog();
        DialogResult DialogResult { get; set; }
        object ReturnValue { get; }
    }
}
