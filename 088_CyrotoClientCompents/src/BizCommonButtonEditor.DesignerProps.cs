/*
 * Two settings the designers of the record and report dialogs write on every button editor: the
 * column's reference expression as the designer saw it, and whether the editor keeps the buttons
 * it was given instead of building them from the column's type.
 */
namespace Cyroto.Client.BizUI.TreeListEdit
{
    public partial class BizCommonButtonEditor
    {
        private string _colRefExpression = "";
        private bool _notInitButtons = false;

        /// <summary>
        /// 列的参照表达式
        /// </summary>
        public string ColRefExpression
        {
            get { return this._colRefExpression; }
            set { this._colRefExpression = value; }
        }

        /// <summary>
        /// 为真时不按列类型重建按钮
        /// </summary>
        public bool NotInitButtons
        {
            get { return this._notInitButtons; }
            set { this._notInitButtons = value; }
        }
    }
}
