/*
 * Lets the user build one lookup-source XML string through the three buttons on bet_Consult, which
 * all share the dict field. The first two buttons replace dict with the result of a dictionary
 * browser or a reference form. The third opens a reference browser seeded with dict and appends
 * the picked code to it, so it does nothing until one of the other two has set a value. The caller
 * reads the final string through DictXmL.
 */
using System.Windows.Forms;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;

namespace SheetDesign.Dialog
{
    public partial class DlgAddExpression : Form
    {
        /// <summary>
        /// Null until a pick is made. A new dictionary or reference pick replaces it, dropping any
        /// top code added earlier.
        /// </summary>
        string dict = null;
        public DlgAddExpression()
        {
            InitializeComponent();
        }
        public string DictXmL
        {
            get { return dict; }
        }
        private void bet_Consult_Properties_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button == bet_Consult.Properties.Buttons[0])
            {
                Cyroto.Client.DicBrowser.frmDicBrowser dfb = new Cyroto.Client.DicBrowser.frmDicBrowser();
                dfb.ShowDialog();
                dict = dfb.resaultXML;
                if (dict != null)
                {
                    bet_Consult.Text = "已设计";
                }
            }
            if (e.Button == bet_Consult.Properties.Buttons[1])
            {
                Cyroto.Client.Target.ConsultForm cf = new Cyroto.Client.Target.ConsultForm();
                cf.ShowDialog();
                dict = cf.CODE;
                if (dict != "" && dict != null)
                {
                    bet_Consult.Text = "已设计";
                }
            }
            if (e.Button == bet_Consult.Properties.Buttons[2])
            {
                // The reference browser is built from dict, so it needs an earlier pick.
                if (!string.IsNullOrEmpty(dict))
                {
                    Cyroto.Client.BizUI.frmRefBrowser rb = new Cyroto.Client.BizUI.frmRefBrowser(dict);
                    if (rb.ShowDialog() == DialogResult.OK)
                    {
                        string strcode = rb.SelectCode;
                        // dict is passed by ref, so the returned XML replaces the stored value.
                        AddTopCodeToXML(ref dict, strcode);
                    }
                }
            }
        }
        /// <summary>
        /// 为XML加入topcode结点
        /// </summary>
        /// <param name="strXML">原始xml</param>
        /// <param name="strcode">topcode</param>
        public void AddTopCodeToXML(ref string strXML, string strcode)
        {
            // A null or empty code leaves strXML untouched.
            if (!string.IsNullOrEmpty(strcode))
            {
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                xml.XmlResolver = null;
                // strXML must be well-formed XML, or LoadXml throws.
                xml.LoadXml(strXML);
                System.Xml.XmlNode node = xml.DocumentElement;
                System.Xml.XmlNode Treenode = xml.CreateElement("Tree");
                System.Xml.XmlNode TOPCODEnode = xml.CreateElement("TOPCODE");
                TOPCODEnode.InnerText = strcode;
                Treenode.AppendChild(TOPCODEnode);
                // Goes under the root as its last child; for code 01 this is
                // <Tree><TOPCODE>01</TOPCODE></Tree>. Each call adds another Tree.
                node.AppendChild(Treenode);
                strXML = xml.InnerXml;
            }
        }
    }
}
