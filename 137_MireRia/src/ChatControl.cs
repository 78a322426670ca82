/*
 * Hosts a chat panel inside a WinForms control: it loads a user tree, joins a chat service through
 * ChatProxy, and both sends and receives messages as XML built and parsed here. Users in AUTHOBJ
 * are indexed in UserNodes under keys of the form TypeFlag_Value. The same form is used for
 * Indentity, for end-receiver strings, and for the names passed to UserEnter and UserLeave.
 * Logging on runs NickDialog, creates the proxy with this control as its callback target, and
 * starts an asynchronous join whose result is marshalled back to the UI thread. Outgoing input is
 * parsed into ContentStruct items and wrapped per receiver by GenerateMessageXML. Incoming XML is
 * either displayed or forwarded when its end receiver is someone else.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelnoVex.Windows.Forms;
using System.Text.RegularExpressions;
using System.ServiceModel;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Interfaces;
using Cyroto.Bases.ControlBases;
using Cyroto.Common;
using Cyroto.Client;
using System.Xml;
using Cyroto.HTMLTextBox.Proxy;
using Cyroto.Common.Split;



namespace MireRia
{
    public partial class ChatControl : ControlBase,IChatCallback, IMessager
    {
        #region Windows消息部分
        
        /// <summary>
        /// Signatures used with Invoke so the asynchronous join callbacks can re-enter
        /// HandleEndJoin and HandleEndJoinError on the wait dialog's thread.
        /// </summary>
        private delegate void HandleDelegate(string[] list);
        private delegate void HandleErrorDelegate();
        //Win32消息，用于向一个相应的句柄发送消息
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
        /// <summary>
        /// Sending WM_VSCROLL with SB_BOTTOM to the history box's handle scrolls it to its end;
        /// this is done after a resize and after every AppendText.
        /// </summary>
        private const int WM_VSCROLL = 0x0115;
        private const int SB_BOTTOM = 7;
        #endregion

        #region 私有属性

        /// <summary>
        /// Layout values read by ChatControl_Resize: frame offsets, the fixed tree width, the fixed
        /// input box height and the gap between the bottom-row controls. MinWidth and MinHeight are
        /// reported through ControlMinWidth and ControlMinHeight.
        /// </summary>
        private const int FrameLeft = 8;
        private const int FrameTop = 4;
        private const int TreeWidth = 177;
        private const int SendTextBoxHeight = 121;
        private const int Increase = 20;
        private const int MinWidth = 620;
        private const int MinHeight = 498;

        /// <summary>
        /// 聊天窗口格式
        /// BizChatForm m_ChatForm;
        /// </summary>
        private BizChatForm m_ChatForm;
        /// <summary>
        /// 聊天代理，用来与聊天服务器进行通信
        /// ChatProxy proxy;
        /// </summary>
        private ChatProxy proxy;
        /// <summary>
        /// 用户名
        /// string myNick;
        /// </summary>
        private string myNick;
        /// <summary>
        /// 用户标识
        /// string Indentity = string.Empty;
        /// </summary>
        private string Indentity = string.Empty;
        /// <summary>
        /// 节点列表
        /// Dictionary&lt;string, TreeNode&gt; UserNodes = new Dictionary&lt;string, TreeNode&gt;();
        /// </summary>
        private Dictionary<string, TreeNode> UserNodes = new Dictionary<string, TreeNode>();
        /// <summary>
        /// 接收消息的用户节点
        /// Dictionary&lt;string, TreeNode&gt; CheckedUsers = new Dictionary&lt;string, TreeNode&gt;();
        /// </summary>
        private Dictionary<string, TreeNode> CheckedUsers = new Dictionary<string, TreeNode>();
        /// <summary>
        /// 等待Dialog
        /// </summary>
        private PleaseWaitDialog pwDlg;
        /// <summary>
        /// 树节点数统计
        /// int TreeLeafs = 0;
        /// </summary>
        private int TreeLeafs = 0;
        /// <summary>
        /// 表情文件路径
        /// string SystemFacePath = "\\Face";
        /// </summary>
        private string SystemFacePath = "\\Face";
        /// <summary>
        /// 聊天附件路径
        /// string SystemFilePath = "\\File";
        /// </summary>
        private string SystemFilePath = "\\File";
        /// <summary>
        /// 文件重名时的计数计数
        /// int Count = 0;
        /// </summary>
        private int Count = 0;
        #endregion

        #region 构造函数
        /// <summary>
        /// Both HTML boxes are the same control type; the input box is put into edit mode and the
        /// history box is switched out of it, so typing goes to SendTextBox.
        /// </summary>
        public ChatControl(BizChatForm chatform)
        {
            InitializeComponent();
            this.m_ChatForm = chatform;
            this.SendTextBox.SetEditMode(true);
            this.ContentViewTextBox.SetEditMode(false);
        }
        #endregion

        #region 控件事件
        /// <summary>
        /// 重置大小的事件
        /// </summary>
        private void ChatControl_Resize(object sender, EventArgs e)
        {
            // At the designer size 616x493 with a 23-pixel send button: the group box is
            // 616-16=600 wide and Convert.ToInt32(493-4-57.5)=Convert.ToInt32(431.5)=432 high,
            // since halves round to even. The tree then sits at x=600-177=423, the input box at
            // y=432-121=311, and the history box gets 600-2-177=421 of width.
            groupBox1.Location = new Point(FrameLeft, FrameTop);
            groupBox1.Width = Width - FrameLeft * 2;
            groupBox1.Height = Convert.ToInt32(Height - FrameTop - 2.5 * btnSend.Height);
            AUTHOBJ.Location = new Point(groupBox1.Width - TreeWidth, 0);
            AUTHOBJ.Width = TreeWidth;
            AUTHOBJ.Height = groupBox1.Height;
            SendTextBox.Location = new Point(0, groupBox1.Height - SendTextBoxHeight);
            SendTextBox.Height = SendTextBoxHeight;
            SendTextBox.Width = groupBox1.Width;
            ContentViewTextBox.Location = new Point(0, 0);
            ContentViewTextBox.Width = groupBox1.Width - splitter2.Width - AUTHOBJ.Width;
            ContentViewTextBox.Height = groupBox1.Height - splitter1.Height - SendTextBox.Height;
            // The bottom row sits three quarters of a button height below the frame. In the
            // example above that is 432+4+17.25, which rounds to 453. Each control is placed
            // Increase pixels to the right of the previous one's right edge.
            int ControlHeight = Convert.ToInt32(groupBox1.Height + FrameTop + 0.75 * btnSend.Height);
            cBoxWhisper.Location = new Point(FrameLeft, ControlHeight);
            cBoxFace.Location = new Point(cBoxWhisper.Left + cBoxWhisper.Width + Increase, ControlHeight);
            cBoxAnimate.Location = new Point(cBoxFace.Left + cBoxFace.Width + Increase, ControlHeight);
            btnSend.Location = new Point(cBoxAnimate.Left + cBoxAnimate.Width + Increase, ControlHeight);
            // Keeps the newest history lines in view after the layout changes.
            SendMessage(ContentViewTextBox.Handle, WM_VSCROLL, SB_BOTTOM, new IntPtr(0));
        }
        /// <summary>
        /// 加载控件，设置控件属性
        /// </summary>
        private void ChatControl_Load(object sender, EventArgs e)
        {
            // The service agent login runs first, ahead of the tree load below.
            Cyroto.Services.Agent.LoginProcess("GCZL", "developer", "PASSWORD_PLACEHOLDER", false, "");
            Cyroto.Client.BizUIS.BizUIS clientBizui = new Cyroto.Client.BizUIS.BizUIS();
            clientBizui.NoDelete = true;
            // Fills AUTHOBJ through BizUIS. Every tree walk in this class skips nodes whose Tag is
            // not a Selection, so only nodes loaded with one take part in chat.
            clientBizui.LoadTrees(AUTHOBJ, "AUTHOBJ", "用户列表");
            LoadAllNode(AUTHOBJ.TopNode);
            AUTHOBJ.CollapseAll();
            AUTHOBJ.TopNode.Expand();
            ShowConnectMenuItem(true);
            // The dictionary is built only after the tree exists. AddNodesToDictinary also counts
            // @USER leaves into TreeLeafs, and the root caption then shows zero online out of that
            // total, e.g. (0/25).
            AddNodesToDictinary(AUTHOBJ.TopNode);
            AUTHOBJ.TopNode.Text = "用户列表(0/" + TreeLeafs.ToString() + ")";
        }
        /// <summary>
        /// 节点递归加载递归操作
        /// </summary>
        private void LoadAllNode(TreeNode node)
        {
            // Selects each node in depth-first order, so after the walk the last node visited
            // remains the SelectedNode.
            AUTHOBJ.SelectedNode = node;
            foreach (TreeNode child in node.Nodes)
            {
                LoadAllNode(child);
            }
        }
        /// <summary>
        /// 将树节点中的节点添加到节点列表Dictionary中
        /// </summary>
        private void AddNodesToDictinary(TreeNode node)
        {
            // Registers the node under TypeFlag_Value (e.g. @USER_u1) and recurses into its
            // children. A node without a Selection tag, or one whose key is already present, ends
            // the walk for that whole branch, so its children are never indexed.
            if (node == null) throw new ArgumentNullException("ChatControl.AddNodesToDictinary中的参数node为null！");
            if (node.Tag == null) return;
            if ((node.Tag as Selection) == null) return;
            if (UserNodes == null) UserNodes = new Dictionary<string, TreeNode>();
            Selection s = node.Tag as Selection;
            if (UserNodes.ContainsKey(s.TypeFlag + "_" + s.Value)) return;
            UserNodes.Add(s.TypeFlag + "_" + s.Value, node);
            // User leaves start gray, the offline colour, and each key is counted once because a
            // duplicate returns before this point.
            if (s.TypeFlag == "@USER")
            {
                UserNodes[s.TypeFlag + "_" + s.Value].ForeColor = Color.Gray;
                TreeLeafs++;
            }
            foreach (TreeNode child in node.Nodes)
            {
                AddNodesToDictinary(child);
            }
        }
        /// <summary>
        /// 实现单击选中当前的节点，并且包含所有子节点
        /// </summary>
        private void AUTHOBJ_MouseClick(object sender, MouseEventArgs e)
        {
            // Pushes the clicked node's Checked value down to all its descendants, then walks up:
            // each ancestor becomes checked only when all of its direct children are checked.
            // Example: with child A checked and child B unchecked the parent is unchecked;
            // checking B then checks the parent, and the same test repeats one level higher.
            if (e.Button == MouseButtons.Left)
            {
                TreeNode SelectedNode = AUTHOBJ.GetNodeAt(e.Location);
                if (SelectedNode == null) return;
                CheckNodeAs(SelectedNode);
                TreeNode parent = SelectedNode.Parent;
                while (parent != null)
                {
                    bool IsAllChildChecked = true;
                    for (int i = 0; i < parent.Nodes.Count; i++)
                    {
                        IsAllChildChecked &= parent.Nodes[i].Checked;
                    }
                    parent.Checked = IsAllChildChecked;
                    parent = parent.Parent;
                }
            }
        }
        /// <summary>
        /// 递归方法，将指定节点下面的所有子节点设置为当前节点的样式
        /// </summary>
        private void CheckNodeAs(TreeNode node)
        {
            // Depth-first copy of the node's Checked state to every descendant. Each child is set
            // before it is recursed into, so every level copies the value just written above it.
            foreach (TreeNode child in node.Nodes)
            {
                child.Checked = node.Checked;
                CheckNodeAs(child);
            }
        }
        #endregion


        #region IChatCallback 成员

        /// <summary>
        /// IMessager 成员
        /// 实现IMessager接口中的ControlMinWidth 属性
        /// </summary>
        public int ControlMinWidth
        {
            // Minimum size reported to the host, taken from MinWidth and MinHeight.
            get { return MinWidth; }
        }
        /// <summary>
        /// IMessager 成员
        /// 实现IMessager接口中的ControlMinHeight 属性
        /// </summary>
        public int ControlMinHeight
        {
            get { return MinHeight; }
        }

        /// <summary>
        /// IMessager 成员
        /// 将一个或多个接收用户的AuthUnitXML添加到相应的消息中
        /// </summary>
        public string AppendReceiverXML(string MessageXML, string ReceiverXML)
        {
            // Imports the root element of ReceiverXML into the message document and inserts it as
            // the next sibling of the first ENDRECEIVER; Receive uses this to record the
            // forwarding user's identity before resending. A message without ENDRECEIVER comes
            // back reserialized but otherwise unchanged. Malformed input in either argument is
            // rethrown as an XmlException wrapping the parser error.
            XmlDocument xmldoc = new XmlDocument();
            XmlNode rootm = null;
            try
            {
                xmldoc.LoadXml(MessageXML);
                rootm = xmldoc.DocumentElement;
            }
            catch (XmlException xe)
            {
                throw new XmlException("BizChatForm.AppendReceiverXML加载MessageXml参数时出错！", xe);
            }
            XmlNodeList nodes = xmldoc.GetElementsByTagName("ENDRECEIVER");
            if (nodes != null && nodes.Count > 0)
            {
                XmlDocument receiverdoc = new XmlDocument();
                try
                {
                    receiverdoc.LoadXml(ReceiverXML);
                }
                catch (XmlException xe)
                {
                    throw new XmlException("BizChatForm.AppendReceiverXML加载MessageXml参数时出错！", xe);
                }
                // ImportNode is required because the receiver element belongs to a different
                // XmlDocument; deep=true also copies its TYPEFLAG and VALUE children.
                XmlNode newreciever = xmldoc.ImportNode(receiverdoc.DocumentElement, true);
                nodes[0].ParentNode.InsertAfter(newreciever, nodes[0]);
            }
            return rootm.OuterXml;
        }
        /// <summary>
        /// IMessager 成员
        /// 将一个或多个发送者的AuthUnitXML添加到相应的消息中
        /// </summary>
        public string AppendSenderXML(string MessageXML, string SenderXML)
        {
            // Uses the same parse-and-wrap error handling as AppendReceiverXML. Insertion is
            // attempted only when the message has an ENDRECEIVER element; otherwise the message
            // root is returned as loaded.
            XmlDocument xmldoc = new XmlDocument();
            XmlNode rootm = null;
            try
            {
                xmldoc.LoadXml(MessageXML);
                rootm = xmldoc.DocumentElement;
            }
            catch (XmlException xe)
            {
                throw new XmlException("BizChatForm.AppendReceiverXML加载MessageXml参数时出错！", xe);
            }
            XmlNodeList nodes = xmldoc.GetElementsByTagName("ENDRECEIVER");
            if (nodes != null && nodes.Count > 0)
            {
                try
                {
                    xmldoc.LoadXml(SenderXML);
                }
                catch (XmlException xe)
                {
                    throw new XmlException("BizChatForm.AppendReceiverXML加载MessageXml参数时出错！", xe);
                }
                XmlNode newreciever = xmldoc.DocumentElement;
                rootm.InsertAfter(newreciever, nodes[0]);
            }
            return rootm.OuterXml;
        }
        /// <summary>
        /// IMessager 成员
        /// 生成消息的XML格式(MessageType.ChatMessage)
        /// </summary>
        public string GenerateMessageXML(MessageType MessageTypeFlag, AuthUnitStruct Sender, AuthUnitStruct Receiver, ContentStruct[] Contents)
        {
            // Builds a MESSAGE element with FLAG=1.0 and a HEADER holding TYPEFLAG, ORIGINALSENDER
            // and ENDRECEIVER, followed by fixed TIMEOUT and REPEATTIMES values. TYPEFLAG is the
            // enum name prefixed with @, e.g. @ChatMessage, and each user element wraps a Messager
            // element from GenerateUserXML. GetMessageEndReceiver and GetContentInfos read this
            // same layout back.
            XmlDocument xmldoc = new XmlDocument();

            XmlNode rootnode = xmldoc.CreateElement("MESSAGE");
            XmlAttribute xmlbaseattriute = xmldoc.CreateAttribute("FLAG");
            xmlbaseattriute.Value = "1.0";
            rootnode.Attributes.Append(xmlbaseattriute);

            string xmlUser1 = GenerateUserXML(Sender);
            string xmlUser2 = GenerateUserXML(Receiver);
           
            XmlNode headernode = xmldoc.CreateElement("HEADER");
            XmlNode flagnode = xmldoc.CreateElement("TYPEFLAG");
            flagnode.InnerText = "@" + MessageTypeFlag.ToString();

            XmlNode sendernode = xmldoc.CreateElement("ORIGINALSENDER");
            // InnerXml parses the user XML into child elements of this node, so the Messager
            // element becomes a real child rather than escaped text.
            sendernode.InnerXml = xmlUser1;

            XmlNode receivernode = xmldoc.CreateElement("ENDRECEIVER");
            receivernode.InnerXml = xmlUser2;

            XmlNode timeoutnode = xmldoc.CreateElement("TIMEOUT");
            timeoutnode.InnerText = "10分钟";

            XmlNode repeattimesnode = xmldoc.CreateElement("REPEATTIMES");
            repeattimesnode.InnerText = "10";

            headernode.AppendChild(flagnode);
            headernode.AppendChild(sendernode);
            headernode.AppendChild(receivernode);
            headernode.AppendChild(timeoutnode);
            headernode.AppendChild(repeattimesnode);

            rootnode.AppendChild(headernode);

            XmlNode bodynode = xmldoc.CreateElement("BODY");
            // BODY is attached only when Contents is non-null. A null array yields a message with
            // a header and no BODY, which GetContentInfos reads back as zero items.
            if (Contents != null)
            {
                XmlNode contentnode;
                for (int i = 0; i < Contents.Length; i++)
                {
                    // Each ContentStruct becomes one CONTENT element holding VIEWSTYLE,
                    // DISPLAYTEXT, HIDENTEXT, an optional ATTACHMENT list and ACTION, in that
                    // order. Enum fields are written by name so that Enum.Parse can restore them
                    // on receipt.
                    contentnode = xmldoc.CreateElement("CONTENT");
                    XmlNode stylenode = xmldoc.CreateElement("VIEWSTYLE");
                    stylenode.InnerText = Contents[i].ViewStyle.ToString();

                    XmlNode displaynode = xmldoc.CreateElement("DISPLAYTEXT");
                    displaynode.InnerText = Contents[i].DisplayText;

                    XmlNode hidennode = xmldoc.CreateElement("HIDENTEXT");
                    hidennode.InnerText = Contents[i].HidenText;

                    contentnode.AppendChild(stylenode);
                    contentnode.AppendChild(displaynode);
                    contentnode.AppendChild(hidennode);
                    // ATTACHMENT is written only for a non-null array. Each ATTACHITEM carries
                    // ITEMTYPE, FILENAME and VALUE, and AppendMessageToContent decodes VALUE as
                    // base64.
                    if (Contents[i].Attachments != null)
                    {
                        XmlNode attachnode = xmldoc.CreateElement("ATTACHMENT");
                        contentnode.AppendChild(attachnode);
                        for (int j = 0; j < Contents[i].Attachments.Length; j++)
                        {
                            XmlNode itemnode = xmldoc.CreateElement("ATTACHITEM");
                            XmlNode typenode = xmldoc.CreateElement("ITEMTYPE");
                            typenode.InnerText = Contents[i].Attachments[j].ItemType.ToString();

                            itemnode.AppendChild(typenode);

                            XmlNode filenamenode = xmldoc.CreateElement("FILENAME");
                            filenamenode.InnerText = Contents[i].Attachments[j].FileName;

                            itemnode.AppendChild(filenamenode);

                            XmlNode contentsnode = xmldoc.CreateElement("VALUE");
                            contentsnode.InnerText = Contents[i].Attachments[j].Content;

                            itemnode.AppendChild(contentsnode);
                            attachnode.AppendChild(itemnode);
                        }
                    }
                    XmlNode actionnode = xmldoc.CreateElement("ACTION");
                    actionnode.InnerText = Contents[i].Action.ToString();
                    contentnode.AppendChild(actionnode);
                    bodynode.AppendChild(contentnode);
                }
                rootnode.AppendChild(bodynode);
            }
            return rootnode.OuterXml;
        }
        /// <summary>
        /// IMessager 成员
        /// 生成AuthUnit的XML格式
        /// </summary>
        public string GenerateUserXML(AuthUnitStruct Users)
        {
            // A user is serialized as a Messager element containing TYPEFLAG then VALUE. The
            // readers in this class take the first and second child by position, so the order of
            // these two appends matters.
            XmlDocument xmldoc = new XmlDocument();
            XmlNode rootnode = xmldoc.CreateElement("Messager");
            XmlNode tagnode1 = xmldoc.CreateElement("TYPEFLAG");
            tagnode1.InnerText = Users.ActorTypeFlag;
            XmlNode tagnode2 = xmldoc.CreateElement("VALUE");
            tagnode2.InnerText = Users.AuthActor;
            rootnode.AppendChild(tagnode1);
            rootnode.AppendChild(tagnode2);
            return rootnode.OuterXml;
        }
        /// <summary>
        /// IMessager 成员
        /// 发送AuthUnit消息
        /// </summary>
        public bool SendMessage(MessageType MessageTypeFlag, AuthUnitStruct Sender, AuthUnitStruct Receiver, ContentStruct[] Contents)
        {
            // Delivery goes through the string overload, which routes by the receiver's
            // TYPEFLAG_VALUE key and passes the generated message to the proxy as a whisper.
            string MessageXml = GenerateMessageXML(MessageTypeFlag, Sender, Receiver, Contents);
            string ReceiverXML = GenerateUserXML(Receiver);
            string SenderXML = GenerateUserXML(Sender);
            AppendSenderXML(MessageXml, SenderXML);
            return SendMessage(ReceiverXML, MessageXml);
        }
        /// <summary>
        /// IMessager 成员
        /// 发送AuthUnit消息
        /// </summary>
        public bool SendMessage(string ReceiverXML, string MessageXML)
        {
            // Returns false only when the receiver XML cannot be turned into a key. SayAndClear
            // handles its own proxy failures, so a lost connection still reports true here.
            try
            {
                string uni = GetAuthUnitFromXML(ReceiverXML);
                SayAndClear(uni, MessageXML, true);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 生成指定AuthUnit的XML
        /// </summary>
        private string GetAuthActor(string ActorTypeFlag, string AuthActor)
        {
            // Wraps a type flag and an actor in the same Messager XML that GenerateUserXML
            // produces; the forwarding branch of Receive uses it.
            AuthUnitStruct struc = new AuthUnitStruct();
            struc.ActorTypeFlag = ActorTypeFlag;
            struc.AuthActor = AuthActor;
            return GenerateUserXML(struc);
        }

        /// <summary>
        /// IChatCallback接口成员
        /// 消息接收方法
        /// </summary>
        public void Receive(string senderName, string message)
        {
            // A message whose end-receiver key equals this user's Indentity is shown; any other
            // end receiver causes forwarding. Example: with Indentity @USER_me, a message
            // addressed to @USER_u2 gets a Messager for @USER_me added after ENDRECEIVER and is
            // whispered on to @USER_u2.
            string ReceiverString = GetMessageEndReceiver(message);
            if (string.Compare(ReceiverString, Indentity) == 0)
            {
                AppendMessageToContent(senderName, message,false);
            }
            else
            {
                // Indentity is split on _ back into type flag and actor, mirroring how keys are
                // formed in AddNodesToDictinary.
                string[] identity = Spliter.SplitString(Indentity, "_");
                string xml1 = GetAuthActor(identity[0], identity[1]);
                message = AppendReceiverXML(message, xml1);
                string[] receiver = Spliter.SplitString(ReceiverString, "_");
                string xml2 = GetAuthActor(receiver[0], receiver[1]);
                SendMessage(xml2, message);
            }
        }
        /// <summary>
        /// IChatCallback接口成员
        /// 私聊消息接收方法
        /// </summary>
        public void ReceiveWhisper(string senderName, string message)
        {
            // Uses the same routing as Receive; the only difference is that a displayed message is
            // marked as a whisper.
            string ReceiverString = GetMessageEndReceiver(message);
            if (string.Compare(ReceiverString, Indentity) == 0)
            {
                AppendMessageToContent(senderName, message, true);
            }
            else
            {
                string[] identity = Spliter.SplitString(Indentity, "_");
                string xml1 = GetAuthActor(identity[0], identity[1]);
                message = AppendReceiverXML(message, xml1);
                string[] receiver = Spliter.SplitString(ReceiverString, "_");
                string xml2 = GetAuthActor(receiver[0], receiver[1]);
                SendMessage(xml2, message);
            }
        }
        /// <summary>
        /// IChatCallback接口成员
        /// 用户上线方法
        /// </summary>
        public void UserEnter(string name)
        {
            // name is a UserNodes key such as @USER_u1. The node is turned blue, scrolled into
            // view, and announced with its tree path below the root.
            SetUserState(name, true);
            EnsureUserVisible(name);
            AppendText("用户 <" + UserNodes[name].Text + "> 在 " + DateTime.Now.ToString() + " 上线",
                "位置：" + GetFullPositionofUser(name));
        }
        /// <summary>
        /// IChatCallback接口成员
        /// 用户下线方法
        /// </summary>
        public void UserLeave(string name)
        {
            // Only recolours the node gray; unlike UserEnter, it does not scroll the tree.
            SetUserState(name, false);
            AppendText("用户 <" + UserNodes[name].Text + "> 在 " + DateTime.Now.ToString() + " 下线",
              "位置：" + GetFullPositionofUser(name));
        }

        /// <summary>
        /// 消息添加方法
        /// </summary>
        private void AppendText(params string[] lines)
        {
            // Each line becomes its own paragraph in the history HTML, so a caption and a message
            // body show on separate lines; a null array does nothing.
            if (lines == null) return;
            for (int i = 0; i < lines.Length; i++)
            {
                ContentViewTextBox.Content += "<p>" + lines[i] + "&nbsp;</p>";
            }
            SendMessage(ContentViewTextBox.Handle, WM_VSCROLL, SB_BOTTOM, new IntPtr(0));
        }
        /// <summary>
        /// 获取选中节点的递归方法
        /// 将叶子节点加入到CheckedUsers（Dictionary&lt;string, TreeNode&gt; CheckedUsers = new Dictionary&lt;string, TreeNode&gt;()）中
        /// </summary>
        /// <param name="node">Node为二级节点</param>
        private void GetCheckedUsers(TreeNode node)
        {
            // When a checked node carries one of the listed flags, every @USER at or below it is
            // collected and the walk stops there. An unchecked node is not collected, but its
            // children are examined. Example: an unchecked department with one checked role
            // collects only that role's users.
            if (node == null) throw new ArgumentNullException("ChatControl.GetCheckedUsers中的参数node为null！");
            if (node.Tag == null) return;
            if ((node.Tag as Selection) == null) return;
            if (CheckedUsers == null) CheckedUsers = new Dictionary<string, TreeNode>();
            Selection s = node.Tag as Selection;
            if (node.Checked)
            {
                switch (s.TypeFlag)
                {
                    case "@TOPNODE":
                    case "@DEP":
                    case "@POSITION":
                    case "@ROLE":
                    case "@USER":
                        // A checked @USER node also goes through SearchFlagOfNode, which adds the
                        // node itself because its flag matches.
                        SearchFlagOfNode(node, "@USER");
                        break;
                }
            }
            else
            {
                foreach (TreeNode child in node.Nodes)
                {
                    GetCheckedUsers(child);
                }
            }
        }
        /// <summary>
        /// 选择相应的节点的方法
        /// </summary>
        /// <param name="Flag">节点类型标识，如@DEP、@POSITION、@ROLE、@USER</param>
        private void SearchFlagOfNode(TreeNode node, string Flag)
        {
            // Adds the node under TypeFlag_Value when its type flag equals Flag, then recurses
            // into all children whether or not this node matched.
            if (node == null) throw new ArgumentNullException("ChatControl.SearchFlagOfNode中的参数node为null！");
            if (node.Tag == null) return;
            if ((node.Tag as Selection) == null) return;
            if (CheckedUsers == null) CheckedUsers = new Dictionary<string, TreeNode>();
            Selection s = node.Tag as Selection;
            if (string.Compare(s.TypeFlag, Flag) == 0)
                CheckedUsers.Add(s.TypeFlag + "_" + s.Value, node);
            foreach (TreeNode child in node.Nodes)
            {
                SearchFlagOfNode(child, Flag);
            }
        }
        /// <summary>
        /// 设置用户在线状态的显示颜色
        /// </summary>
        private void SetUserState(string name, bool bLogon)
        {
            // Blue marks an online user and gray an offline one; gray is also the colour set when
            // the tree is indexed.
            if (UserNodes[name] != null)
            {
                if (bLogon)
                {
                    UserNodes[name].ForeColor = System.Drawing.Color.Blue;
                }
                else
                {
                    UserNodes[name].ForeColor = System.Drawing.Color.Gray;
                }
            }
        }
        /// <summary>
        /// 消息发送按钮
        /// 获取消息，并且检验消息的存在性，消息的创建，调用私聊（默认）或者公聊，发送消息
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // Empty input is refused before any routing. With the whisper box cleared, the message
            // goes to every @USER node in UserNodes. Otherwise the checked set is rebuilt from the
            // tree on each click and must hold at least one user.
            if (!SendTextBox.ContainContent)
            {
                MessageBox.Show("不能发送空消息！");
                return;
            }
            //如果公聊
            if (!cBoxWhisper.Checked)
            {
                SendMessageToGroup(UserNodes, true);
            }
            //如果私聊
            else
            {
                CheckedUsers.Clear();
                GetCheckedUsers(AUTHOBJ.TopNode);
                if (CheckedUsers.Count <= 0)
                {
                    MessageBox.Show("请选择私聊的用户", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                SendMessageToGroup(CheckedUsers, false);
            }
        }
        /// <summary>
        /// 关于回车事件的操作
        /// </summary>
        private void SendTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is swallowed so no line break reaches the input box. The send button's click
            // logic runs instead, including its empty-message and no-recipient checks.
            if (e.KeyChar=='\r')
            {
                e.Handled = true;
                btnSend.PerformClick();
            }
        }
        /// <summary>
        /// 将对应用户组的内容发送给客户端
        /// </summary>
        /// <param name="UserGroup">被选中的用户，包含了用户的名字(key)和对应的节点列表（treenode)</param>
        /// <param name="AllUser">是否是公聊，如果是则为true</param>
        private void SendMessageToGroup(Dictionary<string, TreeNode> UserGroup, bool AllUser)
        {
            // The input HTML is parsed once, and the same content array is sent to every receiver.
            // The sender's type flag and actor come from splitting Indentity on _.
            ContentStruct[] content = SendTextBox.HTMLParser();//设置发送消息体
            AuthUnitStruct Sender;
            Sender = new AuthUnitStruct();
            string[] identity = Spliter.SplitString(Indentity, "_");
            Sender.ActorTypeFlag = identity[0];
            Sender.AuthActor = identity[1];
            
            string sendername = string.Empty;
            // Sends one message per @USER entry and passes over nodes of other types. For whispers
            // the display names are collected as <Ann>,<Bob>, and the trailing comma is then cut,
            // giving <Ann>,<Bob>.
            foreach (string key in UserGroup.Keys)
            {
                TreeNode node = UserGroup[key];
                if (node == null) continue;
                if (node.Tag == null) continue;
                if ((node.Tag as Selection) == null) continue;
                Selection selection = node.Tag as Selection;
                if (selection.TypeFlag == "@USER")
                {
                    AuthUnitStruct Receivers;
                    Receivers = new AuthUnitStruct();
                    Receivers.ActorTypeFlag = selection.TypeFlag;
                    Receivers.AuthActor = selection.Value;
                    SendMessage(MessageType.ChatMessage, Sender, Receivers, content);
                    if (!AllUser)
                    {
                        sendername = sendername + "<" + node.Text + ">,";
                    }
                }
            }
            //私聊时显示接收者
            if (!AllUser)
            {
                // Runs only in the private branch, where btnSend_Click has already required at
                // least one checked @USER node, so the collected text is not empty.
                sendername = sendername.Substring(0, sendername.Length - 1);
                AppendText("悄悄的对 <" + sendername + "> 说: ", SendTextBox.Content);
            }
            else
                AppendText("对大家说: ", SendTextBox.Content);
            // The input is cleared and refocused only after the local echo, because AppendText
            // above reads SendTextBox.Content.
            SendTextBox.Content = "";
            SendTextBox.Focus();
        }
        /// <summary>
        /// 将消息添加到聊天框中
        /// </summary>
        /// <param name="sendername">消息发送者用户名</param>
        /// <param name="MessageXml">消息内容</param>
        /// <param name="isWisper">是否为私聊</param>
        private void AppendMessageToContent(string sendername, string MessageXml, bool isWisper)
        {
            // Rebuilds display HTML from each CONTENT item. Plain text with no tag-like substring
            // is wrapped in a paragraph, while text that already contains markup is appended as it
            // is. The lazy regex treats '<b>' in 'a <b> c' as a tag, so that text is left
            // unwrapped.
            ContentStruct[] contents = GetContentInfos(MessageXml);
            string message = string.Empty;
            string strRegex = "\\<.*?>";
            Regex reg = new Regex(strRegex, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (contents != null)
            {
                for (int i = 0; i < contents.Length; i++)
                {
                    //处理文本
                    if (contents[i].ViewStyle == ContentStyle.TEXTSTYLE)
                    {
                        if (!reg.IsMatch(contents[i].DisplayText))
                        {
                            message = message + "<P>" + contents[i].DisplayText + "&nbsp;</P>";
                        }
                        else message += contents[i].DisplayText;
                    }

                    //处理信息摘要
                    else if (contents[i].ViewStyle == ContentStyle.INFOSTYLE)
                    {
                        // An info item with hidden text becomes a link; for CALLBIZ the hidden
                        // text is carried in the Parameter attribute next to CallMethod.
                        // Attachments are read only inside this INFOSTYLE branch, so attachments
                        // on TEXTSTYLE items are not processed.
                        if (contents[i].HidenText == string.Empty)
                        {
                            if (!reg.IsMatch(contents[i].DisplayText))
                            {
                                message = message + "<P>" + contents[i].DisplayText + "&nbsp;</P>";
                            }
                            else message += contents[i].DisplayText;
                        }
                        else
                        {
                            if (contents[i].Action == ActionType.CALLBIZ)
                            {
                                message = message + "<A Href='' Name='Action' CallMethod='CaLLBIZ' Parameter='" + contents[i].HidenText + "'>" +
                                contents[i].DisplayText + "</A>";
                            }
                            else
                            {
                                message = message + "<A Href=''>" + contents[i].DisplayText + "</A>";
                            }
                        }
                        //处理信息附件
                        if (contents[i].Attachments != null && contents[i].Attachments.Length > 0)
                        {
                            for (int j = 0; j < contents[i].Attachments.Length; j++)
                            {
                                switch (contents[i].Attachments[j].ItemType)
                                {
                                    //如果附件为图片或者表情则存储下来
                                    case AttachmentType.PIC:
                                    case AttachmentType.IMAGE:
                                    case AttachmentType.FACE:
                                        // Image attachments are base64-decoded and saved under
                                        // FacePath with a collision-free name. FileName has the
                                        // form name:number, and when the number is zero or more,
                                        // every occurrence of the full FileName in the HTML is
                                        // replaced by the saved path. Example: smile.gif:0 saved
                                        // as ...\Face\smile(1).gif rewrites smile.gif:0 to that
                                        // path.
                                        byte[] bArray = Convert.FromBase64String(contents[i].Attachments[j].Content);
                                        System.IO.MemoryStream ms = new System.IO.MemoryStream(bArray);
                                        Image img = Image.FromStream(ms);
                                        string picfilename = contents[i].Attachments[j].FileName;
                                        string[] pics = picfilename.Split(':');
                                        string fileNameImag = GetAvilableFileName(FacePath, pics[0]);
                                        img.Save(fileNameImag);
                                        // The image is disposed before its stream;
                                        // Image.FromStream needs the stream open until the image
                                        // has been saved.
                                        img.Dispose();
                                        ms.Dispose();
                                        if (int.Parse(pics[1]) >= 0)
                                            message = message.Replace(contents[i].Attachments[j].FileName, fileNameImag);
                                        break;

                                    //动画和视频附件不做处理
                                    case AttachmentType.ANIMATEION:
                                    case AttachmentType.VEDIO:
                                        break;

                                    //如果附件为文件，则保存并且创建超链接
                                    case AttachmentType.FILE:
                                        // File attachments are written byte for byte under
                                        // FilePath. When the number after the colon is zero or
                                        // more, a paragraph linking to the saved file is appended,
                                        // labelled with the item's display text.
                                        byte[] bArray1 = Convert.FromBase64String(contents[i].Attachments[j].Content);
                                        string filename = contents[i].Attachments[j].FileName;
                                        string[] files = filename.Split(':');
                                        string fileName = GetAvilableFileName(FilePath, files[0]);
                                        System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                                        using (System.IO.BinaryWriter br = new System.IO.BinaryWriter(fs))
                                        {
                                            br.Write(bArray1);
                                            br.Close();
                                        }
                                        if (int.Parse(files[1]) >= 0)
                                        {
                                            message = message + "<P><A Href='" + fileName + "'>" +
                                               contents[i].DisplayText + "</A></P>";
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            // Drops everything up to the first _ of the sender key, so @USER_u1 shows as u1.
            // Without a _, IndexOf gives -1 and the whole name is kept.
            sendername = sendername.Substring(sendername.IndexOf('_') + 1);
            if (isWisper)
                AppendText("<" + sendername + "> 悄悄的对你说:", message);
            else
                AppendText("<" + sendername + "> 对你说:", message);
        }

        /// <summary>
        /// Returns BaseDirectory\name when that file does not exist; otherwise it tries numbered
        /// variants. The Count field is incremented once per collision here and seeds the search,
        /// so the numbers keep rising across calls. With Count at 0 and a.png taken, a(1).png is
        /// tried first.
        /// </summary>
        private string GetAvilableFileName(string BaseDirectory, string FileName)
        {
            string fileName = BaseDirectory + "\\" + System.IO.Path.GetFileName(FileName);
            if (!System.IO.File.Exists(fileName))
            {
                return fileName;
            }
            else
            {
                return GetAvilableFileName(BaseDirectory, FileName, ++Count);
            }
            
        }

        /// <summary>
        /// 获取可用的文件名
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        private string GetAvilableFileName(string BaseDirectory, string filename, int Count)
        {
            // The Count parameter shadows the field. Each taken name advances only this local
            // value, so a(1).png being taken leads to a(2).png, while the field keeps the value it
            // had on entry.
            string fileName = BaseDirectory + "\\" + System.IO.Path.GetFileNameWithoutExtension(filename)
                +"(" + Count.ToString() +")"+ System.IO.Path.GetExtension(filename);
            if (!System.IO.File.Exists(fileName))
            {
                return fileName;
            }
            else
            {
                return GetAvilableFileName(BaseDirectory, filename, ++Count);
            }
        }
        /// <summary>
        /// 获取节点标记中的终端节点
        /// </summary>
        private string GetMessageEndReceiver(string message)
        {
            // Returns TYPEFLAG_VALUE, read by position from the first child of the first
            // ENDRECEIVER, e.g. @USER_u2. It returns an empty string when that element is absent
            // or empty, and rethrows malformed XML as XmlException.
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.LoadXml(message);
            }
            catch (XmlException xe)
            {
                throw new XmlException("BizChatForm.GetMessageEndReceiver加载MessageXml参数时出错！", xe);
            }
            XmlNodeList nodes = xmldoc.GetElementsByTagName("ENDRECEIVER");
            if (nodes.Count <= 0 || nodes[0].ChildNodes.Count <= 0) return "";
            string ActorTypeFlag = nodes[0].ChildNodes[0].ChildNodes[0] != null ? nodes[0].ChildNodes[0].ChildNodes[0].InnerText : "";
            string AuthActor = nodes[0].ChildNodes[0].ChildNodes[1] != null ? nodes[0].ChildNodes[0].ChildNodes[1].InnerText : "";
            return ActorTypeFlag + "_" + AuthActor;
        }
        
        /// <summary>
        /// 确保节点可见
        /// </summary>
        private void EnsureUserVisible(string name)
        {
            // Expands the node's ancestors and scrolls the tree so the user's node is on screen.
            UserNodes[name].EnsureVisible();
        }
        /// <summary>
        /// 获取当前节点位置
        /// </summary>
        private string GetFullPositionofUser(string name)
        {
            // FullPath joins node texts with the tree's backslash separator. Cutting at the first
            // backslash drops the root caption, so Root\Sales\Ann becomes \Sales\Ann.
            return UserNodes[name].FullPath.Substring(UserNodes[name].FullPath.IndexOf("\\"));
        }
        /// <summary>
        ///  退出聊天窗口
        /// </summary>
        private void ExitApplication()
        {
            Application.Exit();
        }

        /// <summary>
        /// 快捷键消息捕获
        /// </summary>
        private void SendTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with the send button enabled passes the raw input HTML to SayAndClear as a
            // public message with no receiver. KeyDown fires before KeyPress for the same key, so
            // SendTextBox_KeyPress's click path runs after this.
            if (e.KeyData == Keys.Return && btnSend.Enabled)
            {
                SayAndClear("", SendTextBox.Content, false);
            }
        }
        /// <summary>
        /// 命令操作方法(公聊)
        /// Whispered  内容方法(私聊)
        /// </summary>
        private void SayAndClear(string to, string msg, bool pvt)
        {
            // An empty msg sends nothing, and pvt chooses Whisper to the key in to instead of Say.
            // Any exception from the proxy, including one from a proxy that was never created,
            // tears the session down, logs the disconnect time and shows an error.
            if (msg != "")
            {
                try
                {
                    CommunicationState state = proxy.State;
                    if(!pvt)
                        proxy.Say(msg);
                    else
                        proxy.Whisper(to, msg);
                }
                catch
                {
                    AbortProxyAndUpdateUI();
                    AppendText("在 " + DateTime.Now.ToString() + " 断开！");
                    Error("错误：失去对服务器的连接！");
                }
            }
        }
        /// <summary>
        /// 中止聊天代理并更新界面
        /// </summary>
        private void AbortProxyAndUpdateUI()
        {
            if (proxy != null)
            {
                //Abort 已关闭代理；Mono 下其后的 Close 会等到超时再抛出异常
                proxy.Abort();
                // Clearing the field marks that no session exists. ShowConnectMenuItem(true) then
                // re-enables logon and disables logout and sending.
                proxy = null;
            }
            ShowConnectMenuItem(true);
        }
        private void ShowConnectMenuItem(bool show)
        {
            // A single flag drives both states: true means disconnected with logon available, and
            // false means joined with logout and send available.
            menuLogon.Enabled = show;
            menuLogout.Enabled = btnSend.Enabled = !show;
        }

        /// <summary>
        /// 错误信息提示框
        /// </summary>
        private void Error(string errMessage)
        {
            // The message box blocks until it is dismissed, and only then is the session torn
            // down.
            MessageBox.Show(errMessage, "连接错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            ExitChatSession();
        }
        /// <summary>
        /// 退出聊天会话
        /// </summary>
        private void ExitChatSession()
        {
            // Leave is attempted first, and its exceptions are ignored, including the one raised
            // when proxy is null. The finally block always aborts the proxy and resets the menus.
            // This method also runs from Dispose.
            try
            {
                proxy.Leave();
            }
            catch
            {
                // 可能会因连接已断开而出错
            }
            finally
            {
                AbortProxyAndUpdateUI();
            }
        }
        /// <summary>
        /// 登陆或者下线操作
        /// </summary>
        private void ChatMenus_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Equals(menuLogon))
            {
                // The dialog receives UserNodes. Indentity is the first piece of the chosen job
                // text split on ( and ) by Spliter, and it must equal a UserNodes key because
                // HandleEndJoin looks it up there.
                NickDialog dlg = new NickDialog(UserNodes);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    myNick = dlg.txtNick.Text;
                    Indentity = Spliter.SplitString(dlg.cBoxJobs.SelectedItem.ToString(), "(", ")")[0];
                    dlg.Close();
                }
                else
                {
                    return;
                }
                SendTextBox.Focus();
                // DoEvents processes pending window messages, such as the closed dialog's repaint
                // and the focus change, before the channel is built.
                Application.DoEvents();
                // InstanceContext(this) makes this control the callback object, so the service's
                // calls to Receive, ReceiveWhisper, UserEnter and UserLeave land on these methods.
                InstanceContext site = new InstanceContext(this);
                proxy = new ChatProxy(site, new NetTcpBindinger(), new EndpointAddress("net.tcp://localhost:22222/chatservice"));
                pwDlg = new PleaseWaitDialog();
                // BeginJoin starts from the wait dialog's Shown event, so the modal ShowDialog
                // below is already running before OnEndJoin can fire. HandleEndJoin or
                // HandleEndJoinError later closes the dialog or shows an error in it.
                pwDlg.Shown += delegate { IAsyncResult iar = proxy.BeginJoin(Indentity, new AsyncCallback(OnEndJoin), null); };
                pwDlg.ShowDialog();
            }
            else if (e.ClickedItem.Equals(menuLogout))
            {
                // Logout leaves the session, disables sending, and records the time together with
                // the Indentity key in the history.
                ExitChatSession();
                btnSend.Enabled = false;
                AppendText(Indentity + "在 " + DateTime.Now.ToString() + " 断开！");
            }
        }
        /// <summary>
        /// 加入聊天的异步回调
        /// </summary>
        private void OnEndJoin(IAsyncResult iar)
        {
            // Runs as the async callback, possibly off the UI thread. Both outcomes go to handlers
            // that marshal onto pwDlg's thread, and any EndJoin exception counts as a connection
            // failure.
            try
            {
                string[] list = proxy.EndJoin(iar);
                //回调
                HandleEndJoin(list);
            }
            catch
            {
                //回调
                HandleEndJoinError();
            }
        }
        /// <summary>
        /// 将用户登陆时的用户消息添加到聊天框中
        /// </summary>
        /// <param name="list">在线用户的列表信息</param>
        private void HandleEndJoin(string[] list)
        {
            // Re-invokes itself on the wait dialog's thread when needed, so the tree, history and
            // dialog are only touched there.
            if (pwDlg.InvokeRequired)
                pwDlg.Invoke(new HandleDelegate(HandleEndJoin), new object[] { list });
            else
            {
                // A null list means the join was refused and is reported as a duplicate name.
                // Otherwise each returned id, a UserNodes key, is shown online, and the root
                // caption becomes online/total, e.g. (3/25). The host's caption takes this user's
                // node text.
                if (list == null)
                {
                    pwDlg.ShowError("错误：用户名已存在！");
                    ExitChatSession();
                }
                else
                {
                    pwDlg.Close();
                    ShowConnectMenuItem(false);
                    foreach (string id in list)
                    {
                        SetUserState(id, true);
                    }
                    AUTHOBJ.TopNode.Text = "用户列表(" + list.Length + "/" + TreeLeafs.ToString() + ")";
                    AppendText("用户 <" + UserNodes[Indentity].Text + "> 在 " + DateTime.Now.ToString() + " 上线",
                        "位置：" + GetFullPositionofUser(Indentity));
                    this.Parent.Text = UserNodes[Indentity].Text;
                    EnsureUserVisible(Indentity);
                }
            }
        }
        /// <summary>
        /// 登陆时发生错误的回调操作
        /// </summary>
        private void HandleEndJoinError()
        {
            // Marshals onto the wait dialog's thread, then reports the failure in the dialog and
            // tears down the session.
            if (pwDlg.InvokeRequired) pwDlg.Invoke(new HandleErrorDelegate(HandleEndJoinError));
            else
            {
                pwDlg.ShowError("错误：连接失败!");
                ExitChatSession();
            }
        }
        /// <summary>
        /// 通过AuthUnit消息获取对应标识，以用于传送（传送带有前缀@的标识）
        /// </summary>
        private string GetAuthUnitFromXML(string AuthUnitXml)
        {
            // Reads TYPEFLAG and VALUE by position from a Messager element and returns them as
            // TYPEFLAG_VALUE, the key form that the proxy's Whisper receives.
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.LoadXml(AuthUnitXml);
            }
            catch
            {
            }
            AuthUnitStruct unit;
            unit = new AuthUnitStruct();
            unit.ActorTypeFlag = xmldoc.DocumentElement.ChildNodes[0].InnerText;
            unit.AuthActor = xmldoc.DocumentElement.ChildNodes[1].InnerText;
            return unit.ActorTypeFlag + "_" + unit.AuthActor;
        }

        /// <summary>
        /// 获取消息体，用来解析消息
        /// </summary>
        private ContentStruct[] GetContentInfos(string MessageXML)
        {
            // Returns null when the XML does not parse, which AppendMessageToContent treats as no
            // content. Child elements are matched by upper-cased local name, so lower-case tags
            // are accepted and unknown ones are ignored; an unrecognised enum name makes
            // Enum.Parse throw.
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.LoadXml(MessageXML);
            }
            catch
            {
                return null;
            }
            List<ContentStruct> content = new List<ContentStruct>();
            XmlNodeList contentlist = xmldoc.DocumentElement.GetElementsByTagName("CONTENT");
            for (int i = 0; i < contentlist.Count; i++)
            {
                ContentStruct item = new ContentStruct();
                for (int j = 0; j < contentlist[i].ChildNodes.Count; j++)
                {
                    switch (contentlist[i].ChildNodes[j].LocalName.ToUpper())
                    {
                        case "VIEWSTYLE":
                            item.ViewStyle = (ContentStyle)System.Enum.Parse(typeof(ContentStyle), contentlist[i].ChildNodes[j].InnerText);
                            break;
                        case "DISPLAYTEXT":
                            item.DisplayText = contentlist[i].ChildNodes[j].InnerText;
                            break;
                        case "HIDENTEXT":
                            item.HidenText = contentlist[i].ChildNodes[j].InnerText;
                            break;
                        case "ACTION":
                            item.Action = (ActionType)System.Enum.Parse(typeof(ActionType), contentlist[i].ChildNodes[j].InnerText);
                            break;
                        case "ATTACHMENT":
                            item.Attachments = GetAttachmentItems(contentlist[i].ChildNodes[j].ChildNodes);
                            break;
                    }
                }
                content.Add(item);
            }
            return content.ToArray();
        }

        private AttachmentItem[] GetAttachmentItems(XmlNodeList NodeList)
        {
            // Each child of ATTACHMENT becomes one AttachmentItem whatever its element name; only
            // ITEMTYPE, FILENAME and VALUE children are read into it.
            List<AttachmentItem> content = new List<AttachmentItem>();
            foreach (XmlNode contentlist in NodeList)
            {
                AttachmentItem item = new AttachmentItem();
                for (int j = 0; j < contentlist.ChildNodes.Count; j++)
                {
                    switch (contentlist.ChildNodes[j].LocalName.ToUpper())
                    {
                        case "ITEMTYPE":
                            item.ItemType = (AttachmentType)System.Enum.Parse(typeof(AttachmentType), contentlist.ChildNodes[j].InnerText);
                            break;
                        case "FILENAME":
                            item.FileName = contentlist.ChildNodes[j].InnerText;
                            break;
                        case "VALUE":
                            item.Content = contentlist.ChildNodes[j].InnerText;
                            break;
                    }
                }
                content.Add(item);
            }
            return content.ToArray();
        }

        /// <summary>
        /// 获取图片的路径
        /// </summary>
        /// <returns></returns>
        private string FacePath
        {
            get
            {
                // The Face folder under the application's startup directory is created on first
                // use, so callers can save into the returned path directly.
                if (!System.IO.Directory.Exists(Application.StartupPath + SystemFacePath))
                {
                    System.IO.Directory.CreateDirectory(Application.StartupPath + SystemFacePath);
                }
                return Application.StartupPath + SystemFacePath;
            }
        }

        /// <summary>
        /// 获取文件的路径
        /// </summary>
        /// <returns></returns>
        private string FilePath
        {
            get
            {
                // The File folder that receives file attachments is created on demand in the same
                // way.
                if (!System.IO.Directory.Exists(Application.StartupPath + SystemFilePath))
                {
                    System.IO.Directory.CreateDirectory(Application.StartupPath + SystemFilePath);
                }
                return Application.StartupPath + SystemFilePath;
            }
        }
        #endregion

    }
 
}
