/*
 * The card editor: a column editor placed on a card by its column expression "TABLE.COLUMN"; the
 * card reads its value and its display text back.
 */
namespace Cyroto.Client.BizUI.TreeListEdit.ButtonEditors
{
    public class BizEditor : BizCommonButtonEditor
    {
        private string _colExpression = "";
        /// <summary>
        /// 列表达式，形如 表名.列名
        /// </summary>
        public string ColExpression
        {
            get { return _colExpression; }
            set
            {
                _colExpression = value;
                this.TableNameAndColName = value.Replace('.', '|');
            }
        }

        public object GetValue()
        {
            return this.Getvalue();
        }

        public string DispText()
        {
            return this.Text;
        }
    }
}
