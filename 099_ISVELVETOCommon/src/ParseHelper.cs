//命名空间
namespace IS.VELVETO.Common
{
    /// <summary>
    /// 解析获取的markers位置
    /// </summary>
    public class ParseHelper
    {
        #region 变量声明
        /// <summary>
        /// OffSet and Length start at -1 rather than 0. A marker whose position was never assigned
        /// therefore reads back as -1 after a round trip through ParseHelpers, whose indexer parses
        /// the stored number.
        /// </summary>
        private int _OffSet = -1;
        private int _Length = -1;
        /// <summary>
        /// The text fields start as empty strings, not null. ParseHelpers.Add can copy them into
        /// rows directly, and ToString returns "" for a marker whose current value was never set.
        /// </summary>
        private string _OriginalValue = "";
        private string _CurrentValue = "";
        private string _KeyWord = "";
        /// <summary>
        /// EndSymbol starts as an empty array, not null. ParseHelpers stores the array object in a
        /// String[] column and casts it back on read.
        /// </summary>
        private string[] _EndSymbol = new string[0];
        private string _Flag = "";
        private string _TypeFlag = "";
        private string _ID = "";
        #endregion
        #region 构造
        #endregion
        #region 私有方法
        #endregion
        #region 事件
        #endregion
        #region 属性

        /// <summary>
        /// No setter in this class checks its value. Negative offsets, or lengths past the end of
        /// the text, are stored exactly as given.
        /// </summary>
        public int OffSet
        {
            set
            {
                _OffSet = value;
            }

            get
            {
                return _OffSet;
            }
        }



        public int Length
        {
            set
            {
                _Length = value;
            }

            get
            {
                return _Length;
            }
        }



        public string OriginalValue
        {
            set
            {

                _OriginalValue = value;
            }

            get
            {
                return _OriginalValue;
            }
        }



        /// <summary>
        /// CurrentValue is kept apart from OriginalValue, so a marker can carry changed text while
        /// still holding what it started with.
        /// </summary>
        public string CurrentValue
        {
            set
            {
                _CurrentValue = value;
            }

            get
            {
                return _CurrentValue;
            }
        }



        public string KeyWord
        {
            set
            {

                _KeyWord = value;
            }

            get
            {
                return _KeyWord;
            }
        }



        public string[] EndSymbol
        {
            set
            {
                _EndSymbol = value;
            }

            get
            {
                return _EndSymbol;
            }
        }

        /// <summary>
        /// Flag, TypeFlag and ID are free strings. ParseHelpers copies them to and from rows
        /// unchanged.
        /// </summary>
        public string Flag
        {
            set
            {
                _Flag = value;
            }

            get
            {
                return _Flag;
            }
        }



        public string TypeFlag
        {
            set
            {
                _TypeFlag = value;
            }

            get
            {
                return _TypeFlag;
            }
        }



        public string ID
        {
            set
            {
                _ID = value;
            }

            get
            {
                return _ID;
            }
        }

        #endregion
        #region 方法
        /// <summary>
        /// Showing a marker shows its current text, not OriginalValue, and gives "" when the
        /// current value was never set.
        /// </summary>
        public override string ToString()
        {
            return _CurrentValue;
        }
        #endregion
    }
}
