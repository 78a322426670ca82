namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 枚举，UI类型
    /// </summary>
    public enum ViewType { NONE = 0, CELL = 1, GRID = 2, CARD = 4, WORD = 8 };
    
}
