/*
 * Lets the user create or keep a site ID and name, save them locally, and upload them to a remote
 * server. Load reads the first local row whose SCSV is 0 into the fields and into the remembered
 * originals. Save checks the lengths and calls RefreshUserSite; a count of 1 copies the row into
 * the cached table and enables upload. Upload looks the site up again, signs in remotely if
 * needed, then sends the rows it found.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Client.DOC.TemplateDownload;

namespace Cyroto.Client.DOC.UserSite
{
    /// <summary>
    /// 用户站点窗体。
    /// </summary>
    public class FormUserSite : Cyroto.Client.BizUI.UIBase.FormBase
    {
        #region 声明

        private System.Windows.Forms.Button btn_Send;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.GroupBox groubox;
        private System.Windows.Forms.TextBox txb_Guid;
        private System.Windows.Forms.Label lb_Name;
        private System.Windows.Forms.TextBox txb_Name;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label2;
        private PictureBox pictureBox1;
        /// <summary>
        /// 值为false时表示工作站ID为空
        /// </summary>
        private bool bln_Flag = false;
        /// <summary>
        /// Values read at Load. Save compares against them to skip unchanged input, and upload
        /// looks up str_Scst first. They are not refreshed after a save.
        /// </summary>
        private string str_Scst = string.Empty;
        private string str_SiteName = string.Empty;
        /// <summary>
        /// Last ID made by the generate button, empty until it is pressed. Upload falls back to it
        /// when str_Scst matches no row.
        /// </summary>
        private string NewScst = string.Empty;

        #endregion

        #region 构造析构函数

        /// <summary>
        /// 构造函数初始化。
        /// </summary>
        public FormUserSite()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 释放资源。
        /// </summary>
        /// <param name="disposing">是否释放Dispose。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 自动生成代码

        /// <summary>
        /// 初始化控件。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUserSite));
            this.btn_Send = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.groubox = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_Name = new System.Windows.Forms.Label();
            this.txb_Name = new System.Windows.Forms.TextBox();
            this.txb_Guid = new System.Windows.Forms.TextBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.groubox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Send
            // 
            this.btn_Send.Location = new System.Drawing.Point(283, 139);
            this.btn_Send.Name = "btn_Send";
            this.btn_Send.Size = new System.Drawing.Size(75, 23);
            this.btn_Send.TabIndex = 4;
            this.btn_Send.Text = "上传(U)";
            this.btn_Send.UseVisualStyleBackColor = true;
            this.btn_Send.Click += new System.EventHandler(this.btn_Send_Click);
            //
            // btn_Save
            //
            this.btn_Save.Location = new System.Drawing.Point(204, 139);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 3;
            this.btn_Save.Text = "保存(&S)";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // groubox
            // 
            this.groubox.Controls.Add(this.pictureBox1);
            this.groubox.Controls.Add(this.label2);
            this.groubox.Controls.Add(this.btn);
            this.groubox.Controls.Add(this.label1);
            this.groubox.Controls.Add(this.lb_Name);
            this.groubox.Controls.Add(this.txb_Name);
            this.groubox.Controls.Add(this.txb_Guid);
            this.groubox.Location = new System.Drawing.Point(10, 2);
            this.groubox.Name = "groubox";
            this.groubox.Size = new System.Drawing.Size(430, 129);
            this.groubox.TabIndex = 8;
            this.groubox.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(362, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 25);
            this.pictureBox1.TabIndex = 27;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(200, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 12);
            this.label2.TabIndex = 20;
            this.label2.Text = "点击生成按钮创建新的站点ID";
            // 
            // btn
            // 
            this.btn.Location = new System.Drawing.Point(352, 49);
            this.btn.Name = "btn";
            this.btn.Size = new System.Drawing.Size(46, 23);
            this.btn.TabIndex = 1;
            this.btn.Text = "生成";
            this.btn.UseVisualStyleBackColor = true;
            this.btn.Click += new System.EventHandler(this.btn_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(19, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 23);
            this.label1.TabIndex = 7;
            this.label1.Text = "站点ID";
            // 
            // lb_Name
            // 
            this.lb_Name.Location = new System.Drawing.Point(19, 94);
            this.lb_Name.Name = "lb_Name";
            this.lb_Name.Size = new System.Drawing.Size(54, 23);
            this.lb_Name.TabIndex = 6;
            this.lb_Name.Text = "站点名称";
            // 
            // txb_Name
            // 
            this.txb_Name.Location = new System.Drawing.Point(95, 91);
            this.txb_Name.Name = "txb_Name";
            this.txb_Name.Size = new System.Drawing.Size(303, 21);
            this.txb_Name.TabIndex = 2;
            // 
            // txb_Guid
            // 
            this.txb_Guid.Location = new System.Drawing.Point(95, 50);
            this.txb_Guid.Name = "txb_Guid";
            this.txb_Guid.ReadOnly = true;
            this.txb_Guid.Size = new System.Drawing.Size(261, 21);
            this.txb_Guid.TabIndex = 0;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(362, 139);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "关闭(&C)";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // FormUserSite
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(448, 169);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.groubox);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.btn_Send);
            this.DesignerMode = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.GUID = "DE2349DD-7044-4b24-9C16-5ACCB65C36E7";
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormUserSite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户站点";
            this.Enter += new System.EventHandler(this.FormUserSite_Enter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormUserSite_KeyDown);
            this.Load += new System.EventHandler(this.FormUserSite_Load);
            this.groubox.ResumeLayout(false);
            this.groubox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region 事件方法

        /// <summary>
        /// 生成GUID码
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            // True only after Load found a site, so the user must confirm before a stored ID is
            // replaced; on any answer but Yes the field keeps its old value.
            if ( bln_Flag == true )
            {
                DialogResult result = FrameManager.ShowQuestion("您已经建立本地站点，重新生成ID将\r\n更改以前的ID，你是否继续？");
                if ( result == DialogResult.Yes )
                {
                    txb_Guid.Text = Guid.NewGuid().ToString().ToUpper();
                    NewScst = txb_Guid.Text;
                }
            }
            else
            {
                txb_Guid.Text = Guid.NewGuid().ToString().ToUpper();
                NewScst = txb_Guid.Text;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // A GUID in its default text form is 36 characters (32 hex digits plus four hyphens),
            // so a generated ID passes the under-37 test.
            if ( txb_Guid.Text != string.Empty && txb_Guid.Text.Length < 37 )
            {
                if ( txb_Name.Text != string.Empty && txb_Name.Text.Length < 101 )
                {
                    // Nothing is written when both fields equal what Load read, which also makes
                    // the Enter-triggered save do nothing for an unchanged site.
                    if ( str_Scst == txb_Guid.Text && str_SiteName == txb_Name.Text )
                    {
                        return;
                    }

                    object objResulte = Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll" , "RefreshUserSite" , 
                        txb_Guid.Text.ToUpper() , txb_Name.Text.ToUpper() );

                    int count = Convert.ToInt32( objResulte );

                    // Any count other than exactly 1 counts as failure, and the cache is left
                    // untouched.
                    if ( count != 1 )
                    {
                        FrameManager.ShowWarning( "数据库更新出错，请重新操作！\r\n" );
                        txb_Guid.Select();
                    }
                    else
                    {
                        FrameManager.ShowInformation( "站点成功保存！" );
                        btn_Send.Enabled = true;
                        UpdateMemory();
                    }
                }
                else
                {
                    FrameManager.ShowWarning( "名称不能为空长度小于等于100\r\n" );
                    txb_Name.Select();
                }
            }
            else
            {
                FrameManager.ShowWarning( "ID不能为空且长度小于等于36\r\n" );
                txb_Guid.Select();
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 更新缓存
        /// </summary>
        private void UpdateMemory()
        {
            // Updates the shared in-memory table so the cache reflects the save without a reload.
            DataTable dt = Cache.TableDictionary.Tables[19];
            // Select returns an array, so deleting rows inside the loop does not disturb the
            // iteration.
            DataRow[] rows = dt.Select( " SCSV = 0 " );
            for ( int i = 0; i < rows.Length; i++ )
            {
                rows[i].Delete();
            }
            DataRow dr = dt.NewRow();
            // ID and SCST both get the same upper-case GUID; the other SC fields start at 0 and
            // SCTS at the current time.
            dr["ID"] = txb_Guid.Text.ToUpper();
            dr["SITENAME"] = txb_Name.Text.ToUpper();

            dr["SCTS"] = DateTime.Now;
            dr["SCDF"] = 0;
            dr["SCST"] = txb_Guid.Text.ToUpper();
            dr["SCWT"] = 0;
            dr["SCER"] = 0;
            dr["SCDL"] = 0;
            dr["SCCT"] = 0;
            dr["SCSV"] = 0;

            dt.Rows.Add( dr );
        }

        #endregion

        #region 上传站点

        private void btn_Send_Click(object sender, EventArgs e)
        {
            bool b_Flag = false;
            #region 检查此用户站点是否合法
            // Doubling single quotes keeps the ID inside the SQL string literal. Because str_Scst
            // is the ID from Load, an ID created in this session is found only through the NewScst
            // fallback.
            string strSql = "SELECT * FROM SYS_USERSITE WHERE SCSV = 0 AND SCST = '" + str_Scst.Replace( "'" , "''" ) + "'";
            DataTable dtSite = Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll" , "GetDataTable" , strSql ) as DataTable;
            if ( dtSite == null )
                return;
            // If neither lookup finds a row, dtSite stays an empty table and is still uploaded
            // below.
            if ( dtSite.Rows.Count == 0 )
            {
                if ( NewScst != string.Empty )
                {
                    strSql = "SELECT * FROM SYS_USERSITE WHERE SCSV = 0 AND SCST = '" + NewScst.Replace( "'" , "''" ) + "'";
                    dtSite = Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll" , "GetDataTable" , strSql ) as DataTable;
                    if ( dtSite == null )
                        return;
                }
            }
            #endregion
            // The form closes before sign-in, but the handler keeps running on this instance.
            this.Close();

            if ( ClientLoginInfos.ClientLoginInfo.RemoteUser == "" )
            {
                // Shows the sign-in dialog again while the remote login fails; cancelling breaks
                // out, and the upload then runs only if RemoteUser is non-empty.
                while ( true )
                {
                    LoginDialog login = new LoginDialog();
                    if ( login.ShowDialog() == DialogResult.OK )
                    {
                        string userName = login.com_User.Text;
                        string userPwd = login.text_Pass.Text;

                        b_Flag = Cyroto.Services.Agent.LoginRemoteServer( userName , userPwd );
                        if ( !b_Flag )
                            continue;
                    }
                    break;
                }
            }
            if ( ClientLoginInfos.ClientLoginInfo.RemoteUser != "" )
            {
                // Removes the remote rows for the loaded ID that have SCSV 1. The second query's
                // condition 1<>1 matches no row, so it yields only the table's columns.
                string strDelSql = "DELETE FROM SYS_USERSITE WHERE  SCST = '" + str_Scst.Replace( "'" , "''" ) + "' AND SCSV = 1";
                string strAddSql = "SELECT * FROM SYS_USERSITE WHERE 1<>1";
                object countResulte = Cyroto.Services.Agent.CallRemoteService( "Cyroto.BO.LoginBO.dll" , "ServiceDataUpdate" ,
                    strDelSql , strAddSql , dtSite , "SITE" );
                int count = Convert.ToInt32( countResulte );

                if ( count == 1 )
                {
                    FrameManager.ShowInformation( "数据上传成功！" );
                    this.Close();
                }
                else
                {
                    FrameManager.ShowWarning( "上传数据失败！" );
                }
            }
        }

        #endregion

        private void FormUserSite_Enter( object sender , EventArgs e )
        {
            // Entering the form runs the full save path: with unchanged loaded values it returns
            // early, and with an empty ID it shows the warning.
            btn_Save_Click( sender , e );

        }

        private void FormUserSite_KeyDown( object sender , KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.Escape )
            {
                this.Close();
            }
        }

        private void FormUserSite_Load( object sender , EventArgs e )
        {
            #region 用户装载

            // Only the first row with SCSV 0 is used; if there is none, bln_Flag stays false and
            // the fields stay empty.
            string strSql = "SELECT * FROM SYS_USERSITE WHERE SCSV = 0";
            DataTable dtSite = Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll" , "GetDataTable" , strSql ) as DataTable;
            if ( dtSite == null || dtSite.Rows.Count == 0 )
                return;
            bln_Flag = true;
            str_Scst = dtSite.Rows[0]["SCST"].ToString();
            str_SiteName = dtSite.Rows[0]["SITENAME"].ToString();

            txb_Guid.Text = dtSite.Rows[0]["SCST"].ToString();
            txb_Name.Text = dtSite.Rows[0]["SITENAME"].ToString();

            #endregion
        }
    }
}
