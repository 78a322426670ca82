/*
 * Calculation functions for FarPoint Spread's CalcEngine, all built on one base class. DnsFormular
 * extends FunctionInfo with per-instance context (sheet, cell control, GUID, sender, a parameter
 * table and a free extra property). It accepts references, missing arguments and errors at every
 * argument position, so subclasses receive CalcReference objects and read cells themselves.
 * NumModify rounds a number through Modifysor.ModifyNum. Hellor and AllowanceCount query
 * qualification prices for the person named in a cell and combine them. The remaining functions
 * return login details or the current date and time as text.
 */
using System;
using System.Collections;
using System.Data;
using FarPoint.Win.Spread;
using FarPoint.CalcEngine;
using Cyroto.Client.BizUI;

namespace Cyroto.Client
{/// <summary>
    /// 公式基类
    /// </summary>
    public class DnsFormular : FunctionInfo
    {
        #region 无痛公式特性
        private SheetView _Sheet;
        private CellControl _Cell;
        /// <summary>
        /// Each instance gets its own Guid string. BaseFormular uses it as the key into the shared
        /// custom cache, so two instances share an entry only when GUID is set to the same value.
        /// </summary>
        private string _GUID = Guid.NewGuid().ToString();
        private object _Sender = null;
        /// <summary>
        /// Created empty for each instance; the setter replaces the table outright, so whatever is
        /// assigned, null included, is what readers get.
        /// </summary>
        private Hashtable _CustomerParameters = new Hashtable();
        private object _ExtentProperty;
        public SheetView Sheet
        {
            get { return _Sheet; }
            set { _Sheet = value; }
        }

        public CellControl Cell
        {
            get { return _Cell; }
            set { _Cell = value; }
        }

        public string GUID
        {
            get { return this._GUID; }
            set { this._GUID = value; }
        }

        public object Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }

        public Hashtable CustomerParameters
        {
            get { return _CustomerParameters; }
            set { _CustomerParameters = value; }
        }

        public object ExtentProperty
        {
            get { return _ExtentProperty; }
            set { _ExtentProperty = value; }
        }
        #endregion

