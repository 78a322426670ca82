/*
 * Holds one person's base record as string properties and turns it into INSERT and UPDATE text for
 * table BIZ_PSN_BASEINFO, with lookups against that table. The constructor builds an empty DataSet
 * whose single table supplies the column names. ArrayListValue supplies the values in the same
 * order, and the two statement builders pair names and values by index, so property order and
 * column order must stay aligned. Reads and lookups send a SELECT string to GetDataSet in the
 * Cyroto.BO.LoginBO.dll library through Cyroto.Services.Agent.CallService. Set the properties
 * first, then call GetInsetStr or GetUpdataStr; the class returns the statement text and does not
 * run it.
 */
using System;
using System.Data;
using System.Collections;

namespace ERPBOMS.frmCardsTableConten
{
    /// <summary>
    /// The backing fields keep raw strings, and null means not set; the statement builders write
    /// null as an empty string literal, or as 0 at the one integer position.
    /// </summary>
    class PsnBaseinfo
    {
        #region 变量
        //ID
        private string _ID;
        //编号
        private string _Code;
        //姓名
        private string _NAME;
        //性别
        private string _SEX;
        //民族
        private string _FOLK;
        //婚姻状况
        private string _MARRIAGE;
        //出生地
        private string _BIRTHADD;
        //政治面貌
        private string _POLITICS;
        //入党时间
        private string _PARTYDATE;
        //特长
        private string _GOODAT;
        //血型
        private string _BLOOD;
        //顶头上司
        private string _TOPONER;
        //户口性质
        private string _HEAVETH;
        //户口地址
        private string _HEAVETHLY;
        //身份证
        private string _IDCARD;
        //出生日期
        private string _BIRTHDAY;
        //京内生源代码
        private string _BJLIVENUM;
        //学历
        private string _EDUCATION;
        //学位
        private string _DEGREE;
        //毕业学校
        private string _GRADUATE;
        //所学专业
        private string _MASTERDEP;
        //特种工种
        private string _SPECIAL;
        //是否带班
        private string _SINGLETON;
        //带班时间
        private string _SINGLETONTIME;
        //备注
        private string _MEMO;
        //职称
        private string _TITLE;
        //职称专业
        private string _TITLEMAJOE;
        //职称日期
        private string _TITLEDATE;
        //工作开始时间
        private string _WORKSTARTTIME;
        //到公司日期
        private string _HEREDATE;
        //现所在部门
        private string _OFDEP;
        //人员来源
        private string _PSNFROM;
        //是否参加保险
        private string _IFINSUR;
        //前部门是否已经核定
        private string _IFFORMERDEPCUT;
        //劳动合同到期日期
        private string _CONTENDDATE;
        //档案存放地
        private string _DATAPLACE;
        //其它技能
        private string _OTHERSKILL;
        //外语能力
        private string _LANGUAGEADD;
        //计算机水平
        private string _PCLEVELADD;
        //通讯地址
        private string _HOMEADDRESS;
        //邮政编码
        private string _HOMEID;
        //户籍
        private string _MEMBERIDADD;
        //户籍性质
        private string _MEMBERIDST;
        //户籍邮编
        private string _MEMBERID;
        //移动电话
        private string _HANDSET;
        //家庭电话
        private string _HOMEPHONE;
        //电子信箱
        private string _EMAIL;
        //紧急联系人姓名
        private string _URGCONMAN;
        //紧急联系人地址
        private string _URGNUMBERADD;
        //紧急联系人电话
        private string _URGNUMBER;
        //创建人
        private string _SCUS;
        //创建时间
        private string _SCTS;
        
