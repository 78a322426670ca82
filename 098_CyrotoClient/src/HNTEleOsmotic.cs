/*
 * Picks which of three readings to report against a limit. Evaluate reads the three readings from
 * the first three reference arguments and treats blank, DBNull or "/" cells as 0, then reads the
 * limit text from the fourth argument. A limit starting with "<" or ">" (ASCII or full-width)
 * returns the first non-zero reading strictly below or above the number that follows it. Any other
 * limit is split by Check into a lower and an upper bound, and the first non-zero reading strictly
 * between them is returned. If no reading qualifies the result is "/", and any exception gives
 * DBNull.
 */
using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// 自定义函数--电渗析计算出水
    /// </summary>
    public class HNTEleOsmotic : DnsFormular
    {
        /// <summary>
        /// Function name the calc engine matches in cell formulas.
        /// </summary>
        public override string Name
        {
            get { return "HNTEleOsmotic"; }
        }

        /// <summary>
        /// MinArgs and MaxArgs are both 4, so the function takes exactly three reading cells and
        /// one limit cell.
        /// </summary>
        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }

        public override Object Evaluate(object[] args)
        {
            try
            {
                Double Lg1 = 0, Lg2 = 0, Lg3 = 0;

                // Each argument is cast to CalcReference and its value is read at that reference's
                // own Row and Column; an argument that is not a reference fails the cast, and the
                // catch returns DBNull.
                CalcReference reference = (CalcReference) args[0];

                // Because 0 also marks an empty reading, a reading that really is 0 can never be
                // returned below.
                if(reference.GetValue(reference.Row,reference.Column) == null 
               || reference.GetValue(reference.Row,reference.Column) == System.DBNull.Value
               || reference.GetValue(reference.Row,reference.Column).ToString().Trim() == ""
               || reference.GetValue(reference.Row,reference.Column).ToString().Trim() == "/")
                {
                    Lg1 = 0;
                }
                else
                {
                    // Text that CalcConvert cannot turn into a number throws here and ends in
                    // DBNull.
                    Lg1 = CalcConvert.ToDouble(reference.GetValue(reference.Row,reference.Column).ToString());
                }
                
                reference = (CalcReference)args[1];

                if (reference.GetValue(reference.Row, reference.Column) == null
               || reference.GetValue(reference.Row, reference.Column) == System.DBNull.Value
               || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == ""
               || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "/")
                {
                    Lg2 = 0;
                }
                else
                {
                    Lg2 = CalcConvert.ToDouble(reference.GetValue(reference.Row, reference.Column).ToString());
                }

                reference = (CalcReference)args[2];

                if (reference.GetValue(reference.Row, reference.Column) == null
               || reference.GetValue(reference.Row, reference.Column) == System.DBNull.Value
               || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == ""
               || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "/")
                {
                    Lg3 = 0 ;
                }
                else
                {
                    Lg3 = CalcConvert.ToDouble(reference.GetValue(reference.Row, reference.Column).ToString());
                }

                // The limit is kept as trimmed text because its first character selects the
                // comparison.
                string s = "";
                reference = (CalcReference)args[3];

                if (reference.GetValue(reference.Row, reference.Column) == null
               || reference.GetValue(reference.Row, reference.Column) == System.DBNull.Value
               || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == ""
               || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "/")
                {
                    s = "";
                }
                else
                {
                    s = CalcConvert.ToString(reference.GetValue(reference.Row, reference.Column).ToString());
                    s = s.Trim();
                }

                // With no limit there is nothing to compare, so the cell shows DBNull rather than
                // "/".
                if (s == "") { return DBNull.Value; }
                if (s.Substring(0, 1) == "<" || s.Substring(0, 1) == "＜" || s.Substring(0, 1) == "＞" || s.Substring(0, 1) == ">")
                {
                    if (s.Substring(0,1)== "<" || s.Substring(0,1)== "＜")
                    {
                        String contentValue = s.Substring(1, s.Length - 1).Trim();
                        Double contenVale = Convert.ToDouble(contentValue);
            
                        // Readings are tried in order and the comparison is strict: with limit
                        // "<5" and readings 7, 3, 2 the result is 3, and a reading of exactly 5
                        // does not qualify; if none qualifies, control falls through to return
                        // "/".
                        if (Lg1 != 0 && Lg1 < contenVale)
                        {
                            return Lg1;
                        }
                        else if (Lg2 != 0 && Lg2 < contenVale)
                        {
                            return Lg2;
                        }

                        else if (Lg3 != 0 && Lg3 < contenVale)
                        {
                            return Lg3;
                        }
                    }
                    if (s.Substring(0,1)== "＞" || s.Substring(0,1)== ">")
                    {
                        String contentValue = s.Substring(1, s.Length - 1).Trim();
                        Double contenVale = Convert.ToDouble(contentValue);
            
                        // Same order and strictness above the limit: with ">10" and readings 10,
                        // 12 the result is 12.
                        if (Lg1 != 0 && Lg1 > contenVale)
                        {
                            return Lg1;
                        }
                        else if (Lg2 != 0  && Lg2 > contenVale)
                        {
                            return Lg2;
                        }
                        else if (Lg3 != 0 && Lg3 > contenVale)
                        {
                            return Lg3;
                        }
                    }
                }
                else
                {
                    // Any limit without a leading sign is treated as a range.
                    double[] contentRange = Check(s);

                    // Both bounds are exclusive: with "2~6" and readings 6, 4, 3 the first reading
                    // fails because it is not below 6, so 4 is returned.
                    if ((Lg1 != 0 && Lg1 > contentRange[0]) && ( Lg1 < contentRange[1]))
                    {
                        return Lg1 ;
                    }

                    else if ((Lg2 != 0 && Lg2 > contentRange[0]) &&  ( Lg2 < contentRange[1]))
                    {
                        return Lg2;
                    }

                    else if ((Lg3 != 0 && Lg3 > contentRange[0] ) && ( Lg3 < contentRange[1]))
                    {
                        return Lg3 ;
                    }
                }
                // Reached when a limit is present but no non-zero reading meets it.
                return "/";
            }
        catch (Exception)
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// 判断范围
        /// </summary>
        /// <param name="s">取值的范围</param>
        /// <returns>取值的范围</returns>
        private double[] Check(String s)
        {
            // index stays 0 when no separator is found, so the lower part below is empty,
            // double.Parse throws and Evaluate returns DBNull.
            int index = 0;
            for (int i = 0; i < s.Length; i++)
            {
                // Either an ASCII or a full-width tilde splits the range, and only the first one
                // found is used.
                if (s.Substring(i, 1) == "～" || s.Substring(i, 1) == "~")
                {
                    index = i;
                    break;
                }
            }
            double[] contentRange = new double[2];
            // Extra text around either bound, such as a unit, makes double.Parse throw, which also
            // ends in DBNull.
            contentRange[0] = double.Parse(s.Substring(0, index).Trim());
            contentRange[1] = double.Parse(s.Substring(index + 1, s.Length - index - 1).Trim());

            return contentRange;
        }

        /// <summary>
        /// Returning true for every argument keeps cell references intact, which Evaluate needs
        /// because it casts each argument to CalcReference.
        /// </summary>
        public override bool AcceptsReference(int i)
        {
            return true;
        }


        /// <summary>
        /// Missing and error arguments are passed on to Evaluate, where anything that is not a
        /// CalcReference fails the cast and yields DBNull.
        /// </summary>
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
