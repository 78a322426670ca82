/*
 * Builds an input row for each global variable the caller asks for and returns the entered values
 * keyed by platform field name. The caller sets PlatFieldName before showing the form. The Load
 * handler reads variable definitions from a cached table, adds a prefilled item to the panel for
 * each matching row, and sizes the form to fit. OK collects the items into RetunValue and returns
 * DialogResult.OK; Cancel leaves RetunValue empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm
{
    public class UserGlobalForm : Form
    {
        private IContainer components = null;

        private CyrotoPanel cyrotoPanel1;

        private Button button_OK;

        private Button button_Cancel;

        public UserGlobalForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SheetSet sheetSet1 = new SheetSet();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.cyrotoPanel1 = new CyrotoPanel();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(350, 197);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 11;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(444, 197);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 10;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // cyrotoPanel1
            // 
            this.cyrotoPanel1.AutoSize = true;
            this.cyrotoPanel1.BackColor = System.Drawing.Color.Transparent;
            this.cyrotoPanel1.CrossFormulars = "";
            this.cyrotoPanel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoPanel1.FrontIndex = -1;
            this.cyrotoPanel1.GlobleRelationXML = "";
            this.cyrotoPanel1.Location = new System.Drawing.Point(12, 1);
            this.cyrotoPanel1.MarkSet = null;
            this.cyrotoPanel1.Name = "cyrotoPanel1";
            this.cyrotoPanel1.Size = new System.Drawing.Size(505, 195);
            this.cyrotoPanel1.TabIndex = 9;
            this.cyrotoPanel1.TableName = "";
            this.cyrotoPanel1.位置 = new System.Drawing.Point(12, 1);
            this.cyrotoPanel1.停靠方式 = System.Windows.Forms.DockStyle.None;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.cyrotoPanel1.关联表单 = sheetSet1;
            this.cyrotoPanel1.大小 = new System.Drawing.Size(505, 195);
            this.cyrotoPanel1.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoPanel1.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoPanel1.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoPanel1.描述 = "";
            this.cyrotoPanel1.背景颜色 = System.Drawing.Color.Transparent;
            this.cyrotoPanel1.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // UserGlobalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 226);
            this.Controls.Add(this.cyrotoPanel1);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserGlobalForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户录入变量";
            this.Load += new System.EventHandler(this.UserGlobalForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private List<string> _PlatFieldName;

        /// <summary>
        /// Names of the platform fields to show. It must be set before Load, which calls Contains
        /// on it for each row of a recognized data type.
        /// </summary>
        public List<string> PlatFieldName
        {
            get { return _PlatFieldName; }
            set { _PlatFieldName = value; }
        }

        private Dictionary<string, object> _RetunValue;

        /// <summary>
        /// Null until OK or Cancel is pressed. After OK it maps platform field name to the entered
        /// value as a string; after Cancel or a failed read it is empty.
        /// </summary>
        public Dictionary<string, object> RetunValue
        {
            get { return _RetunValue; }
            set { _RetunValue = value; }
        }

        private void UserGlobalForm_Load(object sender, EventArgs e)
        {
            DataTable dtGlobals = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[38];
            // Only rows with this file-type code are considered. The data-type tag then picks the
            // column of the virtual table, and rows with any other tag get no input item.
            DataRow[] rows = dtGlobals.Select("COL_NRM_FILEDTYPE='000001'");
            foreach (DataRow dr in rows)
            {
                string strDataType = dr["COL_NRM_DATATYPE"].ToString();
                string strTableName = "BIZ_NRM_GLOADVIRTUALTB";
                string strColName = "";
                switch (strDataType)
                {
                    case "@INT":
                        strColName = "COL_NRM_INT";
                        break;
                    case "@DECIMAL":
                        strColName = "COL_NRM_DECIMAL";
                        break;
                    case "@DATE":
                        strColName = "COL_NRM_DATE";
                        break;
                    case "@STRING":
                        strColName = "COL_NRM_STRING";
                        break;
                    default: break;
                }
                if (!string.IsNullOrEmpty(strColName))
                {
                    string strPlatField = dr["COL_NRM_DETAILNAME"].ToString();
                    if (this.PlatFieldName.Contains(strPlatField))
                    {
                        // Each item is added to cyrotoPanel1, which SaveGloble later scans for
                        // NormCardItem controls. The stored current value is passed as both
                        // arguments of SetValue.
                        var item = NormUtility.AddFilterCol(null, cyrotoPanel1,
                           strTableName, strColName,false,false,false,false, strPlatField, 500);
                        item.Left = 0;
                        item.label_Name.Text = dr["COL_NRM_COL_NRM_DETAILDESCRIPTION"].ToString();
                        string strVal = dr["COL_NRM_CURRENTDATA"].ToString();
                        item.SetValue(strVal, strVal);
                     }
                }
            }

            // The panel auto-sizes as items are added, so the form height follows it. For example,
            // a 195-pixel panel and a 23-pixel button give a client height of 228.
            this.ClientSize = new Size(this.ClientSize.Width, cyrotoPanel1.Height + button_OK.Height+10);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Set before saving, so the dialog reports OK even when SaveGloble falls back to an
            // empty dictionary.
            this.DialogResult = DialogResult.OK;
            SaveGloble();
            this.Close();

        }
        private void SaveGloble()
        {
            try
            {
                RetunValue = new Dictionary<string, object>();
                foreach (Control c in cyrotoPanel1.Controls)
                {
                    if (c is NormCardItem)
                    {
                        NormCardItem normItem = c as NormCardItem;
                        string strPlatForm = normItem.PlatformField;
                        object strValue = normItem.Getvalue();
                        string strRealValue = "";
                        if (strValue != null)
                        {
                            strRealValue = strValue.ToString();
                        }
                        // If two items share a field name, the first item's value is kept.
                        if (!RetunValue.ContainsKey(strPlatForm))
                            RetunValue.Add(strPlatForm, strRealValue);
                    }
                }
            }
            catch
            {
                // Any failure discards the partial results instead of returning a half-filled
                // dictionary.
                RetunValue = new Dictionary<string, object>();
            }

        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, so callers see Cancel
            // together with an empty dictionary.
            RetunValue = new Dictionary<string, object>();
            this.Close();
        }

       
    }
}
