/*
 * A dialog in which the user pairs up to three supervising organisations, one per group box, with
 * the contractors each oversees, then sends every pair to the remote JianLiUnitRelation call.
 * UnitNum must be set before InitializeComponent, which reads it to size the form and to create
 * group boxes 2 to N whose controls have names ending in that index. The submit and
 * new-organisation handlers find those controls by name through Controls.Find, so the names must
 * stay in step. A submit that runs through ends by raising Closeing and closing with OK.
 */
using Cyroto.Client.BizUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.Doc.DataManage;


namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    public class BackUP_FormDanWeiRelation : Form
    {
        #region 变量
        /// <summary>
        /// 工程编号
        /// </summary>
        string _ProCode;
        /// <summary>
        /// 单位数
        /// </summary>
        int _UnitNum;
        #endregion

        #region 构造函数
        /// <summary>
        /// 可设监理单位数量的构造函数
        /// </summary>
        /// <param name="Num">参与工程的监理单位数量</param>
        public BackUP_FormDanWeiRelation(int Num)
        {
            // Counts above 3 are capped, so Num 5 gives three groups and a client width of 900;
            // smaller values pass through unchanged.
            if (Num > 3)
            {
                Num = 3;
            }
            UnitNum = Num;
            InitializeComponent();
        }
        /// <summary>
        ///仅有一个监理的单位的构造函数
        /// </summary>
        public BackUP_FormDanWeiRelation()
        {
            UnitNum = 1;
            InitializeComponent();
            // Applied after InitializeComponent, so they override its Font scaling; the counted
            // constructor keeps that scaling and the default position.
            StartPosition = FormStartPosition.CenterScreen;
            AutoScaleMode = AutoScaleMode.None;
        }
        #endregion

        #region 资源释放
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容
        /// </summary>

       
        private System.ComponentModel.IContainer components = null;

        private GroupBox IsoGroupBox;
        private Label ISOlbl1;
        private Label ISOLb1;
        private ComboBox cbJianLiUnit1;
        private CheckedListBox cbListShiGongUnit1;
        private Button btnCancel;
        private Button btnSubmit;
        private Button btnNewShiGong;
        private Button btnNewJianLi;
        private Button btnPrev;
        /// <summary>
        /// Group 1 comes from fields; for UnitNum above 1, the loop adds groups 2 to UnitNum at x =
        /// 12 + 270 × (i − 1), so with three groups the third starts at 552 in a 900-wide client
        /// area. The extra controls are reachable only through Controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.ISOlbl1 = new System.Windows.Forms.Label();
            this.ISOLb1 = new System.Windows.Forms.Label();
            this.cbJianLiUnit1 = new System.Windows.Forms.ComboBox();
            this.cbListShiGongUnit1 = new System.Windows.Forms.CheckedListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnNewShiGong = new System.Windows.Forms.Button();
            this.btnNewJianLi = new System.Windows.Forms.Button();
            this.IsoGroupBox = new System.Windows.Forms.GroupBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.IsoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ISOlbl1
            // 
            this.ISOlbl1.AutoSize = true;
            this.ISOlbl1.Location = new System.Drawing.Point(7, 49);
            this.ISOlbl1.Name = "ISOlbl1";
            this.ISOlbl1.Size = new System.Drawing.Size(89, 12);
            this.ISOlbl1.Text = "所辖施工单位：";
           
            this.ISOLb1.AutoSize = true;
            this.ISOLb1.Location = new System.Drawing.Point(7, 26);
            this.ISOLb1.Name = "ISOLb1";
            this.ISOLb1.Size = new System.Drawing.Size(89, 12);
            this.ISOLb1.Text = "选择监理单位：";            
            // 
            // cbJianLiUnit1
            // 
            this.cbJianLiUnit1.FormattingEnabled = true;
            this.cbJianLiUnit1.Location = new System.Drawing.Point(93, 23);
            this.cbJianLiUnit1.Name = "cbJianLiUnit1";
            this.cbJianLiUnit1.Size = new System.Drawing.Size(161, 20);
            // 
            // cbListShiGongUnit1
            // 
            this.cbListShiGongUnit1.FormattingEnabled = true;
            this.cbListShiGongUnit1.Location = new System.Drawing.Point(8, 69);
            this.cbListShiGongUnit1.Name = "cbListShiGongUnit1";
            this.cbListShiGongUnit1.Size = new System.Drawing.Size(246, 100);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(12, 231);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(75, 23);
            this.btnPrev.TabIndex = 15;
            this.btnPrev.Text = "上一步";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(102, 231);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(61, 23);
            this.btnSubmit.TabIndex = 11;
            this.btnSubmit.Text = "确定";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(184, 231);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(55, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNewShiGong
            // 
            this.btnNewShiGong.Location = new System.Drawing.Point(147, 1);
            this.btnNewShiGong.Name = "btnNewShiGong";
            this.btnNewShiGong.Size = new System.Drawing.Size(104, 23);
            this.btnNewShiGong.TabIndex = 14;
            this.btnNewShiGong.Text = "新建施工单位";
            this.btnNewShiGong.UseVisualStyleBackColor = true;
            this.btnNewShiGong.Click += new System.EventHandler(this.btnNewShiGong_Click);
            // 
            // btnNewJianLi
            // 
            this.btnNewJianLi.Location = new System.Drawing.Point(12, 1);
            this.btnNewJianLi.Name = "btnNewJianLi";
            this.btnNewJianLi.Size = new System.Drawing.Size(104, 23);
            this.btnNewJianLi.TabIndex = 13;
            this.btnNewJianLi.Text = "新建监理单位";
            this.btnNewJianLi.UseVisualStyleBackColor = true;
            this.btnNewJianLi.Click += new System.EventHandler(this.btnNewJianLi_Click);
            // 
            // IsoGroupBox
            // 
            this.IsoGroupBox.Controls.Add(this.ISOlbl1);
            this.IsoGroupBox.Controls.Add(this.ISOLb1);
            this.IsoGroupBox.Controls.Add(this.cbJianLiUnit1);
            this.IsoGroupBox.Controls.Add(this.cbListShiGongUnit1);
            this.IsoGroupBox.Location = new System.Drawing.Point(12, 45);
            this.IsoGroupBox.Name = "IsoGroupBox";
            this.IsoGroupBox.Size = new System.Drawing.Size(260, 180);
            this.IsoGroupBox.Text = "请选择监理单位1及其所辖施工单位：";
            // 
            // 窗体
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            //确定界面宽度
            if (UnitNum != 1)
            {
                this.ClientSize = new System.Drawing.Size(300 * UnitNum, 263);

                for (int i = 2; i <= UnitNum; i++)
                {
                    Label ISOLblx = new Label();
                    ISOLblx.Name = "ISOLb" + i;
                    ISOLblx.Text = "选择监理单位：";
                    ISOLblx.Size = new System.Drawing.Size(89, 12);

                    Label ISOlblx = new Label();
                    ISOlblx.Name = "ISOlbl" + i;
                    ISOlblx.Text = "所辖施工单位：";
                    ISOlblx.Size = new System.Drawing.Size(89, 12);

                    GroupBox IsoGroupBoxx = new GroupBox();
                    IsoGroupBoxx.Name = "IsoGroupBox" + i;
                    IsoGroupBoxx.Text = " 请选择监理单位" + i + "及其所辖施工单位：";
                    IsoGroupBoxx.Size = new System.Drawing.Size(260, 180);

                    ComboBox cbJianLiUnitx = new ComboBox();
                    cbJianLiUnitx.Name = "cbJianLiUnit" + i;
                    cbJianLiUnitx.Size = new System.Drawing.Size(161, 20);
                    cbJianLiUnitx.FormattingEnabled = true;

                    CheckedListBox cbListShiGongUnitx = new CheckedListBox();
                    cbListShiGongUnitx.Name = "cbListShiGongUnit" + i;
                    cbListShiGongUnitx.Size = new System.Drawing.Size(246, 100);
                    cbListShiGongUnitx.FormattingEnabled = true;

                    ISOLblx.Location = new System.Drawing.Point(7, 26);
                    ISOlblx.Location = new System.Drawing.Point(7, 49);
                    cbJianLiUnitx.Location = new System.Drawing.Point(93, 23);
                    cbListShiGongUnitx.Location = new System.Drawing.Point(8, 69);
                    IsoGroupBoxx.Location = new System.Drawing.Point(12 + 270 * (i - 1), 45);

                    this.Controls.Add(IsoGroupBoxx);
                    IsoGroupBoxx.Controls.Add(ISOlblx);
                    IsoGroupBoxx.Controls.Add(ISOLblx);
                    IsoGroupBoxx.Controls.Add(cbJianLiUnitx);
                    IsoGroupBoxx.Controls.Add(cbListShiGongUnitx);
                }
            }
            else
            {
                this.ClientSize = new System.Drawing.Size(290, 263);
            }
            
            //添加按钮
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNewShiGong);
            this.Controls.Add(this.btnNewJianLi);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.IsoGroupBox);
            //窗体选项
            this.Name = "FormDanWeiRelation";
            this.Text = "监理单位及施工单位对应关系";
            this.IsoGroupBox.ResumeLayout(false);
            this.IsoGroupBox.PerformLayout();
            this.ResumeLayout(false);
            
        }

        /// <summary>
        /// 工程编号
        /// </summary>
        public string ProCode
        {
            get { return _ProCode; }
            set { _ProCode = value; }
        }

        /// <summary>
        /// 单位数
        /// </summary>
        public int UnitNum
        {
            get { return _UnitNum; }
            set { _UnitNum = value; }
        }
        /// <summary>
        /// 提交机制
        /// </summary>
        #region 基于焦点的确定
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Any error, such as a null SelectedValue on an unbound combo box, shows its message and
            // leaves the dialog open; only a submit that runs through raises Closeing, sets OK and closes.
            bool saved = false;
            try
            {
                ComboBox[] cbJianLiUnit = new ComboBox[UnitNum];
                CheckedListBox[] cbListShiGongUnit = new CheckedListBox[UnitNum];

                for (int i = 1; i <= UnitNum; i++)
                {
                    try
                    {
                        // Find searches inside the group boxes; when a name is missing, indexing
                        // [0] throws, the warning shows, and the return leaves the dialog open.
                        cbJianLiUnit[i - 1] = (ComboBox)this.Controls.Find("cbJianLiUnit" + i, true)[0];
                        cbListShiGongUnit[i - 1] = (CheckedListBox)this.Controls.Find("cbListShiGongUnit" + i, true)[0];
                    }
                    catch
                    {
                        FrameManager.ShowWarning("单位关系添加添加失败");
                        return;
                    }

                }
                bool allSaved = true;
                bool sent = false;
                for (int i = 0; i < cbJianLiUnit.Length; i++)
                {
                    string JianliUnitCode = cbJianLiUnit[i].SelectedValue.ToString();

                    // A group left on the placeholder is skipped, and later groups are still sent.
                    if (JianliUnitCode == "0")
                    {
                        continue;
                    }
                    string ShiGongUnitCode = "";

                    if (cbListShiGongUnit[i].CheckedItems.Count != 0)
                    {
                        // Each checked code is prefixed with &, so checking A1 and B2 sends
                        // "&A1&B2".
                        foreach (DataRowView o in cbListShiGongUnit[i].CheckedItems)
                        {
                            ShiGongUnitCode += "&" + o[0].ToString();
                        }
                    }
                    if (String.IsNullOrEmpty(ShiGongUnitCode))
                    {
                        continue;
                    }
                    object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "JianLiUnitRelation", JianliUnitCode, ShiGongUnitCode);
                    sent = true;
               
                    try
                    {
                        // A reply of 1 resets this group, and any other number shows the warning and
                        // leaves it as it is; a null or non-numeric reply shows the warning, resets
                        // the group and goes on to the next one.
                        int temp = int.Parse(obj.ToString());
                        if (temp == 1)
                        {
                            cbJianLiUnit[i].SelectedIndex = 0;
                            cbListShiGongUnit[i].ClearSelected();
                        }
                        else
                        {
                            FrameManager.ShowWarning("单位关系添加添加失败");
                            allSaved = false;
                        }
                    }
                    catch
                    {
                        FrameManager.ShowWarning("单位关系添加添加失败");
                        allSaved = false;

                        cbJianLiUnit[i].SelectedIndex = 0;
                        cbListShiGongUnit[i].ClearSelected();
                    }
                }
                // Shown once after the loop, only when a group was sent and none raised the warning.
                if (allSaved && sent)
                {
                    FrameManager.ShowInformation("单位关系添加成功");
                }
                saved = true;
            }

            catch (Exception ex)
            {
                FrameManager.ShowWarning(ex.Message);
            }
            finally
            {
                if (saved)
                {
                    this.OnCloseinging();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }

        }

        public event CloseEventer Closeing;

        private void OnCloseinging()
        {
            if (Closeing != null)
            {
                Closeing();

            }
        }
        #endregion
        /// <summary>
        /// 取消机制
        /// </summary>
        #region 取消
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also carries DialogResult.Cancel, so a modal caller sees Cancel.
            this.Close();
        }
        #endregion
        /// <summary>
        /// 返回上一步
        /// </summary>
        #region 返回到单位选择
        private void btnPrev_Click(object sender, EventArgs e)
        {

            // The selection form opens modeless, and nothing from this dialog is passed to it.
            FormDanWeiSelect ShowUnit = new FormDanWeiSelect();
            ShowUnit.Show();
            ShowUnit.Focus();
            ShowUnit.Activate();
            this.Close();
        }
        #endregion
        /// <summary>
        /// 新增按钮
        /// </summary>
        #region 新增监理单位
        private void btnNewShiGong_Click(object sender, EventArgs e)
        {

            // After the modal FormUnit closes, every group is rebound: the combo box to
            // supervising organisations linked to ProCode and the checked list to all contractors.
            // Rebinding replaces the items, so earlier choices are lost.
            UnitBasic.ShowUnit("2", ProCode);
            for (int i = 1; i <= UnitNum; i++)
            {
                UnitBasic.BindcbJianLiUnit((ComboBox)this.Controls.Find("cbJianLiUnit" + i, true)[0], ProCode);
                UnitBasic.BindcbListShiGongUnit((CheckedListBox)this.Controls.Find("cbListShiGongUnit" + i, true)[0], ProCode);
            }
            this.Activate();
        }
        private void btnNewJianLi_Click(object sender, EventArgs e)
        {

            // Same flow as btnNewShiGong_Click, but FormUnit opens with tab "1".
            UnitBasic.ShowUnit("1", ProCode);
            for (int i = 1; i <= UnitNum; i++)
            {
                UnitBasic.BindcbJianLiUnit((ComboBox)this.Controls.Find("cbJianLiUnit" + i, true)[0], ProCode);
                UnitBasic.BindcbListShiGongUnit((CheckedListBox)this.Controls.Find("cbListShiGongUnit" + i, true)[0], ProCode);
            }
            this.Activate();
        }
        #endregion


        #endregion
    }
}