        #endregion
        #region 属性
        /// <summary>
        /// Position 0 of the value list; GetInsetStr writes it, while GetUpdataStr starts at
        /// position 1 and so never changes it.
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string SEX
        {
            get { return _SEX; }
            set { _SEX = value; }
        }
        public string FOLK
        {
            get { return _FOLK; }
            set { _FOLK = value; }
        }
        /// <summary>
        /// Position 5, paired with column MAYYINFO; GetInsetStr writes it unquoted through
        /// Convert.ToInt32, so it must be null, which becomes 0, or an integer string, since an
        /// empty or non-numeric string throws FormatException.
        /// </summary>
        public string MARRIAGE
        {
            get { return _MARRIAGE; }
            set { _MARRIAGE = value; }
        }
        public string BIRTHADD
        {
            get { return _BIRTHADD; }
            set { _BIRTHADD = value; }
        }
        public string POLITICS
        {
            get { return _POLITICS; }
            set { _POLITICS = value; }
        }
        /// <summary>
        /// Position 8, written to column PARTYTIME rather than to a column of the same name.
        /// </summary>
        public string PARTYDATE
        {
            get { return _PARTYDATE; }
            set { _PARTYDATE = value; }
        }

        public string GOODAT
        {
            get { return _GOODAT; }
            set { _GOODAT = value; }
        }
        public string BLOOD
        {
            get { return _BLOOD; }
            set { _BLOOD = value; }
        }
        public string TOPONER
        {
            get { return _TOPONER; }
            set { _TOPONER = value; }
        }
        public string HEAVETH
        {
            get { return _HEAVETH; }
            set { _HEAVETH = value; }
        }
        /// <summary>
        /// Position 13, written to column HEALTHINFO.
        /// </summary>
        public string HEAVETHLY
        {
            get { return _HEAVETHLY; }
            set { _HEAVETHLY = value; }
        }
        /// <summary>
        /// Position 14, written to column PERSONID, the same column IsNullCardID searches.
        /// </summary>
        public string IDCARD
        {
            get { return _IDCARD; }
            set { _IDCARD = value; }
        }
        public string BIRTHDAY
        {
            get { return _BIRTHDAY; }
            set { _BIRTHDAY = value; }
        }
        public string BJLIVENUM
        {
            get { return _BJLIVENUM; }
            set { _BJLIVENUM = value; }
        }

        public string EDUCATION
        {
            get { return _EDUCATION; }
            set { _EDUCATION = value; }
        }
        public string DEGREE
        {
            get { return _DEGREE; }
            set { _DEGREE = value; }
        }
        public string GRADUATE
        {
            get { return _GRADUATE; }
            set { _GRADUATE = value; }
        }
        public string MASTERDEP
        {
            get { return _MASTERDEP; }
            set { _MASTERDEP = value; }
        }
        public string SPECIAL
        {
            get { return _SPECIAL; }
            set { _SPECIAL = value; }
        }
        public string SINGLETON
        {
            get { return _SINGLETON; }
            set { _SINGLETON = value; }
        }

        public string SINGLETONTIME
        {
            get { return _SINGLETONTIME; }
            set { _SINGLETONTIME = value; }
        }
        public string MEMO
        {
            get { return _MEMO; }
            set { _MEMO = value; }
        }
        public string TITLE
        {
            get { return _TITLE; }
            set { _TITLE = value; }
        }
        public string TITLEMAJOE
        {
            get { return _TITLEMAJOE; }
            set { _TITLEMAJOE = value; }
        }
        public string TITLEDATE
        {
            get { return _TITLEDATE; }
            set { _TITLEDATE = value; }
        }

        public string WORKSTARTTIME
        {
            get { return _WORKSTARTTIME; }
            set { _WORKSTARTTIME = value; }
        }
        /// <summary>
        /// Position 29, written to column INTOTIME.
        /// </summary>
        public string HEREDATE
        {
            get { return _HEREDATE; }
            set { _HEREDATE = value; }
        }
        public string OFDEP
        {
            get { return _OFDEP; }
            set { _OFDEP = value; }
        }
        public string PSNFROM
        {
            get { return _PSNFROM; }
            set { _PSNFROM = value; }
        }
        public string IFINSUR
        {
            get { return _IFINSUR; }
            set { _IFINSUR = value; }
        }

