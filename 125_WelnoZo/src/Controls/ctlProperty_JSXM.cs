/*
 * Edits one BIZ_RWY_PROJECT record. The constructor fills the railway grade list from
 * BIZ_RWY_PROJECTTYPE. Chainage is stored as decimal kilometres in the hidden boxes txtBegin and
 * txtEnd. It is edited in the visible K…+… boxes txtBegin_Show and txtEnd_Show. ShowValue formats
 * the stored values into the visible boxes. Each change to a visible box that leaves it empty or
 * in the K…+… form parses both boxes with GetCode, writes the edited value back to its hidden box,
 * saves it through UpdateValue, and refreshes the range text and the total length.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WelnoZo.Controls.CommonCtlEx;


namespace WelnoZo.Controls
{
    /// <summary>
    /// 建设项目
    /// </summary>
    public partial class ctlProperty_JSXM : ctlBase_Property
    {

        public ctlProperty_JSXM()
        {
            InitializeComponent();

            this.TableName = "BIZ_RWY_PROJECT";

            try
            {
                // Only type rows whose Code is four characters long are loaded as grades. Each row
                // becomes a Selection wrapped in a cmbItem.
                string SqlStr = "Select * from BIZ_RWY_PROJECTTYPE where Len(Code)=4 ";
                DataSet ds = SQL.GetDataSet(SqlStr);
                // With no rows the method returns before Clear, so the list keeps whatever it
                // already held.
                if (ds == null || ds.Tables.Count<1 || ds.Tables[0].Rows.Count < 1) return;

                //铁路级别
                this.cmbType.Items.Clear();
                Cyroto.Client.Selection sel;
                WelnoZo.FormFold.cmbItem item;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sel = new Cyroto.Client.Selection();
                    sel.ID = Convert.ToString(dr["ID"]);
                    sel.Code = Convert.ToString(dr["Code"]);
                    sel.Description = Convert.ToString(dr["Description"]);
                    
                    item = new WelnoZo.FormFold.cmbItem();
                    item.SelItem = sel;
                    this.cmbType.Items.Add(item);
                }


            }
            catch (Exception ex)
            {
                // Load errors are shown as a warning instead of being thrown, so the control is
                // still created with an empty or partial list.
                MessageEx.WaringMsg(ex.Message);
                return;
            }


        }



       

        private void txtBegin_TextChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return;
            }
        }


        public override void ShowValue()
        {
            // The base call runs first so that the hidden boxes hold the stored decimal kilometres
            // before they are parsed.
            base.ShowValue();

            try
            {

                double CodePre1 = 0;
                double CodeExt1 = 0;
                double CodePre2 = 0;
                double CodeExt2 = 0;
                int iFind;
                string strTemp;

                // The part before the dot is kilometres and the fraction becomes metres. For
                // "12.5", CodePre1 is 12 and CodeExt1 is 0.5*1000 = 500. Text without a dot is
                // whole kilometres with 0 metres, and a leading dot gives 0 kilometres.
                if (!string.IsNullOrEmpty(this.txtBegin.Text))
                {
                    iFind = this.txtBegin.Text.IndexOf(".");
                    if (iFind > -1)
                    {
                        strTemp = this.txtBegin.Text.Substring(0, iFind);
                        if (string.IsNullOrEmpty(strTemp)) strTemp = "0";
                        CodePre1 = Convert.ToDouble(strTemp);


                        strTemp = this.txtBegin.Text.Substring(iFind + 1);
                        if (string.IsNullOrEmpty(strTemp)) strTemp = "0";
                        strTemp = "0." + strTemp;
                        CodeExt1 = Convert.ToDouble(strTemp) * 1000;

                    }
                    else
                    {
                        strTemp = this.txtBegin.Text;
                        if (string.IsNullOrEmpty(strTemp)) strTemp = "0";
                        CodePre1 = Convert.ToDouble(strTemp);

                    }
                }

                if (!string.IsNullOrEmpty(this.txtEnd.Text))
                {
                    iFind = this.txtEnd.Text.IndexOf(".");
                    if (iFind > -1)
                    {
                        strTemp = this.txtEnd.Text.Substring(0, iFind);
                        if (string.IsNullOrEmpty(strTemp)) strTemp = "0";
                        CodePre2 = Convert.ToDouble(strTemp);


                        strTemp = this.txtEnd.Text.Substring(iFind + 1);
                        if (string.IsNullOrEmpty(strTemp)) strTemp = "0";
                        strTemp = "0." + strTemp;
                        CodeExt2 = Convert.ToDouble(strTemp) * 1000;

                    }
                    else
                    {
                        strTemp = this.txtEnd.Text;
                        if (string.IsNullOrEmpty(strTemp)) strTemp = "0";
                        CodePre2 = Convert.ToDouble(strTemp);

                    }
                }

                // Metres are left-padded to three characters. For stored "12", CodeExt1 is 0,
                // which becomes "000", shown as K12+000.
                string metres = CodeExt1.ToString();
                while (metres.Length < 3)
                {
                    metres = "0" + metres;
                }


                // Setting this text raises txtBegin_Show_TextChanged, which writes the value back
                // to txtBegin and calls UpdateValue. The total length is complete only after
                // txtEnd_Show is also set below.
                this.txtBegin_Show.Text = "K" + CodePre1.ToString() + "+" + metres;


                 metres = CodeExt2.ToString();
                while (metres.Length < 3)
                {
                    metres = "0" + metres;
                }


                this.txtEnd_Show.Text = "K" + CodePre2.ToString() + "+" + metres;


            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Parses "K&lt;km&gt;+&lt;metres&gt;" into the two ref values. It returns with both
        /// unchanged unless the text starts with K and contains a plus sign, so callers keep their
        /// zero defaults. "K+30" gives 0 and 30.
        /// </summary>
        private void GetCode(TextBoxEx tbe, ref double CodePre, ref double CodeExt)
        {
            if (string.IsNullOrEmpty(tbe.Text)) return;
            int i = tbe.Text.IndexOf("K");
            if (i != 0)
            {
                return;

            }
            int j = tbe.Text.IndexOf("+");
            if (j > -1)
            {
                string part = tbe.Text.Substring(i + 1, j - i-1);
                if (string.IsNullOrEmpty(part)) part = "0";
                CodePre = Convert.ToDouble(part);

                part = tbe.Text.Substring(j + 1);
                // An empty or non-numeric metre part throws here, after CodePre has already
                // been set. The exception goes to the caller, which shows it and files nothing.
                CodeExt = Convert.ToDouble(part);

            }  
        }

        /// <summary>
        /// Shared by both visible boxes. Both are parsed every time so that the range and the total
        /// use current values, but only the sender's hidden box is written, matched by Name.
        /// </summary>
        private void txtBegin_Show_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TextBoxEx tbe = ((TextBoxEx)sender);
                // Text that is neither empty nor K…+… is still being typed or mistyped: it is
                // not written back, so the stored chainage is kept.
                if (tbe.Text.Length > 0 && (tbe.Text.IndexOf("K") != 0 || tbe.Text.IndexOf("+") < 0)) return;

                double CodePre1 = 0;
                double CodeExt1 = 0;
                double CodePre2 = 0;
                double CodeExt2 = 0;

                GetCode(txtBegin_Show, ref CodePre1, ref CodeExt1);
                GetCode(txtEnd_Show, ref CodePre2, ref CodeExt2);
                 
                
                
               
                if (tbe.Name ==txtBegin_Show.Name)
                {
                    // Converts back to decimal kilometres. For K12+500 this gives 12 + 500/1000 =
                    // "12.5".
                    this.txtBegin.Text = Convert.ToString(CodePre1 + CodeExt1 / 1000);
                    this.txtBegin.UserOperator.UpdateValue();
                }
                else if (tbe.Name == txtEnd_Show.Name)
                {
                    this.txtEnd.Text = Convert.ToString(CodePre2 + CodeExt2 / 1000);
                    this.txtEnd.UserOperator.UpdateValue();
                    
                }


                string beginMetres = CodeExt1.ToString();
                while (beginMetres.Length < 3)
                    beginMetres = "0" + beginMetres;
                string endMetres = CodeExt2.ToString();
                while (endMetres.Length < 3)
                    endMetres = "0" + endMetres;
                this.txtBeginToEnd.Text = "K" + CodePre1.ToString() + "+" + beginMetres + "～K" + CodePre2.ToString() + "+" + endMetres;
                // For K10+200 to K12+500, the total is 12.5 - 10.2, rounded to three decimals,
                // giving 2.3. The result is negative if the end chainage is before the start.
                this.txtTotalWay.Text = Convert.ToString(Math.Round( CodePre2 + CodeExt2 / 1000 - (CodePre1 + CodeExt1 / 1000),3));
 
 
             
               

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return;
            }
        }
    }
}
