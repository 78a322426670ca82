/*
 * Custom worksheet functions for the FarPoint calc engine, each a DnsFormular subclass whose Name
 * is the formula name and whose equal MinArgs and MaxArgs fix the exact argument count. Each
 * Evaluate first reads its numeric inputs, converting an argument directly or, when that throws,
 * reading the referenced cell, and treats null, DBNull, blank or "/" cells as missing. It then
 * applies its formula and passes the result to Modifysor.ModifyNum with a digit count and a
 * PrecisionMultiple step, returning that string. A missing required input, an unreadable control
 * argument or any exception makes it return DBNull, so the cell shows empty.
 */
using System;

namespace Cyroto.Client
{
	//20141128 公式“平行钻孔试样密度”编写
	/// <summary>
	/// CompactnessDensityAverage - calculates the density average
	/// </summary>
	/// <example 1
	/// >="=CompactnessDensityAverage(A1,A2,A3,A4,3,2)"
	/// </example
	/// >
	/// <remarks>
	/// CompactnessDensityAverage accepts six numeric arguments.
	/// </remarks>
	public class CompactnessDensityAverage : DnsFormular
	{
        /// <summary>
        /// The formula is called by this name, and MinArgs and MaxArgs of 6 require four density
        /// inputs, a digit count and a rounding selector.
        /// </summary>
        public override string Name
        {
            get { return "CompactnessDensityAverage"; }
        }

        public override int MinArgs
        {
            get { return 6; }
        }

        public override int MaxArgs
        {
            get { return 6; }
        }

        /// <summary>
        /// Averages the first pair of densities when they agree and all four otherwise, then
        /// formats the result according to args[4] and args[5].
        /// </summary>
        public override object Evaluate(object[] args)
        {
            try
            {
                // d holds the four densities. The value -9999 marks a missing input here and in
                // dResult, and every later branch tests for it.
                double[] d = new double[4];
                double dResult;
                dResult = -9999;
                
                FarPoint.CalcEngine.CalcReference r;
                for (int i = 0; i < 4; i++)
                {
                    try
                    {
                        // A direct value is converted first. A cell reference typically makes this
                        // conversion throw, and the catch then reads the cell instead.
                        if (args[i].ToString().Trim() == string.Empty)
                            d[i] = -9999;
                        else
                            d[i] = FarPoint.CalcEngine.CalcConvert.ToDouble(args[i]);
                    }
                    catch
                    {
                        try
                        {
                            d[i] = -9999;
                            // The referenced cell counts as missing when it is null, DBNull, blank
                            // or "/". Otherwise its trimmed text is parsed as a double.
                            r = ((FarPoint.CalcEngine.CalcReference)args[i]);
                            if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value
                                || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
                            {
                                d[i] = -9999;
                            }
                            else
                            {
                                // If the cast or this parse throws, the empty catch leaves d[i] at
                                // the -9999 sentinel, so that input counts as missing.
                                d[i] = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
                            }
                        }
                        catch { }
                    }
                }

                int intIterationDigit = 0;
                try
                {
                    // This digit count is passed to ModifyNum. A value that cannot be converted to
                    // int ends evaluation with DBNull.
                    intIterationDigit = FarPoint.CalcEngine.CalcConvert.ToInt(args[4]);
                }
                catch
                {
                    return System.DBNull.Value;
                }
                int intTip = 0;
                try
                {
                    // This selects the PrecisionMultiple: 1 gives ten, 2 gives five and 5 gives
                    // two. Any other value reaches the final DBNull.
                    intTip = FarPoint.CalcEngine.CalcConvert.ToInt(args[5]);
                }
                catch
                {
                    return System.DBNull.Value;
                }

                string strResult = string.Empty;


                // The first pair is always required. The second pair is read only when the first
                // pair disagrees.
                if (d[1] == -9999 || d[0] == -9999)
                {
                    return System.DBNull.Value;
                }
                // Two values within 0.031 of each other are averaged. For example, 2.45 and 2.47
                // differ by 0.02 and give 2.46.
                if (Math.Abs(d[0] - d[1]) <= 0.031)
                {
                    dResult = (d[1] + d[0]) / 2;
                }
                else
                {
                    // Both extra values are needed to average all four; for example, 2.40, 2.45,
                    // 2.43 and 2.44 give 9.72 / 4 = 2.43. If either is missing, dResult keeps the
                    // sentinel and the selector branch returns DBNull.
                    if (d[2] == -9999 || d[3] == -9999)
                    {
                        dResult = -9999;
                    }
                    else
                    {
                        dResult = (d[1] + d[0] + d[2] + d[3]) / 4;
                    }
                }


                // Each selector branch checks for the sentinel before formatting, so a rejected
                // pair never reaches ModifyNum.
                if (intTip == 1)
                {
                    if (dResult == -9999)
                    {
                        return System.DBNull.Value;
                    }
                    else
                    {
                        strResult = Modifysor.ModifyNum(dResult, intIterationDigit, Modifysor.PrecisionMultiple.ten);

                        return strResult;
                    }

                }
                if (intTip == 2)
                {
                    if (dResult == -9999)
                    {
                        return System.DBNull.Value;
                    }
                    else
                    {
                        strResult = Modifysor.ModifyNum(dResult, intIterationDigit, Modifysor.PrecisionMultiple.five);

                        return strResult;
                    }

                }
                if (intTip == 5)
                {
                    if (dResult == -9999)
                    {
                        return System.DBNull.Value;
                    }
                    else
                    {
                        strResult = Modifysor.ModifyNum(dResult, intIterationDigit, Modifysor.PrecisionMultiple.two);

                        return strResult;
                    }

                }
                return System.DBNull.Value;
            }
            catch
            {
                return System.DBNull.Value;
            }

        }
        /// <summary>
        /// Returning true for every argument lets the engine pass references, missing arguments and
        /// error values to Evaluate, which does its own checks.
        /// </summary>
        public override bool AcceptsReference(int i)
		{
			return true;
		}

