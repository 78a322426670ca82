/*
 * Rounds numbers by working on their decimal digit strings and returns the result as text. The
 * public ModifyNum splits a value into integer and fraction digits and keeps those above the
 * chosen position. It then rounds on the dropped digits: below 5 truncates, above 5 or 5 followed
 * by more digits rounds up, and an exact 5 goes to the even neighbour. For multiples other than M1
 * it scales the value up, rounds one place finer, scales back, and re-rounds with the private
 * overload. ModifyNumByValid first turns a count of significant digits into a position through
 * FromVaildToPrecision, then calls ModifyNum.
 */
using System;
using System.Collections.Generic;

namespace Cyroto.Client
{
   public class Modifysor
   {
       /// <summary>
       /// Each value is the factor applied before rounding: M05 doubles the input and M02
       /// multiplies it by five. With precision p, the results are multiples of 10^p, 5×10^p and
       /// 2×10^p respectively.
       /// </summary>
       public enum PrecisionMultiple
       {
           /// <summary>
           /// 1倍精度
           /// </summary>
           M1 = 1,
           /// <summary>
           /// 0.5倍精度
           /// </summary>
           M05 = 2,
           /// <summary>
           /// 0.2倍精度
           /// </summary>
           M02 = 5,

           // 公式各文件对这三种倍数所用的其他名字（1、2、5 分别对应 M1、M05、M02）
           One = M1, Five = M05, Double = M02,
           ten = M1, five = M05, two = M02,
           Ten = M1, Fifty = M05, Hundred = M02,
           MultipleOfOne = M1, MultipleTenth = M05, MultipleTen = M02,
           PrecisionOne = M1, PrecisionFive = M05, PrecisionTwo = M02,
           X0_25 = M1, X0_5 = M05, X0_2 = M02,
           益修正 = M1, 五修正 = M05, 二修正 = M02,
           百分之一 = M1, 万 = M05, 五 = M02,
           /// <summary>
           /// Aliases share the three numeric values, so a test such as PreMul ==
           /// PrecisionMultiple.M05 also matches Five, five, Fifty and the rest. None takes the
           /// unscaled M1 path.
           /// </summary>
           None = M1
       }

