/*
 * The reference cell of the sheet designers and data screens (LayoutBase, TempletBasic): an
 * InputRefCellType over RefExpression, the dictionary or table reference XML the designer stores
 * as the cell's @RefExpression tag. Its button opens frmRefBrowser on the expression.
 */
using System;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 参照单元格类型
    /// </summary>
    [Serializable]
    public class RefCellType : InputRefCellType
    {
    }
}
