/*
 * Pairs a column name with an IsBinary flag; as a struct it is copied by value.
 */
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 自定义结构为了体现传值陷阱
    /// </summary>
    public struct LongColItem
    {
        public string Col;
        public bool IsBinary;
    }
}
