/*
 * Dialog for linking supervising units to the construction units they oversee, with one group of
 * controls per supervising unit. UnitNum, between one and three, must be set before
 * InitializeComponent, which reads it to add the extra groups at run time. Because of that, later
 * code finds each group's controls by name with a recursive search. Submitting checks that every
 * group is fully filled in, sends one service call per group and raises Closeing before the form
 * closes with OK. The two "new unit" buttons open the unit editor and then rebind every group's
 * lists for ProCode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Common.BizCommon;
using Cyroto.Client.Doc.DataManage;
using Cyroto.Services;
using IDNS = IS.VELVETO.WinUI.DataExpress;


namespace Cyroto.Client.DOC.DanJaltaNiaHu
{
    public partial class FormDanWeiRelation : Form
    {
        private string _ProCode;

        public string ProCode
        {
            get { return _ProCode; }
            set { _ProCode = value; }
        }

        private int _UnitNum;

        public int UnitNum
        {
            get { return _UnitNum; }
            set { _UnitNum = value; }
        }

        /// <summary>
        /// Backing delegate for Closeing; the add and remove accessors lock on the instance while
        /// they change it.
        /// </summary>
        private CloseEventer _Closeing;

        public event CloseEventer Closeing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this._Closeing += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this._Closeing -= value;
            }
        }

        /// <summary>
        /// Invokes the Closeing handlers if any are attached; btnSubmit_Click calls it just before
        /// closing the form after a save.
        /// </summary>
        private void OnCloseinging()
        {
            if (_Closeing != null)
            {
                _Closeing();
            }
        }


        /// <summary>
        /// 按监理单位个数创建窗体
        /// </summary>
        /// <param name="Num">监理单位个数</param>
        public FormDanWeiRelation(int Num)
        {
            // Values above 3 are clamped, so Num 5 gives UnitNum 3: a client width of 900 and
            // group boxes at x = 12, 282 and 552.
            if (Num > 3)
            {
                Num = 3;
            }
            UnitNum = Num;

            InitializeComponent();
        }

        public FormDanWeiRelation()
        {
            UnitNum = 1;
            InitializeComponent();
            // Set after InitializeComponent, so that AutoScaleMode.None replaces the Font setting
            // made there.
            StartPosition = FormStartPosition.CenterScreen;
            this.AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// 点击后提交该工程所包含的监理单位和施工单位关系
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // saved decides in the finally block whether the form closes; failed only decides
            // whether the success message is shown.
            bool saved = false;
            bool failed = false;
            try
            {
                ComboBox[] cbJianLi = new ComboBox[UnitNum];
                CheckedListBox[] cbShiGong = new CheckedListBox[UnitNum];
                for (int i = 1; i <= UnitNum; i++)//获取监理单位和施工单位
                {
                    try
                    {
                        // Controls.Find searches nested controls, which is needed because the
                        // groups built at run time sit inside their own GroupBox. A missing name
                        // gives an empty array, [0] throws, and the catch warns and leaves the
                        // form open.
                        cbJianLi[i - 1] = Controls.Find("cbJianLiUnit" + i, true)[0] as ComboBox;
                        cbShiGong[i - 1] = Controls.Find("cbListShiGongUnit" + i, true)[0] as CheckedListBox;
                    }
                    catch
                    {
                        FrameManager.ShowWarning("单位关系添加添加失败");
                        return;
                    }
                }
                bool chosen = false;
                bool complete = true;
                // chosen becomes true if any group has a supervising unit other than "0" or at
                // least one checked unit. complete stays true only if every group has both.
                for (int j = 0; j < cbJianLi.Length; j++)//判断是否填写完全
                {
                    bool jianli = cbJianLi[j].SelectedValue != null && cbJianLi[j].SelectedValue.ToString() != "0";
                    chosen = chosen || jianli || cbShiGong[j].CheckedItems.Count != 0;
                    complete = complete && jianli && cbShiGong[j].CheckedItems.Count != 0;
                }
                // With nothing picked anywhere, saved is set and the return still runs finally, so
                // the form closes with OK and no service call is made.
                if (!chosen)//什么都没选：不提交，照旧关闭
                {
                    saved = true;
                    return;
                }
                // A partly filled form warns and stays open, because saved is still false.
                if (!complete)
                {
                    FrameManager.ShowWarning("单位关系添加添加失败");
                    return;
                }
                for (int j = 0; j < cbJianLi.Length; j++)
                {
                    string jianliCode = cbJianLi[j].SelectedValue.ToString();
                    // An early return here leaves saved false, so finally does not close the form.
                    if (jianliCode == "0") return;//判断是否填写完全
                    string shiCode = "";
                    if (cbShiGong[j].CheckedItems.Count != 0)
                    {
                        foreach (DataRowView drv in cbShiGong[j].CheckedItems)
                        {
                            // Codes are taken from the first column of each checked row, each with
                            // a leading '&'; checked codes A and B give "&A&B".
                            shiCode = shiCode + "&" + drv[0].ToString();
                        }
                    }
                    if (string.IsNullOrEmpty(shiCode))
                    {
                        return;
                    }
                    // The service result is parsed as an int, and only 1 counts as success; any
                    // other value or a parse error marks the group as failed.
                    object re = Agent.CallService("Cyroto.BO.LoginBO.dll", "JianLiUnitRelation", jianliCode, shiCode);
                    try
                    {
                        int val = int.Parse(re.ToString());
                        if (val == 1)
                        {
                            cbJianLi[j].SelectedIndex = 0;
                            cbShiGong[j].ClearSelected();
                        }
                        else
                        {
                            failed = true;
                            FrameManager.ShowWarning("单位关系添加添加失败");
                        }

                    }
                    catch
                    {
                        failed = true;
                        FrameManager.ShowWarning("单位关系添加添加失败");
                        cbJianLi[j].SelectedIndex = 0;
                        cbShiGong[j].ClearSelected();
                    }
                }
                if (!failed) FrameManager.ShowInformation("单位关系添加成功");
                // Set even when some group failed, so the form still closes once every group has
                // been tried.
                saved = true;
            }
            catch (Exception ex)
            {
                // Errors that escape the inner handlers only show a warning; saved is still false,
                // so the form stays open.
                FrameManager.ShowWarning(ex.Message);
            }
            finally
            {
                if (saved)
                {
                    // Handlers run before DialogResult and Close, while the form is still open.
                    this.OnCloseinging();
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 前一步..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Opens the selection form without a modal loop and then closes this one.
            FormDanWeiSelect Form = new FormDanWeiSelect();
            Form.Show();
            Form.Focus();
            Form.Activate();
            Close();
        }

        /// <summary>
        ///添加新的施工单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNewShiGong_Click(object sender, EventArgs e)
        {
            // After the unit editor returns, each group's supervising combo and construction
            // checklist are rebound for ProCode so that any unit just created appears in them.
            UnitBasic.ShowUnit("2",ProCode);
            for (int i = 1; i <= UnitNum; i++)
            {
                UnitBasic.BindcbJianLiUnit(Controls.Find("cbJianLiUnit" + i, true)[0] as ComboBox, ProCode);
                UnitBasic.BindcbListShiGongUnit(Controls.Find("cbListShiGongUnit" + i, true)[0] as CheckedListBox, ProCode);
            }
            Activate();
        }

        /// <summary>
        /// 新建监理单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNewJianLi_Click(object sender, EventArgs e)
        {
            // Same rebinding as btnNewShiGong_Click, after ShowUnit has been called with "1".
            UnitBasic.ShowUnit("1", ProCode);
            for (int i = 1; i <= UnitNum; i++)
            {
                UnitBasic.BindcbJianLiUnit(Controls.Find("cbJianLiUnit" + i, true)[0] as ComboBox, ProCode);
                UnitBasic.BindcbListShiGongUnit(Controls.Find("cbListShiGongUnit" + i, true)[0] as CheckedListBox, ProCode);
            }
            Activate();
        }
    }
}
