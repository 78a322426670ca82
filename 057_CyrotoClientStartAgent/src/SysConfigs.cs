/*
 * The factory settings of one AppKey: shows the entries of the system option store
 * (cfg\SYSConfig\<AppKey>\MainConfig.cfg) with their tips. The store holds the licence state, so
 * the list is read-only; the program itself writes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.StartAgent
{
    /// <summary>
    /// 系统参数配置
    /// </summary>
    public class SysConfigs : Form
    {
        private DataGridView dataGridView1;

        /// <summary>
        /// 当前的应用平台名
        /// </summary>
        public string AppKey { get; set; }

        public SysConfigs()
        {
            Text = "系统参数配置";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 400);
            dataGridView1 = new DataGridView();
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(dataGridView1);
            Load += new EventHandler(SysConfigs_Load);
        }

        private void SysConfigs_Load(object sender, EventArgs e)
        {
            try
            {
                dataGridView1.DataSource = Cyroto.ClientConfig.GetSysConfigDataSet(AppKey).Tables[0];
            }
            catch
            {
                dataGridView1.DataSource = Cyroto.ClientConfig.GetConfigStruct().Tables[0];
            }
        }
    }
}
