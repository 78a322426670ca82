/*
 * Lets the user attach a lookup definition to a field through one three-button editor, and exposes
 * the result as text through DictXmL. The first button stores XML from the dictionary browser, and
 * the second stores the code returned by the consult form. The third button works only once
 * something is stored: it opens a reference browser on that value and, through AddTopCodeToXML,
 * appends the chosen code to the stored XML as a top-code element. The OK and Cancel buttons only
 * set DialogResult, so the caller reads DictXmL after the dialog closes.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress;
using Cyroto.Bases;
using Cyroto.Client.DicBrowser;
using Cyroto.Client.Target;
using Cyroto.Client.BizUI;

namespace Cyroto.Projects.RailwayCell
{
    /// <summary>
    /// 参照设计对话框。
    /// </summary>
    public class DlgAddExpression : Cyroto.Bases.CyrotoForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the current definition; the first two buttons overwrite it and the third extends
        /// it in place.
        /// </summary>
        private string dict;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit bet_Consult;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;

       
        

        public DlgAddExpression()
        {
            InitializeComponent();
        }

        public string DictXmL
        {
            get { return dict; }
        }


        /// <summary>
        /// 添加引用
        /// </summary>
        private void bet_Consult_Properties_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            // Buttons are told apart by their index in the order added in InitializeComponent: 0
            // dictionary, 1 consult, 2 filter.
            if (e.Button == this.bet_Consult.Properties.Buttons[0])
            {
                frmDicBrowser browser = new frmDicBrowser();
                browser.ShowDialog();
                // dict is replaced even when the browser returns null, but the editor text changes
                // only when a value came back.
                this.dict = browser.resaultXML;
                browser.Dispose();
                if (this.dict != null)
                {
                    this.bet_Consult.Text = "已设计";
                }

            }
            if (e.Button == bet_Consult.Properties.Buttons[1])
            {
                Cyroto.Client.Target.ConsultForm consultForm = new ConsultForm();
                consultForm.ShowDialog();
                dict = consultForm.CODE;
                consultForm.Dispose();
                if (dict != "" && dict != null)
                {
                    bet_Consult.Text = "已设计";
                }
            }
            if (e.Button == bet_Consult.Properties.Buttons[2] )
                {
                    // Filtering needs a stored definition, because the reference browser is built
                    // from it.
                    if (!string.IsNullOrEmpty(dict))
                    {
                        Client.BizUI.frmRefBrowser rd = new Client.BizUI.frmRefBrowser(dict);
                        if (rd.ShowDialog() == DialogResult.OK)
                        {
                            string superCode = rd.SelectCode;
                            // Passed by ref so the extended XML replaces dict directly.
                            AddTopCodeToXML(ref this.dict, superCode);
                        }
                        rd.Dispose();
                        
                    }
                }
        }


        /// <summary>
        /// 为XML添加树结构定义 
        /// </summary>
        /// <param name="strXML"></param>
        /// <param name="strcode"></param>
        public void AddTopCodeToXML(ref string strXML, string strcode)
        {
            // An empty or null code leaves strXML untouched.
            if (!string.IsNullOrEmpty(strcode))
            {
                System.Xml.XmlDocument doc;
                doc = new System.Xml.XmlDocument();
                // LoadXml throws if strXML is not well-formed XML.
                doc.LoadXml(strXML);

                System.Xml.XmlNode docNode;
                docNode = doc.DocumentElement;
                System.Xml.XmlNode treeNode;
                treeNode = doc.CreateElement("Tree");
                System.Xml.XmlNode xmlChild0;
                xmlChild0 = doc.CreateElement("TOPCODE");

                xmlChild0.InnerText = strcode;

                treeNode.AppendChild(xmlChild0);
                // Example: "<R/>" with code "01" becomes
                // "<R><Tree><TOPCODE>01</TOPCODE></Tree></R>"; each further call appends another
                // Tree element rather than replacing the first.
                docNode.AppendChild(treeNode);
                strXML = doc.InnerXml;
            }
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.bet_Consult = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.bet_Consult.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bet_Consult
            // 
            this.bet_Consult.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.bet_Consult.EditValue = valueObject1;
            this.bet_Consult.Location = new System.Drawing.Point(9, 20);
            this.bet_Consult.Name = "bet_Consult";
            this.bet_Consult.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "字典", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "参照", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Glyph, "参照筛选", -1, true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, null)});
            this.bet_Consult.Properties.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.bet_Consult_Properties_ButtonClick);
            this.bet_Consult.Size = new System.Drawing.Size(304, 22);
            this.bet_Consult.TabIndex = 0;
            this.bet_Consult.Value = "";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(189, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(59, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(254, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(59, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bet_Consult);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnOK);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(328, 104);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            // 
            // DlgAddExpression
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(328, 104);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddExpression";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参照设计器";
            ((System.ComponentModel.ISupportInitialize)(this.bet_Consult.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