		public override bool AcceptsMissingArgument(int i)
		{
			return true;
		}

		public override bool AcceptsError(int i)
		{
			return true;
		}

    }

	//RockArea 公式" 岩块-断面积 "实现
	public class RockArea : DnsFormular
	{
        /// <summary>
        /// Takes four arguments: two dimensions, a digit count and the same 1/2/5 rounding selector
        /// that CompactnessDensityAverage uses.
        /// </summary>
        public override string Name
        {
            get { return "RockArea"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }

        /// <summary>
        /// Reads two dimensions with the same missing-value rules as CompactnessDensityAverage,
        /// then computes either a circle area or a rectangle area.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            try
            {
                double[] d = new double[2];
                double dResult = 0;

                FarPoint.CalcEngine.CalcReference r;
                for (int i = 0; i < 2; i++)
                {
                    try
                    {
                        if (args[i].ToString().Trim() == string.Empty)
                            d[i] = -9999;
                        else
                            d[i] = FarPoint.CalcEngine.CalcConvert.ToDouble(args[i]);
                    }
                    catch
                    {
                        try
                        {
                            r = ((FarPoint.CalcEngine.CalcReference)args[i]);
                            if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value
                                || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
                            {
                                d[i] = -9999;
                            }
                            else
                            {
                                d[i] = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
                            }
                        }
                        catch { return System.DBNull.Value; }
                    }
                }
              
                // The digit count and selector are read after the dimensions. If either cannot be
                // converted to int, the method returns DBNull.
                int intIterationDigit = 0;
                try
                {
                    intIterationDigit = FarPoint.CalcEngine.CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    return System.DBNull.Value;
                }
                int intTip = 0;
                try
                {
                    intTip = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);
                }
                catch
                {
                    return System.DBNull.Value;
                }

                string strResult = string.Empty;


                // If both dimensions are missing, there is nothing to compute, so the method
                // returns DBNull.
                if (d[0] == -9999 && d[1] == -9999)
                {
                    return System.DBNull.Value;
                }
                // When only the first value is missing, the second is used as a diameter: 50 gives
                // 50 * 50 / 4 * 3.1415926 = 1963.495.
                if (d[0] == -9999)
                {
                    dResult = d[1] * d[1] / 4 * 3.1415926;
                }
                else
                {
                    // Otherwise the two values are multiplied; for example, 50 and 48 give 2400.
                    if (d[1] == -9999)
                    {
                        return System.DBNull.Value;
                    }
                    dResult = d[0] * d[1];
                }

                // There is no sentinel check here, because dResult is always set by one of the
                // branches above. Selectors other than 1, 2 or 5 give DBNull.
                if (intTip == 1)
                {
                    strResult = Modifysor.ModifyNum(dResult, intIterationDigit, Modifysor.PrecisionMultiple.ten);

                    return strResult;
                }
                if (intTip == 2)
                {

                    strResult = Modifysor.ModifyNum(dResult, intIterationDigit, Modifysor.PrecisionMultiple.five);

                    return strResult;
                }
                if (intTip == 5)
                {
                    strResult = Modifysor.ModifyNum(dResult, intIterationDigit, Modifysor.PrecisionMultiple.two);

                    return strResult;
                }
                return System.DBNull.Value;
            }
            catch
            {
                return System.DBNull.Value;
            }

        }
        /// <summary>
        /// As in the other formulas, an argument may arrive as a reference, as a missing argument
        /// or as an error value.
        /// </summary>
        public override bool AcceptsReference(int i)
		{
			return true;
		}

