/*
 * Static string routines for SQL text written with placeholder markers: @TBL_CODE_ for tables,
 * @COL_NAME_ for columns, @MTD_SYSM_ and @MTD_BIZM_ for method calls, @UNT_FMUL_ and @UNT_CNDT_
 * for units, plus R1C1 cell references. Several scanners first check that single quotes pair up
 * and then ignore markers between quotes. GetCommandWithoutSysMthd collects table markers through
 * GetSeleTblsFromExpression, merges them with TblsCombine and assembles a SELECT that keeps the
 * markers. GetFullColWithoutSysMthd turns markers into physical names. GetSysMthods records each
 * call's offset and length, and SysMthdReplace uses those positions to splice in replacements from
 * right to left.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

namespace IS.VELVETO.Common
{
    /// <summary>
    /// Apart from the empty public constructor, all members are static; each method works only on
    /// its arguments and keeps nothing between calls.
    /// </summary>
    public class TSQLHelper
    {
        public TSQLHelper()
        {
        }

        #region 检查字符串是否在列表中

        /// <summary>
        /// Linear scan using string ==, which is ordinal and case-sensitive, stopping at the first
        /// equal entry. A null Value matches a null entry, and a null List throws when Length is
        /// read.
        /// </summary>
        public static bool CheckInStrList(string[] List, string Value)
        {
            bool HaveFlag = false;
            for (int i = 0; i < List.Length; i++)
            {
                if (List[i] == Value)
                {
                    HaveFlag = true;
                    break;
                }
            }
            return HaveFlag;
        }

        #endregion

        #region 检查字符串是否在列表中

        /// <summary>
        /// Same scan as the two-argument overload, but it also reports the position of the first
        /// match; {"A","B"} with "B" gives true and 1.
        /// </summary>
        public static bool CheckInStrList(string[] List, string Value, out int Index)
        {
            // Set before the loop because an out parameter must be assigned on every path,
            // including an empty array where the loop never runs.
            Index = -1;
            bool HaveFlag = false;
            for (int i = 0; i < List.Length; i++)
            {
                if (List[i] == Value)
                {
                    HaveFlag = true;
                    Index = i;
                    break;
                }
            }
            return HaveFlag;
        }

        #endregion

        /// <summary>
        /// 将实际的列信息转化为简单的列信息，如BIZ_ABC_Emp-->Emp
        /// </summary>
        /// <param name="TrueCol">实际的列，格式：BIZ_{业务集代码}_{表名}.{列名}</param>
        /// <param name="BizSetCode">业务集代码</param>
        /// <returns></returns>
        public static string TrueColToSimpleCol(string TrueCol, string BizSetCode)
        {
            // Strips the business-set prefix BIZ_{BizSetCode}_ from the table part only, and
            // copies the part after the first dot unchanged. Example: "BIZ_ABC_Emp.Name" with
            // "ABC" splits at index 11 into "BIZ_ABC_Emp" and "Name" and yields "Emp.Name".
            string ReturnValue = TrueCol;

            int Index = ReturnValue.IndexOf(".");

            if (Index != -1)
            {
                string TableName = ReturnValue.Substring(0, Index);
                string TableBaseName = "BIZ_" + BizSetCode + "_";
                // Replace removes every occurrence of the prefix, not just a leading one, and
                // leaves the name as it is when the prefix is absent.
                TableName = TableName.Replace(TableBaseName, "");

                // A length of Length - Index - 1 takes everything after the first dot, so any
                // further dots stay in the column part.
                string ColName = ReturnValue.Substring(Index + 1, ReturnValue.Length - Index - 1);

                ReturnValue = TableName + "." + ColName;
            }
            else
            {
                // With no dot the whole input is treated as a table name, so "BIZ_ABC_Emp" becomes
                // "Emp".
                string TableName = TrueCol;
                string TableBaseName = "BIZ_" + BizSetCode + "_";
                TableName = TableName.Replace(TableBaseName, "");

                ReturnValue = TableName;
            }

            return ReturnValue;
        }

        /// <summary>
        /// 从表达式中获取真实的列名
        /// </summary>
        /// <param name="ColExpression">表达式，格式：TBLCODE1.COLUMN1 || @TBL_CODE_{表1标识}.@COL_NAME_{列1名}</param>
        /// <param name="TableName">出属列所属的表名</param>
        /// <returns>真实列名</returns>
        public static string GetColNameFromColExpression(string ColExpression, out string TableName)
        {
            // Markers are removed wherever they occur before the split, so
            // "@TBL_CODE_T1.@COL_NAME_C1" becomes "T1.C1", giving table T1 and column C1.
            ColExpression = ColExpression.Replace(@"@TBL_CODE_", "");
            ColExpression = ColExpression.Replace(@"@COL_NAME_", "");

            ColExpression = ColExpression.Trim();

            // Index 1 is read without a length check, so the input needs a dot with text on both
            // sides.
            string[] ArrColEx = Cyroto.Common.Split.Spliter.SplitString(ColExpression, ".");
            string TableCode = ArrColEx[0];
            string ColCode = ArrColEx[1];

            TableName = TableCode;

            return ColCode;
        }

        /// <summary>
        /// 从表达式中获取真实的列名
        /// </summary>
        /// <param name="ColExpression">表达式，格式：TBLCODE1.COLUMN1 || @TBL_CODE_{表1标识}.@COL_NAME_{列1名}</param>
        /// <param name="TableName">出属列所属的表名</param>
        /// <returns>真实列名</returns>
        public static string GeSimpletColNameFromColExpression(string ColExpression, out string TableName)
        {
            // Delegates unchanged to GetColNameFromColExpression, so both return the same table
            // and column.
            return GetColNameFromColExpression(ColExpression, out TableName);
        }

        /// <summary>
        /// 替换文本值为空格,只针对SELECT SQL
        /// </summary>
        /// <param name="Expression">SELECT Sql</param>
        /// <returns>替换后的SQL</returns>
        public static string ReplaceTextValueWithBlank(string Expression)
        {
            // An odd number of quotes returns an empty string instead of a partial result, and
            // callers then find nothing to parse.
            bool HaveUpDot = CheckUpDot(Expression);
            if (!HaveUpDot)
            {
                return "";
            }

            string ReturnString = "";
            int UpDotCount = 0;
            Stack TmpStack = new Stack();
            // Each quote, and each character while the running quote count is odd, becomes a
            // space. The output keeps the input's length, so offsets found in it point to the same
            // places in the original. Example: "a='xy' b" becomes "a=" followed by five spaces and
            // "b".
            for (int i = 0; i < Expression.Length; i++)
            {
                string c = Expression.Substring(i, 1);
                if (c == '\''.ToString())
                {
                    UpDotCount++;
                    TmpStack.Push(" ");
                }
                else
                {
                    // An escaped quote pair inside a literal flips the count twice, so the rest of
                    // the literal stays blanked; 'it''s' is blanked entirely.
                    if (UpDotCount % 2 == 0)
                    {
                        TmpStack.Push(c);
                    }
                    else
                    {
                        TmpStack.Push(" ");
                    }
                }
            }
            // The stack returns the last pushed item first, and prepending each popped item
            // restores the original order.
            int Count = TmpStack.Count;
            for (int i = 0; i < Count; i++)
            {
                ReturnString = TmpStack.Pop().ToString() + ReturnString;
            }

            return ReturnString;
        }

        /// <summary>
        /// 从SELECT SQL中获取列名集合，格式：{表名}.COL1,{表名}.COL2,{表名}.COL3
        /// </summary>
        /// <param name="SelectCommandText">SELECT SQL</param>
        /// <returns>列名集合</returns>
        public static string[] GetColNameFromSelectCommand(string SelectCommandText)
        {
            // Literals are blanked first, so a FROM, comma or AS inside quotes is not read as
            // syntax. With odd quotes this yields an empty string, and the method then returns an
            // empty array.
            SelectCommandText = ReplaceTextValueWithBlank(SelectCommandText);

            //去掉From以后的部分
            string upperSql = SelectCommandText.ToUpper().Trim();

            // Only the first " FROM " with spaces on both sides ends the column list. Because the
            // whole text is uppercased, the returned names are uppercase.
            int index = upperSql.IndexOf(" FROM ");
            string selectPart = upperSql;
            if (index != -1)
            {
                selectPart = upperSql.Substring(0, index);
            }
            //去掉select
            int index2 = selectPart.IndexOf("SELECT ");
            string colList = selectPart;
            if (index2 != -1)
            {
                // 7 is the length of "SELECT ", so the substring starts right after the keyword.
                colList = selectPart.Substring(index2 + 7, selectPart.Length - index2 - 7);
            }

            // The list is then split on top-level commas, so "A.X AS X, SUM(B,C)" gives two
            // entries. Unbalanced parentheses make GetColWords return no entries at all.
            colList = colList.Trim();

            //获取所有列字符信息
            string[] strArr = GetColWords(colList);

            //去掉 AS 后面的部分
            for (int i = 0; i < strArr.Length; i++)
            {
                // Each entry is cut at its first " AS ", which needs a space on both sides.
                // Example: "select a.x as X, b.y from t" yields "A.X" and "B.Y".
                string tmpstr = strArr[i].Trim().ToUpper();
                int index3 = tmpstr.IndexOf(" AS ");
                if (index3 != -1)
                {
                    tmpstr = tmpstr.Substring(0, index3);
                }
                strArr[i] = tmpstr;
            }

            return strArr;
        }

        /// <summary>
        /// 从表达式中获取列
        /// </summary>
        /// <param name="CommandText">表达式，各列表达式以','分隔</param>
        /// <returns>列表达式集合</returns>
        public static string[] GetColWords(string CommandText)
        {
            // Parentheses are only counted, not ordered. Unequal counts return an empty array, and
            // an empty string also gives an empty array because the loop never runs.
            bool HaveBracket = CheckBracket(CommandText);
            if (!HaveBracket)
            {
                return new string[0];
            }

            // SelColStack gathers the characters of the entry being read, and NeedColStack
            // collects finished entries in the order they are found.
            Stack SelColStack = new Stack();
            Stack NeedColStack = new Stack();

            int LeftBrackCount = 0;
            int RightBrackCount = 0;
            for (int i = 0; i < CommandText.Length; i++)
            {
                string c = CommandText.Substring(i, 1);
                if (c == "(")
                {
                    LeftBrackCount++;
                }
                if (c == ")")
                {
                    RightBrackCount++;
                }
                // A comma is a separator only when every parenthesis opened since the last
                // separator is closed, and the separating comma itself is not kept.
                if (!(c == "," && LeftBrackCount == RightBrackCount))
                {
                    SelColStack.Push(c);
                }
                // The last character also flushes the pending entry, so a trailing comma produces
                // no empty final entry. Example: "SUM(a,b),c" gives "SUM(a,b)" and "c". Entries
                // are not trimmed.
                if ((c == "," && LeftBrackCount == RightBrackCount) || (i == CommandText.Length - 1))
                {
                    string Word = "";
                    int SelColWordCount = SelColStack.Count;
                    for (int j = 0; j < SelColWordCount; j++)
                    {
                        Word = SelColStack.Pop().ToString() + Word;
                    }
                    SelColStack.Clear();
                    // Counts restart for each entry, which is valid because a flush only happens
                    // when they are equal.
                    LeftBrackCount = 0;
                    RightBrackCount = 0;
                    NeedColStack.Push(Word);
                }
            }
            string[] CommandWords = new string[NeedColStack.Count];
            // Filling the array from its end while popping returns the entries in left-to-right
            // order.
            for (int i = CommandWords.Length - 1; i >= 0; i--)
            {
                CommandWords[i] = NeedColStack.Pop().ToString();
            }
            return CommandWords;
        }

        /// <summary>
        /// 检查字符串中的左右小括号数量是否相等
        /// </summary>
        /// <param name="CommandText">检查表达式</param>
        /// <returns>true:数量相等;false:数量不相等</returns>
        public static bool CheckBracket(string CommandText)
        {
            // Only the totals of ( and ) are compared, so ")(" also counts as balanced. The empty
            // string returns true.
            int LeftBrackCount = 0;
            int RightBrackCount = 0;
            for (int i = 0; i < CommandText.Length; i++)
            {
                string c = CommandText.Substring(i, 1);
                if (c == "(")
                {
                    LeftBrackCount++;
                }
                if (c == ")")
                {
                    RightBrackCount++;
                }
            }
            if (LeftBrackCount == RightBrackCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 检查单引号是否成对出现
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static bool CheckUpDot(string Expression)
        {
            // True when the number of single quotes is even, zero included. Callers treat false as
            // text with an unterminated literal.
            int UpDotCount = 0;
            for (int i = 0; i < Expression.Length; i++)
            {
                string c = Expression.Substring(i, 1);
                if (c == '\''.ToString())
                {
                    UpDotCount++;
                }
            }
            if (UpDotCount % 2 == 0)
            {
                return true;
            }
            else //对应的左右单引号的个数不相等
            {
                return false;
            }
        }

        /// <summary>
        /// 反转字符串
        /// </summary>
        /// <param name="Word"></param>
        /// <returns></returns>
        public static string Revert(string Word)
        {
            // Builds the result one character at a time from the end, so "abc" gives "cba" and an
            // empty string gives an empty string.
            string ReturnValue = "";
            for (int i = Word.Length - 1; i >= 0; i--)
            {
                string s = Word.Substring(i, 1);
                ReturnValue += s;
            }
            return ReturnValue;
        }

        #region 通过SELECT SQL 获取 表名

        /// <summary>
        /// 通过SELECT SQL 获取 表名
        /// </summary>
        /// <param name="SeleCommandText">SELECT SQL</param>
        /// <returns>表名，FROM 和 WHERE 之间的字符串</returns>
        public static string GetTableNamesFromSeleCommandText(string SeleCommandText)
        {
            // The text is lowercased first, so the returned table list is lowercase. Literals are
            // not blanked here, so the keywords are matched anywhere in the text.
            string lowerSql = SeleCommandText.ToLower();

            //去掉 FROM 之前的 SQL
            int index = lowerSql.IndexOf(" from ");
            if (index != -1)
            {
                // 6 is the length of " from ". Without that keyword the whole text is kept.
                lowerSql = lowerSql.Substring(index + 6, lowerSql.Length - index - 6);
            }

            lowerSql = lowerSql.Trim();

            // ORDER BY and GROUP BY are rewritten to WHERE so that one search for " where " cuts
            // at whichever clause comes first. Example: "SELECT a FROM t1, t2 WHERE x=1 ORDER BY
            // a" gives "t1, t2".
            lowerSql = lowerSql.Replace(" order by ", " where ");
            lowerSql = lowerSql.Replace(" group by ", " where ");

            //去掉 WHERE 之后的 SQL
            int index1 = lowerSql.IndexOf(" where ");
            string tableNames = lowerSql;
            if (index1 != -1)
            {
                tableNames = lowerSql.Substring(0, index1);
            }

            tableNames = tableNames.Trim();

            return tableNames;
        }

        #endregion

        #region 获取最前面的位置

        /// <summary>
        /// 获取最前面的位置
        /// </summary>
        /// <param name="str">要判断的字符串</param>
        /// <param name="symbol">符号数组</param>
        /// <returns></returns>
        public static int GetFirstOffset(string str, string[] symbol)
        {
            // Keeps the smallest index among the symbols that occur, or -1 when none occurs.
            // Example: "T1.C1+2" with "." and "+" gives min(2, 5) = 2.
            int iMinIndexOf = -1;
            for (int i = 0; i < symbol.Length; i++)
            {
                int iIndexOf = str.IndexOf(symbol[i]);
                if (iIndexOf != -1)
                {
                    if ((iMinIndexOf == -1) || (iMinIndexOf > iIndexOf))
                    {
                        iMinIndexOf = iIndexOf;
                    }
                }
            }
            return iMinIndexOf;
        }

        #endregion

        #region 去掉数组里每一个符号

        /// <summary>
        /// 去掉数组里每一个符号
        /// </summary>
        /// <param name="str">要判断的字符串</param>
        /// <param name="symbol">符号数组</param>
        public static string TrimSymbols(string str, string[] symbol)
        {
            // Each symbol trims both ends once, in array order. A multi-character symbol trims any
            // of its characters, so "<>" strips both < and >. Passes are not repeated, so "(.x"
            // with "." then "(" leaves ".x", because the dot only reaches the end during the later
            // pass.
            for (int i = 0; i < symbol.Length; i++)
            {
                str = str.Trim(symbol[i].ToCharArray());
            }
            return str;
        }

        #endregion

        #region 获取表达式中所包含的全部需要的表名

        /// <summary>
        /// 获取表达式中所包含的全部需要的表名
        /// </summary>
        /// <param name="Expression">要判断的字符串</param>
        public static string[] GetTblNamesFromExpression(string Expression)
        {
            // Literals are blanked first, so markers inside quotes are not collected. Odd quotes
            // give an empty string and therefore an empty result.
            Expression = ReplaceTextValueWithBlank(Expression);

            // A marker ends at the first of these symbols. "_" and "@" are not in the list, so
            // they stay part of a marker.
            string[] symbol = new string[]{".",",","+","-","*","/","%"," ","(",")",">","<","=","<>",">=","<="};

            Stack ValueStack = new Stack();
            int TableClassOffSet = -1;
            // The search runs on an uppercased copy, so lowercase markers are found too, while the
            // collected text keeps its own case. Each pass cuts the found marker from the front,
            // so the search keeps moving forward.
            while ((TableClassOffSet = Expression.ToUpper().IndexOf(@"@TBL_CODE_")) != -1)
            {
                Expression = Expression.Substring(TableClassOffSet, Expression.Length - TableClassOffSet);
                Expression = Expression.Trim();
                // Trimming also strips symbols from the far end of the remainder. At the front the
                // text already starts with the marker, which is not a symbol.
                Expression = TrimSymbols(Expression, symbol);

                int Offset = GetFirstOffset(Expression, symbol);

                string tableToken = "";

                // Offset is -1 when no symbol follows, and the whole remainder is then the marker.
                if (Offset > 0)
                {
                    tableToken = Expression.Substring(0, Offset);
                }
                else
                {
                    tableToken = Expression;
                }

                Expression = Expression.Remove(0, tableToken.Length);

                // Stack.Contains uses string equality, so duplicates are dropped case-sensitively.
                // Example: "@TBL_CODE_A.@COL_NAME_X + @TBL_CODE_B.@COL_NAME_Y +
                // @TBL_CODE_A.@COL_NAME_Z" gives "@TBL_CODE_A" and "@TBL_CODE_B".
                if (!ValueStack.Contains(tableToken))
                {
                    ValueStack.Push(tableToken);
                }
            }
            string[] Values = new string[ValueStack.Count];
            // Popping into the array from its last slot keeps the order of first appearance.
            for (int i = Values.Length - 1; i >= 0; i--)
            {
                Values[i] = ValueStack.Pop().ToString();
            }
            return Values;
        }

        /// <summary>
        /// 获取表达式中所包含的全部需要的表名
        /// </summary>
        /// <param name="Expression">要判断的字符串</param>
        public static string GetSeleTblsFromExpression(string Expression)
        {

            // The input must not be null, because the quote check reads its Length.
            string[] Tbls = GetTblNamesFromExpression(Expression);

            string ReturnString = "";
            for (int i = 0; i < Tbls.Length; i++)
            {
                // Each marker is followed by a comma and the last comma is trimmed off. With no
                // markers the result is an empty string.
                ReturnString += Tbls[i] + ",";
            }
            ReturnString = ReturnString.TrimEnd(',');
            return ReturnString;
        }

        #endregion

        #region 获取表之间的系统表达式

        /// <summary>
        /// 获取表之间的系统表达式
        /// </summary>
        /// <param name="TblNames">查询使用的表，使用逗号分隔</param>
        /// <returns>表之间的系统表达式</returns>
        public static string GetSysFirstCondition(string TblNames)
        {
            // Asks GetRelation about every unordered pair of listed tables, with i before j, and
            // joins each non-empty answer in parentheses with AND. Three tables give three pairs.
            string ReturnString = "";
            string[] TblArr = Cyroto.Common.Split.Spliter.SplitString(TblNames, ",");
            for (int i = 0; i < TblArr.Length; i++)
            {
                for (int j = i + 1; j < TblArr.Length; j++)
                {
                    string ft = TblArr[i];
                    string st = TblArr[j];
                    // As shown, GetRelation returns an empty string for every pair, so nothing is
                    // appended and the result is empty.
                    string Relation = GetRelation(ft, st);
                    if (Relation != "")
                    {
                        ReturnString += " AND (" + Relation + ")";
                    }
                }
            }
            ReturnString = ReturnString.TrimStart(" AND ".ToCharArray());
            return ReturnString;
        }

        /// <summary>
        /// Returns an empty string for any pair. GetSysFirstCondition treats that as no relation.
        /// </summary>
        public static string GetRelation(string ft, string st)
        {
            return "";
        }

        public static string TblsCombine(string FirstTabls, string LastTables)
        {
            // Merges two comma lists. Every entry of the first list is kept, duplicates included,
            // and entries of the second are added only when not already present, compared
            // case-sensitively. Example: "A,B" and "B,C" give "A,B,C".
            string[] FirstArr = Cyroto.Common.Split.Spliter.SplitString(FirstTabls, ",");
            string[] LastArr = Cyroto.Common.Split.Spliter.SplitString(LastTables, ",");

            Stack Tmp = new Stack();
            for (int i = 0; i < FirstArr.Length; i++)
            {
                string tmpstr = FirstArr[i];
                Tmp.Push(tmpstr);
            }

            for (int i = 0; i < LastArr.Length; i++)
            {
                string tmpstr = LastArr[i];

                bool HaveTable = Tmp.Contains(tmpstr);
                if (!HaveTable)
                {
                    Tmp.Push(tmpstr);
                }
            }

            string ReturnString = "";

            int TmpCount = Tmp.Count;
            for (int i = 0; i < TmpCount; i++)
            {
                // Popping and prepending "x," rebuilds the push order, and empty entries are
                // dropped here. The trailing comma that prepending leaves is trimmed afterwards.
                string tmpstr = Tmp.Pop().ToString();
                if (tmpstr != "")
                {
                    ReturnString = tmpstr + "," + ReturnString;
                }
            }

            ReturnString = ReturnString.TrimEnd(",".ToCharArray());

            return ReturnString;
        }

        /// <summary>
        /// Same merge as the string overload, but on arrays the caller has already split. Neither
        /// array may be null, because Length is read.
        /// </summary>
        public static string TblsCombine(string[] FirstTabls, string[] LastTables)
        {
            string[] FirstArr = FirstTabls;
            string[] LastArr = LastTables;

            Stack Tmp = new Stack();
            for (int i = 0; i < FirstArr.Length; i++)
            {
                string tmpstr = FirstArr[i];
                Tmp.Push(tmpstr);
            }

            for (int i = 0; i < LastArr.Length; i++)
            {
                string tmpstr = LastArr[i];

                bool HaveTable = Tmp.Contains(tmpstr);
                if (!HaveTable)
                {
                    Tmp.Push(tmpstr);
                }
            }

            string ReturnString = "";

            int TmpCount = Tmp.Count;
            for (int i = 0; i < TmpCount; i++)
            {
                string tmpstr = Tmp.Pop().ToString();
                if (tmpstr != "")
                {
                    ReturnString = tmpstr + "," + ReturnString;
                }
            }

            ReturnString = ReturnString.TrimEnd(",".ToCharArray());

            return ReturnString;
        }

        #endregion

        /// <summary>
        /// 获取查找SQL，不使用系统方法
        /// </summary>
        /// <param name="ColExpression">数据列，使用逗号分隔</param>
        /// <param name="UserCondition">用户输入的条件表达式</param>
        /// <returns>查找SQL</returns>
        public static string GetCommandWithoutSysMthd(string ColExpression,string UserCondition)
        {
            // Tables come only from the markers in the column list and the condition, in order of
            // first appearance. UserCondition must not be null, because its tables are collected
            // through the quote check.
            string ColTbls = GetSeleTblsFromExpression(ColExpression);
            string UserConTbls = GetSeleTblsFromExpression(UserCondition);

            string TableNames = TblsCombine(ColTbls, UserConTbls);

            // Markers are left as written; this method only assembles the statement and does not
            // rewrite them into physical names.
            string Command = "SELECT " + ColExpression + " FROM " + TableNames;

            string SysCondition = GetSysFirstCondition(TableNames);
            string Condition = "";

            // The branches cover which parts are non-empty, and when both are empty no WHERE is
            // added. Example: columns "@TBL_CODE_A.@COL_NAME_X" with condition
            // "@TBL_CODE_B.@COL_NAME_Y = '1'" give "SELECT @TBL_CODE_A.@COL_NAME_X FROM
            // @TBL_CODE_A,@TBL_CODE_B where @TBL_CODE_B.@COL_NAME_Y = '1'".
            if (SysCondition != "" && UserCondition != "")
            {
                Condition = SysCondition + " AND (" + UserCondition + ")";
            }
            else if (SysCondition != "" && UserCondition == "")
            {
                Condition = SysCondition;
            }
            else if (SysCondition == "" && UserCondition != "")
            {
                Condition = UserCondition;
            }

            if (Condition != "")
            {
                Command = Command + " where " + Condition;
            }
            // Only CR LF pairs are removed, after assembly, so they also disappear inside quoted
            // literals. A lone LF stays.
            Command =Command.Replace("\r\n", "");

            return Command;
        }

        /// <summary>
        /// 获取查找SQL，不使用系统方法
        /// </summary>
        /// <param name="ColExpression">数据列，使用逗号分隔</param>
        /// <param name="UserCondition">用户输入的条件表达式</param>
        /// <returns>查找SQL</returns>
        public static string GetCommandWithoutSysMthd(string ColExpression, string UserCondition, string OrderExpression, string GroupExpression)
        {
            // Order and group expressions are null-coalesced so their markers can be collected.
            // UserCondition is not coalesced and must be non-null.
            string ColTbls = GetSeleTblsFromExpression(ColExpression);
            string UserConTbls = GetSeleTblsFromExpression(UserCondition);
            string OrderConTbls = GetSeleTblsFromExpression(OrderExpression ?? "");
            string GroupConTbls = GetSeleTblsFromExpression(GroupExpression ?? "");

            // Merging in this order lists tables from the columns first, then from the condition,
            // ORDER BY and GROUP BY, with each new table added once.
            string TableNames = TblsCombine(ColTbls, UserConTbls);
            TableNames = TblsCombine(TableNames, OrderConTbls);
            TableNames = TblsCombine(TableNames, GroupConTbls);

            string Command = "SELECT " + ColExpression + " FROM " + TableNames;

            string SysCondition = GetSysFirstCondition(TableNames);
            string Condition = "";

            if (SysCondition != "" && UserCondition != "")
            {
                Condition = SysCondition + " AND (" + UserCondition + ")";
            }
            else if (SysCondition != "" && UserCondition == "")
            {
                Condition = SysCondition;
            }
            else if (SysCondition == "" && UserCondition != "")
            {
                Condition = UserCondition;
            }

            if (Condition != "")
            {
                Command = Command + " where " + Condition;
            }

            // GROUP BY is appended before ORDER BY, the order SQL requires, and each is skipped
            // when null or empty.
            if (GroupExpression != "" && GroupExpression != null)
            {
                Command = Command + " GROUP BY " + GroupExpression;
            }
            if (OrderExpression != "" && OrderExpression != null)
            {
                Command = Command + " ORDER BY " + OrderExpression;
            }
            Command = Command.Replace("\r\n", "");

            return Command;
        }

        #region 从字段表达式里计算出字段名

        /// <summary>
        /// 从表达式中获取简单的列名
        /// </summary>
        /// <param name="ColExpression">表达式，格式：TBLCODE1.COLUMN1 || @TBL_CODE_{表1标识}.@COL_NAME_{列1名}</param>
        /// <param name="TableName">出属列所属的表名</param>
        /// <returns>真实列名</returns>
        public static string GetSimpleColFromColExpression(string ColExpression, out string TableName)
        {

            // Same steps as GetColNameFromColExpression: markers are removed everywhere, then the
            // text before and after the dot becomes table and column.
            ColExpression = ColExpression.Replace(@"@TBL_CODE_", "");
            ColExpression = ColExpression.Replace(@"@COL_NAME_", "");

            ColExpression = ColExpression.Trim();

            string[] ArrColEx = Cyroto.Common.Split.Spliter.SplitString(ColExpression, ".");
            string TableCode = ArrColEx[0];
            string ColCode = ArrColEx[1];

            TableName = TableCode;

            return ColCode;
        }
        #endregion

        #region 从表名表达式计算出表名

        public static string GetSimpleTblFromTblExpression(string TblExpression)
        {
            // Removes every table marker and trims, so " @TBL_CODE_Emp " gives "Emp". No
            // business-set prefix is added.
            TblExpression = TblExpression.Replace(@"@TBL_CODE_", "");

            TblExpression = TblExpression.Trim();

            return TblExpression;
        }
        #endregion

        #region 从列表达式里计算出表名

        /// <summary>
        /// 获取列表达式里的表名
        /// </summary>
        /// <param name="ColExpression">列表达式</param>
        /// <param name="BizSetCode">业务集代码</param>
        /// <returns>表名</returns>
        public static string GetFullTableNameFromColExpression(string ColExpression, string BizSetCode)
        {
            // The expression is first converted to physical names and then cut at the dot.
            // Example: "@TBL_CODE_Emp.@COL_NAME_Name" with "ABC" gives "BIZ_ABC_Emp.Name" and then
            // "BIZ_ABC_Emp".
            string fullCol = GetFullColWithoutSysMthd(ColExpression, BizSetCode);

            string[] arr1 = Cyroto.Common.Split.Spliter.SplitString(fullCol, ".");

            return arr1[0];
        }

        #endregion

        #region 从列表达式里计算出实际的列名

        /// <summary>
        /// 从列表达式里计算出实际的列名
        /// </summary>
        /// <param name="ColExpression">列表达式</param>
        /// <param name="BizSetCode">业务集代码</param>
        /// <returns>实际列名</returns>
        public static string GetTrueColFromColExpression(string ColExpression, string BizSetCode)
        {
            // Returns the same as GetFullColWithoutSysMthd and ColExpressionToTrueCol.
            return GetFullColWithoutSysMthd(ColExpression, BizSetCode);
        }

        #endregion

        /// <summary>
        /// 把列表达式转化成实际的列名
        /// </summary>
        /// <param name="ColExpression">列表达式</param>
        /// <param name="BizSetCode">业务集代码</param>
        /// <returns>实际的列名</returns>
        public static string GetFullColWithoutSysMthd(string ColExpression, string BizSetCode)
        {
            bool HaveUpDot;
            // An odd number of quotes returns an empty string instead of a partial conversion.
            if (!(HaveUpDot = CheckUpDot(ColExpression)))
            {
                return "";
            }

            // Pieces at even positions are treated as text outside literals and get the marker
            // rewrites. Pieces at odd positions are literal contents and are copied untouched.
            string[] UpDotArr = Cyroto.Common.Split.Spliter.SplitString(ColExpression, "'");

            string str = "";
            for (int i = 0; i < UpDotArr.Length; i++)
            {
                string tmpstr = UpDotArr[i];
                // A quote is written back after every piece except the last, restoring the quotes
                // the split consumed.
                if (i != UpDotArr.Length - 1) //元素中有一个分隔不是结尾符
                {
                    if (i % 2 == 0)
                    {
                        // With a non-empty BizSetCode the table marker becomes BIZ_{code}_;
                        // otherwise it is just removed. Column and business-method markers are
                        // removed, and @MTD_SYSM_ is left. Example: "@TBL_CODE_Emp.@COL_NAME_Name
                        // = '@TBL_CODE_x'" with "ABC" gives "BIZ_ABC_Emp.Name = '@TBL_CODE_x'".
                        tmpstr = tmpstr.Replace(@"@TBL_CODE_", string.IsNullOrEmpty(BizSetCode) ? "" : "BIZ_" + BizSetCode + "_");
                        tmpstr = tmpstr.Replace(@"@COL_NAME_", "");
                        tmpstr = tmpstr.Replace(@"@MTD_BIZM_", "");

                        str = str + tmpstr + "'";
                    }
                    else
                    {
                        str = str + tmpstr + "'";
                    }
                }
                else //结尾符
                {
                    if (i % 2 == 0)
                    {
                        tmpstr = tmpstr.Replace(@"@TBL_CODE_", string.IsNullOrEmpty(BizSetCode) ? "" : "BIZ_" + BizSetCode + "_");
                        tmpstr = tmpstr.Replace(@"@COL_NAME_", "");
                        tmpstr = tmpstr.Replace(@"@MTD_BIZM_", "");

                        str = str + tmpstr;
                    }
                    else
                    {
                        str = str + tmpstr;
                    }
                }

            }

            // CR LF pairs are dropped from the whole result, literal contents included.
            str = str.Replace("\r\n", "");

            return str;
        }


        /// <summary>
        /// 计算字符串里有多少个分隔符
        /// </summary>
        /// <param name="OriginalString">字符串</param>
        /// <param name="value">判断标识</param>
        /// <returns>分隔符数量</returns>
        public static int GetValueCountInString(string OriginalString, string value)
        {
            // The count is the split's piece count minus one. For "a'b'c" split on the quote into
            // "a", "b" and "c", that is 2.
            string[] Arr1 = Cyroto.Common.Split.Spliter.SplitString(OriginalString, value);

            return Arr1.Length - 1;
        }

        #region 获取表达式里的系统方法解析集合-->未排序

        /// <summary>
        /// 获取表达式里的系统方法解析集合-->未排序
        /// </summary>
        /// <param name="FullExpression">表达式</param>
        /// <returns>系统方法解析集合-->未排序</returns>
        public static ParseHelpers GetSysMthods(string FullExpression)
        {
            bool HaveUpDot;
            // Odd quotes return an empty collection, so calls are only found in text whose
            // literals are all closed.
            if (!(HaveUpDot = CheckUpDot(FullExpression)))
            {
                return new ParseHelpers();
            }

            ParseHelpers Helpers = new ParseHelpers();
            string Flag = "@MTD_SYSM_";
            int Offset = -1;
            // SpecLength tracks where the remaining text starts within the original argument.
            // Every character cut from the front adds to it, so recorded offsets point into the
            // caller's string.
            int SpecLength = 0;

            // Leading spaces are cut one at a time and counted, so the position stays exact.
            while (FullExpression.StartsWith(" "))
            {
                SpecLength++;
                FullExpression = FullExpression.Remove(0, 1);
            }

            // The remaining text always starts outside a literal, because each cut ends at the
            // start, after a closing quote, or after a recorded call. That is why quote parity
            // only needs to be measured over the text before the next match.
            while ((Offset = FullExpression.IndexOf(Flag)) != -1)
            {
                if (SpecLength == -1)
                {
                    SpecLength = Offset;
                }
                else
                {
                    SpecLength = SpecLength + Offset;
                }
                string CurrentStr = FullExpression.Substring(0, Offset);

                // An odd number of quotes before the match means it lies inside a literal, so it
                // is skipped instead of recorded.
                int PreUpDotCount = GetValueCountInString(CurrentStr, "'");
                if (PreUpDotCount % 2 == 1) //有一个单引符号在里面
                {
                    // The text up to the match is dropped, then everything through the next quote,
                    // which closes the literal. The position advances by the same amounts.
                    FullExpression = FullExpression.Remove(0, Offset);
                    while (FullExpression.StartsWith(" "))
                    {
                        SpecLength++;
                        FullExpression = FullExpression.Remove(0, 1);
                    }

                    int EndUpDotIndex = FullExpression.IndexOf(@"'");

                    if (EndUpDotIndex != -1)
                    {
                        FullExpression = FullExpression.Remove(0, EndUpDotIndex + 1);
                        SpecLength = SpecLength + EndUpDotIndex + 1;
                    }
                    while (FullExpression.StartsWith(" "))
                    {
                        SpecLength++;
                        FullExpression = FullExpression.Remove(0, 1);
                    }
                }
                else //如果偶数个单引符号在前边，或0个
                {
                    // The match is outside literals, so the call is recorded at the current
                    // position before its text is scanned.
                    ParseHelper Helper = new ParseHelper();
                    Helper.OffSet = SpecLength;

                    FullExpression = FullExpression.Substring(Offset, FullExpression.Length - Offset);

                    Stack TmpStack = new Stack();
                    int LeftBrackCount = 0;
                    int RightBrackCount = 0;

                    // Characters are taken until at least one ) has appeared and the counts of (
                    // and ) are equal, or until the text ends, so nested calls stay inside the
                    // outer call. Example: "a + @MTD_SYSM_Now() + 1" records offset 4 and length
                    // 15 for "@MTD_SYSM_Now()".
                    for (int i = 0; i < FullExpression.Length; i++)
                    {
                        string c = FullExpression.Substring(i, 1);
                        TmpStack.Push(c);
                        // Each scanned character advances the position, so it still equals the
                        // original index once the call text is cut.
                        SpecLength++;
                        if (c == "(")
                        {
                            LeftBrackCount++;
                        }
                        if (c == ")")
                        {
                            RightBrackCount++;
                        }
                        if (RightBrackCount != 0 && LeftBrackCount == RightBrackCount || (i == FullExpression.Length - 1))
                        {
                            string Word = "";
                            int SelColWordCount = TmpStack.Count;
                            for (int j = 0; j < SelColWordCount; j++)
                            {
                                Word = TmpStack.Pop().ToString() + Word;
                            }
                            TmpStack.Clear();
                            LeftBrackCount = 0;
                            RightBrackCount = 0;

                            Helper.Length = Word.Length;
                            // KeyWord and TypeFlag both hold the marker. SysMthdReplace reads only
                            // OffSet, Length and OriginalValue.
                            Helper.KeyWord = Flag;
                            Helper.OriginalValue = Word;
                            Helper.TypeFlag = Flag;

                            Helpers.Add(Helper);

                            // The call text is cut from the front and the spaces after it are
                            // skipped, so the next search starts after the call.
                            FullExpression = FullExpression.Remove(0, Word.Length);
                            while (FullExpression.StartsWith(" "))
                            {
                                SpecLength++;
                                FullExpression = FullExpression.Remove(0, 1);
                            }

                            // Ends the scan after one call, and the outer loop searches the rest
                            // of the text.
                            break;
                        }
                    }
                }
            }

            return Helpers;
        }

        #endregion

        /// <summary>
        /// 获取表达式里最后一个以@TBL_CODE_开头的解析词,字符串SQL必须是大写
        /// </summary>
        /// <param name="Expression">字符串,SQL必须是大写</param>
        /// <returns>表达式里最后一个以@TBL_CODE_开头的解析词</returns>
        public static ParseHelper GetLastTblName(string Expression)
        {
            // Works on a trimmed, uppercased copy, so the returned value is uppercase and OffSet
            // counts from the input's first non-space character.
            Expression = Expression.Trim().ToUpper();
            string Flag = "@TBL_CODE_";

            int firstOffset = -1;
            // The last marker is taken together with everything after it.
            firstOffset = Expression.LastIndexOf(Flag);

            string str = "";
            if (firstOffset != -1)
            {
                str = Expression.Substring(firstOffset, Expression.Length - firstOffset);
            }

            string strComp = firstOffset != -1 ? Expression.Substring(0, firstOffset) : "";
            int UpDotCount = GetValueCountInString(strComp, "'");
            // Odd quotes before the marker mean it is inside a literal, and unequal parentheses
            // before it mean it is inside an open group. Both give OffSet -1 and an empty value.
            if (UpDotCount % 2 == 1)
            {
                firstOffset = -1;
                str = "";
            }
            int BrackCount = GetValueCountInString(strComp, "(");
            int BrackCount1 = GetValueCountInString(strComp, ")");
            if (BrackCount != BrackCount1)
            {
                firstOffset = -1;
                str = "";
            }

            // If any of these symbols follows the marker, it is not a final operand and is
            // rejected. ".", "=", "<", ">" and plain spaces are not listed. Example: "X =
            // @TBL_CODE_A.@COL_NAME_B" gives OffSet 4 and Length 23, while "@TBL_CODE_A + 1" gives
            // -1.
            string[] symbol = new string[] { ",", "+", "-", "*", "/", "%", "(", ")", "'", ":", ";", "?", "\"", "[", "]", "{", "}", "|", "&", "^", "$", "#", "!", "`", "~", " AND ", " OR " };
            int EndOffsetOfPara = GetFirstOffset(str, symbol);
            if (EndOffsetOfPara != -1)
            {
                firstOffset = -1;
                str = "";
            }
            // Without a match, OffSet is -1 and Length is 0. KeyWord and TypeFlag are not set
            // here.
            ParseHelper Helper = new ParseHelper();
            Helper.OffSet = firstOffset;
            Helper.Length = str.Length;
            Helper.OriginalValue = str;
            return Helper;
        }

        /// <summary>
        /// 把列表达式转化为实际的列名
        /// </summary>
        /// <param name="ColExpression">列表达式</param>
        /// <param name="BizSetCode">业务集代码</param>
        /// <returns>实际的列名</returns>
        public static string ColExpressionToTrueCol(string ColExpression, string BizSetCode)
        {
            // Returns the same as GetFullColWithoutSysMthd.
            return GetFullColWithoutSysMthd(ColExpression, BizSetCode);
        }

        public static string TrueColToExpression(string TrueCol, string BizSetCode)
        {
            // Reverses the physical-name form. The BIZ_{code}_ prefix in the table part becomes
            // @TBL_CODE_, and the column part gets @COL_NAME_. Example: "BIZ_ABC_Emp.Name" with
            // "ABC" gives "@TBL_CODE_Emp.@COL_NAME_Name".
            string ReturnValue = TrueCol;

            int Index = ReturnValue.IndexOf(".");

            if (Index != -1)
            {
                string TableName = ReturnValue.Substring(0, Index);
                string TableBaseName = "BIZ_" + BizSetCode + "_";

                // A table part without the prefix is kept as it is, while the column still gets
                // its marker. Input with no dot is returned unchanged.
                TableName = TableName.Replace(TableBaseName, "@TBL_CODE_");

                string ColName = ReturnValue.Substring(Index + 1, ReturnValue.Length - Index - 1);

                ReturnValue = TableName + "." + "@COL_NAME_" + ColName;
            }

            return ReturnValue;
        }

        /// <summary>
        /// 把简单的列转化为表达式，如已知列为ID，转完之后为@TBL_CODE_{表标识}.@COL_NAME_{列名}
        /// </summary>
        /// <param name="SimpleTblCol">简单列</param>
        /// <param name="BizSetCode">业务集代码</param>
        /// <returns>列表达式</returns>
        public static string SimpleTblColToExpression(string SimpleTblCol, string BizSetCode)
        {
            SimpleTblCol = SimpleTblCol.Trim();

            string ReturnValue = SimpleTblCol;

            // If the converted text does not start with a table marker, one is prefixed. Example:
            // "Emp.Name" with "ABC" becomes "Emp.@COL_NAME_Name" and then
            // "@TBL_CODE_Emp.@COL_NAME_Name". A bare "ID" becomes "@TBL_CODE_ID" with no column
            // marker.
            ReturnValue = TrueColToExpression(SimpleTblCol, BizSetCode);

            if (ReturnValue.IndexOf("@TBL_CODE_") != 0)
            {
                ReturnValue = "@TBL_CODE_" + ReturnValue;
            }

            return ReturnValue;
        }

        /// <summary>
        /// 获取列名的标识
        /// </summary>
        /// <param name="ColExpression">@TBL_CODE_{表标识}.@COL_NAME_{字段名} 或者 @TBL_CODE_{表标识}</param>
        /// <returns>标识</returns>
        public static string GetTblClassCode(string ColExpression)
        {
            // Returns the text after the first table marker up to the next underscore. Example:
            // "@TBL_CODE_AB_X1.@COL_NAME_C2" gives "AB".
            ColExpression = ColExpression.Trim();
            int firstPos = ColExpression.IndexOf("@TBL_CODE_");
            if (firstPos != -1)
            {
                ColExpression = ColExpression.Substring(firstPos + "@TBL_CODE_".Length, ColExpression.Length - firstPos - "@TBL_CODE_".Length);
            }

            // Without a marker the search starts at the beginning of the trimmed input. An
            // underscore must follow; otherwise IndexOf gives -1 and Substring throws
            // ArgumentOutOfRangeException.
            int SecondPos = ColExpression.IndexOf("_");
            string ClassCode = ColExpression.Substring(0, SecondPos);

            return ClassCode;
        }

        /// <summary>
        /// 返回按系统标识查询的条件语句
        /// </summary>
        /// <param name="ColExpression">@TBL_CODE_{表标识}.@COL_NAME_{字段名}</param>
        /// <param name="IDValue">标识</param>
        /// <returns>按系统标识查询的条件语句</returns>
        public static string GetSysIDCondition(string ColExpression, string IDValue)
        {
            // Builds an equality test on a fixed column of the table whose code is read from
            // ColExpression.
            string ClassCode = GetTblClassCode(ColExpression);

            string SysIDColName = "@TBL_CODE_" + ClassCode + "_0000000.@COL_NAME_C0000001";

            // Null becomes an empty string and each single quote is doubled, so "a'b" yields =
            // 'a''b' and the value stays one literal. The class code is inserted without any
            // quoting.
            string ExecuteString = SysIDColName + " = '" + (IDValue ?? "").Replace("'", "''") + "'";

            return ExecuteString;
        }

        /// <summary>
        /// Builds the same condition as GetSysIDCondition, with the code passed in directly.
        /// </summary>
        public static string GetSysIDConditionByClassCode(string TableClassCode, string IDValue)
        {
            string SysIDColName = "@TBL_CODE_" + TableClassCode + "_0000000.@COL_NAME_C0000001";

            string ExecuteString = SysIDColName + " = '" + (IDValue ?? "").Replace("'", "''") + "'";

            return ExecuteString;
        }

        /// <summary>
        /// 返回获取系统顺序的语句
        /// </summary>
        /// <param name="TableClassCode">表分类标识</param>
        /// <returns>获取系统顺序的语句</returns>
        public static string GetSysOrder(string TableClassCode)
        {
            // Builds the fixed column expression for the given code without checking the code.
            return "@TBL_CODE_" + TableClassCode + "_0000000.@COL_NAME_C0000002";
        }

        /// <summary>
        /// Builds the same left-hand column expression that GetSysIDConditionByClassCode compares
        /// against.
        /// </summary>
        public static string GetSysIDColExpression(string TableClassCode)
        {
            return "@TBL_CODE_" + TableClassCode + "_0000000.@COL_NAME_C0000001";
        }

        /// <summary>
        /// 获取ID列的表达式，比如传入@TBL_CODE_{1}_{2}.@COL_NAME_{3}，返回@TBL_CODE_{1}_{2}.@COL_NAME_C0000001
        /// </summary>
        /// <param name="ColExpression">@TBL_CODE_{1}_{2}.@COL_NAME_{3}</param>
        /// <returns>获取ID列的表达式</returns>
        public static string GetIdColExpression(string ColExpression)
        {
            // Keeps the text before the first dot and swaps in a fixed column of the same table.
            // Example: "@TBL_CODE_A_B.@COL_NAME_X" gives "@TBL_CODE_A_B.@COL_NAME_C0000001".
            string[] ColArr = Cyroto.Common.Split.Spliter.SplitString(ColExpression, ".");
            string TableName = ColArr[0];
            string IDColName = TableName + ".@COL_NAME_C0000001";

            return IDColName;
        }

        /// <summary>
        /// 获取同表C0000002列的表达式
        /// </summary>
        /// <param name="ColExpression">@TBL_CODE_{1}_{2}.@COL_NAME_{3}</param>
        /// <returns>C0000002列的表达式</returns>
        public static string GetSysDateColExpression(string ColExpression)
        {
            // Same as GetIdColExpression, but with the column @COL_NAME_C0000002.
            string[] ColArr = Cyroto.Common.Split.Spliter.SplitString(ColExpression, ".");
            string TableName = ColArr[0];
            string IDColName = TableName + ".@COL_NAME_C0000002";

            return IDColName;
        }

        /// <summary>
        /// 检查是否是ID列表达式
        /// </summary>
        /// <param name="ColExpression">列表达式</param>
        /// <returns>True,是ID列表达式;false,不是ID列表达式</returns>
        public static bool ISIDColExpression(string ColExpression)
        {
            // The shape check runs first, so text with operators, or without both markers, is
            // rejected before the column test.
            bool HaveFlag = ISColExpression(ColExpression);
            if (!HaveFlag)
            {
                return HaveFlag;
            }

            if (ColExpression.IndexOf(".@COL_NAME_C0000001") == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 检查表达式是否是列格式
        /// </summary>
        /// <param name="Expression">表达式</param>
        /// <returns>true，是列格式;false，不是列格式</returns>
        public static bool ISColExpression(string Expression)
        {
            // Spaces and CR LF pairs are removed first, so "@TBL_CODE_A . @COL_NAME_B" is checked
            // as "@TBL_CODE_A.@COL_NAME_B" and passes.
            Expression = Expression.Replace(" ", "");
            Expression = Expression.Replace("\r\n", "");

            bool HaveRet = false;
            string[] symbol = new string[] { ",", "+", "-", "*", "/", "%", "(", ")", "'", ":", ";", "?", "\"", "[", "]", "{", "}", "|", "&", "^", "$", "#", "!", "`", "~", "AND", "OR" };
            // Both markers must be present, with the column marker right after a dot, and none of
            // the listed symbols may appear. ".", "_", "@", "=", "<" and ">" are not listed. "a +
            // @TBL_CODE_A.@COL_NAME_B" fails on "+".
            if (!(Expression.IndexOf("@TBL_CODE_") == -1 || Expression.IndexOf(".@COL_NAME_") == -1))
            {
                if (GetFirstOffset(Expression, symbol) == -1)
                {
                    HaveRet = true;
                }
            }
            return HaveRet;
        }

        /// <summary>
        /// 表达式里是否有列表达式
        /// </summary>
        /// <param name="Expression">表达式</param>
        /// <returns>表达式里是否有列表达式</returns>
        public static bool HaveColExpression(string Expression)
        {
            Expression = Expression.Replace(" ", "");
            Expression = Expression.Replace("\r\n", "");

            bool HaveRet = false;
            string[] symbol = new string[] { ",", "+", "-", "*", "/", "%", "(", ")", "'", ":", ";", "?", "\"", "[", "]", "{", "}", "|", "&", "^", "$", "#", "!", "`", "~", "AND", "OR" };
            // Only the two markers are required, so "a + @TBL_CODE_A.@COL_NAME_B" gives true here
            // while ISColExpression gives false.
            if (!(Expression.IndexOf("@TBL_CODE_") == -1 || Expression.IndexOf(".@COL_NAME_") == -1))
            {
                HaveRet = true;
            }
            return HaveRet;
        }

        /// <summary>
        /// 检查是否是计算公式
        /// </summary>
        /// <param name="Expression">计算公式语句</param>
        /// <returns>true:是计算公式,false:不是计算公式</returns>
        public static bool ISFmlUnit(string Expression)
        {
            Expression = Expression.Replace(" ", "");
            Expression = Expression.Replace("\r\n", "");

            bool HaveRet = false;
            string[] symbol = new string[] { ",", "+", "*", "/", "%", "(", ")", "'", ":", ";", "?", "\"", "[", "]", "{", "}", "|", "&", "^", "$", "#", "!", "`", "~", "AND", "OR", "." };
            // After spaces are removed, the marker must open the text and no listed symbol may
            // appear. "-" is absent from this list while "." is present, so "@UNT_FMUL_a-b" passes
            // and "@UNT_FMUL_a.b" fails.
            if (Expression.IndexOf("@UNT_FMUL_") == 0)
            {
                if (GetFirstOffset(Expression, symbol) == -1)
                {
                    HaveRet = true;
                }
            }
            return HaveRet;
        }

        /// <summary>
        /// 检查是否是注释语句
        /// </summary>
        /// <param name="Expression">注释语句</param>
        /// <returns>true:是注释,false:不是注释</returns>
        public static bool ISConUnit(string Expression)
        {
            Expression = Expression.Replace(" ", "");
            Expression = Expression.Replace("\r\n", "");

            bool HaveRet = false;
            string[] symbol = new string[] { ",", "+", "*", "/", "%", "(", ")", "'", ":", ";", "?", "\"", "[", "]", "{", "}", "|", "&", "^", "$", "#", "!", "`", "~", "AND", "OR", "." };
            // Applies the same rules as ISFmlUnit, with the @UNT_CNDT_ marker.
            if (Expression.IndexOf("@UNT_CNDT_") == 0)
            {
                if (GetFirstOffset(Expression, symbol) == -1)
                {
                    HaveRet = true;
                }
            }
            return HaveRet;
        }

        /// <summary>
        /// 将计算公式的语句转化成ID
        /// </summary>
        /// <param name="Expression">计算公式的语句</param>
        /// <returns>ID</returns>
        public static string FmlUnitExpressionToID(string Expression)
        {
            // The marker is removed before underscores become hyphens; in the other order its own
            // underscores would change and it would no longer match. Example: "@UNT_FMUL_ab_cd"
            // gives "ab-cd".
            Expression = Expression.Replace("@UNT_FMUL_", "");
            Expression = Expression.Replace("_", "-");

            return Expression;
        }

        /// <summary>
        /// 将注释的语句转化成ID
        /// </summary>
        /// <param name="Expression">注释的语句</param>
        /// <returns>ID</returns>
        public static string ConUnitExpressionToID(string Expression)
        {
            // Same conversion as FmlUnitExpressionToID, for the @UNT_CNDT_ marker.
            Expression = Expression.Replace("@UNT_CNDT_", "");
            Expression = Expression.Replace("_", "-");

            return Expression;
        }

        /// <summary>
        /// 将计算公式的ID转化成表达式
        /// </summary>
        /// <param name="ID">计算公式的ID</param>
        /// <returns>表达式</returns>
        public static string FmlIDToFmlUnit(string ID)
        {
            // Reverse of FmlUnitExpressionToID, so "ab-cd" gives "@UNT_FMUL_ab_cd". An ID that
            // already contains underscores comes back with hyphens, because both characters map to
            // "_".
            ID = ID.Replace("-", "_");
            ID = "@UNT_FMUL_" + ID;

            return ID;
        }

        /// <summary>
        /// 将注释的ID转化成表达式
        /// </summary>
        /// <param name="ID">注释ID</param>
        /// <returns>表达式</returns>
        public static string ConIDToFmlUnit(string ID)
        {
            // Builds the @UNT_CNDT_ form, the reverse of ConUnitExpressionToID.
            ID = ID.Replace("-", "_");
            ID = "@UNT_CNDT_" + ID;

            return ID;
        }

        #region 解析系统方法

        #region 将表达式中的系统方法替换为其返回值

        /// <summary>
        /// 将表达式中的系统方法替换为其返回值
        /// </summary>
        /// <param name="Expression">表达式</param>
        /// <returns>替换为返回值的表达式</returns>
        public static string SysMthdReplace(string Expression,object[] Args)
        {
            // Calls are located once in the unchanged Expression, so every recorded offset refers
            // to that text.
            ParseHelpers GroupHelpers = GetSysMthods(Expression);

            if (GroupHelpers.Count > 0)
            {
                // Rows are sorted by OffSet descending so splicing runs right to left, and a
                // replacement of a different length never shifts a call still waiting. The Length
                // > 0 filter drops empty entries.
                DataRow[] Helpers_Tables = GroupHelpers.SerializeByDataSet.Tables[0].Select("Length>0", "OffSet DESC");

                for (int i = 0; i < Helpers_Tables.Length; i++)
                {
                    int OffSet = int.Parse(Helpers_Tables[i]["OffSet"].ToString());
                    int Length = int.Parse(Helpers_Tables[i]["Length"].ToString());
                    string SysMthd = Helpers_Tables[i]["OriginalValue"].ToString();

                    if (OffSet != -1 && Length != -1 && SysMthd != "")
                    {
                        string ReplaceValue = SysMthdItemReplace(SysMthd, Args);

                        // The text at the recorded place must still equal the call before it is
                        // replaced; otherwise the entry is skipped. Example: "a + @MTD_SYSM_Now()
                        // + 1" becomes "a + N/A + 1".
                        string textAtOffset = Expression.Substring(OffSet, Length);
                        if (textAtOffset == SysMthd)
                        {
                            string StartString = Expression.Substring(0, OffSet);
                            string EndString = Expression.Substring(OffSet + Length, Expression.Length - OffSet - Length);

                            Expression = StartString + ReplaceValue + EndString;
                        }
                    }
                }
            }

            return Expression;
        }

        #endregion

        #region 将系统方法转化为可执行的语句

        /// <summary>
        /// 获取系统方法的替换值，目前固定返回 N/A
        /// </summary>
        /// <param name="SysMthd">系统方法</param>
        /// <returns>替换值</returns>
        private static string SysMthdItemReplace(string SysMthd, object[] Args)
        {
            return "N/A";
        }
        #endregion

        #region 系统方法相关信息
        /// <summary>
        /// True when GetSysMthods records at least one call outside literals. Text with odd quotes
        /// gives false.
        /// </summary>
        public static bool HaveSysMethd(string Expression)
        {
            bool ReturnValue = false;

            ParseHelpers HelperArr = GetSysMthods(Expression);

            if (HelperArr.Count > 0)
            {
                ReturnValue = true;
            }

            return ReturnValue;
        }

        /// <summary>
        /// 表达式中系统方法的个数
        /// </summary>
        /// <param name="Expression">表达式</param>
        public static int GetSysMethdCount(string Expression)
        {
            // Counts only outermost calls, because a nested call is swallowed by the scan of its
            // enclosing call; "@MTD_SYSM_F(@MTD_SYSM_G())" gives 1.
            ParseHelpers HelperArr = GetSysMthods(Expression);
            return HelperArr.Count;
        }

        public static void SysMthdItemParase(string Expression, out string MthdName, out string TrueName, out string[] Args)
        {
            // Every output is set first, so an early return leaves empty names and an empty array.
            MthdName = "";
            TrueName = "";
            Args = new string[] { };

            Expression = Expression.Trim();

            bool HaveRet = HaveSysMethd(Expression);

            if (!HaveRet)
            {
                return;
            }

            // Only the first call is parsed. The expression is scanned twice, once in HaveSysMethd
            // and once here.
            ParseHelpers HelperArr = GetSysMthods(Expression);
            string TmpStr = HelperArr[0].OriginalValue;

            // The first ( and the first ) bound the arguments, so a nested call ends the list
            // early. The call must contain (, or Substring(0, -1) throws.
            int Offset = TmpStr.IndexOf(@"(");
            int Offset1 = TmpStr.IndexOf(@")");

            string Described = TmpStr.Substring(0, Offset);
            MthdName = Described;

            string Flag = "@MTD_SYSM_";
            int Index = Described.IndexOf(Flag);

            if (Index != -1)
            {
                // Example: "@MTD_SYSM_Add(1,2)" gives MthdName "@MTD_SYSM_Add", TrueName "Add" and
                // arguments "1" and "2". Arguments are not trimmed.
                TrueName = Described.Substring(Index + Flag.Length, Described.Length - Index - Flag.Length);
            }

            string strArgs = TmpStr.Substring(Offset + 1, Offset1 - Offset - 1);
            string[] ArgsArr = Cyroto.Common.Split.Spliter.SplitString(strArgs, ",");
            Args = ArgsArr;
        }

        /// <summary>
        /// Runs the full parse and keeps only the method name, marker included.
        /// </summary>
        public static string GetSysMthdItemLongName(string Expression)
        {
            string MthdName, TrueName;
            string[] Args;

            SysMthdItemParase(Expression, out MthdName, out TrueName, out Args);

            return MthdName;
        }

        public static string GetSysMthdItemTrueName(string Expression)
        {
            string MthdName, TrueName;
            string[] Args;

            SysMthdItemParase(Expression, out MthdName, out TrueName, out Args);

            return TrueName;
        }

        /// <summary>
        /// Runs the full parse and keeps only the untrimmed argument pieces.
        /// </summary>
        public static string[] GetSysMthdItemArgs(string Expression)
        {
            string MthdName, TrueName;
            string[] Args;

            SysMthdItemParase(Expression, out MthdName, out TrueName, out Args);

            return Args;
        }

        #endregion

        #endregion

        #region 判断表达式里是否有Excel单元格表达式

        /// <summary>
        /// 单元格的表达式是否存在
        /// </summary>
        /// <param name="Expression">表达式</param>
        /// <returns>单元格的表达式是否存在</returns>
        public static bool HaveCellLabel(string Expression)
        {
            // Looks for a token of the form R{digits}C{digits} after operators have been turned
            // into spaces.
            Expression = Expression.ToUpper();

            string[] symbol = new string[] { ",", "+", "*", "/", "%", "(", ")", "'", ":", ";", "?", "\"", "{", "}", "|", "&", "^", "$", "#", "!", "`", "~", " AND ", " OR " };
            string NewExpress = Expression;
            for (int i = 0; i < symbol.Length; i++)
            {
                NewExpress = NewExpress.Replace(symbol[i], " ");
            }
            // "-", "[" and "]" are deleted rather than replaced by spaces, so the relative form
            // R[-1]C[2] reads as R1C2 and counts as a cell.
            symbol = new string[] { "-", "[", "]" };
            for (int i = 0; i < symbol.Length; i++)
            {
                NewExpress = NewExpress.Replace(symbol[i], "");
            }

            bool HaveRet = false;
            string[] Args = Cyroto.Common.Split.Spliter.SplitString(NewExpress, " ");
            for (int i = 0; i < Args.Length; i++)
            {
                string arg = Args[i];
                arg = arg.Trim();
                if (arg != "")
                {
                    arg = arg.ToUpper();
                }
                int RIndex = arg.IndexOf("R");
                int CIndex = arg.IndexOf("C");

                // A token must start with R and contain a C later. Words such as ROUND have no C
                // and are skipped.
                if (RIndex != 0 || CIndex == -1)
                {
                    continue;
                }

                // Text between the first R and the first C is the row, and text after the C is the
                // column. Both must be non-empty.
                string tmpR = arg.Substring(RIndex + 1, CIndex - RIndex - 1);
                string tmpC = arg.Substring(CIndex + 1, arg.Length - CIndex - 1);

                if (tmpR == "" || tmpC == "")
                {
                    continue;
                }

                bool HaveR = true;
                bool HaveC = true;

                for (int j = 0; j < tmpR.Length; j++)
                {
                    string tmpstr = tmpR.Substring(j, 1);
                    byte tmpByte = (byte)tmpstr.ToCharArray()[0];

                    int Dh = (int)tmpByte;
                    // 48 to 57 are the ASCII codes of '0' to '9'; any other character clears the
                    // flag.
                    if (Dh < 48 || Dh > 57)
                    {
                        HaveR = false;
                    }
                }
                for (int j = 0; j < tmpC.Length; j++)
                {
                    string tmpstr = tmpC.Substring(j, 1);
                    byte tmpByte = (byte)tmpstr.ToCharArray()[0];

                    int Dh = (int)tmpByte;
                    if (Dh < 48 || Dh > 57)
                    {
                        HaveC = false;
                    }
                }

                // Example: "R[-1]C[2]+5" becomes "R1C2 5", and its first token makes the result
                // true.
                if (HaveR && HaveC)
                {
                    HaveRet = true;
                    break;
                }
            }

            return HaveRet;
        }

        #endregion

        /// <summary>
        /// 将表达式中的单元格相对位置转化为绝对位置
        /// </summary>
        /// <param name="CellR1C1">单元格表达式</param>
        /// <param name="row">当前行</param>
        /// <param name="col">当前列</param>
        /// <returns>单元格绝对位置</returns>
        public static string GetAbsoluteCell(string CellR1C1, int row, int col)
        {
            string CellR = CellR1C1;
            string strReturn = "";

            string Src = CellR;

            int Bracket = Src.IndexOf("[");

            // Text without "[" has no relative part and is returned as given.
            if (Bracket == -1)
            {
                strReturn += Src;
            }
            else
            {
                string UL = Src.ToUpper();
                int RIndex = UL.IndexOf("R");
                int CIndex = UL.IndexOf("C");

                // If R or C is missing, in either case, the result is an empty string.
                if (RIndex == -1 || CIndex == -1)
                {
                    return "";
                }

                Stack TmpStr = new Stack();

                string RowOrColStr = "";
                bool HaveLeftBracket = false;
                bool HaveRightBracket = false;
                bool IsRow_Or_Col = false; //true:R,false:C

                // Walks the text once. R or C sets which axis a bracket belongs to, characters
                // inside brackets are stacked as the offset, and characters outside brackets are
                // copied as absolute parts.
                for (int i = 0; i < Src.Length; i++)
                {
                    string c = Src.Substring(i, 1);

                    if (c.ToUpper() == "[")
                    {
                        HaveLeftBracket = true;
                        HaveRightBracket = false;
                    }
                    else if (c.ToUpper() == "]")
                    {
                        HaveLeftBracket = false;
                        HaveRightBracket = true;
                    }
                    else if (c.ToUpper() == "R")
                    {
                        IsRow_Or_Col = true;
                        RowOrColStr = RowOrColStr + c;
                    }
                    else if (c.ToUpper() == "C")
                    {
                        IsRow_Or_Col = false;
                        RowOrColStr = RowOrColStr + c;
                    }
                    else
                    {
                        if (!(HaveLeftBracket || HaveRightBracket))
                        {
                            RowOrColStr = RowOrColStr + c;
                        }
                    }

                    // On "]" the stacked offset is parsed and added to the current position plus
                    // one; int.Parse throws on an offset that is not an integer. Example:
                    // "R[-1]C2" with row 5 and col 3 gives 5 + (-1 + 1) = 5 and the result "R5C2".
                    if (HaveRightBracket)
                    {
                        string value = "";
                        int count1 = TmpStr.Count;
                        for (int j = 0; j < count1; j++)
                        {
                            value = TmpStr.Pop().ToString() + value;
                        }

                        if (IsRow_Or_Col)
                        {
                            int R1C1 = int.Parse(value);
                            // The +1 pairs with GetCellRowCol subtracting 1, so "R[0]C[0]" at row
                            // r and col c converts to a cell that GetCellRowCol reads back as r
                            // and c.
                            int R1C11 = row + (R1C1 + 1);

                            RowOrColStr = RowOrColStr + R1C11.ToString();
                        }
                        else
                        {
                            int R1C1 = int.Parse(value);
                            int R1C11 = col + (R1C1 + 1);

                            RowOrColStr = RowOrColStr + R1C11.ToString();

                        }
                        TmpStr.Clear();

                        HaveLeftBracket = false;
                        HaveRightBracket = false;
                    }

                    // The "[" itself is excluded, and "]" never gets here, because it clears
                    // HaveLeftBracket.
                    if (HaveLeftBracket && c != "[")
                    {
                        TmpStr.Push(c);
                    }


                }

                strReturn += RowOrColStr;
            }

            return strReturn;
        }

        /// <summary>
        /// 计算R1C1格式的行列值，如R2C1，行为2，列为1，返回值均减1
        /// </summary>
        /// <param name="CellR1C1">单元格</param>
        /// <param name="row">行</param>
        /// <param name="col">列</param>
        public static void GetCellRowCol(string CellR1C1, out int row, out int col)
        {
            // R and C are matched case-sensitively, and R must come before C. Digits between them
            // are the row and digits after C are the column. Example: "R2C1" gives row 1 and col
            // 0.
            int RIndex = CellR1C1.IndexOf("R");
            int CIndex = CellR1C1.IndexOf("C");

            string tmpR = CellR1C1.Substring(RIndex + 1, CIndex - RIndex - 1);
            string tmpC = CellR1C1.Substring(CIndex + 1, CellR1C1.Length - CIndex - 1);

            // Int32.Parse throws FormatException when the text is not an integer, as with an
            // unconverted "R[-1]C1".
            row = Int32.Parse(tmpR);
            col = Int32.Parse(tmpC);

            row = row - 1;
            col = col - 1;
        }
    }
}
