/*
 * Describes one designed form field by extending a report item with its table name, id, code,
 * column name, storage and display types, length and decimals, description, nullability, value
 * source, sample, business visibility and edit rights, four formulas, display order and two
 * header/data-zone flags. Serialize and Deserialize replace the base versions. They carry every
 * one of these properties, plus the inherited report keys, through a single key/value structure
 * built by NormUtility, so an instance can be saved as XML and restored from it. The class also
 * implements INormTager, the type that NormTableStruct keeps in its field dictionaries.
 */
using System;
using System.Data;
using Cyroto.Common.Encoder;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// NormTager 的摘要说明。
    /// </summary>
    [Serializable]
    public class NormTager : RPTTager, INormTager
    {
        /// <summary>
        /// Leaves every field at its declared default: empty strings, NULLABLE "NULL", COLLENGHT
        /// and DECIMALLEN -1, CANBIZSEE and CANBIZEDIT 1, and COLORDER, HAVEHEADER and HAVEDATAZONE
        /// 0.
        /// </summary>
        public NormTager()
        {
        }

        #region 字段系列

        /// <summary>
        /// 表名
        /// </summary>
        private string _TABLENAME = "";
        /// <summary>
        /// 表名
        /// </summary>
        public string TABLENAME
        {
            set
            {
                // Stored as given. TABLENAME is the first key that Deserialize requires to be
                // present.
                this._TABLENAME = value;
            }
            get
            {
                return this._TABLENAME;
            }
        }
        /// <summary>
        /// 该元素的唯一ID
        /// </summary>
        private string _ID = "";
        /// <summary>
        /// 该元素的唯一ID
        /// </summary>
        public string ID
        {
            set
            {
                this._ID = value;
            }
            get
            {
                return this._ID;
            }
        }
        /// <summary>
        /// 该字段的编码 celid
        /// </summary>
        private string _CODE = "";
        /// <summary>
        /// 该字段的编码
        /// </summary>
        public string CODE
        {
            set
            {
                this._CODE = value;
            }
            get
            {
                return this._CODE;
            }
        }
        /// <summary>
        /// 字段名
        /// </summary>
        private string _COLNAME = "";
        /// <summary>
        /// 字段名
        /// </summary>
        public string COLNAME
        {
            set
            {
                this._COLNAME = value;
            }
            get
            {
                return this._COLNAME;
            }
        }
        /// <summary>
        /// 类型
        /// </summary>
        private string _COLTYPE = "";
        /// <summary>
        /// 类型
        /// </summary>
        public string COLTYPE
        {
            set
            {
                this._COLTYPE = value;
            }
            get
            {
                return this._COLTYPE;
            }
        }
        /// <summary>
        /// 当前元素在UI上显示使用的数据类型：整数，小数，二元字符，时间，
        ///标志，引用系列（引用 多值引用 枚举 树型过滤引用 地点引用 人员 部门）,关键字引用
        /// 大文本，大图文本对，扩展数据1,扩展数据2,扩展数据3,扩展数据4
        /// </summary>
        private string _DISPTYPE = "";
        /// <summary>
        /// DispType
        /// </summary>
        public string DISPTYPE
        {
            set
            {
                this._DISPTYPE = value;
            }
            get
            {
                return this._DISPTYPE;
            }
        }
        /// <summary>
        /// 长度
        /// </summary>
        private int _COLLENGHT = -1;
        /// <summary>
        /// 长度
        /// </summary>
        public int COLLENGHT
        {
            // Stored as given, with no range check, including the -1 it starts with. Serialize and
            // Deserialize carry it as an int.
            set
            {
                this._COLLENGHT = value;
            }
            get
            {
                return this._COLLENGHT;
            }
        }
        /// <summary>
        /// 小数长度
        /// </summary>
        private int _DECIMALLEN = -1;
        /// <summary>
        /// 小数长度
        /// </summary>
        public int DECIMALLEN
        {
            set
            {
                this._DECIMALLEN = value;
            }
            get
            {
                return this._DECIMALLEN;
            }
        }
        /// <summary>
        /// 中文描述(单元格显示中文描述 ，在此之外的部分，显示中文目录)
        /// </summary>
        private string _DESCRIPTION = "";
        /// <summary>
        /// 中文描述
        /// </summary>
        public string DESCRIPTION
        {
            set
            {
                this._DESCRIPTION = value;
            }
            get
            {
                return this._DESCRIPTION;
            }
        }
        /// <summary>
        /// 0 notnull 1 ''(空值) NULL
        /// </summary>
        private string _NULLABLE = "NULL";
        /// <summary>
        /// NULLABLE 取值最好为空。
        /// </summary>
        public string NULLABLE
        {
            set
            {
                this._NULLABLE = value;
            }
            get
            {
                return this._NULLABLE;
            }
        }
        /// <summary>
        /// 默认取值方式(直接得到，计算得到，输入得到，选择得到，根据前面字段得到，外系统得到（队列 xml 等）,事件过程，服务返回等等
        ///显示时显示为 不同的颜色与字体 和其他修饰)
        /// </summary>
        private string _OPENTYPE = "";
        /// <summary>
        /// OPENTYPE
        /// </summary>
        public string OPENTYPE
        {
            set
            {
                this._OPENTYPE = value;
            }
            get
            {
                return this._OPENTYPE;
            }
        }
        /// <summary>
        /// 范例(测试使用 Example )
        /// </summary>
        private string _DEMOS = "";
        /// <summary>
        /// 范例
        /// </summary>
        public string DEMOS
        {
            set
            {
                this._DEMOS = value;
            }
            get
            {
                return this._DEMOS;
            }
        }
        /// <summary>
        /// 业务人员可见
        /// </summary>
        private int _CANBIZSEE = 1;
        /// <summary>
        /// 业务人员可见
        /// </summary>
        public int CANBIZSEE
        {
            set
            {
                this._CANBIZSEE = value;
            }
            get
            {
                return this._CANBIZSEE;
            }
        }
        /// <summary>
        /// 业务人员可编辑
        /// </summary>
        private int _CANBIZEDIT = 1;
        /// <summary>
        /// 业务人员可编辑
        /// </summary>
        public int CANBIZEDIT
        {
            set
            {
                this._CANBIZEDIT = value;
            }
            get
            {
                return this._CANBIZEDIT;
            }
        }
        /// <summary>
        /// 获得字段值的公式
        /// </summary>
        private string _CODEFML = "";
        /// <summary>
        /// 获得字段值的公式
        /// </summary>
        public string CODEFML
        {
            set
            {
                this._CODEFML = value;
            }
            get
            {
                return this._CODEFML;
            }
        }
        /// <summary>
        /// 转换在UI上显示公式
        /// </summary>
        private string _COMPUTEFML = "";
        /// <summary>
        /// 转换在UI上显示公式
        /// </summary>
        public string COMPUTEFML
        {
            set
            {
                this._COMPUTEFML = value;
            }
            get
            {
                return this._COMPUTEFML;
            }
        }
        /// <summary>
        /// 输入验证公式
        /// </summary>
        private string _VERIFYFML = "";
        /// <summary>
        /// 输入验证公式
        /// </summary>
        public string VERIFYFML
        {
            set
            {
                this._VERIFYFML = value;
            }
            get
            {
                return this._VERIFYFML;
            }
        }
        /// <summary>
        /// 引用公式
        /// </summary>
        private string _REFFML = "";
        /// <summary>
        /// 引用公式
        /// </summary>
        public string REFFML
        {
            set
            {
                this._REFFML = value;
            }
            get
            {
                return this._REFFML;
            }
        }
        /// <summary>
        /// 字段显示顺序
        /// </summary>
        private int _COLORDER = 0;
        /// <summary>
        /// 字段显示顺序
        /// </summary>
        public int COLORDER
        {
            // Stored as given, starting at 0. Negative and repeated values are not rejected here.
            set
            {
                this._COLORDER = value;
            }
            get
            {
                return this._COLORDER;
            }
        }
        #endregion

        /// <summary>
        /// Does not call the base Serialize. It writes the eight RPTTager keys itself and then adds
        /// the column keys and the two flags, all into one structure. A NormTager's XML is
        /// therefore a superset of an RPTTager's, and any property added to the base class has to
        /// be added here as well.
        /// </summary>
        public override string Serialize()
        {
            DataSet ds = NormUtility.GetNormColumnStruct();
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "TypeFlag", "VALUE", TypeFlag);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "Value", "VALUE", Value);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "Order", "VALUE", Order);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "Group", "VALUE", Group);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "Content", "VALUE", Content);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "Condition", "VALUE", this.Condition);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "X", "VALUE", X.ToString());
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "Y", "VALUE", Y.ToString());
            // The column properties follow from here. The integer ones are handed to SetProperty
            // as int values, not as strings the way X and Y are.
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "TABLENAME", "VALUE", TABLENAME);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "ID", "VALUE", ID);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "CODE", "VALUE", CODE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "COLNAME", "VALUE", COLNAME);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "COLTYPE", "VALUE", COLTYPE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "DISPTYPE", "VALUE", DISPTYPE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "COLLENGHT", "VALUE", COLLENGHT);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "DECIMALLEN", "VALUE", DECIMALLEN);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "DESCRIPTION", "VALUE", DESCRIPTION);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "NULLABLE", "VALUE", NULLABLE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "OPENTYPE", "VALUE", OPENTYPE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "DEMOS", "VALUE", DEMOS);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "CANBIZEDIT", "VALUE", CANBIZEDIT);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "CANBIZSEE", "VALUE", CANBIZSEE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "CODEFML", "VALUE", CODEFML);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "COMPUTEFML", "VALUE", COMPUTEFML);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "VERIFYFML", "VALUE", VERIFYFML);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REFFML", "VALUE", REFFML);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "COLORDER", "VALUE", COLORDER);
            // HAVEHEADER and HAVEDATAZONE are written last. Deserialize reads them first and skips
            // them when the lookup yields null, so XML without them still loads and both flags
            // keep their current values.
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "HAVEHEADER", "VALUE", HAVEHEADER);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "HAVEDATAZONE", "VALUE", HAVEDATAZONE);
            return NormUtility.Serialize(ds);
        }

        /// <summary>
        /// Reads the keys that Serialize writes, with three levels of tolerance. The two flags fall
        /// back to 0 on non-numeric text. The RPTTager keys are skipped when the lookup yields
        /// null. The column keys from TABLENAME on must be present. Properties are assigned in
        /// order, so a failure partway leaves the earlier ones updated and the later ones at their
        /// old values.
        /// </summary>
        public override void Deserialize(string Xml)
        {
            DataSet ds = NormUtility.DeSerializeNormColumn(Xml);

            // TypeFlag is cleared first, so when no TypeFlag entry is found the object ends with
            // an empty flag rather than the one it held before. The other base keys keep their
            // previous values in that case.
            TypeFlag = "";

            object v = new object();
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "HAVEHEADER", "VALUE");
            // A null lookup leaves HAVEHEADER untouched. A value that is present but not numeric,
            // such as an empty string, sets it to 0, while "1" sets it to 1.
            if (v != null)
            {
                int i;
                bool h = int.TryParse(v.ToString(), out i);
                if (h)
                {
                    HAVEHEADER = i;
                }
                else
                {
                    HAVEHEADER = 0;
                }
            }

            // Follows the same rules as HAVEHEADER: null keeps the current value and unparsable
            // text gives 0.
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "HAVEDATAZONE", "VALUE");
            if (v != null)
            {
                int i;
                bool h = int.TryParse(v.ToString(), out i);
                if (h)
                {
                    HAVEDATAZONE = i;
                }
                else
                {
                    HAVEDATAZONE = 0;
                }
            }

            // Each base key is applied only when the lookup returns non-null, so XML written
            // without that key keeps the property's current value.
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "TypeFlag", "VALUE");
            if (v != null)
            {
                TypeFlag = v.ToString();
            }
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "Value", "VALUE");
            if (v != null)
            {
                Value = v.ToString();
            }
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "Order", "VALUE");
            if (v != null)
            {
                Order = v.ToString();
            }
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "Group", "VALUE");
            if (v != null)
            {
                Group = v.ToString();
            }
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "Content", "VALUE");
            if (v != null)
            {
                Content = v.ToString();
            }
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "Condition", "VALUE");
            if (v != null)
            {
                this.Condition = v.ToString();
            }
            // X and Y are parsed inside empty catch blocks, so text such as "" or "abc" keeps the
            // previous coordinate (initially -1) instead of throwing.
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "X", "VALUE");
            try
            {
                if (v != null)
                {
                    X = int.Parse(v.ToString());
                }
            }
            catch { }
            v = DataSetCoder.GetProperty(ds, 0, "NAME", "Y", "VALUE");
            try
            {
                if (v != null)
                {
                    Y = int.Parse(v.ToString());
                }
            }
            catch { }
            // From here on each value is used without a null check, and the five integer keys go
            // through int.Parse. The XML must therefore carry every column key, and COLLENGHT,
            // DECIMALLEN, CANBIZEDIT, CANBIZSEE and COLORDER must hold whole-number text, or this
            // method throws.
            TABLENAME = DataSetCoder.GetProperty(ds, 0, "NAME", "TABLENAME", "VALUE").ToString();
            ID = DataSetCoder.GetProperty(ds, 0, "NAME", "ID", "VALUE").ToString();
            CODE = DataSetCoder.GetProperty(ds, 0, "NAME", "CODE", "VALUE").ToString();
            COLNAME = DataSetCoder.GetProperty(ds, 0, "NAME", "COLNAME", "VALUE").ToString();
            COLTYPE = DataSetCoder.GetProperty(ds, 0, "NAME", "COLTYPE", "VALUE").ToString();
            DISPTYPE = DataSetCoder.GetProperty(ds, 0, "NAME", "DISPTYPE", "VALUE").ToString();
            // COLLENGHT and DECIMALLEN accept any int, including the -1 they start with.
            COLLENGHT = int.Parse(DataSetCoder.GetProperty(ds, 0, "NAME", "COLLENGHT", "VALUE").ToString());
            DECIMALLEN = int.Parse(DataSetCoder.GetProperty(ds, 0, "NAME", "DECIMALLEN", "VALUE").ToString());
            DESCRIPTION = DataSetCoder.GetProperty(ds, 0, "NAME", "DESCRIPTION", "VALUE").ToString();
            NULLABLE = DataSetCoder.GetProperty(ds, 0, "NAME", "NULLABLE", "VALUE").ToString();
            OPENTYPE = DataSetCoder.GetProperty(ds, 0, "NAME", "OPENTYPE", "VALUE").ToString();
            DEMOS = DataSetCoder.GetProperty(ds, 0, "NAME", "DEMOS", "VALUE").ToString();
            CANBIZEDIT = int.Parse(DataSetCoder.GetProperty(ds, 0, "NAME", "CANBIZEDIT", "VALUE").ToString());
            CANBIZSEE = int.Parse(DataSetCoder.GetProperty(ds, 0, "NAME", "CANBIZSEE", "VALUE").ToString());
            CODEFML = DataSetCoder.GetProperty(ds, 0, "NAME", "CODEFML", "VALUE").ToString();
            COMPUTEFML = DataSetCoder.GetProperty(ds, 0, "NAME", "COMPUTEFML", "VALUE").ToString();
            VERIFYFML = DataSetCoder.GetProperty(ds, 0, "NAME", "VERIFYFML", "VALUE").ToString();
            REFFML = DataSetCoder.GetProperty(ds, 0, "NAME", "REFFML", "VALUE").ToString();
            COLORDER = int.Parse(DataSetCoder.GetProperty(ds, 0, "NAME", "COLORDER", "VALUE").ToString());

        }

        /// <summary>
        /// 表头
        /// </summary>
        private int _HAVEHEADER = 0;

        /// <summary>
        /// Stored as an int rather than a bool, so any whole number round-trips through Serialize
        /// and Deserialize. Nothing in this class restricts it to 0 or 1.
        /// </summary>
        public int HAVEHEADER
        {
            set
            {
                this._HAVEHEADER = value;
            }
            get
            {
                return this._HAVEHEADER;
            }
        }
        /// <summary>
        /// 表体无键值
        /// </summary>
        private int _HAVEDATAZONE = 0;

        /// <summary>
        /// Same storage and round-trip behaviour as HAVEHEADER, starting at 0.
        /// </summary>
        public int HAVEDATAZONE
        {
            set
            {
                this._HAVEDATAZONE = value;
            }
            get
            {
                return this._HAVEDATAZONE;
            }
        }
    }
}
