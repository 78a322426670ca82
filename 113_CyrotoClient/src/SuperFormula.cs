/*
 * Sheet function SuperFormula passes all of its arguments unchanged to the base formula
 * evaluation. Its QueryTbl reads the key and function arguments as integers and returns null.
 */
using System;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Common.ContextCache;

namespace Cyroto.Client
{
    /// <summary>
    /// 自定义公式
    /// </summary>
    public class SuperFormula : BaseFormular
    {
        private int iRow;
        private int iCol;
        private int iRecordNum;

        public override string Name
        {
            get { return "SuperFormula"; }
        }

        public override object Evaluate(object[] args)
        {
            object[] tempArgs = new object[5] { args[0], args[1], args[2], args[3], args[4] };
            // base.Evaluate receives the full args array, not the five-element copy built above.
            return base.Evaluate(args);
        }

        public override object QueryTbl(object sValue, string KeyField, string FindField, string sTableName, string CalFunc)
        {
            string sResult = sValue.ToString();
            // KeyField and CalFunc must hold integer text, or Convert.ToInt32 throws; these locals
            // shadow the fields with the same names.
            int iRow = Convert.ToInt32(KeyField);
            int iCol = Convert.ToInt32(CalFunc);

            return null;
        }

    }
}