       /// <summary>
       /// 修正数值
       /// </summary>
       /// <param name="OriginalNum">原始数值</param>
       /// <param name="PrecisionLen">精度</param>
       /// <param name="PreMul">倍数</param>
       /// <returns></returns>
       public static string ModifyNum(double OriginalNum, int PrecisionLen, PrecisionMultiple PreMul)
       {
           
           try
           {
               int IntPrecisionLen = PrecisionLen;//转换过后的精度位置

               // Scaled values are rounded one position finer than requested, and the final
               // re-rounding goes back to the original position; for example, precision -1 becomes
               // 0 here.
               if (PreMul != PrecisionMultiple.M1) IntPrecisionLen++;

               bool IsNegative =false;
               // Rounding runs on the magnitude, and the sign is prefixed again near the end, so
               // -2.5 at position 0 rounds like 2.5 and gives "-2".
               if (OriginalNum < 0)
               {
                   IsNegative =true;
                   OriginalNum = System.Math.Abs(OriginalNum);
               }

               double InputNum = OriginalNum;
               // Scaling for the multiples, e.g. 2.37 with M05 becomes 4.74 and with M02 becomes
               // 11.85.
               if (PreMul == PrecisionMultiple.M05)
               {
                   InputNum *= 2;
               }

               if (PreMul == PrecisionMultiple.M02)
               {
                   InputNum *= 5;
               }

               //分离整数和小数
               string NumStr = ((decimal)InputNum).ToString();
               // Converting through decimal gives plain digits without exponent notation, so the
               // fraction after the point can be taken as text.
               int PointPos = NumStr.IndexOf(".");

               string Integer = "";//整数部分
               string Decimal = "";//小数部分


               // The integer part comes from an int cast, which truncates; the input is already
               // non-negative here.
               Integer = ((int)InputNum).ToString();
               if (PointPos >= 0)
               {
                   Decimal =NumStr.Substring(PointPos + 1, NumStr.Length - PointPos - 1);
               }

               //分离保留数字和舍去数字
               string Decision = "";//要保留的数
               string Waste = "";//要舍去的数


               //保留的数
               if (IntPrecisionLen >= 0)
               {
                   // Left-pads with zeros so Integer has at least IntPrecisionLen + 1 digits,
                   // leaving at least one digit to keep; e.g. 55 at position 2 becomes "055".
                   int ZeroAddLen = IntPrecisionLen + 1 - Integer.Length;
                   for (int i = 0; i < ZeroAddLen; i++)
                   {
                       Integer = "0" + Integer;
                   }
                   // Keeps the digits above the position and drops the rest of the integer plus
                   // all fraction digits; e.g. 1234 at position 2 keeps "12" and drops "34".
                   int Startpos = Integer.Length - IntPrecisionLen;
                   Decision = Integer.Substring(0, Startpos);
                   string tmpZero = "";
                   for (int i = 0; i < IntPrecisionLen; i++)
                   {
                       tmpZero += "0";
                   }

                   string numberText = Integer + Decimal;
                   Waste = numberText.Substring(Decision.Length, numberText.Length - Decision.Length);
                   Waste = Waste.Trim(".".ToCharArray());
                   if (Decision.Length > 0)
                   {
                       if (Waste.Length > 0)
                       {
                           string FirstWaste = Waste.Substring(0, 1);

                           int FirstWasteNum = int.Parse(FirstWaste);
                           int PrecisionNum = int.Parse(Decision);
                           // Apart from the tie case below, only the first dropped digit decides:
                           // for 1234 at position 2 it is 3, so "12" stays.
                           if (FirstWasteNum > 5)
                           {
                               PrecisionNum++;
                           }
                           if (FirstWasteNum == 5)
                           {
                               if (Decision.Length > 0)
                               {
                                   Waste = Waste.TrimEnd("0".ToCharArray());

                                   // Once trailing zeros are removed, a lone 5 is an exact half
                                   // and rounds to even: at position 0, 2.5 stays 2 and 3.5
                                   // becomes 4.
                                   if (Waste.Length == 1)
                                   {//恰好五，五人圆
                                       int LastNum = int.Parse(Decision.Substring(Decision.Length - 1, 1));
                                       if (LastNum % 2 == 1)
                                       {
                                           PrecisionNum++;
                                       }

                                   }
                                   else
                                   {
                                       // A 5 followed by further non-zero digits is above half and
                                       // rounds up, e.g. 2.51 becomes 3 at position 0.
                                       if (Waste.Length > 0)
                                       {
                                           PrecisionNum++;
                                       }
                                   }
                               }

                           }
                           Decision = PrecisionNum.ToString();
                       }

                   }

                   // Removes leading pad zeros and appends one zero per dropped integer place;
                   // PadLeft(1) turns an empty result into "0". For example, "12" at position 2
                   // gives "1200", and "0" at position 0 stays "0".
                   Decision = (Decision.TrimStart('0') + tmpZero).PadLeft(1, '0');

                   #region 修改精度

                   // Undoes the scaling and rounds again at the caller's position. For example, 7
                   // at position 0 with M05 becomes 14, rounds to 10 at position 1, halves to 5,
                   // and stays "5".
                   double TmpInputNum = double.Parse(Decision);

                   if (PreMul == PrecisionMultiple.M05)
                   {
                       TmpInputNum = TmpInputNum / 2;
                       Decision = ModifyNum(TmpInputNum, IntPrecisionLen - 1);
                   }
                   if (PreMul == PrecisionMultiple.M02)
                   {
                       TmpInputNum = TmpInputNum / 5;
                       Decision = ModifyNum(TmpInputNum, IntPrecisionLen - 1);
                   }
                   #endregion

               }
               else
               {
                   // Negative positions count decimal places. The fraction is right-padded with
                   // zeros to that length, its first n digits are kept, and the rest decide
                   // rounding; e.g. 1.049 at -2 keeps "04" and drops "9".
                   IntPrecisionLen = System.Math.Abs(IntPrecisionLen);
                   int ZeroAddLen = IntPrecisionLen - Decimal.Length;
                   for (int i = 0; i < ZeroAddLen; i++)
                   {
                       Decimal = Decimal + "0";
                   }
                   Decision = Decimal.Substring(0, IntPrecisionLen);
                   Waste = Decimal.Substring(IntPrecisionLen, Decimal.Length - IntPrecisionLen);

                   Waste = Waste.Trim(".".ToCharArray());
                   if (Waste.Length > 0)
                   {
                       string FirstWaste = Waste.Substring(0, 1);
                       int FirstWasteNum = int.Parse(FirstWaste);
                       int OldPrecisionLen = Decision.Length;
                       int PrecisionNum = int.Parse(Decision);
                       if (FirstWasteNum > 5)
                       {
                           PrecisionNum++;
                       }

                       if (FirstWasteNum == 5)
                       {
                           if (Decision.Length > 0)
                           {
                               Waste = Waste.TrimEnd("0".ToCharArray());
                               if (Waste.Length == 1)
                               {//恰好五，五人圆
                                   int LastNum = int.Parse(Decision.Substring(Decision.Length - 1, 1));
                                   if (LastNum % 2 == 1)
                                   {
                                       PrecisionNum++;
                                   }
                               }
                               else
                               {
                                   if (Waste.Length > 0)
                                   {
                                       PrecisionNum++;
                                   }
                               }
                           }

                       }

                       Decision = PrecisionNum.ToString();
                       int NewPrecisionLen = Decision.Length;
                       // Rounding works on an int, so leading zeros lost in the conversion are
                       // restored to the kept width: "04" rounds to 5, becomes "05" again, and the
                       // result is "1.05".
                       for (int i = 0; i < OldPrecisionLen - NewPrecisionLen; i++)
                       {

                           Decision = "0" + Decision;
                           
                       }
                       // When the kept digits grow by one digit, the carry moves into the integer
                       // part. For example, 1.996 at -2 keeps "99" and rounds to 100, so Integer
                       // becomes 2, the fraction "00", and the result "2.00".
                       if (NewPrecisionLen - OldPrecisionLen > 0)
                       {//进位到整数部分
                           Integer = System.Convert.ToString(System.Convert.ToInt32(Integer) + 1);
                           Decision = Decision.Substring(1);
                       }
                   }

                   Decision = Integer + "." + Decision;

                    #region 修改精度
                   double TmpInputNum = double.Parse(Decision);
                   if (PreMul == PrecisionMultiple.M05)
                   {
                       TmpInputNum = TmpInputNum / 2;
                       // Here IntPrecisionLen is the magnitude of the shifted position, so
                       // -IntPrecisionLen - 1 is the caller's own position. For example, 2.37 at
                       // -2 with M05 scales to 4.74, rounds to 4.7, halves to 2.35, and is
                       // re-rounded at -2.
                       Decision = ModifyNum(TmpInputNum, -IntPrecisionLen - 1);
                   }
                   if (PreMul == PrecisionMultiple.M02)
                   {
                       TmpInputNum = TmpInputNum / 5;
                       Decision = ModifyNum(TmpInputNum, -IntPrecisionLen - 1);
                   }
                    #endregion

               }
               #region 负数
               if (IsNegative)
               {
                   Decision = "-" + Decision;
               }
               #endregion

               string RetVal = Decision;
               // Positive results lose their leading zeros, and a bare leading point gets "0"
               // back, so "0.5" passes through ".5" and returns as "0.5". Zero and negative
               // results are left as they are.
               if (System.Convert.ToDouble(RetVal) > 0) RetVal = RetVal.TrimStart("0".ToCharArray());
               if (RetVal.IndexOf(".") == 0)
               {
                   RetVal = "0" + RetVal;
               }

               if (RetVal == "")
               {
                   // An empty result is reported as the text "!ERROR123" rather than returned as
                   // "".
                   return "!ERROR123";
               }
               return RetVal;
           }
           catch
           {
               // Any exception returns "!ERROR". One example is int.Parse on more kept digits than
               // an int can hold, such as 12 decimal places.
               return "!ERROR";
           }
       }