        public string IFFORMERDEPCUT
        {
            get { return _IFFORMERDEPCUT; }
            set { _IFFORMERDEPCUT = value; }
        }
        public string CONTENDDATE
        {
            get { return _CONTENDDATE; }
            set { _CONTENDDATE = value; }
        }
        public string DATAPLACE
        {
            get { return _DATAPLACE; }
            set { _DATAPLACE = value; }
        }
        public string OTHERSKILL
        {
            get { return _OTHERSKILL; }
            set { _OTHERSKILL = value; }
        }
        public string LANGUAGEADD
        {
            get { return _LANGUAGEADD; }
            set { _LANGUAGEADD = value; }
        }
        public string PCLEVELADD
        {
            get { return _PCLEVELADD; }
            set { _PCLEVELADD = value; }
        }
        /// <summary>
        /// Positions 39 to 43 map to RESIDENCE, CURRENTPOSTCODE, NATPLACE, MEMBERIDST and
        /// NATPLACEPOST, in that order.
        /// </summary>
        public string HOMEADDRESS
        {
            get { return _HOMEADDRESS; }
            set { _HOMEADDRESS = value; }
        }
        public string HOMEID
        {
            get { return _HOMEID; }
            set { _HOMEID = value; }
        }
        public string MEMBERIDADD
        {
            get { return _MEMBERIDADD; }
            set { _MEMBERIDADD = value; }
        }
        public string MEMBERIDST
        {
            get { return _MEMBERIDST; }
            set { _MEMBERIDST = value; }
        }
        public string MEMBERID
        {
            get { return _MEMBERID; }
            set { _MEMBERID = value; }
        }
        public string HANDSET
        {
            get { return _HANDSET; }
            set { _HANDSET = value; }
        }
        public string HOMEPHONE
        {
            get { return _HOMEPHONE; }
            set { _HOMEPHONE = value; }
        }
        public string EMAIL
        {
            get { return _EMAIL; }
            set { _EMAIL = value; }
        }
        public string URGCONMAN
        {
            get { return _URGCONMAN; }
            set { _URGCONMAN = value; }
        }
        public string URGNUMBERADD
        {
            get { return _URGNUMBERADD; }
            set { _URGNUMBERADD = value; }
        }
        public string URGNUMBER
        {
            get { return _URGNUMBER; }
            set { _URGNUMBER = value; }
        }
        public string SCUS
        {
            get { return _SCUS; }
            set { _SCUS = value; }
        }
        /// <summary>
        /// Last position, 51; both builders close the statement after it, and GetInsetStr always
        /// quotes it as text.
        /// </summary>
        public string SCTS
        {
            get { return _SCTS; }
            set { _SCTS = value; }
        }
        #endregion
        /// <summary>
        /// Column-name template only: one table with 52 columns and no rows, built once in the
        /// constructor and read by both statement builders.
        /// </summary>
        DataSet ds = null;
        public PsnBaseinfo()
        {
            // Must run before GetInsetStr or GetUpdataStr, which index ds.Tables[0] directly.
            ds = TableCol();
        }

        #region 判断Code是否为空函数
        /// <summary>
        /// Queries by the id column, not CODE, and returns true when no row has that id and false
        /// when one or more do; the local ds shadows the template field.
        /// </summary>
        public bool PsnCodeIsNull(string id)
        {
            //sql
            string sql = "select * from  BIZ_PSN_BASEINFO where id='" + (id ?? "").Replace("'", "''") + "'";
            //类库
            string strClsName = "Cyroto.BO.LoginBO.dll";
            //方法
            string strMethodName = "GetDataSet";
            //参数
            System.Data.DataSet ds = Cyroto.Services.Agent.CallService(strClsName, strMethodName, new object[] { sql }) as System.Data.DataSet;

            // Reads Tables[0] directly, so the reply is expected to be a DataSet with at least one
            // table.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }

            #endregion
        }

