// Stands in for the outside library FarPoint Spread's Excel support (FarPoint.Excel): the list of
// warnings a save to an Excel file gives back, and the FpSpread save that takes one. The stand-in's
// save writes every cell it can, so it adds no warnings.
using System.Collections.Generic;
using FarPoint.Excel;

namespace FarPoint.Excel
{
    public class ExcelWarningList : List<string>
    {
    }
}

namespace FarPoint.Win.Spread
{
    public partial class FpSpread
    {
        public bool SaveExcel(string fileName, ExcelSaveFlags flags, ExcelWarningList warnings)
        {
            return SaveExcel(fileName, flags);
        }
    }
}
