/*
 * The start configuration of one AppKey: lists the entries of cfg\MainConfig\<AppKey>\MainConfig.cfg
 * (adapter, database, data source, service address, local flags) for editing and saves them back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using static Cyroto.Common.ContextCache.ClientLoginInfos;

namespace Cyroto.Client.StartAgent
{
    /// <summary>
    /// 启动配置
    /// </summary>
    public class LoginConfig : Form
    {
        private DataGridView dataGridView1;
        private Button button_OK;
        private Button button_Cancel;
        private DataSet ConfigSet;

        /// <summary>
        /// 当前的应用平台名
        /// </summary>
        public string AppKey { get; set; }

        private string ConfigFile
        {
            get { return ClientLoginInfo.LocalStartPath + "\\cfg\\MainConfig\\" + AppKey + "\\MainConfig.cfg"; }
        }

        public LoginConfig()
        {
            Text = "启动配置";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 360);
            dataGridView1 = new DataGridView();
            dataGridView1.Dock = DockStyle.Top;
            dataGridView1.Height = 315;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            button_OK = new Button();
            button_OK.Text = "保存";
            button_OK.Location = new Point(252, 327);
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel = new Button();
            button_Cancel.Text = "关闭";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(333, 327);
            Controls.AddRange(new Control[] { dataGridView1, button_OK, button_Cancel });
            CancelButton = button_Cancel;
            Load += new EventHandler(LoginConfig_Load);
        }

        private void LoginConfig_Load(object sender, EventArgs e)
        {
            try
            {
                ConfigSet = DataSetCoder.DecryAndDecompreeDataSetFromFile(ConfigFile);
            }
            catch
            {
                // 尚无配置时从空的名称/值表开始
                ConfigSet = new DataSet();
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("name", typeof(string)));
                dt.Columns.Add(new DataColumn("value", typeof(string)));
                ConfigSet.Tables.Add(dt);
            }
            dataGridView1.DataSource = ConfigSet.Tables[0];
            dataGridView1.Columns[0].ReadOnly = true;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            dataGridView1.EndEdit();
            ConfigSet.AcceptChanges();
            DataSetCoder.SaveEncryAndCompressDataSetToFile(ConfigFile, ConfigSet);
            DialogResult = DialogResult.OK;
        }
    }
}
