/*
 * Edits one node of a dictionary tree in four modes, chosen by the op string given to the
 * constructor: add or edit a category, and add or edit an entry. On load the form reads a shared
 * DataTable. Init then fills the fields, proposing the next category code, or an entry code and
 * its segment length, from the rows in that table and the Selection tagged on the tree's selected
 * node. The OK handler writes the change through a database call or a backend service. It then
 * mirrors the change into the in-memory table, the tree node and its Selection, so later proposals
 * see it. Typing a description regenerates the quick-input code from GB2312 code ranges, one
 * letter per character.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace Cyroto.Client.DicDesigner
{
    public partial class frmDicEdit : Form
    {
        /// <summary>
        /// Leaves the empty TreeView from the field initializer in place, which has no selected
        /// node, so Init stops at the Tag cast after filling the length list and only logs the
        /// exception.
        /// </summary>
        public frmDicEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tree owned by the caller. Its SelectedNode is the parent for adds and the target for
        /// edits, and new nodes are added under it directly.
        /// </summary>
        private TreeView tvwNode = new TreeView();

        /// <summary>
        /// Mode string, compared by exact text in Init and cmdOk_Click; any other value leaves Init
        /// filling only the length list and makes OK close the form without saving.
        /// </summary>
        private string opName = string.Empty;

        /// <summary>
        /// The tree must have a selected node whose Tag is a Selection, because Init and the OK
        /// handler cast it without checking. Both fields are set before InitializeComponent, which
        /// does not read them.
        /// </summary>
        public frmDicEdit(TreeView tvw, string op)
        {
            this.tvwNode = tvw;
            this.opName = op;
            InitializeComponent();
        }

        /// <summary>
        /// 装载表单
        /// </summary>
        private DataTable dt = null;
        /// <summary>
        /// The table must be loaded before Init runs, since every proposal Init makes is a Select
        /// over it.
        /// </summary>
        private void frmDicEdit_Load(object sender, EventArgs e)
        {
            this.dt = Cyroto.Client.BizCommon.GetDataTable();
            this.Init();
        }

        /// <summary>
        /// 处理业务过程
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // In add modes this is the parent node's Selection; in edit modes it is the item
                // being changed.
                Cyroto.Client.Selection selectClass = (Cyroto.Client.Selection)tvwNode.SelectedNode.Tag;
                DataRow[] drs = dt.Select("", "CODECLASS ASC");
                MessageBoxButtons messButton = MessageBoxButtons.YesNo;
                DialogResult dr;
                string strDesc = this.txtDescription.Text;
                Guid myGuid = new Guid("dddddddd-dddd-dddd-dddd-dddddddddddd");
                myGuid = Guid.NewGuid();
                string strGuid = myGuid.ToString();
                Cyroto.Client.Selection selectNode = new Cyroto.Client.Selection();

                //添加类别
                if (this.opName == "添加类别")
                {
                    this.txtDescription.Enabled = true;
                    #region 添加字典类别
                    // The always-false WHERE returns the table schema with no rows, giving a
                    // DataRow with the right columns to insert through Update.
                    DataSet newDs = Cyroto.Client.DACClient.GetDataSet("select * from SYS_DICTIONARY where 1<>1");
                    DataRow myNewDr = newDs.Tables[0].NewRow();
                    myNewDr["ID"] = strGuid;
                    myNewDr["CANANYLEVEL"] = 0;
                    // Category rows keep CODE and PARENTCODE null; Init's entry queries require
                    // CODE IS NOT NULL, so category rows never count as entries.
                    myNewDr["CODE"] = System.DBNull.Value;
                    myNewDr["CODECLASS"] = this.txtType.Text;
                    myNewDr["DESCRIPTION"] = strDesc;
                    myNewDr["LENGTH"] = int.Parse(this.dupEncodeLength.Text);
                    myNewDr["PARENTCODE"] = System.DBNull.Value;
                    myNewDr["QUICKINPUT"] = this.txtSpell.Text;
                    newDs.Tables[0].Rows.Add(myNewDr);
                    Cyroto.Client.DACClient.Update(newDs);

                    // The same row is added to a cached dictionary table and accepted, so the
                    // cache matches the database without a reload.
                    DataTable dtDic = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[10];

                    DataRow drEncodeClass = dtDic.NewRow();
                    drEncodeClass["ID"] = strGuid;
                    drEncodeClass["CANANYLEVEL"] = 0;
                    drEncodeClass["CODE"] = System.DBNull.Value;
                    drEncodeClass["CODECLASS"] = this.txtType.Text;
                    drEncodeClass["DESCRIPTION"] = strDesc;
                    drEncodeClass["LENGTH"] = int.Parse(this.dupEncodeLength.Text);
                    drEncodeClass["PARENTCODE"] = System.DBNull.Value;
                    drEncodeClass["QUICKINPUT"] = this.txtSpell.Text;
                    dtDic.Rows.Add(drEncodeClass);
                    dtDic.AcceptChanges();

                    // 添加节点

                    TreeNode tnNode = new TreeNode(this.txtDescription.Text, 1, 1);
                    // The new node's Selection has an empty Code and Value2, which Init tests to
                    // treat the next add under it as a top-level entry of this class; Flag carries
                    // the class code.
                    selectNode.Code = "";
                    selectNode.Flag = this.txtType.Text;
                    selectNode.Value1 = "";
                    selectNode.Value2 = "";
                    selectNode.Description = strDesc;
                    selectNode.ID = strGuid;
                    tnNode.Tag = selectNode;
                    this.tvwNode.SelectedNode.Nodes.Add(tnNode);
                    // Yes keeps the dialog open for another entry. The length control is disabled
                    // first, so a SelectedItemChanged raised while Init resets the length list
                    // leaves the code field alone. The description is then cleared.
                    dr = Cyroto.Client.BizUI.FrameManager.ShowQuestion("是否继续添加?");
                    if (dr == DialogResult.Yes)
                    {
                        this.dupEncodeLength.Enabled = false;
                        this.Init();
                        this.txtDescription.Text = string.Empty;
                        return;
                    }
                    else
                    {
                        this.Close();
                    }

                    #endregion
                }
                else if (this.opName == "修改类别")
                {
                    this.txtDescription.Enabled = true;
                    #region 修改字典类别

                    // Single quotes in the description and quick-input code are doubled so they
                    // stay inside the SQL string literals.
                    string str = "update SYS_DICTIONARY set DESCRIPTION = '" + strDesc.Replace("'", "''") +
                        "',QUICKINPUT = '" + this.txtSpell.Text.Replace("'", "''") + "' where id = '" + selectClass.ID + "'";
                    Cyroto.Client.DACClient.ExcuteCommand(str);
                    this.tvwNode.SelectedNode.Text = this.txtDescription.Text;
                    selectClass.Description = this.txtDescription.Text;
                    // The in-memory row is found by ID; if no row has that ID, dr2[0] throws and
                    // the catch below ends the handler with the dialog still open.
                    DataRow[] dr2 = dt.Select("ID = '" + selectClass.ID + "'");
                    dr2[0]["DESCRIPTION"] = this.txtDescription.Text;
                    dr2[0]["QUICKINPUT"] = this.txtSpell.Text;
                    dt.AcceptChanges();

                    #endregion
                }
                else if (this.opName == "添加字典项")
                {
                    this.dupEncodeLength.Enabled = true;
                    this.txtDescription.Enabled = true;
                    this.txtSpell.Enabled = true;
                    string strValue1;
                    int intvalue1;
                    // Both branches save and build the node the same way; the second branch also
                    // sets Value2 to the parent's Code.
                    if (this.tvwNode.SelectedNode.Nodes.Count == 0)
                    {
                        // 添加子节点
                        strValue1 = selectClass.Value1;
                        // Value1 is a counter taken from the parent's Selection and sent
                        // incremented: empty or "0" gives "1", and "4" gives "5". It is not
                        // written back to the parent.
                        if (strValue1.Length == 0 || strValue1 == "0")
                        {
                            strValue1 = "1";
                        }
                        else
                        {
                            intvalue1 = int.Parse(strValue1) + 1;
                            strValue1 = intvalue1.ToString();
                        }
                        // InsertDic gets seven arguments when the parent has no code (a class
                        // node). It gets eight when the parent has one, with the parent code
                        // placed before the quick-input code.
                        if (selectClass.Code.Length == 0)
                        {
                            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertDic", new object[] { strValue1, this.txtEncode.Text, this.txtType.Text, this.txtDescription.Text, strGuid, this.dupEncodeLength.Text, this.txtSpell.Text });
                        }
                        else
                        {
                            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertDic", new object[] { strValue1, this.txtEncode.Text, this.txtType.Text, this.txtDescription.Text, strGuid, this.dupEncodeLength.Text, selectClass.Code, this.txtSpell.Text });
                        }
                        // Entry nodes use image index 2, where category nodes use 1.
                        TreeNode tnNode2 = new TreeNode(this.txtDescription.Text, 2, 2);
                        this.tvwNode.SelectedNode.Nodes.Add(tnNode2);
                        selectNode.Code = this.txtEncode.Text;
                        selectNode.Description = this.txtDescription.Text;
                        selectNode.Length = int.Parse(this.dupEncodeLength.Text);
                        selectNode.Flag = this.txtType.Text;
                        selectNode.Value = this.txtSpell.Text;
                        selectNode.Value1 = strValue1;
                        selectNode.ID = strGuid;
                        tnNode2.Tag = selectNode;
                    }
                    else
                    {
                        // 添加同级子节点
                        strValue1 = selectClass.Value1;
                        if (strValue1.Length == 0 || strValue1 == "0")
                        {
                            strValue1 = "1";
                        }
                        else
                        {
                            intvalue1 = int.Parse(strValue1) + 1;
                            strValue1 = intvalue1.ToString();
                        }
                        if (selectClass.Code.Length == 0)
                        {
                            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertDic", new object[] { strValue1, this.txtEncode.Text, this.txtType.Text, this.txtDescription.Text, strGuid, this.dupEncodeLength.Text, this.txtSpell.Text });
                        }
                        else
                        {
                            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertDic", new object[] { strValue1, this.txtEncode.Text, this.txtType.Text, this.txtDescription.Text, strGuid, this.dupEncodeLength.Text, selectClass.Code, this.txtSpell.Text });
                        }
                        TreeNode tnNode3 = new TreeNode(this.txtDescription.Text, 2, 2);
                        this.tvwNode.SelectedNode.Nodes.Add(tnNode3);
                        selectNode.Code = this.txtEncode.Text;
                        selectNode.Description = this.txtDescription.Text;
                        selectNode.Length = int.Parse(this.dupEncodeLength.Text);
                        selectNode.Flag = this.txtType.Text;
                        selectNode.Value = this.txtSpell.Text;
                        selectNode.Value1 = strValue1;
                        selectNode.Value2 = selectClass.Code;
                        selectNode.ID = strGuid;
                        tnNode3.Tag = selectNode;
                    }
                    // The new entry is added to dt and accepted before the continue prompt, so a
                    // following Init computes the next code from a table that already holds this
                    // one.
                    DataRow drCls = dt.NewRow();
                    drCls["ID"] = strGuid;
                    drCls["CANANYLEVEL"] = 0;
                    drCls["CODE"] = this.txtEncode.Text;
                    drCls["CODECLASS"] = this.txtType.Text;
                    drCls["DESCRIPTION"] = this.txtDescription.Text;
                    drCls["LENGTH"] = int.Parse(this.dupEncodeLength.Text);
                    // PARENTCODE stays null for an entry directly under a class node (empty Code)
                    // and is the parent's code otherwise, matching the two query shapes in Init.
                    if (selectClass == null)
                    {
                        drCls["PARENTCODE"] = System.DBNull.Value;
                    }
                    else if (selectClass.Code.Length == 0)
                    {
                        drCls["PARENTCODE"] = System.DBNull.Value;
                    }
                    else
                    {
                        drCls["PARENTCODE"] = selectClass.Code;
                    }
                    drCls["QUICKINPUT"] = this.txtSpell.Text;
                    dt.Rows.Add(drCls);
                    dt.AcceptChanges();
                    dr = Cyroto.Client.BizUI.FrameManager.ShowQuestion("是否继续添加?");
                    if (dr == DialogResult.Yes)
                    {
                        this.dupEncodeLength.Enabled = false;
                        this.Init();
                        this.txtDescription.Text = string.Empty;
                        return;
                    }
                    else
                    {
                        this.Close();
                    }
                }
                else if (this.opName == "修改字典项")
                {
                    this.txtDescription.Enabled = true;
                    this.txtSpell.Enabled = true;
                    // UpdateDic receives the description, the row ID and the quick-input code; an
                    // entry's code and length are not changed when editing.
                    object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateDic", new object[] { this.txtDescription.Text, selectClass.ID, this.txtSpell.Text });
                    this.tvwNode.SelectedNode.Text = this.txtDescription.Text;
                    selectClass.Description = this.txtDescription.Text;
                    DataRow[] dr2 = dt.Select("ID = '" + selectClass.ID + "'");
                    dr2[0]["DESCRIPTION"] = this.txtDescription.Text;
                    dr2[0]["QUICKINPUT"] = this.txtSpell.Text;
                    dt.AcceptChanges();

                }
                this.Close();
            }
            catch (Exception me)
            {
                // Any exception ends the click with a message, and the dialog stays open.
                MessageBox.Show(me.Message);
                return;
            }
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        private void cmdCanel_Click(object sender, EventArgs e)
        {
            // Closes without saving this form's fields; entries already saved through the continue
            // path stay saved.
            this.Close();
        }

        /// <summary>
        /// 改变编码长度值
        /// </summary>
        private void dupEncodeLength_SelectedItemChanged(object sender, EventArgs e)
        {
            try
            {
                // Reacts only while the length control is enabled, which happens in add-entry
                // mode: Init enables it for a node with no children, and the OK handler also
                // enables it.
                if (this.dupEncodeLength.Enabled == true)
                {
                    Cyroto.Client.Selection select = (Cyroto.Client.Selection)tvwNode.SelectedNode.Tag;
                    int intMax = int.Parse(this.dupEncodeLength.Text);
                    int intLength = this.dupEncodeLength.Text.Length - (intMax - 1);
                    // Lengths below 2 are raised to 2.
                    if (intMax < 2)
                    {
                        intMax = 2;
                    }
                    // The first child code is the parent code plus 1, left-padded to intMax
                    // digits. Code "03" with length 3 formats as "  1", becomes "001" and gives
                    // "03001"; length 0 or 1 gives "0301".
                    this.txtEncode.Text = select.Code + string.Format("{0," + intMax.ToString() + ":G}", 1);
                    this.txtEncode.Text = this.txtEncode.Text.Replace(" ", "0");
                }
            }
            catch (Exception me)
            {
                return;
            }
        }

        private void Init()
        {
            try
            {
                // The list is rebuilt from 100 down to 0, so index i holds 100 - i and
                // SelectedIndex 98 selects 2, the default segment length.
                // 列表已填好时不再清空重填：Mono 的 DomainUpDown 清空后重填，设 SelectedIndex 会越界
                if (this.dupEncodeLength.Items.Count != 101)
                {
                    this.dupEncodeLength.Items.Clear();
                    for (int i = 100; i >= 0; i = i - 1)
                    {
                        this.dupEncodeLength.Items.Add(i);
                    }
                }
                this.dupEncodeLength.SelectedIndex = 98;
                Cyroto.Client.Selection select = (Cyroto.Client.Selection)tvwNode.SelectedNode.Tag;


                if (this.opName == "添加类别")
                {
                    this.txtDescription.Enabled = true;
                    #region 添加类别
                    // The next class code is the last CODECLASS after sorting, plus 1, padded to
                    // eight digits. A last value "00000012" gives 13, formatted "      13" and
                    // turned into "00000013"; an empty table gives "00000001". A non-numeric value
                    // makes int.Parse throw, and the catch only logs it.
                    DataRow[] drs = dt.Select("", "CODECLASS ASC");
                    int maxValue = 0;
                    if (drs.Length > 0)
                    {
                        maxValue = int.Parse(drs[drs.Length - 1]["CodeClass"].ToString()) + 1;
                    }
                    else
                    {
                        maxValue = 1;
                    }
                    string strCode = string.Format("{0,8:G}", maxValue);
                    strCode = strCode.Replace(" ", "0");
                    this.txtType.Text = strCode;
                    #endregion
                }
                else if (this.opName == "修改类别")
                {
                    this.txtDescription.Enabled = true;

                    #region 修改类型
                    this.txtType.Text = select.Flag;
                    this.txtDescription.Text = select.Description;
                    #endregion
                }
                else if (this.opName == "添加字典项")
                {

                    #region 添加字典项
                    string selectFlag = "";
                    string selectCode = "";
                    // A node with empty Code and Value2 is a class node, so the proposal looks at
                    // its top-level entries (null PARENTCODE, non-null CODE); otherwise it looks
                    // at entries whose PARENTCODE is the node's code.
                    if (select.Code.Length == 0 && select.Value2.Length == 0)
                    {
                        // The segment length comes from the first matching entry's LENGTH, or "2"
                        // when there is none.
                        DataRow[] drFlag = dt.Select("CODECLASS = '" + select.Flag + "' AND PARENTCODE IS NULL AND CODE IS NOT NULL");
                        if (drFlag.Length == 0)
                        {
                            selectFlag = "2";
                        }
                        else
                        {
                            selectFlag = drFlag[0]["LENGTH"].ToString();
                        }
                        // The first row after sorting CODE descending gives the highest existing
                        // code; with no entries the base is "0".
                        DataRow[] drCode = dt.Select("CODECLASS = '" + select.Flag + "' AND PARENTCODE IS NULL AND CODE IS NOT NULL", "CODE DESC");
                        if (drCode.Length == 0)
                        {
                            selectCode = "0";
                        }
                        else
                        {
                            selectCode = drCode[0]["CODE"].ToString();
                        }
                    }
                    else
                    {
                        DataRow[] drFlag = dt.Select("CODECLASS = '" + select.Flag + "' AND PARENTCODE = '" + select.Code + "'", "QUICKINPUT ASC");
                        if (drFlag.Length == 0)
                        {
                            selectFlag = "2";
                        }
                        else
                        {
                            selectFlag = drFlag[0]["LENGTH"].ToString();
                        }
                        DataRow[] drCode = dt.Select("CODECLASS = '" + select.Flag + "' AND PARENTCODE = '" + select.Code + "' AND CODE IS NOT NULL", "CODE DESC");
                        if (drCode.Length == 0)
                        {
                            selectCode = "0";
                        }
                        else
                        {
                            // Only the trailing selectFlag characters of the highest child code
                            // are the child's own segment: "0305" with length 2 gives "05".
                            int length = drCode[0]["CODE"].ToString().Length;
                            selectCode = drCode[0]["CODE"].ToString().Substring(length - int.Parse(selectFlag), int.Parse(selectFlag));
                        }
                    }

                    this.txtDescription.Enabled = true;
                    this.txtSpell.Enabled = true;
                    // With no children yet, the proposal starts at 1 and the length control is
                    // enabled. Otherwise it is the highest segment plus 1: "05" becomes "06",
                    // giving "0306" under parent "03", and the length control is not enabled here.
                    if (this.tvwNode.SelectedNode.Nodes.Count == 0)
                    {
                        this.dupEncodeLength.Enabled = true;
                        this.txtType.Text = select.Flag;
                        string strTempNum = string.Format("{0," + selectFlag + ":G}", 1);
                        strTempNum = strTempNum.Replace(" ", "0");
                        this.txtEncode.Text = select.Code + strTempNum;
                    }
                    else
                    {
                        this.txtType.Text = select.Flag;
                        int tempNum = int.Parse(selectCode) + 1;
                        string strTempNum = string.Format("{0," + selectFlag + ":G}", tempNum);
                        strTempNum = strTempNum.Replace(" ", "0");
                        this.txtEncode.Text = select.Code + strTempNum;
                    }
                    // The length control then shows the segment length used for the proposal.
                    this.dupEncodeLength.Text = selectFlag;
                    #endregion

                }
                else if (this.opName == "修改字典项")
                {
                    // Editing an entry shows the type, code, length and description carried by its
                    // Selection, not values read from dt.
                    this.txtDescription.Enabled = true;
                    this.txtSpell.Enabled = true;
                    this.txtType.Text = select.Flag;
                    this.txtEncode.Text = select.Code;
                    this.dupEncodeLength.Text = select.Length.ToString();
                    this.txtDescription.Text = select.Description;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
            }
        }

        //自动生成快捷录入码

        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change to the description, so it overwrites anything typed into the
            // quick-input box; the text is trimmed before conversion and the result is uppercased.
            this.txtSpell.Text = Convert(this.txtDescription.Text.Trim()).ToUpper();
        }

        /// <summary>
        /// Characters that map to no letter become spaces and the result is trimmed. Unmatched
        /// characters at either end vanish, those between letters remain as spaces, and an empty
        /// input gives an empty string.
        /// </summary>
        public static String Convert(String chinese)
        {
            char[] arrChar = new char[chinese.Length];
            for (int i = 0; i < chinese.Length; i++)
            {
                arrChar[i] = Convert(chinese[i]);
                if (arrChar[i] == 0)
                    arrChar[i] = ' ';
            }

            String s = new String(arrChar);
            s = s.Trim();
            return s;
        }

        /// <summary>
        /// The character is encoded as GB2312 and its bytes are packed big-endian into iCode. A
        /// single-byte result such as ASCII 'A' (0x41) gives 0x4100, below every range, so it maps
        /// to char 0.
        /// </summary>
        public static Char Convert(Char chinese)
        {
            Encoding gb = Encoding.GetEncoding("GB2312");
            Encoding unicode = Encoding.Unicode;

            Byte[] unicodeBytes = unicode.GetBytes(new Char[] { chinese });
            Byte[] gbBytes = Encoding.Convert(unicode, gb, unicodeBytes);
            int iCode = (int)gbBytes[0] << 8;
            if (gbBytes.GetUpperBound(0) == 1)
            {
                iCode += (int)gbBytes[1];
            }

            // This single code is checked before the ranges; it lies inside the 'x' range ending
            // 0xD1B8, so it gives the same letter.
            if (iCode == 0xD1A7)
            {
                return ('x');
            }

            // Ranges are tried in ascending order with inclusive bounds; a code outside all of
            // them falls through to char 0.
            if (In(0xB0A1, 0xB0C4, iCode))
                return ('a');

            if (In(0xB0C5, 0xB2C0, iCode))
                return ('b');

            if (In(0xB2C1, 0xB4ED, iCode))
                return ('c');

            if (In(0xB4EE, 0xB6E9, iCode))
                return ('d');

            if (In(0xB6EA, 0xB7A1, iCode))
                return ('e');

            if (In(0xB7A2, 0xB8C0, iCode))
                return ('f');

            if (In(0xB8C1, 0xB9FD, iCode))
                return ('g');

            if (In(0xB9FE, 0xBBF6, iCode))
                return ('h');

            if (In(0xBBF7, 0xBFA5, iCode))
                return ('j');

            if (In(0xBFA6, 0xC0AB, iCode))
                return ('k');

            if (In(0xC0AC, 0xC2E7, iCode))
                return ('l');

            if (In(0xC2E8, 0xC4C2, iCode))
                return ('m');

            if (In(0xC4C3, 0xC5B5, iCode))
                return ('n');

            if (In(0xC5B6, 0xC5BD, iCode))
                return ('o');

            if (In(0xC5BE, 0xC6D9, iCode))
                return ('p');

            if (In(0xC6DA, 0xC8BA, iCode))
                return ('q');

            if (In(0xC8BB, 0xC8F5, iCode))
                return ('r');

            if (In(0xC8F6, 0xCBF9, iCode))
                return ('s');

            if (In(0xCBFA, 0xCDD9, iCode))
                return ('t');

            if (In(0xCDDA, 0xCEF3, iCode))
                return ('w');

            if (In(0xCEF4, 0xD1B8, iCode))
                return ('x');

            if (In(0xD1B9, 0xD4D0, iCode))
                return ('y');

            if (In(0xD4D1, 0xD7F9, iCode))
                return ('z');

            return (char)0;
        }

        /// <summary>
        /// True when Value lies between Lp and Hp inclusive; if Lp exceeds Hp, nothing matches.
        /// </summary>
        private static bool In(int Lp, int Hp, int Value)
        {
            if ((Value <= Hp) && (Value >= Lp)) return true;
            return false;
        }
    }
}