		public override bool AcceptsMissingArgument(int i)
		{
			return true;
		}

		public override bool AcceptsError(int i)
		{
			return true;
		}

	}

	//RockSingleValued 公式"单轴抗压饱和系数="((饱和强度-干燥强度)/干燥强度)实现
	public class RockSingleValued : DnsFormular
	{
        /// <summary>
        /// Takes exactly three inputs and no rounding arguments, because the digit count and step
        /// are fixed inside Evaluate.
        /// </summary>
        public override string Name
        {
            get { return "RockSingleValued"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                // d[0] is the divisor in both branches below. A zero there makes the double
                // division produce an infinity or NaN instead of throwing.
                double[] d = new double[3];
                double dResult = 0;

                FarPoint.CalcEngine.CalcReference r;
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        if (args[i].ToString().Trim() == string.Empty)
                            d[i] = -9999;
                        else
                            d[i] = FarPoint.CalcEngine.CalcConvert.ToDouble(args[i]);
                    }
                    catch
                    {
                        try
                        {
                            r = ((FarPoint.CalcEngine.CalcReference)args[i]);
                            if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value
                                || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
                            {
                                d[i] = -9999;
                            }
                            else
                            {
                                d[i] = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
                            }
                        }
                        catch { return System.DBNull.Value; }
                    }
                }
                string strResult = string.Empty;


                // When the second input is missing, the third is used instead, and in that case
                // both the first and the third are required.
                if (d[1] == -9999)
                {
                    if (d[0]==-9999 ||d[2]==-9999)
                    {
                        return System.DBNull.Value;
                    }
                    // This is the percentage change from d[0]: 40 and 50 give (50 - 40) / 40 * 100
                    // = 25, formatted with 0 digits.
                    dResult = (d[2] - d[0]) / d[0] * 100;
                    strResult = Modifysor.ModifyNum(dResult, 0, Modifysor.PrecisionMultiple.ten);
                    
                }
                else
                {
                     // When d[1] is present it takes priority over d[2], and the result is
                     // formatted with -2 digits; for example, 40 and 35 give -12.5.
                     if (d[0] == -9999)
                     {
                         return System.DBNull.Value;
                     }
                     dResult = (d[1] - d[0]) / d[0] * 100;
                     strResult = Modifysor.ModifyNum(dResult, -2, Modifysor.PrecisionMultiple.ten);
                }
                return strResult;
            }
            catch
            {
                return System.DBNull.Value;
            }

        }

        /// <summary>
        /// Every argument is accepted in any form, so Evaluate's own missing-value checks decide
        /// which branch runs.
        /// </summary>
        public override bool AcceptsReference(int i)
		{
			return true;
		}

		public override bool AcceptsMissingArgument(int i)
		{
			return true;
		}

		public override bool AcceptsError(int i)
		{
			return true;
		}

	}
    
	//RockMonolithicValue 公式"点荷载强度指数="(载强度指数=(P/d2)*1000) 实现
	public class RockMonolithicValue : DnsFormular
	{
        /// <summary>
        /// Takes two inputs, both required. Here a blank input ends evaluation with DBNull at once
        /// instead of storing the -9999 sentinel.
        /// </summary>
        public override string Name
        {
            get { return "RockMonolithicValue"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                double[] d = new double[2];
                double dResult = 0;

                FarPoint.CalcEngine.CalcReference r;
                for (int i = 0; i < 2; i++)
                {
                    try
                    {
                        // A blank direct value returns immediately, so no later check for missing
                        // values is needed.
                        if (args[i].ToString().Trim() == string.Empty)
                            return System.DBNull.Value;
                        else
                            d[i] = FarPoint.CalcEngine.CalcConvert.ToDouble(args[i]);
                    }
                    catch
                    {
                        try
                        {
                            r = ((FarPoint.CalcEngine.CalcReference)args[i]);
                            if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value
                                || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
                            {
                               // A missing referenced cell also returns DBNull at once rather than
                               // leaving a sentinel in d.
                               return System.DBNull.Value;
                            }
                            else
                            {
                                d[i] = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
                            }
                        }
                        catch { return System.DBNull.Value; }
                    }
                }
                string strResult = string.Empty;


                // The second argument is divided by the first and scaled by 1000; for example, 2.5
                // and 2500 give 2.5 / 2500 * 1000 = 1.0.
                dResult = d[1] / d[0] * 1000;
                // Results above 100 use 0 digits and all others use -1, so a result of exactly 100
                // still uses -1.
                if (dResult > 100)
                {
                    strResult = Modifysor.ModifyNum(dResult, 0, Modifysor.PrecisionMultiple.ten);
                }
                else
                {
                    strResult = Modifysor.ModifyNum(dResult, -1, Modifysor.PrecisionMultiple.ten);
                }
                return strResult;
            }
            catch
            {
                return System.DBNull.Value;
            }

        }

        public override bool AcceptsReference(int i)
		{
			return true;
		}

		public override bool AcceptsMissingArgument(int i)
		{
			return true;
		}

		public override bool AcceptsError(int i)
		{
			return true;
		}

	}
    
	//RockConversionStrength 公式" 换算强度指数 "实现
	public class RockConversionStrength : DnsFormular
	{
        /// <summary>
        /// Uses the same input handling as RockMonolithicValue: two required values, where a blank
        /// or "/" input gives DBNull.
        /// </summary>
        public override string Name
        {
            get { return "RockConversionStrength"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                double[] d = new double[2];
                double dResult = 0;

                FarPoint.CalcEngine.CalcReference r;
                for (int i = 0; i < 2; i++)
                {
                    try
                    {
                        if (args[i].ToString().Trim() == string.Empty)
                            return System.DBNull.Value;
                        else
                            d[i] = FarPoint.CalcEngine.CalcConvert.ToDouble(args[i]);
                    }
                    catch
                    {
                        try
                        {
                            r = ((FarPoint.CalcEngine.CalcReference)args[i]);
                            if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value
                                || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
                            {
                                return System.DBNull.Value;
                            }
                            else
                            {
                                d[i] = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
                            }
                        }
                        catch { return System.DBNull.Value; }
                    }
                }
                string strResult = string.Empty;


                // The result is the product of the two inputs; for example, 1.2 and 0.9 give 1.08,
                // which is not above 100 and so uses -1 digits.
                dResult = d[1] * d[0];
                if (dResult > 100)
                {
                    strResult = Modifysor.ModifyNum(dResult, 0, Modifysor.PrecisionMultiple.ten);
                }
                else
                {
                    strResult = Modifysor.ModifyNum(dResult, -1, Modifysor.PrecisionMultiple.ten);
                }
                return strResult;
            }
            catch
            {
                return System.DBNull.Value;
            }

        }

        /// <summary>
        /// Every argument is accepted in any form, and blank values are then rejected inside
        /// Evaluate.
        /// </summary>
        public override bool AcceptsReference(int i)
		{
			return true;
		}

		public override bool AcceptsMissingArgument(int i)
		{
			return true;
		}

		public override bool AcceptsError(int i)
		{
			return true;
		}

	}
	//20151120 插入土工试验液塑限公式
	/// <summary>
	/// LiquidPlasticLimits - 土工试验液塑限
	/// </summary>
	/// <example 1
	/// >="=LiquidPlasticLimits(C1,D1,C2,D2,C3,D3,3)"

	/// </remarks>
	public class LiquidPlasticLimits : DnsFormular
	{
        /// <summary>
        /// Takes seven arguments: three (x, y) cell pairs followed by a target value, as in the
        /// example call.
        /// </summary>
        public override string Name
        {
            get { return "LiquidPlasticLimits"; }
        }

        public override int MinArgs
        {
            get { return 7; }
        }

        public override int MaxArgs
        {
            get { return 7; }
        }

        /// <summary>
        /// Fits lines on log-log axes through three measured points, combines two crossing
        /// estimates and solves for x at the target value. Any exception gives DBNull.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            try
            {
                double[] dArray = new double[7];

                FarPoint.CalcEngine.CalcReference r;
                // The first six arguments must be cell references. Any other argument makes the
                // cast throw, and the outer catch then returns DBNull.
                for (int i = 0; i < 6; i++)
                {
                    r = ((FarPoint.CalcEngine.CalcReference)args[i]);
                    if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value
                        || r.GetValue(r.Row, r.Column).ToString().Trim() == "")
                    {
                        return System.DBNull.Value;
                    }
                    else
                    {
                        // Each cell value is replaced by its base-10 logarithm. A zero value gives
                        // -Infinity and a negative value gives NaN, rather than an exception.
                        double d= double.Parse(r.GetValue(r.Row, r.Column).ToString());
                        dArray[i] = Math.Log10(d);
                    }
                }
                // The seventh argument is parsed from its text rather than read as a reference.
                // Its logarithm is the level at which the final line is solved.
                double dD = double.Parse(args[6].ToString());
                dArray[6] = Math.Log10(dD);  

          
                double a = 0;
                double b = 0;
                // This fits a line through points 1 and 2, with even-indexed entries as x and
                // odd-indexed entries as y. a is the slope and b the intercept.
                a = (dArray[3] - dArray[1]) / (dArray[2] - dArray[0]);
                b = dArray[1] - a * dArray[0];
                double c = 0;
                double d1 = 0;
                // This second line runs through points 1 and 3 with slope c and intercept d1, so
                // both lines share point 1.
                c = (dArray[5] - dArray[1]) / (dArray[4] - dArray[0]);
                d1 = dArray[1] - c * dArray[0];
                string strResult = string.Empty;
                // Both lines are solved for the x at which log y equals log10(2), which is y = 2
                // in original units.
                double y = (Math.Log10(2));
                double x1 = (y - b) / a;
                double x2 = (y - d1) / c;

                // If the two crossings, converted back to original units, differ by more than 2, a
                // fixed text message is returned instead of a number. For example, 30.0 and 31.5
                // differ by 1.5 and pass.
                if (Math.Abs(Math.Pow(10, x1) - Math.Pow(10, x2)) > 2)
                {
                    return "超出范围";
                }
                // The midpoint in log space is the geometric mean in original units; for example,
                // 30.0 and 31.5 give about 30.74.
                double x = x2 + (x1 - x2) / 2;
                // A third line, through point 1 and the midpoint crossing (x, y), replaces the two
                // earlier fits.
                double B = (y - dArray[1])/(x - dArray[0]);
                double A = dArray[1] - B* dArray[0];
                // That line is solved for x at the target's logarithm. Then 10 raised to x is
                // formatted with -1 digits and returned.
                double dResult = (dArray[6] - A) / B;
                double r3 = Math.Pow(10, dResult);
                strResult = Modifysor.ModifyNum(r3, -1, Modifysor.PrecisionMultiple.ten);

                return strResult;
            }
            catch
            {
                return System.DBNull.Value;
            }

        }
        /// <summary>
        /// Takes log values and converts them back to original units with powers of 10. It fits the
        /// same two lines through point 1 on linear axes and solves each for y = 2. It returns true
        /// when the two x values differ by more than 2, and the array needs at least six entries.
        /// </summary>
        private bool FlagIf(double[] d)
        {
            double[] dArray = new double[d.Length];
            for (int i = 0; i < d.Length; i++)
            {
                dArray[i] = Math.Pow(10, d[i]);
            }
            double a = 0;
            double b = 0;
            a = (dArray[3] - dArray[1]) / (dArray[2] - dArray[0]);
            b = dArray[1] - a * dArray[0];
            double c = 0;
            double d1 = 0;
            c = (dArray[5] - dArray[1]) / (dArray[4] - dArray[0]);
            d1 = dArray[1] - c * dArray[0];
            string strResult = string.Empty;
            double y = 2;
            double x1 = (y - b) / a;
            double x2 = (y - d1) / c;

            if (Math.Abs(x2 - x1) > 2)
            {
                return true;
            }
            else
            {
                return false;
            }
           
        }

        /// <summary>
        /// Accepting every argument form lets the sheet's arguments reach the reference cast and
        /// the emptiness checks in Evaluate.
        /// </summary>
        public override bool AcceptsReference(int i)
		{
			return true;
		}

		public override bool AcceptsMissingArgument(int i)
		{
			return true;
		}

		public override bool AcceptsError(int i)
		{
			return true;
		}
	}
}
