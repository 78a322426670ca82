/*
 * Options dialog that edits the main window's name and icon and the user-level global variables.
 * On load it reads every field-details row of type '000004', maps each row's data type to a column
 * of a virtual entity, and adds one card item per row to cyrotoPanel1. OK saves in SaveGloble:
 * it validates through CheckGloble, stores the name and icon only when their check boxes are
 * ticked, and then upserts one row per card item. After saving it offers an application restart
 * for the changes to apply.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using Cyroto.Common.ContextCache;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client.Controls;

namespace Cyroto.Norm.UniversalNorm
{
	/// <summary>
	/// Options 的摘要说明。
	/// </summary>
	public class Options : Cyroto.Bases.CyrotoForm
	{
		private System.Windows.Forms.Button button_OK;
		/// <summary>
		/// The designer also gives this button DialogResult.Cancel, and its Click handler closes
		/// the form.
		/// </summary>
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.TabControl tabControl_OptionTypies;
		private System.Windows.Forms.TabPage tabPage_GLOBLE;
		private IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_AppIcon;
		private System.Windows.Forms.TextBox textBox_AppName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBox_Icon;
		private System.Windows.Forms.CheckBox checkBox_AppName;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabPage tabPage_USERGLOBLE;
		private CyrotoPanel cyrotoPanel1;

		/// <summary>
		/// Disposes the designer container only when disposing is true, then always defers to the
		/// base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            SheetSet sheetSet1 = new SheetSet();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.tabControl_OptionTypies = new System.Windows.Forms.TabControl();
            this.tabPage_GLOBLE = new System.Windows.Forms.TabPage();
            this.checkBox_Icon = new System.Windows.Forms.CheckBox();
            this.checkBox_AppName = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonEdit_AppIcon = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.textBox_AppName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage_USERGLOBLE = new System.Windows.Forms.TabPage();
            this.cyrotoPanel1 = new CyrotoPanel();
            this.tabControl_OptionTypies.SuspendLayout();
            this.tabPage_GLOBLE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_AppIcon.Properties)).BeginInit();
            this.tabPage_USERGLOBLE.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(585, 402);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 8;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(666, 402);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // tabControl_OptionTypies
            // 
            this.tabControl_OptionTypies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl_OptionTypies.Controls.Add(this.tabPage_GLOBLE);
            this.tabControl_OptionTypies.Controls.Add(this.tabPage_USERGLOBLE);
            this.tabControl_OptionTypies.Location = new System.Drawing.Point(12, 12);
            this.tabControl_OptionTypies.Name = "tabControl_OptionTypies";
            this.tabControl_OptionTypies.SelectedIndex = 0;
            this.tabControl_OptionTypies.Size = new System.Drawing.Size(729, 384);
            this.tabControl_OptionTypies.TabIndex = 9;
            // 
            // tabPage_GLOBLE
            // 
            this.tabPage_GLOBLE.Controls.Add(this.checkBox_Icon);
            this.tabPage_GLOBLE.Controls.Add(this.checkBox_AppName);
            this.tabPage_GLOBLE.Controls.Add(this.label2);
            this.tabPage_GLOBLE.Controls.Add(this.buttonEdit_AppIcon);
            this.tabPage_GLOBLE.Controls.Add(this.textBox_AppName);
            this.tabPage_GLOBLE.Controls.Add(this.label1);
            this.tabPage_GLOBLE.Location = new System.Drawing.Point(4, 21);
            this.tabPage_GLOBLE.Name = "tabPage_GLOBLE";
            this.tabPage_GLOBLE.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_GLOBLE.Size = new System.Drawing.Size(721, 359);
            this.tabPage_GLOBLE.TabIndex = 0;
            this.tabPage_GLOBLE.Text = "全局配置";
            this.tabPage_GLOBLE.UseVisualStyleBackColor = true;
            this.tabPage_GLOBLE.Click += new System.EventHandler(this.tabPage_GLOBLE_Click);
            // 
            // checkBox_Icon
            // 
            this.checkBox_Icon.AutoSize = true;
            this.checkBox_Icon.Location = new System.Drawing.Point(605, 44);
            this.checkBox_Icon.Name = "checkBox_Icon";
            this.checkBox_Icon.Size = new System.Drawing.Size(72, 16);
            this.checkBox_Icon.TabIndex = 5;
            this.checkBox_Icon.Text = "我要修改";
            this.checkBox_Icon.UseVisualStyleBackColor = true;
            // 
            // checkBox_AppName
            // 
            this.checkBox_AppName.AutoSize = true;
            this.checkBox_AppName.Location = new System.Drawing.Point(605, 15);
            this.checkBox_AppName.Name = "checkBox_AppName";
            this.checkBox_AppName.Size = new System.Drawing.Size(72, 16);
            this.checkBox_AppName.TabIndex = 4;
            this.checkBox_AppName.Text = "我要修改";
            this.checkBox_AppName.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "主窗口图标";
            // 
            // buttonEdit_AppIcon
            // 
            this.buttonEdit_AppIcon.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.buttonEdit_AppIcon.EditValue = valueObject1;
            this.buttonEdit_AppIcon.Location = new System.Drawing.Point(101, 39);
            this.buttonEdit_AppIcon.Name = "buttonEdit_AppIcon";
            this.buttonEdit_AppIcon.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit_AppIcon.Properties.ReadOnly = true;
            this.buttonEdit_AppIcon.Size = new System.Drawing.Size(498, 20);
            this.buttonEdit_AppIcon.TabIndex = 2;
            this.buttonEdit_AppIcon.Value = "";
            this.buttonEdit_AppIcon.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_AppIcon_ButtonClick);
            // 
            // textBox_AppName
            // 
            this.textBox_AppName.Location = new System.Drawing.Point(101, 12);
            this.textBox_AppName.Name = "textBox_AppName";
            this.textBox_AppName.Size = new System.Drawing.Size(498, 21);
            this.textBox_AppName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "主窗口名称";
            // 
            // tabPage_USERGLOBLE
            // 
            this.tabPage_USERGLOBLE.Controls.Add(this.cyrotoPanel1);
            this.tabPage_USERGLOBLE.Location = new System.Drawing.Point(4, 21);
            this.tabPage_USERGLOBLE.Name = "tabPage_USERGLOBLE";
            this.tabPage_USERGLOBLE.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_USERGLOBLE.Size = new System.Drawing.Size(721, 359);
            this.tabPage_USERGLOBLE.TabIndex = 1;
            this.tabPage_USERGLOBLE.Text = "用户全局变量";
            this.tabPage_USERGLOBLE.UseVisualStyleBackColor = true;
            // 
            // cyrotoPanel1
            // 
            this.cyrotoPanel1.CrossFormulars = "";
            this.cyrotoPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoPanel1.FrontIndex = -1;
            this.cyrotoPanel1.Location = new System.Drawing.Point(3, 3);
            this.cyrotoPanel1.MarkSet = null;
            this.cyrotoPanel1.Name = "cyrotoPanel1";
            this.cyrotoPanel1.Size = new System.Drawing.Size(715, 353);
            this.cyrotoPanel1.TabIndex = 0;
            this.cyrotoPanel1.TableName = "";
            this.cyrotoPanel1.位置 = new System.Drawing.Point(3, 3);
            this.cyrotoPanel1.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.cyrotoPanel1.关联表单 = sheetSet1;
            this.cyrotoPanel1.大小 = new System.Drawing.Size(715, 353);
            this.cyrotoPanel1.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoPanel1.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoPanel1.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoPanel1.描述 = "";
            this.cyrotoPanel1.背景颜色 = System.Drawing.Color.Transparent;
            this.cyrotoPanel1.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(753, 437);
            this.Controls.Add(this.tabControl_OptionTypies);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.Text = "选项";
            this.Load += new System.EventHandler(this.Options_Load);
            this.tabControl_OptionTypies.ResumeLayout(false);
            this.tabPage_GLOBLE.ResumeLayout(false);
            this.tabPage_GLOBLE.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_AppIcon.Properties)).EndInit();
            this.tabPage_USERGLOBLE.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		public Options()
		{
			InitializeComponent();
		}

        private void tabPage_GLOBLE_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves first and then asks to restart; Application.Restart runs only on a Yes answer.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string mess;
            if (!this.CheckGloble(out mess))
            {
                MessageBox.Show(mess);
                return;
            }
            try
            {
                this.SaveGloble();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            DialogResult ok = MessageBoxs.ShowYesNoAskMessage("重新启动程序生效，现在重新启动程序吗？");
            if (ok == DialogResult.Yes)
            {
                Application.Restart();
            }
        }

        /// <summary>
        /// The message from CheckGloble is discarded; a failed check just ends the save before
        /// anything is written.
        /// </summary>
        private void SaveGloble()
        {
            string mess;
            if(!this.CheckGloble(out mess))
            {
                return;
            }

            if (checkBox_AppName.Checked)
            {
                Cyroto.ClientConfig.SetAppName(ClientLoginInfos.ClientLoginInfo.AppKey, textBox_AppName.Text);
            }

            if (checkBox_Icon.Checked)
            {
                // Builds the icon from the file path that the button editor received from the .ico
                // file dialog.
                Icon icon = Icon.ExtractAssociatedIcon(this.buttonEdit_AppIcon.Text);
                ClientConfig.SetAppIcon(ClientLoginInfos.ClientLoginInfo.AppKey, icon);
            }

            try
            {
                // Only NormCardItem children are saved, and each one is queried and written on its
                // own round trip.
                foreach (Control yqunitem in this.cyrotoPanel1.Controls)
                {
                    if (yqunitem is NormCardItem)
                    {
                        NormCardItem item = yqunitem as NormCardItem;
                        string seid = item.PlatformField;
                        object pmvalue = item.Getvalue();
                        // A null value from Getvalue is stored as an empty string rather than as a
                        // database null.
                        string value = "";
                        if(pmvalue!=null)
                        {
                            value = pmvalue.ToString();
                        }

                        // Single quotes in the field name are doubled so it stays inside the SQL
                        // literal, for example a'b becomes a''b; a null name becomes an empty
                        // string.
                        string sql = "select * FROM BIZ_NRM_FIELDSDETAIL WHERE COL_NRM_DETAILNAME='"+(seid ?? "").Replace("'", "''")+"' and COL_NRM_FILEDTYPE='000004'";
                        DataSet set =Cyroto.Client.DACClient.GetDataSet(sql);
                        // When no row matches, a new row is built with a fresh Guid ID and the
                        // next code from GetCodeColNextCode. Otherwise only COL_NRM_CURRENTDATA of
                        // the first match is changed.
                        if (set.Tables[0].Rows.Count == 0)
                        {
                            DataRow newrow = set.Tables[0].NewRow();
                            newrow["ID"] = Guid.NewGuid().ToString();
                            bool isChacekTextWidth = false;
                            newrow["SYSTEM_DEFAULT_NORM_CODE"] = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_NRM_FIELDSDETAIL", "SYSTEM_DEFAULT_NORM_CODE", "", ref isChacekTextWidth);
                            newrow["COL_NRM_DETAILNAME"] = seid;
                            newrow["COL_NRM_FILEDTYPE"] = "000004";
                            newrow["COL_NRM_CURRENTDATA"] = value;
                            set.Tables[0].Rows.Add(newrow);
                        }
                        else
                        {
                            DataRow tmpRow = set.Tables[0].Rows[0];
                            tmpRow["COL_NRM_CURRENTDATA"] = value;
                        }

                        int index = Cyroto.Client.DACClient.UpdateRows100(set);
                    }
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Checks only the fields whose check box is ticked and numbers each problem. With both
        /// boxes ticked and both texts empty, mess holds two lines, "1. …" and "2. …", and the
        /// result is false.
        /// </summary>
        private bool CheckGloble(out string mess)
        {
            mess = "";
            bool isok = true;
            int index = 0;
            if (checkBox_AppName.Checked)
            {
                if (string.IsNullOrEmpty(this.textBox_AppName.Text))
                {
                    index++;
                    isok = false;
                    mess += index.ToString() + ". 程序名称不得为空；\r\n";
                }
            }

            if (checkBox_Icon.Checked)
            {
                if (string.IsNullOrEmpty(this.buttonEdit_AppIcon.Text))
                {
                    index++;
                    isok = false;
                    mess += index.ToString() + ". 图标文件名称不得为空；\r\n";
                }
            }

            return isok;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The filter limits the choice to .ico files; on cancel the editor text is left unchanged.
        /// </summary>
        private void buttonEdit_AppIcon_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            OpenFileDialog select = new OpenFileDialog();
            select.Filter = "图标文件|*.ico";
            if (select.ShowDialog() == DialogResult.OK)
            {
                this.buttonEdit_AppIcon.Text = select.FileName;
            }
        }

        /// <summary>
        /// Each field-details row of type '000004' becomes one editor in cyrotoPanel1.
        /// </summary>
        private void Options_Load(object sender, EventArgs e)
        {
            string sql = "select * FROM BIZ_NRM_FIELDSDETAIL WHERE COL_NRM_FILEDTYPE='000004'";
            DataTable table = Cyroto.Client.DACClient.GetDataTable(sql);
            if (table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Rows)
                {
                    string datatype = row["COL_NRM_DATATYPE"].ToString();
                    string virentity = "BIZ_NRM_GLOADVIRTUALTB";
                    string fileid = "";
                    // Only @INT, @DECIMAL, @DATE and @STRING map to a column; any other data type
                    // leaves fileid empty and the row is skipped.
                    switch (datatype)
                    {
                        case "@INT":
                            fileid = "COL_NRM_INT";
                            break;
                        case "@DECIMAL":
                            fileid = "COL_NRM_DECIMAL";
                            break;
                        case "@DATE":
                            fileid = "COL_NRM_DATE";
                            break;
                        case "@STRING":
                            fileid = "COL_NRM_STRING";
                            break;
                    }
                    if (string.IsNullOrEmpty(fileid))
                    {
                        continue;
                    }

                    // The detail name is passed to AddFilterCol as the field. SaveGloble later
                    // looks up rows by each item's PlatformField.
                    string seid = row["COL_NRM_DETAILNAME"].ToString();
                    NormCardItem item = NormUtility.AddFilterCol((FarPoint.Win.Spread.SheetView)null,
                        this.cyrotoPanel1,
                        virentity,
                        fileid,
                        false,
                        false,
                        false,
                        false,
                        seid, 500);
                    item.label_Name.Text = row["COL_NRM_COL_NRM_DETAILDESCRIPTION"].ToString();
                    string value = row["COL_NRM_CURRENTDATA"].ToString();
                    // The stored current data is given as both arguments of SetValue.
                    item.SetValue(value, value);
                }
            }
        }
	}
}