       /// <summary>
       /// 修正数值
       /// </summary>
       /// <param name="OriginalNum">原始数值</param>
       /// <param name="PrecisionLen">精度</param>
       /// <returns></returns>
       private static string ModifyNum(double OriginalNum, int PrecisionLen)
       {
           // Plain rounding at a given position without multiples, used to re-round the
           // scaled-back value. The digit split and the tie rule match the public overload, but
           // failures return an empty string instead of an error text.
           try
           {
               bool IsNegative = false;
               if (OriginalNum < 0)
               {
                   IsNegative = true;
                   OriginalNum = System.Math.Abs(OriginalNum);
               }

               double InputNum = OriginalNum;
               //分离整数和小数
               string NumStr = ((decimal)InputNum).ToString();
               int PointPos = NumStr.IndexOf(".");

               string Integer = "";//整数部分
               string Decimal = "";//小数部分
               
               
               Integer = ((int)InputNum).ToString();
               if (PointPos >= 0)
               {
                   Decimal = NumStr.Substring(PointPos + 1, NumStr.Length - PointPos - 1);
               }

               //分离保留数字和舍去数字
               string Decision = "";//要保留的数
               string Waste = "";//要舍去的数

               //保留的数
               if (PrecisionLen >= 0)
               {
                   int ZeroAddLen = PrecisionLen - Integer.Length;
                   for (int i = 0; i < ZeroAddLen; i++)
                   {
                       Integer = "0" + Integer;
                   }
                   int Startpos = Integer.Length - PrecisionLen ;
                   Decision = Integer.Substring(0, Startpos);
                   string tmpZero = "";
                   for (int i = 0; i < PrecisionLen; i++)
                   {
                       tmpZero += "0";
                   }

                   string numberText = Integer + Decimal;
                   Waste = numberText.Substring(Decision.Length,numberText.Length -Decision.Length);
                   Waste = Waste.Trim(".".ToCharArray());
                   if (Decision.Length > 0)
                   {
                       if (Waste.Length > 0)
                       {
                           string FirstWaste = Waste.Substring(0, 1);
                           
                           int FirstWasteNum = int.Parse(FirstWaste);
                           int PrecisionNum = int.Parse(Decision);
                           if (FirstWasteNum > 5)
                           {
                               PrecisionNum++;
                           }
                           if (FirstWasteNum == 5)
                           {
                               if (Decision.Length > 0)
                               {
                                   Waste = Waste.TrimEnd("0".ToCharArray());

                                   if (Waste.Length == 1)
                                   {//恰好五，五人圆
                                       int LastNum = int.Parse(Decision.Substring(Decision.Length - 1, 1));
                                       if (LastNum % 2 == 1)
                                       {
                                           PrecisionNum++;
                                       }

                                   }
                                   else
                                   {
                                       if (Waste.Length > 0)
                                       {
                                           PrecisionNum++;
                                       }
                                   }
                               }
                           }
                           Decision = PrecisionNum.ToString();
                       }

                   }

                   // Appends one zero per dropped integer place, e.g. "1" kept from 10 at position
                   // 1 gives "10".
                   Decision += tmpZero;

               }
               else
               {
                   PrecisionLen = System.Math.Abs(PrecisionLen);
                   int ZeroAddLen = PrecisionLen - Decimal.Length;
                   for (int i = 0; i < ZeroAddLen; i++)
                   {
                       Decimal = Decimal + "0";
                   }
                   Decision = Decimal.Substring(0, PrecisionLen);
                   Waste = Decimal.Substring(PrecisionLen, Decimal.Length - PrecisionLen);

                   Waste = Waste.Trim(".".ToCharArray());
                   if (Waste.Length > 0)
                   {
                       string FirstWaste = Waste.Substring(0, 1);
                       int FirstWasteNum = int.Parse(FirstWaste);
                       int OldPrecisionLen = Decision.Length;
                       int PrecisionNum = int.Parse(Decision);
                       if (FirstWasteNum > 5)
                       {
                           PrecisionNum++;
                       }

                       if (FirstWasteNum == 5)
                       {
                           if (Decision.Length > 0)
                           {
                               Waste = Waste.TrimEnd("0".ToCharArray());
                               if (Waste.Length == 1)
                               {//恰好五，五人圆
                                   int LastNum = int.Parse(Decision.Substring(Decision.Length - 1, 1));
                                   if (LastNum % 2 == 1)
                                   {
                                       PrecisionNum++;
                                   }
                               }else
                               {
                                   if (Waste.Length > 0)
                                   {
                                       PrecisionNum++;
                                   }
                               }
                           }

                       }
                       Decision = PrecisionNum.ToString();
                       Decision = PrecisionNum.ToString();
                       // Restores leading zeros lost by the int conversion up to the kept width,
                       // e.g. 5 kept from "04" becomes "05".
                       for (int i = PrecisionNum.ToString().Length; i < OldPrecisionLen; i++)
                       {
                           

                           Decision = "0" + Decision;
                           
                       }
                       
                       
                   }

                   Decision = Integer + "." + Decision;

               }
               #region 负数
               if (IsNegative)
               {
                   Decision = "-" + Decision;
               }
               #endregion


               return Decision;
           }
           catch
           {
               return string.Empty;
           }
       }
      
