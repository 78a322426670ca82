/*
 * Shows what the client holds in memory: the login context (ClientLoginInfo) and the keys of the
 * custom cache with the type of each value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace IS.VELVETO.StartApplication.ContextCache
{
    /// <summary>
    /// 内存查看
    /// </summary>
    public class FormContextCache : Form
    {
        public FormContextCache()
        {
            Text = "内存";
            ClientSize = new Size(600, 450);
            StartPosition = FormStartPosition.CenterScreen;
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            TabPage login = new TabPage("登录信息");
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            // The grid works on the login info object itself, so edits made in it change the
            // client's login context.
            grid.SelectedObject = ClientLoginInfos.ClientLoginInfo;
            login.Controls.Add(grid);
            TabPage cache = new TabPage("缓存");
            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            // Column widths 300 and 260 leave room within the 600-pixel-wide window.
            list.Columns.Add("键", 300);
            list.Columns.Add("类型", 260);
            // Cache contents are read once at construction, so later changes appear only when the
            // window is opened again; a null cache gives an empty list.
            if (Cache.CustomCache != null)
            {
                foreach (DictionaryEntry entry in Cache.CustomCache)
                {
                    // Only the key and the value's type are listed, never the value itself; a null
                    // value shows an empty type.
                    list.Items.Add(new ListViewItem(new string[] { entry.Key.ToString(), entry.Value == null ? "" : entry.Value.GetType().FullName }));
                }
            }
            cache.Controls.Add(list);
            tabs.TabPages.Add(login);
            tabs.TabPages.Add(cache);
            Controls.Add(tabs);
        }
    }
}
