/*
 * Shows a form whose content depends on name/value settings read for the first configured app key:
 * contact and payment text, two web tabs, and either an unactivated notice or, when HAVEREG is
 * "1", a browser on OURMAINPAGE. advert_Load makes every decision, and it ends the application
 * instead of showing the form when required settings are missing, NEEDREG is not "1", or anything
 * throws. GetRequestParameters separately decodes an encoded string into a NAME-to-VALUE
 * dictionary.
 */
using System;
using System.Windows.Forms;
using System.Data;

using System.Collections.Generic;
using System.Text;


namespace advertising
{
    public partial class advert : Form
    {
        /// <summary>
        /// 客户端启动参数
        /// </summary>
        private string[] _Parameters;

        /// <summary>
        /// 启动参数
        /// </summary>
        public string[] Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        /// <summary>
        /// Each setting field is assigned its trimmed value in advert_Load and holds an empty
        /// string until then.
        /// </summary>
        private string APPFLAG = "";
        
        private string VERSION = "";
       
        private string HAVEREG = "";

        private string VERTYPE = "";

        private string BUYADD = "";
        
        private string REGADD = "";
        
        private string NEEDREG = "";
        
        private string AppKey = "";

        private Dictionary<string, string> SysDic;

        private string myPara = "";

        public advert()
        {
            // Any failure after InitializeComponent is swallowed, so AppKey can stay empty and the
            // default icon remain.
            try
            {
                InitializeComponent();

                Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath = System.Windows.Forms.Application.StartupPath;

                AppKey = Cyroto.ClientConfig.GetFirstAppKey();
                this.Icon = Cyroto.ClientConfig.GetAppIcon(AppKey);
            }
            catch
            {
            }
                
        }

        /// <summary>
        /// 获取传入参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetRequestParameters(string para)
        {
            // Created before the try so that a failure part way through returns the entries
            // gathered so far, or an empty dictionary if decoding fails.
            Dictionary<string, string> sysdic = new Dictionary<string, string>();

            try
            {
                string sSysConnectstring = para;

                // Turns each "<**>" back into "+" before Base64 decoding; for example "QQ<**>="
                // becomes "QQ+=".
                sSysConnectstring = sSysConnectstring.Replace("<**>", "+"); 

                byte[] data = System.Convert.FromBase64String(sSysConnectstring);
                sSysConnectstring = System.Text.Encoding.UTF8.GetString(data);

                DataSet configdataset = Cyroto.ClientConfig.GetConfigStruct();

                Cyroto.Common.Encoder.DataSetCoder.DeSerialize(configdataset, sSysConnectstring);

                // Only the first table is read, and each row must have NAME and VALUE columns;
                // with duplicate names the first row wins, so rows ("A","1") then ("A","2") give A
                // = "1".
                for (int i = 0; i < configdataset.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = configdataset.Tables[0].Rows[i];
                    string sName = dr["NAME"].ToString();
                    string sValue = dr["VALUE"].ToString();

                    if (!sysdic.ContainsKey(sName))
                    {
                        sysdic.Add(sName, sValue);
                    }
                }


                return sysdic;

            }
            catch
            {
                return sysdic;
            }
        }

        /// <summary>
        /// Returns an empty string for an absent key instead of throwing, which lets callers test a
        /// setting with == "" or IsNullOrEmpty.
        /// </summary>
        private string GetValue(Dictionary<string, string> SysDic,string Key)
        {
            string str = "";
            if (SysDic.ContainsKey(Key))
            {
                str = SysDic[Key];
            }
            return str;
        }

