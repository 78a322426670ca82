/*
 * Edits one field's reference setting, held as an XML string in bet_Consult.Tag with readable text
 * in its Text. Each of the editor's three buttons opens a different picker: a dictionary browser,
 * a sheet-link dialog or a global-variable tree. On success the picker replaces Tag and Text, and
 * the buttons are recoloured so the active kind shows red. The constructor seeds Tag and Text from
 * an existing setting. NormTables, ViewID and CoreColName must be set before the sheet picker
 * runs, because it looks up target tables by name. OK closes only once Tag is non-null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.NewBizUIS;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class AllREFSetDialog : Cyroto.Bases.CyrotoForm
    {
        /// <summary>
        /// Keyed by table name. SetColREF indexes it directly with the target table name, so that
        /// name must be present.
        /// </summary>
        public Dictionary<string, NormTableStruct> NormTables
        {
            get { return _NormTables; }
            set { _NormTables = value; }
        }

        //当前内容的ID
        public string ViewID
        {
            get { return _ViewID; }
            set { _ViewID = value; }
        }

        //当前内容的核心字段
        public string CoreColName
        {
            get { return _CoreColName; }
            set { _CoreColName = value; }
        }
        Dictionary<string, NormTableStruct> _NormTables = new Dictionary<string, NormTableStruct>();
        string _ViewID = "";
        string _CoreColName = "";

        public AllREFSetDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// RefXML becomes the Tag, so a non-empty RefXML also marks its own kind's button red from
        /// the start.
        /// </summary>
        public AllREFSetDialog(Dictionary<string, NormTableStruct> NormTables,
            string ViewID, string CoreColName, string REFDescription, string RefXML)
            : this()
        {
            this.NormTables = NormTables;
            this.ViewID = ViewID;
            this.CoreColName = CoreColName;

            bet_Consult.Text = REFDescription;
            bet_Consult.Tag = RefXML;
            if (!string.IsNullOrEmpty(RefXML))
            {
                ResetButtonBackColor(RefXML, Color.Red);
            }
            // The text box is hidden and cannot take focus, so the value changes only through the
            // three buttons.
            bet_Consult.Properties.AllowFocused = false;
            bet_Consult.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        }



        /// <summary>
        /// OnCanceling runs first, and a handler that sets Handled keeps the dialog open.
        /// OnCanceled is raised only after Close.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            OkCancalArgs eOkCancal = new OkCancalArgs();
            eOkCancal.sender = this;
            this.OnCanceling(eOkCancal);
            if (eOkCancal.Handled) return;

            this.DialogResult = DialogResult.Cancel;
            this.Close();
            eOkCancal = new OkCancalArgs();
            eOkCancal.sender = this;
            this.OnCanceled(eOkCancal);
            if (eOkCancal.Handled) return;
        }

        /// <summary>
        /// Check runs before OnOKing, so OK handlers only ever see a dialog that already has a
        /// reference set.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string errMessage;
            if (!this.Check(out errMessage))
            {
                Bases.ClassBases.MessageBoxs.ShowWarningMessage(errMessage);
                return;
            }

            OkCancalArgs eOkCancal = new OkCancalArgs();
            eOkCancal.sender = this;
            this.OnOKing(eOkCancal);
            if (eOkCancal.Handled) return;

            this.DialogResult = DialogResult.OK;
            this.Close();
            eOkCancal = new OkCancalArgs();
            eOkCancal.sender = this;
            this.OnOKed(eOkCancal);
            if (eOkCancal.Handled) return;
        }

        /// <summary>
        /// Messages are numbered through index, so the one rule here produces "1. " followed by its
        /// text.
        /// </summary>
        public bool Check(out string ErrMessage)
        {
            ErrMessage = "";
            bool result = true;
            int index = 0;
            if (bet_Consult.Tag == null)
            {
                index++;
                ErrMessage = ErrMessage + index.ToString() + ". 您还未设置参照 ";
                result = false;
            }
            return result;
        }

        private void bet_Consult_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Captions are compared after Trim; this matters for the sheet button, whose designer
            // caption begins with a space.
            if (e.Button.Caption.Trim() == "字典参照")
            {
                Client.DicBrowser.frmDicBrowser frmDicChoose = new Client.DicBrowser.frmDicBrowser();
                Cyroto.Client.BizCommon.SetWinFormPosition(frmDicChoose as Form, bet_Consult, false);
                frmDicChoose.ShowDialog();
                if (frmDicChoose.DialogResult != DialogResult.OK)
                {
                    frmDicChoose.Dispose();
                    return;
                }
                string resaultXML = frmDicChoose.resaultXML;
                frmDicChoose.Dispose();
                // The description is the inner text of the first DESCRIPTION element in the
                // returned XML.
                string desc = XmlCoder.GetFistNodeInnerText(resaultXML, "DESCRIPTION");
                if (resaultXML != null)
                {
                    bet_Consult.Text = desc;
                    bet_Consult.Tag = resaultXML;
                    ResetButtonBackColor(resaultXML, Color.Red);

                }
            }
            else if (e.Button.Caption.Trim() == "表单参照")
            {
                string FromTableDesc;
                // SetColREF returns "" on cancel or when there is no content row, and either empty
                // value leaves the current setting untouched.
                string refXml = SetColREF(out FromTableDesc);
                if (string.IsNullOrEmpty(refXml) || string.IsNullOrEmpty(FromTableDesc))
                    return;
                bet_Consult.Text = FromTableDesc;
                bet_Consult.Tag = refXml;
                ResetButtonBackColor(refXml, Color.Red);
            }
            else if (e.Button.Caption.Trim() == "全局变量参照")
            {
                // The chosen node's Selection.Value is a code. The code is mapped to a variable
                // name and then to display text. The editor shows the node text, while the XML
                // DESCRIPTION gets the looked-up text.
                TreeDialog dialog = new TreeDialog();
                dialog.TypeFlag = "@BIZ_NRM_FIELDSDETAIL";
                dialog.TreeName = "BIZ_NRM_TREE_3B02818C3F354A15B9B72A8964491658";
                dialog.TypeFlagDesc = "全局变量";
                Cyroto.Client.BizCommon.SetWinFormPosition(dialog as Form, bet_Consult, false);
                if (System.Windows.Forms.DialogResult.OK != dialog.ShowDialog())
                {
                    dialog.Dispose();
                    return;
                }

                bet_Consult.Text = dialog.ReturnNode.Text;
                string glVarName = BizCommon.GetGlobalRefNameByCode(dialog.ReturnSelection.Value);
                dialog.Dispose();
                string nodeText = BizCommon.GetGlobalRefTextByName(glVarName);
                StringBuilder xml = new StringBuilder();
                // Uses the same element set as GetSheetRefXml, with DOCUMENTTYPE REF_GLOBLEFIELD
                // and the variable name in CODE.
                xml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><EXPRESSION FLAG = \"1.0\"><DOCUMENTTYPE>REF_GLOBLEFIELD</DOCUMENTTYPE><CODE>");
                xml.Append(System.Security.SecurityElement.Escape(glVarName));
                xml.Append("</CODE><MARKER></MARKER><DESCRIPTION>");
                xml.Append(System.Security.SecurityElement.Escape(nodeText));
                xml.Append("</DESCRIPTION><VIEWSTYLE></VIEWSTYLE><CONTENT></CONTENT><TBLCLASS></TBLCLASS><ORDER></ORDER><GROUP></GROUP><TYPEFLAG></TYPEFLAG><FLAG></FLAG></EXPRESSION>");

                bet_Consult.Tag = xml.ToString();
                ResetButtonBackColor(xml.ToString(), Color.Red);

            }
        }

        /// <summary>
        /// Button 0 is the global-variable button, 1 the dictionary button and 2 the sheet button,
        /// matching the designer order. For example, DOCUMENTTYPE "ref_sheet" upper-cases to
        /// REF_SHEET, so only button 2 turns red and the others go back to SystemColors.Control. An
        /// unknown type resets all three.
        /// </summary>
        private void ResetButtonBackColor(string xml, Color color)
        {
            string docType = XmlCoder.GetFistNodeInnerText(xml, "DOCUMENTTYPE");
            bet_Consult.Properties.Buttons[0].Style.BackColor = docType.ToUpper() == "REF_GLOBLEFIELD" ? color : SystemColors.Control;
            bet_Consult.Properties.Buttons[1].Style.BackColor = docType.ToUpper() == "REF_DICTIONARY" ? color : SystemColors.Control;
            bet_Consult.Properties.Buttons[2].Style.BackColor = docType.ToUpper() == "REF_SHEET" ? color : SystemColors.Control;

        }

        /// <summary>
        /// Chooses its mode from the CONTENT of the current Tag. With content, it deserializes the
        /// link mark and takes the target and source tables from row 0 of the second table. It then
        /// loads the source structure, restores the links and pre-fills the source picker. Without
        /// content, the target table comes from the SYS_NORM_INPUT row whose ID is ViewID. Returns
        /// "" on cancel.
        /// </summary>
        protected virtual string SetColREF(out string FromTableDesc)
        {
            FromTableDesc = "";
            string str = "";
            if (bet_Consult.Tag != null)
            {
                string xml = bet_Consult.Tag.ToString();
                str = XmlCoder.GetFistNodeInnerText(xml, "CONTENT");
            }
            RefrenceDialog RefDlg = new RefrenceDialog();
            // Clears the link canvas before either init, so it starts empty.
            RefDlg.refrenceControl1.ClearFlow();
            DataSet ds;
            if (!string.IsNullOrEmpty(str))    //修改引用
            {
                ds = NormUtility.DeSerializeLinkMark(str);
                // The deserialized mark must contain a second table with at least one row.
                string toTableName = ds.Tables[1].Rows[0]["TOTABLENAME"].ToString();
                string toTableDesc = ds.Tables[1].Rows[0]["TOTABLEDESC"].ToString();
                string fromTableName = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
                string fromtableDesc = ds.Tables[1].Rows[0]["FROMTABLEDESC"].ToString();


                RefDlg.refrenceControl1.InitToAddedTable(NormTables[toTableName], toTableDesc, toTableName, CoreColName);

                NormTableStruct nts = NormUtility.GetTableDictionary(fromTableName);
                RefDlg.refrenceControl1.InitFromAddedTable(nts, fromtableDesc, fromTableName);
                RefDlg.refrenceControl1.SetLinksByMark(str);

                RefDlg.buttonEdit_Ref.Text = fromtableDesc;
                RefDlg.buttonEdit_Ref.Tag = fromTableName;
            }
            else     //新条目引用
            {
                // Single quotes are doubled, so O'Brien is embedded as O''Brien; a null ViewID
                // becomes an empty literal.
                string sql = "select TABLENAME,DESCRIPTION FROM SYS_NORM_INPUT WHERE ID = '" + (ViewID ?? "").Replace("'", "''") + "'";
                ds = DACClient.GetDataSet(sql);
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count == 0)
                {
                    Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容为空，不能参照引用。");
                    RefDlg.Dispose();
                    return "";
                }
                string toTableName = dt.Rows[0]["TABLENAME"].ToString();
                string toTableDesc = dt.Rows[0]["DESCRIPTION"].ToString();

                RefDlg.refrenceControl1.InitToAddedTable(NormTables[toTableName], toTableDesc, toTableName, CoreColName);
            }

            RefDlg.ShowDialog();
            if (RefDlg.DialogResult != DialogResult.OK)
            {
                RefDlg.Dispose();
                return "";
            }

            string links = RefDlg.refrenceControl1.GetLinksMark();
            // The source table name is read back from buttonEdit_Ref.Tag, which must be non-null
            // once the dialog returns OK.
            string fromTableName1 = RefDlg.buttonEdit_Ref.Tag.ToString();
            string fromtableDesc1 = RefDlg.buttonEdit_Ref.Text;
            RefDlg.Dispose();
            FromTableDesc = fromtableDesc1;
            return GetSheetRefXml(fromTableName1, fromtableDesc1,links);
        }
        /// <summary>
        /// Builds a REF_SHEET expression with XmlDocument, so InnerText escapes special characters.
        /// CODE holds the source table name, and DESCRIPTION and VIEWSTYLE hold its description.
        /// The link mark goes into CONTENT and also into TBLCLASS, ORDER, GROUP, TYPEFLAG and FLAG.
        /// SetColREF reads back only CONTENT.
        /// </summary>
        private string GetSheetRefXml(string FromTableName, string FromTableDesc, string linkXml)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(dec);
            System.Xml.XmlElement root = doc.CreateElement("EXPRESSION");
            doc.AppendChild(root);
            root.SetAttribute("FLAG", "1.0");
            System.Xml.XmlElement x = doc.CreateElement("DOCUMENTTYPE");
            x.InnerText = "REF_SHEET";
            root.AppendChild(x);
            x = doc.CreateElement("CODE");
            x.InnerText = FromTableName;
            root.AppendChild(x);
            x = doc.CreateElement("MARKER");
            x.InnerText = "";
            root.AppendChild(x);
            x = doc.CreateElement("DESCRIPTION");
            x.InnerText = FromTableDesc;
            root.AppendChild(x);
            x = doc.CreateElement("VIEWSTYLE");
            x.InnerText = FromTableDesc;
            root.AppendChild(x);
            x = doc.CreateElement("CONTENT");
            x.InnerText = linkXml;
            root.AppendChild(x);
            x = doc.CreateElement("TBLCLASS");
            x.InnerText = linkXml;
            root.AppendChild(x);
            x = doc.CreateElement("ORDER");
            x.InnerText = linkXml;
            root.AppendChild(x);
            x = doc.CreateElement("GROUP");
            x.InnerText = linkXml;
            root.AppendChild(x);
            x = doc.CreateElement("TYPEFLAG");
            x.InnerText = linkXml;
            root.AppendChild(x);
            x = doc.CreateElement("FLAG");
            x.InnerText = linkXml;
            root.AppendChild(x);
            // OuterXml includes the utf-8 declaration added first.
            return doc.OuterXml;
        }
    }
}