        #region 基本信息
        /// <summary>
        /// Returns the service reply for the row with this id, cast with as, so a reply that is not
        /// a DataSet comes back as null.
        /// </summary>
        public DataSet DataBaseInfo(string id)
        {
            //sql
            string sql = "select * from  BIZ_PSN_BASEINFO where id='" + (id ?? "").Replace("'", "''") + "'";
            //类库
            string strClsName = "Cyroto.BO.LoginBO.dll";
            //方法
            string strMethodName = "GetDataSet";
            //参数
            return Cyroto.Services.Agent.CallService(strClsName, strMethodName, new object[] { sql }) as System.Data.DataSet;
        }
        #endregion

        #region 获取Insert语句string类型
        /// <summary>
        /// Builds INSERT INTO BIZ_PSN_BASEINFO ( col0,...,col51)  VALUES ( v0,...,v51) from the
        /// template columns and the current property values. Every value is a quoted literal with
        /// its single quotes doubled, and null becomes '', except position 5, which is unquoted.
        /// Example: with ID=7, Code=null, NAME=O'Neil, SEX and FOLK null and MARRIAGE=2, the first
        /// six values come out as '7','','O''Neil','','', 2,
        /// </summary>
        public string GetInsetStr()
        {
            string Strvar = "";
            Strvar = Strvar + "INSERT INTO BIZ_PSN_BASEINFO ( ";
            // Column list: a comma after each name, and ') ' after the last one.
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
            {
                //判断该列是不是最后一列
                if (i != ds.Tables[0].Columns.Count - 1)
                {
                    Strvar = Strvar + ds.Tables[0].Columns[i].ColumnName + ",";
                }
                else
                {
                    Strvar = Strvar + ds.Tables[0].Columns[i].ColumnName + ") ";
                }
            }
            Strvar = Strvar + " VALUES ( ";

            // Needs the value list to have as many items as the template has columns; an extra or
            // missing property shifts every later value into the wrong column. ArrayListValue
            // builds a new list on each call, so values are read from the properties at each step.
            for (int i = 0; i < ArrayListValue().Count; i++)
            {
                //判断该字段值是不是最后一列
                if (i != ArrayListValue().Count - 1)
                {
                    //判断该字符值是不是为Null
                    if (ArrayListValue()[i] != null)
                    {   
                        //判断是Int类型
                        if(i==5)
                        {
                            // Only position 5 is emitted without quotes.
                            Strvar = Strvar + " " + Convert.ToInt32(ArrayListValue()[i]) + ",";
                        }
                        else
                        {
                            // Doubling each single quote keeps the text inside one SQL literal, so
                            // O'Neil becomes 'O''Neil'.
                            Strvar = Strvar + "'" + ArrayListValue()[i].ToString().Replace("'", "''") + "',";
                        }
                            
                        
                    }
                    else
                    {
                        //判断是Int类型
                        if (i == 5)
                        {
                            // A null at position 5 is written as 0, not as an empty literal.
                            Strvar = Strvar + " " + 0 + ",";
                            
                        }
                        else
                        {
                            Strvar = Strvar + "'',";
                        }     
                    }
                }
                else
                {
                    //判断该字符值是不是为Null
                    if (ArrayListValue()[i] != null)
                    {
                        // The last value is closed with ')' and is always quoted, because position
                        // 5 is never the last one.
                        Strvar = Strvar + "'" + ArrayListValue()[i].ToString().Replace("'", "''") + "')";
                    }
                    else
                    {
                        Strvar = Strvar + "'')";
                    }
                }
            }
            
            return Strvar;
        }
        #endregion

