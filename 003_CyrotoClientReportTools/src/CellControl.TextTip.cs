/*
 * The text tip of the spread: the handler a report cell control overrides to give (or hold back)
 * the tip text of the cell under the mouse. The base control shows no tip of its own.
 */
using FarPoint.Win.Spread;

namespace Cyroto.Client.BizUI
{
    public partial class CellControl
    {
        /// <summary>
        /// 取单元格提示文本
        /// </summary>
        protected virtual void fpSpread1_TextTipFetch(object sender, TextTipFetchEventArgs e)
        {
        }
    }
}