        private void advert_Load(object sender, EventArgs e)
        {
            try
            {
                // Kept hidden while the settings decide whether the form is shown at all.
                this.Visible = false;
                
                Dictionary<string,string> sysdic=Cyroto.ClientConfig.GetSysConfigValue(AppKey);
                SysDic = sysdic;

                APPFLAG = GetValue(sysdic, "APPFLAG").Trim();
                VERSION = GetValue(sysdic, "VERSION").Trim();
                HAVEREG = GetValue(sysdic, "HAVEREG").Trim();
                VERTYPE = GetValue(sysdic, "VERTYPE").Trim();
                BUYADD = GetValue(sysdic, "BUYADD").Trim();
                // The registration address comes from the OURACTIVEADD key.
                REGADD = GetValue(sysdic, "OURACTIVEADD").Trim();
                NEEDREG = GetValue(sysdic, "NEEDREG").Trim();
                string OURHELPPAGE = GetValue(sysdic, "OURHELPPAGE").Trim(); 
                string OURMAINPAGE=GetValue(sysdic,"OURMAINPAGE").Trim();
                string FREEINFO = GetValue(SysDic, "FREEINFO").Trim();
                string OURAD = GetValue(SysDic, "OURAD").Trim();
                

                if (FREEINFO.ToLower().StartsWith("http://"))
                {
                    this.webBrowser_Free.Navigate(FREEINFO);
                }
                if (OURAD.ToLower().StartsWith("http://"))
                {
                    this.webBrowser_Service.Navigate(OURAD);
                }

                string sTip = "";
                string OURNAME = GetValue(SysDic, "OURNAME");
                string PRODUCT = GetValue(SysDic, "PRODUCT");
                string OURMAIL = GetValue(SysDic, "OURMAIL");
                string OURPHONE = GetValue(SysDic, "OURPHONE");
                string OURQQ = GetValue(SysDic, "OURQQ");
                string OURMSN = GetValue(SysDic, "OURMSN");
                string OURFM = GetValue(SysDic, "OURFM");
                string OURMOBILE = GetValue(SysDic, "OURMOBILE");
                string MONEYUSER = GetValue(SysDic, "MONEYUSER");
                string MONEYCOUNT = GetValue(SysDic, "MONEYCOUNT");
                string BANKINFO = GetValue(SysDic, "BANKINFO");

                sTip += "客服邮件：" + OURMAIL + "；\r\n客服电话：" + OURPHONE + "\r\n";
                sTip += "客服QQ：" + OURQQ + "\r\n客服MSN：" + OURMSN + "\r\n";
                // Only the mobile line is conditional; the other contact and payment labels appear
                // even with nothing after them.
                if (!string.IsNullOrEmpty(OURMOBILE))
                {
                    sTip += "非工作日手机号码：" + OURMOBILE + "；\r\n";
                }
                sTip += "\r\n购买汇款帐户：" + MONEYCOUNT + "\r\n收款人：" + MONEYUSER + "\r\n银行：" + BANKINFO;

                this.button_allTip.Text = sTip;
                // Values are checked after trimming, so a key holding only spaces counts as
                // missing; for example a blank BUYADD exits here before the form becomes visible.
                if (NEEDREG == "" || APPFLAG == "" || VERSION == "" || HAVEREG == "" || VERTYPE == "" || BUYADD == "" || REGADD == "")
                {
                    System.Windows.Forms.Application.Exit();
                    return;
                }
                // Continues only when NEEDREG is exactly "1"; any other value such as "0" closes
                // the application.
                if (NEEDREG != "1")
                {
                    System.Windows.Forms.Application.Exit();
                    return;
                }

                string haveregFlag = HAVEREG;
                string vertypeFlag = VERTYPE;
                // Checked in order and together covering every HAVEREG value, so exactly one
                // branch runs: VERTYPE "2" and "3" choose different unactivated labels, any other
                // VERTYPE gets a plain one.
                if (haveregFlag != "1" && vertypeFlag == "2")
                {
                    this.label_NowVer.Text = "您当前使用的是专业版，尚未激活";
                    this.button_REG.Text = "欢迎购买";
                    this.button_REG.Enabled = false;
                    this.button_Buy.Text = "购买后立即享受如下服务：\r\n1.免费享受3小时专家定制服务，为您量身定做您自己的软件；\r\n2.一年内免费在线升级；\r\n3.30天接入电话支持。";
                   
                }
                else if (haveregFlag != "1" && vertypeFlag == "3")
                {
                    this.label_NowVer.Text = "您当前使用的是网络版，尚未激活";
                    this.button_REG.Text = "欢迎购买";
                    this.button_REG.Enabled = false;
                    this.button_Buy.Text = "购买后立即享受如下服务：\r\n1.免费享受3小时专家定制服务，为您量身定做您自己的软件；\r\n2.一年内免费在线升级；\r\n3.30天接入电话支持。";
                }
                else if (haveregFlag != "1")
                {
                    this.label_NowVer.Text = "尚未激活";
                    this.button_REG.Text = "欢迎购买";
                    this.button_REG.Enabled = false;
                    this.button_Buy.Text = "购买后立即享受如下服务：\r\n1.免费享受3小时专家定制服务，为您量身定做您自己的软件；\r\n2.一年内免费在线升级；\r\n3.30天接入电话支持。";
                }
                else if (haveregFlag == "1")
                {
                    this.panel_buys.Visible = false;
                    panel_Producs.Visible = true;
                    panel_Producs.Dock = System.Windows.Forms.DockStyle.Fill;
                    tabPage_TIP.Text = "产品一栏";
                    WebBrowser webb = new WebBrowser();
                    this.panel_Producs.Controls.Add(webb);
                    webb.Dock = System.Windows.Forms.DockStyle.Fill;
                    webb.Navigate(OURMAINPAGE);
                }

                // Reached only on the success paths, since the exit branches return first.
                this.Visible = true;
            }
            catch (Exception)
            {
                // Any exception hides the form and ends the application instead of showing partial
                // content.
                this.Visible = false;
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