        #region 获取UpData语句 Stirng类型
        /// <summary>
        /// Builds UPDATE BIZ_PSN_BASEINFO SET col='value',... for positions 1 to 51 and appends
        /// Strwhere verbatim after one space, so the caller passes the whole clause including the
        /// WHERE keyword. Here every value, position 5 included, is quoted, and null becomes ''.
        /// Example: NAME=O'Neil and Strwhere "where ID='7'" give ...NAME='O''Neil',...,SCTS=''
        /// where ID='7'.
        /// </summary>
        public String GetUpdataStr(string Strwhere)
        {
            string Strvar = "";
            Strvar = Strvar + "UPDATE    BIZ_PSN_BASEINFO SET ";

            // Starting at 1 skips the ID column and its value, so the key is never rewritten.
            for (int i = 1; i < ds.Tables[0].Columns.Count; i++)
            {
                //判断该列是不是最后一列
                if (i != ds.Tables[0].Columns.Count - 1)
                {
                    if (ArrayListValue()[i] != null)
                    {
                        Strvar = Strvar + ds.Tables[0].Columns[i].ColumnName + "='" + ArrayListValue()[i].ToString().Replace("'", "''") + "',";
                    }
                    else
                    {
                        Strvar = Strvar + ds.Tables[0].Columns[i].ColumnName + "='',";
                    }
                }
                else
                {
                    // The last pair gets no trailing comma, so Strwhere follows it directly.
                    if (ArrayListValue()[i] != null)
                    {
                        Strvar = Strvar + ds.Tables[0].Columns[i].ColumnName + "='" + ArrayListValue()[i].ToString().Replace("'", "''") + "'";
                    }
                    else
                    {
                        Strvar = Strvar + ds.Tables[0].Columns[i].ColumnName + "=''";
                    }
                }

            }
            Strvar = Strvar + " " + Strwhere + "";
            return Strvar;
        }
        #endregion

        #region 将所有字段值存到集合里面
        /// <summary>
        /// Returns the 52 property values in the fixed order that matches the columns of TableCol;
        /// null properties stay as null entries, which the builders turn into ''. Reordering or
        /// adding a property here needs the same change in TableCol.
        /// </summary>
        private ArrayList ArrayListValue()
        {
            ArrayList list = new ArrayList();
            list.Add(ID);
            list.Add(Code);
            list.Add(NAME);
            list.Add(SEX);
            list.Add(FOLK);
            list.Add(MARRIAGE);
            list.Add(BIRTHADD);
            list.Add(POLITICS);
            list.Add(PARTYDATE);
            list.Add(GOODAT);
            list.Add(BLOOD);
            list.Add(TOPONER);
            list.Add(HEAVETH);
            list.Add(HEAVETHLY);
            list.Add(IDCARD);
            list.Add(BIRTHDAY);
            list.Add(BJLIVENUM);
            list.Add(EDUCATION);
            list.Add(DEGREE);
            list.Add(GRADUATE);
            list.Add(MASTERDEP);
            list.Add(SPECIAL);
            list.Add(SINGLETON);
            list.Add(SINGLETONTIME);
            list.Add(MEMO);
            list.Add(TITLE);
            list.Add(TITLEMAJOE);
            list.Add(TITLEDATE);
            list.Add(WORKSTARTTIME);
            list.Add(HEREDATE);
            list.Add(OFDEP);
            list.Add(PSNFROM);
            list.Add(IFINSUR);
            list.Add(IFFORMERDEPCUT);
            list.Add(CONTENDDATE);
            list.Add(DATAPLACE);
            list.Add(OTHERSKILL);
            list.Add(LANGUAGEADD);
            list.Add(PCLEVELADD);
            list.Add(HOMEADDRESS);
            list.Add(HOMEID);
            list.Add(MEMBERIDADD);
            list.Add(MEMBERIDST);
            list.Add(MEMBERID);
            list.Add(HANDSET);
            list.Add(HOMEPHONE);
            list.Add(EMAIL);
            list.Add(URGCONMAN);
            list.Add(URGNUMBERADD);
            list.Add(URGNUMBER);
            list.Add(SCUS);
            list.Add(SCTS);
            return list;
        }
        #endregion

