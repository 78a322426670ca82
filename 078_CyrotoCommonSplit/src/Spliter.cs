/*
 * Splits a string into an array of pieces, either at each separator or by taking the text between
 * an opening and a closing marker. Every method walks the string the same way: it finds the next
 * match, keeps the piece before or inside it, then cuts the string past the match and searches
 * again. Pieces gather in an ArrayList and are copied into a string array at the end. The
 * ignore-case variants search lowercased copies and cut the original at the same positions, so
 * pieces keep their casing.
 */
using System;
using System.Collections;
namespace Cyroto.Common.Split
{
    public class Spliter
    {
        public static string[] SplitString(string UnSplitString, string SplitUnit)
        {

            // Appending the separator makes the last piece end with a separator too, so the loop
            // picks it up like any other; for "a,b" with "," the string becomes "a,b," and yields
            // "a" and "b".
            UnSplitString += SplitUnit;
            ArrayList al = new ArrayList();
            int length = UnSplitString.Length;
            // Each pass removes one separator and the piece before it, so the length caps the
            // passes; the loop ends early once no separator is left.
            for (int i = 0; i < length; i++)
            {
                int x = UnSplitString.IndexOf(SplitUnit);
                if (x == -1)
                    break;
                al.Add(UnSplitString.Substring(0, x));
                UnSplitString = UnSplitString.Substring(x + SplitUnit.Length);
            }
            if(UnSplitString == SplitUnit)
            {
                al.Add("");
            }
                string[] tmpString = new string[al.Count];
                al.CopyTo(tmpString);

                return tmpString;
        }
        public static string[] SplitStringIgnoreCaps(string UnSplitString, string SplitUnit)
        {
            // Matches are found in the lowercased copy while pieces are cut from the original, so
            // both strings are trimmed by the same amount each pass to keep positions aligned.
            string UnSplitTmpString = UnSplitString.ToLower();
            string SplitTmpUnit = SplitUnit.ToLower();
            UnSplitTmpString += SplitTmpUnit;
            UnSplitString += SplitUnit;
            ArrayList al = new ArrayList();
            int length = UnSplitTmpString.Length;
            for (int i = 0; i < length; i++)
            {
                int x = UnSplitTmpString.IndexOf(SplitTmpUnit);
                if (x == -1)
                    break;
                al.Add(UnSplitString.Substring(0, x));
                string tmpflag=UnSplitTmpString;
                UnSplitTmpString = UnSplitTmpString.Substring(x + SplitTmpUnit.Length);
                UnSplitString = UnSplitString.Substring(tmpflag.IndexOf(SplitTmpUnit) + SplitTmpUnit.Length);
            }
            if (UnSplitTmpString == SplitUnit)
            {
                al.Add("");
            }
            string[] tmpString = new string[al.Count];
            al.CopyTo(tmpString);

            return tmpString;
        }
        public static string[] SplitString(string UnSplitString, string FirstSplitUnit, string LastSplitUnit)
        {
            ArrayList al = new ArrayList();
            // Each pass takes the first opening marker of what remains and the first closing marker
            // after it; for "[a][b]" with "[" and "]" it yields "a", then "b", then stops when either
            // marker is missing.
            int length = UnSplitString.Length;
            for (int i = 0; i < length; i++)
            {
                int openIndex = UnSplitString.IndexOf(FirstSplitUnit);
                int contentStart = UnSplitString.IndexOf(FirstSplitUnit)+ FirstSplitUnit.Length;
                int closeIndex = openIndex == -1 ? -1 : UnSplitString.IndexOf(LastSplitUnit, contentStart);
                if (openIndex != -1 && closeIndex != -1)
                {
                    al.Add(UnSplitString.Substring(contentStart, closeIndex-contentStart));
                    UnSplitString = UnSplitString.Substring(closeIndex+LastSplitUnit.Length);
                }
                else
                    break;
            }
            string[] tmpString = new string[al.Count];
            al.CopyTo(tmpString);

            return tmpString;
        }
        public static string[] SplitStringIgnoreCaps(string UnSplitString, string FirstSplitUnit,string LastSplitUnit)
        {
            ArrayList al = new ArrayList();
            string UnSplitTmpString = UnSplitString.ToLower();
            string FirstSplitTmpUnit =FirstSplitUnit.ToLower();
            string LastSplitTmpUnit=LastSplitUnit.ToLower();
            int length = UnSplitTmpString.Length;
            for (int i = 0; i < length; i++)
            {
                int openIndex = UnSplitTmpString.IndexOf(FirstSplitTmpUnit);
                int contentStart = UnSplitTmpString.IndexOf(FirstSplitTmpUnit) + FirstSplitTmpUnit.Length;
                int closeIndex = openIndex == -1 ? -1 : UnSplitTmpString.IndexOf(LastSplitTmpUnit, contentStart);
                if (openIndex != -1 && closeIndex != -1)
                {
                    // Indices found in the lowercased copy are applied to the original, so the
                    // piece keeps its casing.
                    al.Add(UnSplitString.Substring(contentStart, closeIndex - contentStart));
                    UnSplitTmpString = UnSplitTmpString.Substring(closeIndex + LastSplitTmpUnit.Length);
                    UnSplitString = UnSplitString.Substring(closeIndex + LastSplitTmpUnit.Length);
                }
                else
                    break;
            }
            string[] tmpString = new string[al.Count];
            al.CopyTo(tmpString);

            return tmpString;
        }
    }

}
