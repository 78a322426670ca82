/*
 * Builds a start page that lists module groups on the left from the database and draws a process
 * flow on the right. On load, LoadUI picks the top-level module codes and passes them to
 * LoadSysMainFlow. That method adds one NavBar group per code row and one item per child row.
 * Clicking an item calls LoadFlows, which turns each flow row into an arrow or node control inside
 * PN_Right. Clicking a node with a business ID opens that business through CallBiz. ToLoadNavBar
 * holds the bar last filled, so CallModule must run after the load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.NavBar;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.EventInvokes;
using Cyroto.Common;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.ContextCache;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace DalriLor
{

	public class NewStartPonit : UserControl
	{
		private Panel PN_Left;
		private Splitter splitter1;
		private Panel PN_Right;
		private PictureBox pictureBox1;
		public NavBarControl BizMainFlow;
		private NavBarGroup BizDftNavBar;
		/// <summary>
		/// 指定加载系统中的模块，将模块代码指定的功能模块加入显示给用户
		/// </summary>
        string[] _Modules;
		/// <summary>
		/// Set by LoadSysMainFlow and read by CallModule; it stays null until the first load, and
		/// CallModule's catch absorbs the resulting error.
		/// </summary>
		private NavBarControl ToLoadNavBar;

		#region Windows Designer

		#region Free Resources

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are released here; the controls added at runtime are
			// disposed through the Controls collection by the base class.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewStartPonit));
            this.PN_Left = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.PN_Right = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.BizMainFlow = new IS.VELVETO.WinUI.DataExpress.NavBar.NavBarControl();
            this.BizDftNavBar = new IS.VELVETO.WinUI.DataExpress.NavBar.NavBarGroup();
            this.PN_Left.SuspendLayout();
            this.PN_Right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BizMainFlow)).BeginInit();
            this.SuspendLayout();
            // 
            // PN_Left
            // 
            this.PN_Left.BackColor = System.Drawing.Color.White;
            this.PN_Left.Controls.Add(this.BizMainFlow);
            this.PN_Left.Dock = System.Windows.Forms.DockStyle.Left;
            this.PN_Left.Location = new System.Drawing.Point(0, 0);
            this.PN_Left.Name = "PN_Left";
            this.PN_Left.Size = new System.Drawing.Size(200, 431);
            this.PN_Left.TabIndex = 0;
            this.PN_Left.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_Paint);
            this.PN_Left.SizeChanged += new System.EventHandler(this.Panel_SizeChanged);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(200, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 431);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // PN_Right
            // 
            this.PN_Right.BackColor = System.Drawing.Color.White;
            this.PN_Right.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.PN_Right.Controls.Add(this.pictureBox1);
            this.PN_Right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PN_Right.Location = new System.Drawing.Point(203, 0);
            this.PN_Right.Name = "PN_Right";
            this.PN_Right.Size = new System.Drawing.Size(565, 431);
            this.PN_Right.TabIndex = 2;
            this.PN_Right.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_Paint);
            this.PN_Right.SizeChanged += new System.EventHandler(this.Panel_SizeChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(302, 218);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(260, 210);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // BizMainFlow
            // 
            this.BizMainFlow.ActiveGroup = this.BizDftNavBar;
            this.BizMainFlow.AllowDrop = true;
            this.BizMainFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BizMainFlow.Groups.AddRange(new IS.VELVETO.WinUI.DataExpress.NavBar.NavBarGroup[] {
            this.BizDftNavBar});
            this.BizMainFlow.GUID = "9c815b8b-e212-49e2-9f5e-a846279eb830";
            this.BizMainFlow.Location = new System.Drawing.Point(0, 0);
            this.BizMainFlow.Name = "BizMainFlow";
            this.BizMainFlow.NavigationPaneMaxVisibleGroups = 6;
            this.BizMainFlow.Size = new System.Drawing.Size(200, 431);
            this.BizMainFlow.TabIndex = 2;
            this.BizMainFlow.Tag = "";
            this.BizMainFlow.Text = "业务功能导航";
            this.BizMainFlow.UIDescription = "";
            this.BizMainFlow.View = new IS.VELVETO.WinUI.DataExpress.NavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
            // 
            // BizDftNavBar
            // 
            this.BizDftNavBar.Caption = "业务流程";
            this.BizDftNavBar.Expanded = true;
            this.BizDftNavBar.Name = "BizDftNavBar";
            // 
            // NewStartPonit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.PN_Right);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.PN_Left);
            this.Name = "NewStartPonit";
            this.Size = new System.Drawing.Size(768, 431);
            this.PN_Left.ResumeLayout(false);
            this.PN_Right.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BizMainFlow)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public NewStartPonit()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Loading is deferred to the Load event so that a host can set Modules and HttpPath
			// after construction and before the lists are built.
			this.Load += new EventHandler(StartPoint_Load);
		}

		public string[] Modules
		{
			get
			{
				return _Modules;
			}
			set
			{
				_Modules = value;
			}
		}

		public string HttpPath
		{
			set
			{
				// Writes to the shared login info used by the whole client, not to this control;
				// the local start path is copied from CommonDllPath at the moment of the call.
				ClientLoginInfos.ClientLoginInfo.NetworkStartPath = value;
				ClientLoginInfos.ClientLoginInfo.LocalStartPath = ClientLoginInfos.ClientLoginInfo.CommonDllPath;
			}
		}
		private string StartPath
		{
			get
			{
				// CodeBase is a file URL, and everything from "/Assembly/DalriLor.dll" onward is
				// cut off, so ".../app/Assembly/DalriLor.dll" gives ".../app"; if the marker is
				// absent, the full CodeBase is returned unchanged.
				string sPath = this.GetType().Assembly.CodeBase;
				string dllSuffix = "/Assembly/DalriLor.dll";
				int p = sPath.LastIndexOf(dllSuffix);
				if (p != -1)
					sPath = sPath.Substring(0, p);

				return sPath;
			}
		}
		private void StartPoint_Load(object sender, EventArgs e)
		{
			try
			{
				this.AppendFunc();
				this.LoadUI();
			}
			catch(Exception ex)
			{
				// Any failure while building the page is shown as the full exception text rather
				// than thrown to the host form.
				FrameManager.ShowWarning(ex.ToString());
			}
		}

        private void LoadUI()
        {
            // Codes come from one of three sources in priority order: a non-empty Modules array,
            // then the lines of Codes.cfg beside the executable, then this built-in list.
            string[] sCodes ={ "00150006", "00150001", "00150002", "00150003", "00150004", "00150005" };

            if (this.Modules != null && Modules.Length > 0)
            {
                sCodes = Modules;
            }
            else
            {
                try
                {
                    // If the file is missing or unreadable, the exception is swallowed and sCodes
                    // keeps the built-in list; a file that reads successfully replaces that list
                    // entirely.
                    sCodes = Cyroto.Common.Split.Spliter.SplitString(Cyroto.Common.Encoder.FileIO.ReadFileToString(Application.StartupPath + "\\Codes.cfg", "utf-8"), "\r\n");
                }
                catch
                { }
            }
            //--使用默认布局
            LoadSysMainFlow(BizMainFlow, sCodes);
        }

		public void CallModule(string ModuleCode)
		{
			try
			{
				bool bIsSubModule = false;
				// A code of the form "G#I" selects group G and then the item named I; without a
				// '#', only the group is activated.
				string[] sModules = Cyroto.Common.Split.Spliter.SplitString(ModuleCode,"#");
				string sParentModule = sModules[0];
				string sSubModule = "";
				
				if (sModules.Length > 1)
				{
					bIsSubModule = true;
					sSubModule = sModules[1];
				}

				// Groups are looked up by Name, which LoadSysMainFlow sets to the group's CODE; an
				// unknown code or a missing bar raises an error that the empty catch absorbs.
				ToLoadNavBar.ActiveGroup = ToLoadNavBar.Groups[sParentModule];
				if(bIsSubModule == true)
				{
					for(int i=0;i<ToLoadNavBar.ActiveGroup.ItemLinks.Count;i++)
					{
						NavBarItemLink link = ToLoadNavBar.ActiveGroup.ItemLinks[i];
						if(link.Item.Name == sSubModule)
						{
							ToLoadNavBar.ActiveGroup.SelectedLink = link;
							break;
						}
					}
				}
			}
			catch{}
		}

		private void AppendFunc()
		{
		}

		private void LoadStartTree()
		{
			MainTreeView ttree = new MainTreeView();
			ttree.Dock = DockStyle.Fill;
			PN_Left.Controls.Add(ttree);
			// A single click loads the node's flow, and a double click opens a text window; both
			// handlers cast Tag to Selection.
			ttree.Tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
			ttree.Tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseDoubleClick);
			//--设置个性化显示
			SetUserContext();

			//只有管理型用户才能调用右键属性功能
			if(ClientLoginInfos.ClientLoginInfo.UserRoleType == 0)
				ttree.Tree.ContextMenuStrip = ttree.contextMenu;
			else
				ttree.Tree.ContextMenuStrip = null;
		}

		private void Tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if(e.Node.Tag == null) return;
			Form f = new Form();
            f.StartPosition = FormStartPosition.CenterScreen;
			TextBox tb = new TextBox();
			tb.Multiline = true;
			tb.Dock = DockStyle.Fill;
			f.Controls.Add(tb);
			f.Show();
			Selection sel = (Selection)e.Node.Tag;
            // The window is already shown before this check, so nodes of any other type open an
            // empty text box.
            if (sel.TypeFlag != "@MAINTREE") return;
            tb.Text = "portals.aspx?ID=" + sel.Code;
		}

		private void SetUserContext()
		{
			// Fetches the server's application context as XML and then replaces the shared login
			// info with the deserialized result.
			object strResult = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","GetAppContext");

			// The local cache, service, DLL and path settings are captured before the replacement
			// and written back afterward, so the server context cannot overwrite these client-side
			// values.
			bool bCacheLocal = ClientLoginInfos.ClientLoginInfo.ISLocalCache;
			bool bLocalService = ClientLoginInfos.ClientLoginInfo.ISLocalService;
			bool bLocalDll = ClientLoginInfos.ClientLoginInfo.ISLocalDll;
			bool bSCLocal = ClientLoginInfos.ClientLoginInfo.ISSCLocal;
			string sNetPath = ClientLoginInfos.ClientLoginInfo.NetworkStartPath;
			string sLocalPath = ClientLoginInfos.ClientLoginInfo.LocalStartPath;

			object objContext = Cyroto.Common.Encoder.Serialize.DeSerializeFromXml(strResult.ToString(),typeof(AppContext));
			AppContext ac = (AppContext)objContext;

			ClientLoginInfos.ClientLoginInfo = ac;
			ClientLoginInfos.ClientLoginInfo.ISLocalCache = bCacheLocal;
			ClientLoginInfos.ClientLoginInfo.ISLocalService = bLocalService;
			ClientLoginInfos.ClientLoginInfo.ISLocalDll = bLocalDll;
			ClientLoginInfos.ClientLoginInfo.ISSCLocal = bSCLocal;
			ClientLoginInfos.ClientLoginInfo.NetworkStartPath = sNetPath;
			ClientLoginInfos.ClientLoginInfo.LocalStartPath = sLocalPath;
		}

		private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			Selection sel = (Selection)e.Node.Tag;
            // Only nodes flagged "@MAINTREE" carry a flow code, and other node types are ignored.
            if (sel.TypeFlag != "@MAINTREE") return;
            this.LoadFlows(sel.Code, this.PN_Right);
		}

		private void Check()
		{
		}

		private void Panel_Paint(object sender, PaintEventArgs e)
		{
			Panel p = (Panel)sender;
			// Both panels share this handler; each gets a light gray border inset by one pixel.
			// The hidden pictureBox1 image is drawn 8 pixels from the bottom-right corner of
			// PN_Right, using PN_Right's size even when painting PN_Left.
			using (Pen border = new Pen(Color.LightGray))
				e.Graphics.DrawRectangle(border,1,1,p.Width-2,p.Height-2);
            e.Graphics.DrawImage(this.pictureBox1.Image, this.PN_Right.Width - this.pictureBox1.Width - 8, this.PN_Right.Height - this.pictureBox1.Height - 8, this.pictureBox1.Width, this.pictureBox1.Height);
		}

		private void Panel_SizeChanged(object sender, EventArgs e)
		{
			Panel p = (Panel)sender;
			// Without the invalidate, the border and corner image would keep their old positions
			// after a resize.
			p.Invalidate();
		}

		#region 以下的有关方法纯属Demo范畴，也不是最好的实现方式，仅供参考

		private static string EscapeSql(string value)
		{
			// Doubles single quotes so the value stays one literal inside a quoted SQL string,
			// e.g. O'K becomes O''K; null passes through as null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 加载系统中的主导航模块
		/// </summary>
		public virtual void LoadSysMainFlow(IS.VELVETO.WinUI.DataExpress.NavBar.NavBarControl ToLoadNavBar, string[] TopCodes)
		{
			// Remembers the bar for CallModule and clears its groups, so a repeated call rebuilds
			// the list instead of appending to it.
			this.ToLoadNavBar = ToLoadNavBar;
			ToLoadNavBar.Groups.Clear();
			// Fixed to true here, so every group uses large icons and the white, dark blue and red
			// styling, which is reapplied for each group.
			bool Software = true; //展现方式

			//--选择所选模块
			string sClauses = "";
			for(int i=0;i<TopCodes.Length;i++)
			{
				sClauses += " CODE = '" + TopCodes[i] + "' OR ";
			}

			sClauses = sClauses.Trim();
			sClauses = sClauses.TrimEnd(("OR").ToCharArray());

			for(int i=0;i<TopCodes.Length;i++)
			{
				// Each top code is queried separately, so groups follow the order of TopCodes; a
				// code with no row adds no group, and a duplicated code adds the group twice.
				DataSet dsGroups = (DataSet)Cyroto.Services.Agent.CallService(  "CYROTO.BO.BOBase.dll",  "GetDataSet",  "select * from GLB_UISYSMAINFLOW where  CODE = '" + EscapeSql(TopCodes[i]) + "' ORDER BY CODE");
                for (int j = 0; j < dsGroups.Tables[0].Rows.Count; j++)
				{	
					// 加组
					NavBarGroup Group = new NavBarGroup();

					string sID;
					string sName;
					string sDescription;
					string sCode;
					sID = dsGroups.Tables[0].Rows[j]["ID"].ToString();
					sName = dsGroups.Tables[0].Rows[j]["NAME"].ToString();
					sDescription = dsGroups.Tables[0].Rows[j]["DESCRIPTION"].ToString();
					sCode    = dsGroups.Tables[0].Rows[j]["CODE"].ToString();
					
					// Clearing the right panel on every group height calculation removes the flow
					// left over from the previously chosen entry.
					Group.CalcGroupClientHeight += new NavBarCalcGroupClientHeightEventHandler(Group_CalcGroupClientHeight);
					Group.Name = sCode;
					Group.Caption = sName;
					Group.Hint    = sDescription;
					Group.Tag     = sCode;

				    if(Software == true)
					{
						Group.GroupStyle = NavBarGroupStyle.LargeIconsText;
						ToLoadNavBar.ViewStylesInfo.Background.BackColor = Color.White;
						ToLoadNavBar.ViewStylesInfo.NavigationPaneHeader.Font = new Font("宋体",11,FontStyle.Bold);
						ToLoadNavBar.ViewStylesInfo.GroupHeader.ForeColor = Color.DarkBlue;
						ToLoadNavBar.ViewStylesInfo.GroupHeaderActive.ForeColor = Color.Red;
					}
					else
					{
						Group.GroupStyle = NavBarGroupStyle.SmallIconsText;
						ToLoadNavBar.ViewStylesInfo.Background.BackColor = Color.FromArgb(0,0,64);
						ToLoadNavBar.ViewStylesInfo.Background.BackColor2 = Color.FromArgb(128,128,255); 
						ToLoadNavBar.ViewStylesInfo.GroupBackground.BackColor = Color.LightBlue; 
						ToLoadNavBar.ViewStylesInfo.GroupBackground.BackColor2 = Color.White; 
					}
				
					ToLoadNavBar.Groups.Add(Group);
					// Items are the direct children of the group: codes that start with the group
					// code and are exactly four characters longer. For an 8-character group code,
					// only 12-character codes match, and deeper descendants are skipped.
					int ilen = sCode.Length+4;
                    DataSet dsLinks = (DataSet)Cyroto.Services.Agent.CallService("CYROTO.BO.BOBase.dll", "GetDataSet", 
                        "select * from GLB_UISYSMAINFLOW where  CODE LIKE '" + EscapeSql(sCode) + "%' AND CODE <> '" + EscapeSql(sCode) + "' AND  {fn LENGTH(CODE)} = " + ilen + " ORDER BY CODE");
					for(int k=0;k<dsLinks.Tables[0].Rows.Count;k++)
					{
						// 加组成员
						string LinkID = dsLinks.Tables[0].Rows[k]["ID"].ToString();
						string LinkName = dsLinks.Tables[0].Rows[k]["NAME"].ToString();
						string LinkDescription = dsLinks.Tables[0].Rows[k]["DESCRIPTION"].ToString();
						byte[] LinkPic = null;
						object bqqq = dsLinks.Tables[0].Rows[k]["PICTURE"] ;
						// A null PICTURE column arrives as DBNull rather than byte[], so the item
						// is left without an image.
						if(bqqq.GetType() == typeof(byte[]))
						{
							LinkPic = (byte[])bqqq;
						}
						string ProcessID = dsLinks.Tables[0].Rows[k]["PROCESSID"].ToString();
						string Issys = dsLinks.Tables[0].Rows[k]["ISSYS"].ToString();
						string LinkCode = dsLinks.Tables[0].Rows[k]["CODE"].ToString();
						NavBarItem item = new NavBarItem();
						item.Caption = LinkName;
						item.Name = LinkCode;
						item.Tag = LinkCode;
						item.Hint = LinkDescription;
						if(LinkPic!=null)
						{
							if(LinkPic.Length>0)
							{
								// Bytes that cannot be decoded leave the item without icons
								// instead of stopping the load.
								try
								{
                                    Image im = Cyroto.Common.Encoder.Images.GetImage(LinkPic);
									item.LargeImage = im;
									item.SmallImage = im;
								}
								catch
								{}
							}
						}

						// The item's Tag holds its CODE, which item_LinkClicked passes to
						// LoadFlows as the flow key.
						item.LinkClicked += new NavBarLinkEventHandler(item_LinkClicked);
						Group.ItemLinks.Add(item);
					}
				}
			}
		}		

		private void Group_CalcGroupClientHeight(object sender, NavBarCalcGroupClientHeightEventArgs e)
		{
			try
			{
				ClearFlowControls(PN_Right);
			}
            catch { }
		}

		private void ClearFlowControls(Control container)
		{
			Control[] old = new Control[container.Controls.Count];
			container.Controls.CopyTo(old, 0);
			container.Controls.Clear();
			foreach (Control c in old)
			{
				if (c != this.pictureBox1)
					c.Dispose();
			}
		}

		private void item_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			if(e.Link.Item.Tag == null) return;
			string Code = e.Link.Item.Tag.ToString();

            LoadFlows(Code, this.PN_Right);
		}

        public void LoadFlows(string NodeCode, Panel FlowContainer)
        {
            try
            {
                // The previous flow is removed first, so each call shows only the controls for
                // NodeCode.
                ClearFlowControls(FlowContainer);
                DataSet ds = BizCommon.GetFlows(NodeCode);
                for (int r = 0; r < ds.Tables[0].Rows.Count; r++)
                {
                    // The row type is detected by a marker in its XML. The arrow test comes first,
                    // so a document containing both markers becomes an arrow, and rows with
                    // neither marker are skipped.
                    if (ds.Tables[0].Rows[r]["XMLDOC"].ToString().Contains("<name>Arrowhead</name>"))
                    {
                        Arrowhead.ucArrowhead ct = new Arrowhead.ucArrowhead();
                        // Each control is added to the container before its XmlDoc is set.
                        FlowContainer.Controls.Add(ct);
                        ct.XmlDoc = ds.Tables[0].Rows[r]["XMLDOC"].ToString();
                    }
                    else if (ds.Tables[0].Rows[r]["XMLDOC"].ToString().Contains("<name>Node</name>"))
                    {
                        Arrowhead.ucNode ct = new Arrowhead.ucNode();
                        FlowContainer.Controls.Add(ct);
                        ct.Cursor = Cursors.Hand;
                        ct.XmlDoc = ds.Tables[0].Rows[r]["XMLDOC"].ToString();
                        ct.nodeBizID = ds.Tables[0].Rows[r]["BIZID"].ToString();
                        // A node row with a null PICTURE arrives as DBNull, so the node is
                        // left without an image.
                        byte[] phts = ds.Tables[0].Rows[r]["PICTURE"] as byte[];
                        if (phts != null)
                        {
                            Image ima = Cyroto.Common.Encoder.Images.GetImage(phts);
                            ct.ncImage = ima;
                        }
                        // Nodes without a business ID keep the default cursor and get no click
                        // handler, so clicking them does nothing.
                        if (ct.nodeBizID == "")
                        {
                            ct.Cursor = Cursors.Default;//没有设置业务GUID的话，则不需打开任何业务界面
                            continue;
                        }
                        ct.Click += new System.EventHandler(this.ucCtrl_Click);
                    }
                    else
                    {
                    }
                }
            }
            catch (Exception eR)
            {
                FrameManager.ShowWarning(eR.ToString());
            }
        }

        private void ucCtrl_Click(object sender, EventArgs e)
        {
            Arrowhead.ucNode clickedNode = (Arrowhead.ucNode)sender;
            object obj = Cyroto.Services.Agent.CallBiz(clickedNode.nodeBizID);
            IBizCharger bizCharge = obj as IBizCharger;
            Form f = obj as Form;
            // CallBiz's result counts as success when it is "1", an IBizCharger or a Form; any
            // other result is shown to the user as text.
            if (obj.ToString() != "1" && bizCharge == null && f == null)
            {
                FrameManager.ShowWarning(obj.ToString());
            }
            
        }

        public System.Type[] GetFlowCtrls(string NodeCode, out string[] XmlDoc, out Image[] imas)
        {
            try
            {
                DataSet ds0 = BizCommon.GetFlows(NodeCode);
                // Returns three parallel arrays with one slot per flow row. Rows of an unknown
                // type leave a null type and null XML, and the image slot is filled only for
                // nodes.
                System.Type[] TYPES = new System.Type[ds0.Tables[0].Rows.Count];
                XmlDoc = new string[ds0.Tables[0].Rows.Count];
                imas = new Image[ds0.Tables[0].Rows.Count];
                for (int i = 0; i < ds0.Tables[0].Rows.Count; i++)
                {
                    if (ds0.Tables[0].Rows[i]["XMLDOC"].ToString().Contains("<name>Arrowhead</name>"))
                    {
                        XmlDoc[i] = ds0.Tables[0].Rows[i]["XMLDOC"].ToString();
                        TYPES[i] = typeof(Arrowhead.ucArrowhead);
                    }
                    else if (ds0.Tables[0].Rows[i]["XMLDOC"].ToString().Contains("<name>Node</name>"))
                    {
                        XmlDoc[i] = ds0.Tables[0].Rows[i]["XMLDOC"].ToString();
                        TYPES[i] = typeof(Arrowhead.ucNode);
                        byte[] phts = ds0.Tables[0].Rows[i]["PICTURE"] as byte[];
                        Image ima = Cyroto.Common.Encoder.Images.GetImage(phts);
                        imas[i] = ima;
                    }
                    else
                    {
                        TYPES[i] = null;
                        XmlDoc[i] = null;
                    }
                }
                return TYPES;
            }
            catch (Exception)
            {
                // On any failure all three outputs become empty arrays instead of partly filled
                // ones.
                XmlDoc = new string[0];
                imas = new Image[0];
                return new System.Type[0];
            }
        }
		#endregion
    }
}
