/*
 * Lets a user link menu-context parameters to global variables in a flow diagram, then returns
 * those links as serialized text. On load the diagram is cleared, the parameter table and the
 * variable table are built, and any text already in ReturnContext is replayed as links. The two
 * dictionaries map each key to its field node, so links can be written and restored by key rather
 * than by node. OK checks that at least one variable is linked and that none has more than one
 * source, then stores one row per linked variable in ReturnContext; Cancel sets it to null.
 * Derived forms replace the source and target tables by overriding the two Init methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms; 
using System.Data;
using System.Data.OleDb;
using Lassalle.Flow;
using Cyroto.Common.Encoder;
using Cyroto.Client.TableRelation;
using Cyroto.Common.BizCommon;
using Cyroto.Bases;  
using Cyroto.Bases.ClassBases;
    
namespace Cyroto.Norm.UniversalNorm
{
    public class ContextGlobalForm : Cyroto.Bases.CyrotoForm
    {
        private Button button_OK;
        private Button button_Cancel;
        private CyrotoPanel cyrotoPanel1;        //子表流关系画板
        public TableFlow FlowControl;
        private ToolStripMenuItem DelItem;        
        /// <summary>
        /// The Delete key removes the selection only when it is a link, so fields and tables cannot
        /// be deleted this way.
        /// </summary>
        public virtual void addFlow_Tables_KeyDown(Object sender, KeyEventArgs e)
        {
            if (FlowControl.addFlow_Tables.SelectedItem == null)
                return;
            if (e.KeyCode == Keys.Delete)
            {
                if (FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link))
                    FlowControl.addFlow_Tables.DeleteSel();
            }
        }
        /// <summary>
        /// Handles the context menu's Delete item and checks again that a link is selected,
        /// following the same rule as the Delete key.
        /// </summary>
        public virtual void item_Click(object sender, EventArgs e)
        {
            if (FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }
            if (FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link))
            {
                FlowControl.addFlow_Tables.DeleteSel();
            }
        }
        /// <summary>
        /// Keeps the menu's Delete item enabled only while a link is selected; a null item, meaning
        /// nothing is selected, disables it.
        /// </summary>
        public virtual void addFlow_Tables_SelectionChange(object sender, SelectionChangeArgs e)
        {
            if (e.Item == null)
            {
                DelItem.Enabled = false;
                return;
            }
            if (e.Item.GetType() == typeof(Link))
            {
                DelItem.Enabled = true;
            }
            else
            {
                DelItem.Enabled = false;
            }
        }
        /// <summary>
        /// Maps each parameter key to its display text. It must be set before the form loads; if it
        /// is null, the source table is never drawn.
        /// </summary>
        private Dictionary<string, string> _ContextParamter;
        /// <summary>
        /// 加载上下文的参数
        /// </summary>
        public Dictionary<string, string> ContextParamter
        {
            get { return _ContextParamter; }
            set { _ContextParamter = value; }
        }
        /// <summary>
        /// Serves as input and output: text set before the form is shown is replayed as links on
        /// load, after OK it holds the serialized links, and after Cancel it is null.
        /// </summary>
        private string _ReturnContext;
        /// <summary>
        /// 返回的结果
        /// </summary>
        public string ReturnContext
        {
            get { return _ReturnContext; }
            set { _ReturnContext = value; }
        }

        /// <summary>
        /// These hold the table nodes most recently built by the Init methods; individual fields
        /// are found through the dictionaries instead.
        /// </summary>
        private Node _ToAddedTable;
        private Node _FromAddedTable;

        public Node ToAddedTable
        {
            get { return _ToAddedTable; }
            set { _ToAddedTable = value; }
        }

        public Node FromAddedTable
        {
            get { return _FromAddedTable; }
            set { _FromAddedTable = value; }
        } 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            SheetSet sheetSet1 = new SheetSet();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.cyrotoPanel1 = new CyrotoPanel();
            this.FlowControl = new Cyroto.Client.TableRelation.TableFlow();
            this.cyrotoPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(448, 304);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(529, 304);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // cyrotoPanel1
            // 
            this.cyrotoPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cyrotoPanel1.BackColor = System.Drawing.Color.White;
            this.cyrotoPanel1.Controls.Add(this.FlowControl);
            this.cyrotoPanel1.CrossFormulars = "";
            this.cyrotoPanel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoPanel1.FrontIndex = -1;
            this.cyrotoPanel1.Location = new System.Drawing.Point(12, 12);
            this.cyrotoPanel1.MarkSet = null;
            this.cyrotoPanel1.Name = "cyrotoPanel1";
            this.cyrotoPanel1.Size = new System.Drawing.Size(592, 286);
            this.cyrotoPanel1.TabIndex = 7;
            this.cyrotoPanel1.TableName = "";
            this.cyrotoPanel1.位置 = new System.Drawing.Point(12, 12);
            this.cyrotoPanel1.停靠方式 = System.Windows.Forms.DockStyle.None;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.cyrotoPanel1.关联表单 = sheetSet1;
            this.cyrotoPanel1.大小 = new System.Drawing.Size(592, 286);
            this.cyrotoPanel1.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoPanel1.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoPanel1.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoPanel1.描述 = "";
            this.cyrotoPanel1.背景颜色 = System.Drawing.Color.White;
            this.cyrotoPanel1.自适应方式 = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // FlowControl
            // 
            this.FlowControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowControl.FieldHeight = 24;
            this.FlowControl.Location = new System.Drawing.Point(0, 0);
            this.FlowControl.Name = "FlowControl";
            this.FlowControl.Size = new System.Drawing.Size(592, 286);
            this.FlowControl.TabIndex = 0;
            // 
            // ContextGlobalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 339);
            this.Controls.Add(this.cyrotoPanel1);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Name = "ContextGlobalForm";
            this.Text = "ContextGlobalForm";
            this.Load += new System.EventHandler(this.ContextGlobalForm_Load);
            this.cyrotoPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components = null;

        /// <summary>
        /// 向上流动的节点
        /// </summary>
        public Dictionary<string, Node> ToAddedTableDic = new Dictionary<string, Node>();
        /// <summary>
        /// 向下流动的图形
        /// </summary>
        public Dictionary<string, Node> FromAddedTableDic = new Dictionary<string, Node>();

        /// <summary>
        /// InitializeComponent must run first, because loadMenu attaches handlers to FlowControl,
        /// which is created there.
        /// </summary>
        public ContextGlobalForm()
        {
            InitializeComponent();
            this.Text = "上下文全局变量配置";
            loadMenu();
        }

        private void loadMenu()
        {
            ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
            DelItem = new ToolStripMenuItem();
            DelItem.Text = "删除";
            DelItem.Click += new System.EventHandler(this.item_Click);
            contextMenuStrip1.Items.Add(DelItem);
            // The menu is attached to the diagram control, not the form, so it applies only to
            // right-clicks inside the diagram.
            this.FlowControl.addFlow_Tables.ContextMenuStrip = contextMenuStrip1;
            FlowControl.addFlow_Tables.SelectionChange += new Lassalle.Flow.AddFlow.SelectionChangeEventHandler(this.addFlow_Tables_SelectionChange);
            FlowControl.addFlow_Tables.KeyDown += new System.Windows.Forms.KeyEventHandler(this.addFlow_Tables_KeyDown);

        }

        /// <summary>
        /// Both tables must be built before links are restored, because SetLinksByMark looks up
        /// nodes in both dictionaries.
        /// </summary>
        public virtual void ContextGlobalForm_Load(object sender, EventArgs e)
        {
            ClearFlow();
            InitFromAddedTable();
            InitToAddedTable();
            if (!string.IsNullOrEmpty(this.ReturnContext))
            {
                SetLinksByMark(this.ReturnContext);
            }
        }

        /// <summary>
        /// 清空当前FLOW中的数据
        /// </summary>
        public virtual void ClearFlow()
        {
            // The key maps are cleared too, so nodes left over from an earlier load can never be
            // matched by key.
            FlowControl.addFlow_Tables.Nodes.Clear();
            ToAddedTableDic.Clear();
            FromAddedTableDic.Clear();
        }

        /// <summary>
        /// 向下流动的字段包括
        /// </summary>
        public virtual void InitToAddedTable()
        {
            ToAddedTableDic.Clear();
            string TableName = "上下文变量";
            // Target fields come from field-detail rows of type '000003'. The name column becomes
            // the node tag and the description becomes its caption.
            DataTable dt = Cyroto.Client.DACClient.GetDataTable("select * FROM BIZ_NRM_FIELDSDETAIL WHERE COL_NRM_FILEDTYPE='000003'");
            // With no rows, no table is drawn and the map stays empty, so Check will report that
            // no links are set.
            if (dt.Rows.Count > 0)
            {
                // Height grows by FieldHeight + 8 per row; with FieldHeight 24 and 5 rows, the
                // table is 5 × 32 = 160 high.
                this.ToAddedTable = this.FlowControl.AddTable(TableName, 20f, 20f, 200f, dt.Rows.Count * (this.FlowControl.FieldHeight + 8));
                foreach (DataRow dr in dt.Rows)
                {
                    String key = dr["COL_NRM_DETAILNAME"].ToString();
                    String value = dr["COL_NRM_COL_NRM_DETAILDESCRIPTION"].ToString();
                    Color ForeColor = Color.Transparent;
                    Node key_Node = this.FlowControl.AddField(this.ToAddedTable, value, true, false, ForeColor);
                    key_Node.Tag = key;
                    // Dictionary.Add throws on a repeated key, so detail names of this type must
                    // be unique.
                    ToAddedTableDic.Add(key, key_Node);
                }
            }
        }

        /// <summary>
        /// 向上流动的表
        /// </summary>
        public virtual void InitFromAddedTable()
        {
            FromAddedTableDic.Clear();
            if (ContextParamter != null)
            {
                string TableName = "上下文菜单";
                // One extra row of height is reserved here; with FieldHeight 24, 5 parameters give
                // 6 × 32 = 192.
                this.FromAddedTable = this.FlowControl.AddTable(TableName, 300f, 20f, 200f, (ContextParamter.Count + 1) * (this.FlowControl.FieldHeight + 8));

                foreach (string FromItem in ContextParamter.Keys)
                {
                    string desc = string.Empty;
                    ContextParamter.TryGetValue(FromItem,out desc);
                    Color ForeColor = Color.Transparent;
                    Node from_Node = this.FlowControl.AddField(this.FromAddedTable, desc, false, true, ForeColor);
                    // The tag holds the parameter key, which GetLinksMark writes out as FROMKey.
                    from_Node.Tag = FromItem;
                    FromAddedTableDic.Add(FromItem, from_Node);
                }
            }
        }

        /// <summary>
        /// 当前的标记值
        /// </summary>
        /// <returns></returns>
        public virtual string GetLinksMark()
        {
            // The structure comes from NormUtility, and its first table must contain FROMKey and
            // TOKey columns.
            DataSet mStruct = NormUtility.GetGlobleFieldStruct();

            string[] keys = new string[ToAddedTableDic.Keys.Count];
            ToAddedTableDic.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                String key = keys[i];
                Node mNode = ToAddedTableDic[key];
                // A variable with no incoming link adds no row, so only linked variables are
                // saved.
                if (mNode.InLinks.Count == 0)
                    continue;
                // Only the first incoming link is read, since Check has already rejected variables
                // with more than one. The tag of that link's origin node is the parameter key.
                Node fromNode = mNode.InLinks[0].Org;
                DataRow row = mStruct.Tables[0].NewRow();
                row["FROMKey"] = fromNode.Tag.ToString();
                row["TOKey"] = mNode.Tag.ToString();
                mStruct.Tables[0].Rows.Add(row);
            }
            // AcceptChanges marks the added rows as unchanged before the DataSet is serialized.
            mStruct.AcceptChanges();
            return DataSetCoder.Serialize(mStruct);
        }

        /// <summary>
        /// 设置图形连线
        /// </summary>
        /// <param name="Xml"></param>
        public virtual void SetLinksByMark(string Xml)
        {
            DataSet mStruct = NormUtility.GetGlobleFieldStruct();
            // The text is deserialized into the empty structure, so every row has FROMKey and
            // TOKey columns.
            mStruct = DataSetCoder.DeSerialize(mStruct, Xml);
            for (int i = 0; i < mStruct.Tables[0].Rows.Count; i++)
            {
                string From_Field = mStruct.Tables[0].Rows[i]["FROMKey"].ToString();
                string TO_Field = mStruct.Tables[0].Rows[i]["TOKey"].ToString();
                // A pair whose parameter or variable is missing from the current tables is skipped
                // silently, so that stale link is dropped the next time OK is pressed.
                if (FromAddedTableDic.ContainsKey(From_Field))
                {
                    Node from_Node = FromAddedTableDic[From_Field];
                    if (ToAddedTableDic.ContainsKey(TO_Field))
                    {
                        Node To_Node = ToAddedTableDic[TO_Field];
                        FlowControl.AddLink(To_Node, from_Node, ArrowStyle.Angular, true);
                    }
                }
            }
        }

        /// <summary>
        /// 获取关系数量
        /// </summary>
        /// <param name="ToManyInlinks"></param>
        /// <returns>返回关系数量</returns>
        public virtual int GetLinksCount(out bool ToManyInlinks)
        {
            ToManyInlinks = false;
            int Count = 0;
            string[] keys = new string[ToAddedTableDic.Keys.Count];
            ToAddedTableDic.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                String key = keys[i];
                Node mNode = ToAddedTableDic[key];
                if (mNode.InLinks.Count == 0)
                    continue;
                Count++;
                if (mNode.InLinks.Count>1)
                {
                    ToManyInlinks = true;
                }
            }
            return Count;
        }


        /// <summary>
        /// Collects every failed rule into one message and numbers the lines from 1, so both
        /// problems can be reported together.
        /// </summary>
        public bool Check(out string ErrMessage)
        {
            ErrMessage = "";
            bool retuslut = true;
            int i = 0;
            bool ToManyInlinks;
            int LinksCount=GetLinksCount(out ToManyInlinks);
            if (LinksCount == 0)
            {
                i++;
                ErrMessage += "\r\n" + i.ToString() + ". 您没有设置任何关系 ";
                retuslut = false;
            }
            if (ToManyInlinks)
            {
                i++;
                ErrMessage += "\r\n" + i.ToString() + ". 同一个变量设置了多个菜单，这是不允许的 ";
                retuslut = false;
            }
            return retuslut;
        }

        
        /// <summary>
        /// 按下传入按钮，
        /// 获取图形关系
        /// </summary>
        public virtual void button_OK_Click(object sender, EventArgs e)
        {
            string ErrMessage=string.Empty;
            // When the check fails, the form stays open and ReturnContext is left unchanged.
            if (!Check(out ErrMessage))
            {
                MessageBoxs.ShowWarningMessage(ErrMessage);
                return;
            }

            this.ReturnContext = this.GetLinksMark();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public virtual void button_Cancel_Click(object sender, EventArgs e)
        {
            // A null result tells the caller that no mapping was chosen, even if text was passed
            // in.
            this.ReturnContext = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
