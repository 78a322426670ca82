using System;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 事件参数
    /// </summary>
    public class SheetSetArgs :EventArgs
    {
    }
}
