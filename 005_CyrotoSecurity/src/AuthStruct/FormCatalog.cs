/*
 * Shared value types: three codes kept as a cell's tag, and an enum numbering three dialog buttons
 * from 1.
 */
using System.Windows.Forms;

using Cyroto.Common.ContextCache;
using Cyroto.Bases;
using Cyroto.Common.BizCommon;

namespace Cyroto.Security.AuthStruct
{
    public struct CellTagInfo
    {
        public string CatlogCode;
        public string ItemTypeFlag;
        public string ItemCode;
    }
    public enum QueryResult
    {
        FirstButton = 1,
        SectondButton = 2,
        ThirdButton = 3
    }
}
