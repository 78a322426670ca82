/*
 * The system menu and the context menus of the left (resource) tree, the template tree and the
 * data grid of the resource manager. The system menu holds the settings and rights commands that
 * Excute handles (unit settings and relations, backup, up/download, roles, users, function and tree
 * rights, sign levels). Each item's Name is what the menu's Opening handler looks up and its Tag is
 * the command passed to Excute, as in the sheet-tree menu; a click goes through
 * SheetConMenu_ItemClicked, which runs Excute on the clicked item's Tag.
 */
using System.Windows.Forms;

namespace Cyroto.Client.Doc.DataManage
{
	public partial class frmMain
	{
		/// <summary>
		/// 添加一个菜单项，Name 为 Opening 中查找的名称，Tag 为 Excute 的命令
		/// </summary>
		private static ToolStripMenuItem AddMenuItem(ContextMenuStrip Menu, string Text, string Name, string Tag)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(Text);
			item.Name = Name;
			item.Tag = Tag;
			Menu.Items.Add(item);
			return item;
		}

		/// <summary>
		/// 主菜单：基类的菜单之外，"系统"菜单放 Excute 所处理的设置与授权命令（名称同功能授权的列表）
		/// </summary>
		public override void LoadMainMenu()
		{
			base.LoadMainMenu();
			ToolStripMenuItem SystemMenu = new ToolStripMenuItem("系统(&S)");
			string[] texts = { "组织机构维护", "单位关系", "监理单位关系", "数据备份", "数据恢复", "上传下载", "角色设计", "用户设计", "功能授权", "树功能授权", "签名设置" };
			string[] tags = { "@OrganSetting", "@UnitRelation", "@DanWeiRelation", "@OnLoadSetting", "@BackUpSetting", "@UpdateDownload", "@RoleDesign", "@UserDesign", "@FunctionPopedom", "@TreeFunctionPopedom", "@NameDesign" };
			for (int i = 0; i < texts.Length; i++)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(texts[i]);
				item.Tag = tags[i];
				item.Click += new System.EventHandler(MenuOrButton_Click);
				SystemMenu.DropDownItems.Add(item);
			}
			// 放在"帮助"之前
			this.MyMenuStrip.Items.Insert(this.MyMenuStrip.Items.Count - 1, SystemMenu);
		}

		//资源树右击
		public void SetLeftTreeContextMenu(TreeView Tree)
		{
			if (Tree == null)
			{
				return;
			}
			Tree.ContextMenuStrip = LeftConMenu;
			LeftConMenu.ItemClicked += new ToolStripItemClickedEventHandler(SheetConMenu_ItemClicked);
			AddMenuItem(LeftConMenu, "新建资料", "@NEW", "@New");
			LeftConMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem(LeftConMenu, "新建项目", "@NewPro", "@NewPro");
			AddMenuItem(LeftConMenu, "新建单位", "@NewUnit", "@NewUnit");
			AddMenuItem(LeftConMenu, "新建合同段", "@NewCompact", "@NewCompact");
			AddMenuItem(LeftConMenu, "新建工程划分", "@NewProType", "@NewProType");
			AddMenuItem(LeftConMenu, "修改工程划分", "@UpdateProType", "@UpdateProType");
			LeftConMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem(LeftConMenu, "复制(&C)", "@Copy", "@Copy");
			AddMenuItem(LeftConMenu, "粘贴(&V)", "@Paste", "@Paste");
			AddMenuItem(LeftConMenu, "重命名", "@ReName", "@ReName");
			AddMenuItem(LeftConMenu, "删除", "@DelAll", "@DelAll");
			LeftConMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem(LeftConMenu, "数据上传", "@DataUpdate", "@DataUpdate");
			LeftConMenu.Opening += new System.ComponentModel.CancelEventHandler(LeftConMenu_Opening);
		}

		//模板树右击
		public void SetRightTreeContextMenu(TreeView Tree)
		{
			if (Tree == null)
			{
				return;
			}
			Tree.ContextMenuStrip = RightConMenu;
			RightConMenu.ItemClicked += new ToolStripItemClickedEventHandler(SheetConMenu_ItemClicked);
			AddMenuItem(RightConMenu, "模板维护", "@BiaoDan", "@BiaoDan");
			// The evaluation-template item stays hidden, like the one of the sheet tree.
			AddMenuItem(RightConMenu, "评表模板维护", "@PingBiao", "@PingBiao").Visible = false;
			AddMenuItem(RightConMenu, "新建模板", "@NewMode", "@NewMode");
			AddMenuItem(RightConMenu, "复制模板", "@CopyMode", "@CopyMode");
			AddMenuItem(RightConMenu, "粘贴模板", "@PasteMode", "@PasteMode");
			RightConMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem(RightConMenu, "重命名模板", "@ReNameMode", "@ReNameMode");
			RightConMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem(RightConMenu, "删除模板", "@DelMode", "@DelMode");
			AddMenuItem(RightConMenu, "视图设计", "@ViewDesignMode", "@ViewDesignMode");
			AddMenuItem(RightConMenu, "模板上传", "@UpdateRightMode", "@UpdateRightMode");
			AddMenuItem(RightConMenu, "模板下载", "@DownloadMode", "@DownloadMode");
			AddMenuItem(RightConMenu, "转化模板类型", "@TranslateMode", "@TranslateMode");
			RightConMenu.Opening += new System.ComponentModel.CancelEventHandler(RightConMenu_Opening);
		}

		//数据列表右击
		public void SetMiddleContextMenu()
		{
			MiddleConMenu.ItemClicked += new ToolStripItemClickedEventHandler(SheetConMenu_ItemClicked);
			AddMenuItem(MiddleConMenu, "复制资料(&C)", "@CopyTemplet", "@CopyTemplet");
			AddMenuItem(MiddleConMenu, "粘贴资料(&V)", "@PasteTemplet", "@PasteTemplet");
			AddMenuItem(MiddleConMenu, "删除资料", "@Delete", "@Delete");
			MiddleConMenu.Items.Add(new ToolStripSeparator());
			AddMenuItem(MiddleConMenu, "上一页", "@UpPage", "@UpPage");
			AddMenuItem(MiddleConMenu, "下一页", "@DownloadPage", "@DownloadPage");
		}
	}
}
