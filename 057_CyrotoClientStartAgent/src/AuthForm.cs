/*
 * Collects a registrant's details and an activation code in a modal dialog, then stores the
 * registration through ClientConfig under the caller's AppKey. The caller's settings dictionary
 * drives everything the form shows and calls: GetValue reads it to build the support-contact text,
 * to prefill earlier registrant fields, and to find the addresses used to request a code or open
 * the purchase page. GetParameter turns the current field values and product identifiers into one
 * encoded query parameter that is appended to those addresses. Leaving by the cancel button also
 * ends the whole application unless NotExp is set, and Alt+F4 is swallowed while the form has no
 * control box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Resources;
using Cyroto.Common.Split;

namespace Cyroto.Client.StartAgent
{
    public partial class AuthForm : Form
    {
        /// <summary>
        /// Registration kind; stays TRYREG unless a constructor passes another value.
        /// </summary>
        private RegTypeEnum _RegType = RegTypeEnum.TRYREG;
        /// <summary>
        /// Settings source for GetValue. It must be assigned before the form loads, because
        /// GetValue calls ContainsKey on it with no null check and the parameterless constructor
        /// leaves it null.
        /// </summary>
        private Dictionary<string, string> _SysDic;
        public Dictionary<string, string> SysDic
        {
            get { return _SysDic; }
            set { _SysDic = value; }
        }
        public RegTypeEnum RegType
        {
            get { return _RegType; }
            set { _RegType = value; }
        }
        /// <summary>
        /// Expected code; Check compares the typed code to it with plain, case-sensitive string
        /// equality.
        /// </summary>
        private string _TrueAciveCode = "";
        public string TrueAciveCode
        {
            get { return _TrueAciveCode; }
            set { _TrueAciveCode = value; }
        }
        /// <summary>
        /// Key under which SaveREG hands the registration dictionary to
        /// ClientConfig.SetSysConfigValue.
        /// </summary>
        private string _AppKey = "";
        public string AppKey
        {
            get { return _AppKey; }
            set { _AppKey = value; }
        }
       /// <summary>
       /// When false, the cancel button also calls Application.Exit after closing the form.
       /// </summary>
       private bool _NotExp = false;
        public bool NotExp
        {
            get { return _NotExp; }
            set { _NotExp = value; }
        }

        /// <summary>
        /// When true, SaveREG adds AUTODOWN and RADOMNUM, both set to "0", to the values it stores.
        /// </summary>
        private bool _MachineCodeInvalid = false;



        /// <summary>
        /// Builds the controls only; a caller using this overload must still set SysDic,
        /// TrueAciveCode and AppKey before showing the form.
        /// </summary>
        public AuthForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the controls exist before the properties are assigned.
        /// </summary>
        public AuthForm(RegTypeEnum _RegType, Dictionary<string, string> _SysDic, string _TrueAciveCode, string _AppKey)
            : this()
        {
            this.RegType = _RegType;
            this.SysDic = _SysDic;
            this.TrueAciveCode = _TrueAciveCode;
            this.AppKey = _AppKey;
        }


        /// <summary>
        /// Same as the four-argument constructor, and also records whether SaveREG must write the
        /// extra machine-code keys.
        /// </summary>
        public AuthForm(RegTypeEnum _RegType, Dictionary<string, string> _SysDic, string _TrueAciveCode, string _AppKey,bool MachineCodeInvalid)
           : this()
        {
            this.RegType = _RegType;
            this.SysDic = _SysDic;
            this.TrueAciveCode = _TrueAciveCode;
            this.AppKey = _AppKey; 
            this._MachineCodeInvalid = MachineCodeInvalid;
        }


        private void button_OK_Click(object sender, EventArgs e)
        {
            string add = GetValue("BUYADD").Trim();
            int i = add.LastIndexOf("/");
            add = add.Substring(0, i);
            add += "/AutoActive.aspx";
            if (add.StartsWith("http://"))
            {
                add = add + "?" + GetParameter();
                WebRequest pageRequest = WebRequest.Create(add);
                WebResponse reponse = pageRequest.GetResponse();

                System.IO.Stream responseStream = reponse.GetResponseStream();
                byte[] buffer = new byte[1024];
                int size = 0;
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                // Copies the response in 1024-byte chunks until Read returns 0, so replies of any
                // length are gathered before UTF-8 decoding.
                while ((size = responseStream.Read(buffer, 0, 1024)) > 0)
                {
                    memoryStream.Write(buffer, 0, size);
                }
                responseStream.Close();
                byte[] by = memoryStream.ToArray();
                memoryStream.Close();
                string txt = System.Text.Encoding.UTF8.GetString(by);
                // Replies are matched exactly, so extra whitespace or a different case falls
                // through to the ACTIVECODE branch.
                if (txt == "PRODUCT NOT FREE")
                {
                    MessageBox.Show("本产品需要付费激活，请联系客服或者点击“我想购买”按钮！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (txt == "REGEDIT ERROR")
                {
                    MessageBox.Show("自动获取激活码错误，请联系客服或者选择“人工激活”，然后再点击“立即激活”按钮，这时可以登录到官方网站获取激活码", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    //ACTIVECODE:XXXX
                    int k = txt.IndexOf("ACTIVECODE:");
                    if (k != -1)
                    {
                        // Takes the element at index 1 of the split on ":" as the code, so a reply
                        // of "ACTIVECODE:1234" fills the code box with "1234".
                        string[] ss = Cyroto.Common.Split.Spliter.SplitString(txt, ":");
                        string act = ss[1];
                        this.textBox_Active.Text = act;
                        MessageBox.Show("您的激活码是"+act+"，请牢记您的激活码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }

        }

        /// <summary>
        /// 保存注册信息
        /// </summary>
        private void SaveREG()
        {
            // Builds a fresh dictionary from the current field values plus fixed markers (HAVEREG
            // "1", RESERNUM "0") and saves it in one call. Any exception, including a failed save,
            // shows the failure message instead of the success one.
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("HAVEREG", "1");
                dic.Add("MASHINECODE", this.textBox_MachineCode.Text);
                dic.Add("REGCODE", this.textBox_Active.Text);
                // ToShortDateString uses the current culture, so the stored date format depends on
                // the machine's settings.
                dic.Add("REGDATE", DateTime.Today.ToShortDateString());
                dic.Add("REGMAN", this.textBox_Man.Text);
                dic.Add("REGDEP", this.textBox_Dep.Text);
                dic.Add("REGADD", this.textBox_ADD.Text);
                dic.Add("REGPOST", this.textBox_POST.Text);
                dic.Add("REGMPHONE", this.textBox_MOBILE.Text);
                dic.Add("REGPHONE", this.textBox_Phone.Text);
                dic.Add("REGDADD", this.textBox_DetailAdd.Text);
                dic.Add("REGDEMAIL", this.textBox_EMail.Text);
                dic.Add("REGQQ", this.textBox_QQ.Text);
                dic.Add("REGMSN", this.textBox_MSN.Text);
                dic.Add("REGMPAGE", this.textBox1_MainPage.Text);
                dic.Add("RESERNUM", "0");

                if (this._MachineCodeInvalid)
                {
                    dic.Add("AUTODOWN", "0");
                    dic.Add("RADOMNUM", "0");
                }

                ClientConfig.SetSysConfigValue(AppKey, dic);

                MessageBox.Show("激活成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("激活失败，请与开发商联系。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// First-stage check used before any code exists: name and email are required, and a
        /// non-empty email must contain both "@" and ".". Each failure adds a line numbered by i,
        /// e.g. an empty name plus email "abc" yields "1. …" and "2. …". An empty email yields only
        /// the required-field line, because the format test is skipped.
        /// </summary>
        private bool CheckFirst(out string mess)
        {
            mess = "";
            int i = 0;
            bool flag = true;
            if (string.IsNullOrEmpty(this.textBox_Man.Text))
            {
                i++;
                mess += i.ToString() + ". 请输入注册人信息；\r\n";
                flag = false;
            }
            if (string.IsNullOrEmpty(this.textBox_EMail.Text))
            {
                i++;
                mess += i.ToString() + ". 请输入电子邮件地址；建议您留下真实的电子邮件地址，这样可以方便您日后的升级。\r\n";
                flag = false;
            }
            if (!string.IsNullOrEmpty(this.textBox_EMail.Text))
            {
                if (this.textBox_EMail.Text.IndexOf("@") == -1 || this.textBox_EMail.Text.IndexOf(".") == -1)
                {
                    i++;
                    mess += i.ToString() + ". 电子邮件地址不正确；建议您留下真实的电子邮件地址，这样可以方便您日后的升级。\r\n";
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// Full check before saving. Every condition is tested independently, so the messages
        /// accumulate with running numbers. A code that differs from TrueAciveCode in any
        /// character, including case or surrounding spaces, fails.
        /// </summary>
        private bool Check(out string mess)
        {
            mess = "";
            int i = 0;
            bool flag = true;
            if (string.IsNullOrEmpty(this.textBox_Active.Text))
            {
                i++;
                mess += i.ToString() + ". 请输入激活码；\r\n";
                flag = false;
            }
            if (string.IsNullOrEmpty(this.textBox_Man.Text))
            {
                i++;
                mess += i.ToString() + ". 请输入注册人信息；\r\n";
                flag = false;
            }
            if (string.IsNullOrEmpty(this.textBox_EMail.Text))
            {
                i++;
                mess += i.ToString() + ". 请输入电子邮件地址；\r\n";
                flag = false;
            }
            if (this.textBox_Active.Text != TrueAciveCode)
            {
                i++;
                mess += i.ToString() + ". 激活码不正确；\r\n";
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// DialogResult is set before Close so a ShowDialog caller sees Cancel; without NotExp the
        /// application is then told to exit.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
            if (!_NotExp)
            {
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Returns "" for a missing key, which lets callers Trim, compare and test StartsWith
        /// without null checks.
        /// </summary>
        private string GetValue(string Key)
        {
            string s = "";
            if (this.SysDic.ContainsKey(Key))
            {
                s = this.SysDic[Key];
            }
            return s;
        }

        /// <summary>
        /// Fills the read-only contact box from the OUR* settings and prefills the registrant
        /// fields from the stored REG* keys, so the details from an earlier registration reappear.
        /// </summary>
        private void AuthForm_Load(object sender, EventArgs e)
        {
            string v = GetValue("VERTYPE");
            string firstday = GetValue("FIRSTDAY");
            string regdate = GetValue("REGDATE");
            string price = GetValue("PRICE");
            string trydays = GetValue("TRYDAYS");
            string joint = "";
            string ourname = GetValue("OURNAME");
            string product = GetValue("PRODUCT");
            string version = GetValue("VERSION");
            string mail = GetValue("OURMAIL");
            string phone = GetValue("OURPHONE");
            string qq = GetValue("OURQQ");
            string msn = GetValue("OURMSN");
            string fm = GetValue("OURFM");
            string mobile = GetValue("OURMOBILE");
            string user = GetValue("MONEYUSER");
            string account = GetValue("MONEYCOUNT");
            string bank = GetValue("BANKINFO");

            if (v == "0" || v == "1")
            {
                string isok = "";
                if (v == "0")
                {
                    isok = "当前版本是试用版，您可以免费使用和免费激活。";
                }
                if (v == "1")
                {
                    isok = "当前版本是标准版，您可以免费使用和免费激活。";
                }
            }

            joint += "客服邮件：" + mail + "；\r\n客服电话：" + phone + "\r\n";
            joint += "客服QQ：" + qq + "\r\n客服MSN：" + msn + "\r\n";
            if (!string.IsNullOrEmpty(mobile))
            {
                joint += "客服手机：" + mobile + "；";
            }
            textBox_Our.Text = joint;

            this.textBox_Man.Text = GetValue("REGMAN");
            this.textBox_Dep.Text = GetValue("REGDEP");
            this.textBox_ADD.Text = GetValue("REGADD");
            this.textBox_POST.Text = GetValue("REGPOST");
            this.textBox_MOBILE.Text = GetValue("REGMPHONE");
            this.textBox_Phone.Text = GetValue("REGPHONE");
            this.textBox_DetailAdd.Text = GetValue("REGDADD");
            this.textBox_EMail.Text = GetValue("REGDEMAIL");
            this.textBox_QQ.Text = GetValue("REGQQ");
            this.textBox_MSN.Text = GetValue("REGMSN");
            this.textBox1_MainPage.Text = GetValue("REGMPAGE");
        }

        /// <summary>
        /// Setting e.Cancel keeps focus in the email box until its text contains both "." and "@".
        /// </summary>
        private void textBox_EMail_Validating(object sender, CancelEventArgs e)
        {
            if (textBox_EMail.Text.IndexOf(".") == -1 || textBox_EMail.Text.IndexOf("@") == -1)
            {
                MessageBox.Show("电子邮件格式不正确!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs CheckFirst and stays open on failure. With an empty code the user may ask the
        /// server to email one; each reply branch returns and leaves the form open. With a code,
        /// Check must pass before SaveREG runs and the form closes with OK.
        /// </summary>
        private void button_Acitve_Click(object sender, EventArgs e)
        {
            string mess;
            bool fa = this.CheckFirst(out mess);
            if (!fa)
            {
                MessageBox.Show(mess, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if (string.IsNullOrEmpty(this.textBox_Active.Text))
                {
                    DialogResult d = MessageBox.Show("您还没有输入激活码，现在需要获取激活码，并查收对应的邮箱获取有效激活码吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (d == DialogResult.Yes)
                    {
                        //获取激活码
                        string add = GetValue("OURACTIVEADD").Trim();
                        // Same rule as for BUYADD: OURACTIVEADD must contain a slash, and its last
                        // segment is replaced by AutoActive.aspx.
                        int i = add.LastIndexOf("/");
                        add = add.Substring(0, i);
                        add += "/AutoActive.aspx";
                        if (add.StartsWith("http://"))
                        {
                            add = add + "?" + GetParameter();
                            WebRequest pageRequest = WebRequest.Create(add);
                            WebResponse reponse = pageRequest.GetResponse();

                            System.IO.Stream responseStream = reponse.GetResponseStream();
                            byte[] buffer = new byte[1024];
                            int size = 0;
                            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                            while ((size = responseStream.Read(buffer, 0, 1024)) > 0)
                            {
                                memoryStream.Write(buffer, 0, size);
                            }
                            responseStream.Close();
                            byte[] by = memoryStream.ToArray();
                            memoryStream.Close();
                            string txt = System.Text.Encoding.UTF8.GetString(by);
                            if (txt == "PRODUCT NOT FREE")
                            {
                                MessageBox.Show("本产品需要付费激活，请联系客服或者点击“我想购买”按钮！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else if (txt == "REGEDIT ERROR")
                            {
                                MessageBox.Show("自动获取激活码错误，请联系客服电话，以便获取有效激活码", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                MessageBox.Show("尊敬的客户：激活码已经发到你对应的邮箱,请查收并复制激活码到对应的文本框中,进行激活事项", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    fa = this.Check(out mess);
                    if (!fa)
                    {
                        MessageBox.Show(mess, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        SaveREG();
                        string add = GetValue("OURACTIVEADD").Trim();
                        if (add.StartsWith("http://"))
                        {
                            add = add + "?" + GetParameter();
                            WebRequest pageRequest = WebRequest.Create(add);
                        }
                    }
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }

        }

        /// <summary>
        /// Starts from ClientConfig's configuration DataSet and, via DataSetCoder.SetProperty,
        /// writes each field value into the VALUE column of the table-0 row whose NAME matches the
        /// key. The serialized set is then UTF-8 encoded and Base64 encoded. The result is prefixed
        /// with "MYPARA=" so it travels as a single query parameter.
        /// </summary>
        private string GetParameter()
        {
            DataSet set = ClientConfig.GetConfigStruct();
            string product = GetValue("PRODUCT");
            string version = GetValue("VERSION");
            string ff = GetValue("APPFLAG");
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGMAN", "VALUE", this.textBox_Man.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGDEP", "VALUE", this.textBox_Dep.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGADD", "VALUE", this.textBox_ADD.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGPOST", "VALUE", this.textBox_POST.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGMPHONE", "VALUE", this.textBox_MOBILE.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGPHONE", "VALUE", this.textBox_Phone.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGDADD", "VALUE", this.textBox_DetailAdd.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGDEMAIL", "VALUE", this.textBox_EMail .Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGQQ", "VALUE", this.textBox_QQ.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGMSN", "VALUE", this.textBox_MSN.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "REGMPAGE", "VALUE", this.textBox1_MainPage.Text);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "PRODUCT", "VALUE", product);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "VERSION", "VALUE", version);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "APPFLAG", "VALUE", ff);
            Cyroto.Common.Encoder.DataSetCoder.SetProperty(ref set, 0, "NAME", "MASHINECODE", "VALUE", this.textBox_MachineCode.Text);
            string s1 = Cyroto.Common.Encoder.DataSetCoder.Serialize(set);
            byte[] bs = System.Text.UTF8Encoding.UTF8.GetBytes(s1);
            string s2 = System.Convert.ToBase64String(bs);
            // In a query string a "+" is commonly read as a space, so each one is replaced by
            // "<**>" and the receiving side must map it back; e.g. "ab+c=" becomes "ab<**>c=". The
            // "/" and "=" characters are left as they are.
            s2 = s2.Replace("+", "<**>");
            s1="MYPARA="+s2;
            return s1;
        }

        private void button_Buy_Click(object sender, EventArgs e)
        {
            string add = GetValue("BUYADD").Trim();
            if (add.StartsWith("http://"))
            {
                add = add + "?" + GetParameter();
                System.Diagnostics.Process.Start(add);
            }
        }

        /// <summary>
        /// KeyPreview lets the form see this key first, and the Alt+F4 press is marked handled so
        /// it is not processed further.
        /// </summary>
        private void AuthForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.F4)
                e.Handled = true;
        }
    }
}