       /// <summary>
       /// 根据有效长度取得精度
       /// </summary>
       /// <param name="OriginalValue">原始值</param>
       /// <param name="VialidLen">有效长度</param>
       /// <param name="ModifyOgn">新的原始值</param>
       /// <returns></returns>
       private static int FromVaildToPrecision(double OriginalValue,int VialidLen,out string ModifyOgn)
       {
           // Returns the rounding position that keeps VialidLen significant digits. Through
           // ModifyOgn it also returns the value's text, padded with trailing zeros when the value
           // has fewer digits than that. Whole numbers are handled directly, while values with a
           // fraction are scanned from their first significant digit.
           string OriginalValueStr = ((decimal)OriginalValue).ToString();
           ModifyOgn = OriginalValueStr;
           int sPoint = OriginalValueStr.IndexOf(".");
           if (sPoint == -1)
           {
               OriginalValueStr = OriginalValueStr.TrimStart("0".ToCharArray());
               ModifyOgn = OriginalValueStr;
               // For whole numbers, 12 with 4 digits gives "12.00" and position -2, while 12345
               // with 3 digits gives position 2, which rounds to hundreds.
               if (OriginalValueStr.Length < VialidLen)
               {
                   int ZeroAddLen = VialidLen - OriginalValueStr.Length;
                   OriginalValueStr = OriginalValueStr + ".";
                   for (int i = 0; i < ZeroAddLen; i++)
                   {
                       OriginalValueStr = OriginalValueStr + "0";
                   }
                   ModifyOgn = OriginalValueStr;
                   return -ZeroAddLen;
               }
               else
               {
                   return OriginalValueStr.Length - VialidLen;
               }
           }
           else
           {
               OriginalValueStr = OriginalValueStr.TrimStart("0".ToCharArray());
               // Leading zeros are stripped and a bare leading point gets its "0" back, so
               // "0.012345" keeps its form.
               if (OriginalValueStr.IndexOf(".") == 0)
               {
                   OriginalValueStr = "0" + OriginalValueStr;
               }
               // Pushing, then popping while prepending, rebuilds the characters in their original
               // order. The stack only collects the text from the first non-zero digit onward,
               // e.g. "0.012345" gives "12345".
               System.Collections.Stack sk = new System.Collections.Stack();
               bool RealValueBegin = false;
               for (int i = 0; i < OriginalValueStr.Length; i++)
               {
                   string OriginalSingle = OriginalValueStr.Substring(i, 1);
                   if (!RealValueBegin)
                   {
                       if (OriginalSingle != "." && OriginalSingle != "0")
                       {
                           RealValueBegin = true;
                       }
                   }
                   if (RealValueBegin)
                   {
                       sk.Push(OriginalSingle);
                   }

               }

               string RealValue2 = "";
               while (sk.Count != 0)
               {
                   RealValue2 = sk.Pop().ToString() + RealValue2;
               }
               int RealValueLen = RealValue2.Length;

              int RealPointPos= RealValue2.IndexOf(".");
              if (RealPointPos != -1)
              {
                  // The point is not a digit, so it is left out of the significant-digit count.
                  RealValueLen--;
              }
               // Too few significant digits are made up with trailing zeros, so 1.5 with 4 digits
               // becomes "1.500".
               if (RealValueLen - VialidLen < 0)
               {
                   int ZeroAddLen = VialidLen - RealValueLen;
                   for (int i = 0; i < ZeroAddLen; i++)
                   {
                       OriginalValueStr = OriginalValueStr + "0";
                   }
               }


               ModifyOgn = OriginalValueStr;
               int sPoint2 = OriginalValueStr.IndexOf(".");
               string RealValue = "";
               System.Collections.Stack sk1 = new System.Collections.Stack();
               RealValueBegin = false;
              int tmpRealValueLen=0;
               // This second pass copies characters from the start while counting significant
               // digits, and stops once VialidLen is reached; "0.012345" with 3 digits stops at
               // "0.0123".
               for (int i = 0; i < OriginalValueStr.Length; i++)
               {
                   
                   string OriginalSingle = OriginalValueStr.Substring(i, 1);
                   if (!RealValueBegin)
                   {
                       if (OriginalSingle != "." && OriginalSingle != "0")
                       {
                           RealValueBegin = true;
                       }
                   }

                   if (RealValueBegin)
                   {
                       if (OriginalSingle != ".")
                       {
                           tmpRealValueLen++;
                           
                       }
                   }

                   sk1.Push(OriginalSingle);
                   
                   if (tmpRealValueLen >= VialidLen)
                   {
                       break;
                   }
               }
               while (sk1.Count != 0)
               {
                   RealValue = sk1.Pop().ToString() +RealValue;
               }

               // A prefix that ends before the point gives a non-negative position. For 123.456
               // with 2 digits the prefix is "12" and the point sits at index 3, so 3 - 2 = 1
               // rounds to tens.
               if (RealValue.IndexOf(".") == -1)
               {
                   return sPoint2 - RealValue.Length;
               }
               else
               {

                   // Otherwise the position is minus the number of digits after the point in the
                   // prefix: "0.0123" gives -4 and "1.500" gives -3.
                   int Len = RealValue.LastIndexOf(".");
                   Len = RealValue.Length - Len - 1;
                   return -Len;
               }
           }
           
       }

       /// <summary>
       /// 根据有效长度修正数值
       /// </summary>
       /// <param name="OriginalValue">原始值</param>
       /// <param name="VialidLen">有效长度</param>
       /// <param name="PreMul">精度倍数</param>
       /// <returns></returns>
       public static string ModifyNumByValid(double OriginalValue, int VialidLen, PrecisionMultiple PreMul)
       {
           try
           {
               int PrecisionLen = 0;
               string ModifyOgn;
               // The position is computed on the magnitude and the sign is put back on the padded
               // text. For example, -0.012345 with 3 digits becomes ModifyNum(-0.012345, -4, ...)
               // and returns "-0.0123".
               PrecisionLen = FromVaildToPrecision(System.Math.Abs(OriginalValue), VialidLen, out ModifyOgn);
               double ogn = OriginalValue < 0 ? -double.Parse(ModifyOgn) : double.Parse(ModifyOgn);
               return ModifyNum(ogn, PrecisionLen, PreMul);
           }
           catch
           {
               // Parse or conversion failures before ModifyNum runs return "!ERROR".
               return "!ERROR";
           }
       }
   }   
}