        #region 判断身份证是否为空
        /// <summary>
        /// Searches column PERSONID, where the IDCARD value is written, and returns true when no
        /// row matches or the reply is not a DataSet; the local ds shadows the template field.
        /// </summary>
        public bool IsNullCardID(string CardID)
        {
            string sql = "select * from  BIZ_PSN_BASEINFO where PERSONID ='" + (CardID ?? "").Replace("'", "''") + "'";
            //类库
            string strClsName = "Cyroto.BO.LoginBO.dll";
            //方法
            string strMethodName = "GetDataSet";
            //参数
            System.Data.DataSet ds = Cyroto.Services.Agent.CallService(strClsName, strMethodName, new object[] { sql }) as System.Data.DataSet;
            // The null check comes first, so Tables[0] is read only on a real DataSet, and a null
            // reply is reported as no match.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion 

        #region 创建dataset的Columns
        /// <summary>
        /// Defines the 52 column names, in the order ArrayListValue emits values, on an untyped
        /// table whose columns default to string; only the names are ever read.
        /// </summary>
        private DataSet TableCol()
        {
            DataSet ds = new DataSet();

            DataTable dt = new DataTable();
            #region 固定列名
            dt.Columns.Add("ID");
            dt.Columns.Add("CODE");
            dt.Columns.Add("NAME");
            dt.Columns.Add("SEX");
            dt.Columns.Add("FOLK");
            // Position 5, filled from the MARRIAGE property.
            dt.Columns.Add("MAYYINFO");
            dt.Columns.Add("BIRTHADD");
            dt.Columns.Add("POLITICS");
            dt.Columns.Add("PARTYTIME");
            dt.Columns.Add("GOODAT");
            dt.Columns.Add("BLOOD");
            dt.Columns.Add("TOPONER");
            dt.Columns.Add("HEAVETH");
            dt.Columns.Add("HEALTHINFO");
            dt.Columns.Add("PERSONID");
            dt.Columns.Add("BIRTHDAY");
            dt.Columns.Add("BJLIVENUM");
            dt.Columns.Add("EDUCATION");
            dt.Columns.Add("DEGREE");
            dt.Columns.Add("GRADUATE");
            dt.Columns.Add("MASTERDEP");
            dt.Columns.Add("SPECIAL");
            dt.Columns.Add("SINGLETON");
            dt.Columns.Add("SINGLETONTIME");
            dt.Columns.Add("MEMO");
            dt.Columns.Add("TITLE");
            dt.Columns.Add("TITLEMAJOE");
            dt.Columns.Add("TITLEDATE");
            dt.Columns.Add("WORKSTARTTIME");
            dt.Columns.Add("INTOTIME");
            dt.Columns.Add("OFDEP");
            dt.Columns.Add("PSNFROM");
            dt.Columns.Add("IFINSUR");
            dt.Columns.Add("IFFORMERDEPCUT");
            dt.Columns.Add("CONTENDDATE");
            dt.Columns.Add("DATAPLACE");
            dt.Columns.Add("OTHERSKILL");
            dt.Columns.Add("LANGUAGEADD");
            dt.Columns.Add("PCLEVELADD");
            // These five take their values from HOMEADDRESS, HOMEID, MEMBERIDADD, MEMBERIDST and
            // MEMBERID, in that order.
            dt.Columns.Add("RESIDENCE");
            dt.Columns.Add("CURRENTPOSTCODE");
            dt.Columns.Add("NATPLACE");
            dt.Columns.Add("MEMBERIDST");
            dt.Columns.Add("NATPLACEPOST");
            dt.Columns.Add("HANDSET");
            dt.Columns.Add("HOMEPHONE");
            dt.Columns.Add("EMAIL");
            dt.Columns.Add("URGCONMAN");
            dt.Columns.Add("URGNUMBERADD");
            dt.Columns.Add("URGNUMBER");
            dt.Columns.Add("SCUS");
            dt.Columns.Add("SCTS");
            #endregion
            ds.Tables.Add(dt);
            return ds;
        }
        #endregion 
    }
}