        /// <summary>
        /// Reports the name "Hello", which Hellor below also returns.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Hello";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The defaults allow 0 to 255 arguments, with Evaluate returning ""; subclasses narrow the
        /// range and supply the real result.
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 255;
            }
        }

        public override object Evaluate(object[] args)
        {
            return "";
        }

        /// <summary>
        /// i是参数的位置，第一个参数表示为0
        /// </summary>
        /// <remarks>
        /// 你可以重写该函数，如果某些参数不需要使用引用(如直接输入的数字和字符串)时，
        /// 需返回false。
        /// </remarks>
        /// <param name="i"></param>
        /// <returns></returns>
        public override bool AcceptsReference(int i)
        {
            // Returning true for every position makes the engine pass cell references as
            // CalcReference objects rather than resolved values. That is why the subclasses cast
            // args[0] and call GetValue themselves.
            return true;
        }

        public override bool AcceptsMissingArgument(int i)
        {
            // Missing and error arguments are also let through to Evaluate at every position, so
            // each subclass copes with them by catching exceptions.
            return true;
        }

        public override bool AcceptsError(int i)
        {
            return true;
        }
    }
    /// <summary>
    /// 数字精度公式基类
    /// </summary>
    public class NumModify : DnsFormular
    {
        /// <summary>
        /// Takes a value, a precision and a multiple. All three are read without checking the
        /// count, so calls with fewer than three arguments end in the DBNull result.
        /// </summary>
        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override string Name
        {
            get
            {
                return "NumModify";
            }
        }

        public override object Evaluate(object[] args)
        {
            double OriginalNum = 0;
            int PrecisionLen;
            string MuliStr;

            string preulstr = "";

            try
            {

                object originalValue = null;
                try
                {
                    // A plain number or numeric text converts directly. If that conversion throws,
                    // args[0] is treated as a CalcReference and the cell value at its row and
                    // column is used instead.
                    originalValue = CalcConvert.ToDouble(args[0]);

                }
                catch
                {
                    CalcReference cr = (CalcReference)args[0];
                    originalValue = cr.GetValue(cr.Row, cr.Column);
                }


                if (originalValue != null)
                {
                    // A null cell leaves OriginalNum at 0; text that is not numeric throws and
                    // yields DBNull.
                    OriginalNum = System.Convert.ToDouble(originalValue.ToString());
                }


                // The precision follows Modifysor.ModifyNum: 0 rounds to units, 2 to hundreds, and
                // -2 to two decimals.
                PrecisionLen = CalcConvert.ToInt(args[1]);
                MuliStr = CalcConvert.ToString(args[2]);

                // The multiple must be exactly "0", "0.2" or "0.5", giving steps of 1, 2 or 5
                // times the precision unit. With precision -1, "0.5" rounds to steps of 0.5 and
                // "0.2" to steps of 0.2. Any other text matches no case and returns "".
                switch (MuliStr)
                {
                    case "0":
                        preulstr = Modifysor.ModifyNum(OriginalNum, PrecisionLen, Modifysor.PrecisionMultiple.M1).Trim();
                        break;
                    case "0.2":
                        preulstr = Modifysor.ModifyNum(OriginalNum, PrecisionLen, Modifysor.PrecisionMultiple.M02).Trim();
                        break;
                    case "0.5":
                        preulstr = Modifysor.ModifyNum(OriginalNum, PrecisionLen, Modifysor.PrecisionMultiple.M05).Trim();
                        break;
                }

                return preulstr;
            }
            catch (Exception)
            {
                // Any failure is returned as DBNull.Value rather than text, unlike the "!ERROR"
                // strings ModifyNum itself can return.
                return DBNull.Value;
            }
        }
    }
    /// <summary>
    /// 享受补助工龄
    /// </summary>
    public class Hellor : DnsFormular
    {

        public Hellor()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "Hello";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        public override object Evaluate(object[] args)
        {
            object result = null;


            string personName = "";
            decimal allowance = 0;

            try
            {

                // The first argument must be a cell reference holding the person's name; anything
                // else throws and returns -1.
                CalcReference cr = (CalcReference)args[0];
                try
                {
                    // A null cell value makes ToString throw, and the inner catch turns that into
                    // -1.
                    personName += cr.GetValue(cr.Row, cr.Column).ToString();
                    //这里封装了一个客户端调用服务器端的SQL BO。这个BO方法，返回Datatable类型的数据结果集
                    string query = "select BIZ_OTH_QUALIFICATION.QUALPRICE from BIZ_PSN_SPVSQUALINFO,BIZ_OTH_QUALIFICATION where BIZ_PSN_SPVSQUALINFO.NAME = '" + personName.Replace("'", "''") + "' and BIZ_OTH_QUALIFICATION.QUALCODE = BIZ_PSN_SPVSQUALINFO.QUALNAME Order by BIZ_PSN_SPVSQUALINFO.RECNUM DESC";

                    // The name is embedded as a literal with its quotes doubled. Rows come ordered
                    // by record number descending, so the latest qualification is first, and the
                    // service returns them as a DataTable.
                    result = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", query);

                    // A null result skips the summing and returns 0.
                    if (result != null)
                    {
                        System.Data.DataTable dt = (System.Data.DataTable)result;
                        if (dt.Rows.Count > 0)
                        {
                            // The first row counts in full and every later row at half, e.g.
                            // prices 100, 60 and 40 give 100 + 30 + 20 = 150. A null or
                            // non-numeric price makes decimal.Parse throw and returns -1.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (i == 0)
                                {
                                    allowance = decimal.Parse(dt.Rows[0][0].ToString());
                                }
                                else
                                {
                                    allowance = allowance + decimal.Parse(dt.Rows[i][0].ToString()) / 2;
                                }

                            }
                        }else
                        {
                            // No matching rows returns -1, the same value as any error.
                            return -1;
                        }
                    }
                }
                catch
                {
                    return -1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return allowance;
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

    /// <summary>
    /// 技能补贴合计
    /// </summary>
    public class AllowanceCount : DnsFormular
    {
        public AllowanceCount()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "AllowanceCount";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        public override object Evaluate(object[] args)
        {

            object result = null;


            string personName = "";
            decimal allowance = 0;

            try
            {

                CalcReference cr = (CalcReference)args[0];
                try
                {
                    personName += cr.GetValue(cr.Row, cr.Column).ToString();
                    //这里封装了一个客户端调用服务器端的SQL BO。这个BO方法，返回Datatable类型的数据结果集
                    string query = "select BIZ_OTH_QUALIFICATION.QUALPRICE from BIZ_PSN_SPVSQUALINFO,BIZ_OTH_QUALIFICATION where BIZ_PSN_SPVSQUALINFO.NAME = '" + personName.Replace("'", "''") + "' and BIZ_OTH_QUALIFICATION.QUALCODE = BIZ_PSN_SPVSQUALINFO.QUALNAME Order by BIZ_OTH_QUALIFICATION.QUALPRICE DESC";

                    // Same query as Hellor, except rows are ordered by price descending, so the
                    // highest price is the one counted in full. Prices 40, 100 and 60 arrive as
                    // 100, 60, 40 and total 150.
                    result = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", query);

                    if (result != null)
                    {
                        System.Data.DataTable dt = (System.Data.DataTable)result;
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (i == 0)
                                {
                                    allowance = decimal.Parse(dt.Rows[0][0].ToString());
                                }
                                else
                                {
                                    allowance = allowance + decimal.Parse(dt.Rows[i][0].ToString()) / 2;
                                }

                            }
                        }else
                        {
                            // No rows yields 0, and a null result also leaves 0.
                            return 0;
                        }
                    }
                }
                catch
                {
                    // Errors here return "", so depending on the path the result is a decimal, an
                    // int or a string.
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
            return allowance;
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

    /// <summary>
    /// UserName()返回已登录用户的标识
    /// </summary>
    public class UserName : DnsFormular
    {
        public UserName()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "UserName";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 0;
            }
        }

        public override int MaxArgs
        {
            get
            {
                // No arguments are allowed, and Evaluate never reads args.
                return 0;
            }
        }

        public override object Evaluate(object[] args)
        {

            // Reads the login cache at each evaluation, so the value follows whoever is logged in
            // when the cell recalculates.
            return Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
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

    /// <summary>
    /// UserTrueName()返回已登录用户的名称
    /// </summary>
    public class UserTrueName : DnsFormular
    {
        public UserTrueName()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "UserTrueName";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 0;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 0;
            }
        }

        public override object Evaluate(object[] args)
        {

            return Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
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


    /// <summary>
    /// NToday()返回系统当前日期("2005-07-01")
    /// </summary>
    public class NToday : DnsFormular
    {
        public NToday()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "NToday";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 0;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 0;
            }
        }

        public override object Evaluate(object[] args)
        {

            // Formatted with the current culture's short date pattern, so the text varies by
            // machine settings; the result is a string, not a date value.
            return DateTime.Today.ToShortDateString();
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


    /// <summary>
    /// NLToday()返回系统当前日期("2005年7月1日")
    /// </summary>
    public class NLToday : DnsFormular
    {
        public NLToday()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "NLToday";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 0;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 0;
            }
        }

        public override object Evaluate(object[] args)
        {
            // Uses the current culture's long date pattern and also returns text.
            return DateTime.Today.ToLongDateString();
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


    /// <summary>
    /// NNow()返回系统的当前日期和时间
    /// </summary>
    public class NNow : DnsFormular
    {
        public NNow()
            : base()
        {
        }

        public override string Name
        {
            get
            {
                return "NNow";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 0;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 0;
            }
        }

        public override object Evaluate(object[] args)
        {

            // General date and time text in the current culture rather than a DateTime value.
            return DateTime.Now.ToString();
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


}
