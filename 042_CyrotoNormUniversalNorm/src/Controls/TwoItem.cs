/*
 * A code input made of two upper-casing text boxes side by side, a prefix box and a suffix box,
 * exposed as one control whose Text joins both parts. The suffix box strips spaces as they are
 * typed and will not give up focus while it holds any of the listed punctuation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using System.Text.RegularExpressions;

namespace Cyroto.Norm.UniversalNorm.Controls
{
    /// <summary>
    /// 类似于商品编码控件，前半部不能编辑，后半部可以编辑
    /// </summary>
    public class TwoItem : System.Windows.Forms.UserControl
    {
        public TwoItem()
        {
            this.InitializeComponent();
            NormUtility.PublicToolTipController.SetToolTip(this.textBox_First, "如果您不知道怎么填，就用系统默认设置的值");
            NormUtility.PublicToolTipController.SetToolTip(this.textBox_Second, "如果您不知道怎么填，就用系统默认设置的值");
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox_First = new System.Windows.Forms.TextBox();
            this.textBox_Second = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox_First
            // 
            this.textBox_First.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_First.Location = new System.Drawing.Point(0, 0);
            this.textBox_First.Name = "textBox_First";
            this.textBox_First.Size = new System.Drawing.Size(85, 21);
            this.textBox_First.TabIndex = 2;
            // 
            // textBox_Second
            // 
            this.textBox_Second.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox_Second.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_Second.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_Second.Location = new System.Drawing.Point(84, 0);
            this.textBox_Second.Name = "textBox_Second";
            this.textBox_Second.Size = new System.Drawing.Size(114, 21);
            this.textBox_Second.TabIndex = 3;
            this.textBox_Second.TextChanged += new System.EventHandler(this.textBox_Second_TextChanged);
            this.textBox_Second.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Second_Validating);
            // 
            // TwoItem
            // 
            this.Controls.Add(this.textBox_Second);
            this.Controls.Add(this.textBox_First);
            this.Name = "TwoItem";
            this.Size = new System.Drawing.Size(199, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public string FirstValue
        {
            get
            {
                return this.textBox_First.Text;
            }
            set
            {
                this.textBox_First.Text = value;
            }
        }

        public string SecondValue
        {
            get
            {
                return this.textBox_Second.Text;
            }
            set
            {
                this.textBox_Second.Text = value;
            }
        }


        /// <summary>
        /// Getting joins both parts; setting writes only the suffix, so the prefix survives. With
        /// prefix "AB" and suffix "123", Text is "AB123", and setting Text to "9" makes it "AB9".
        /// </summary>
        public override string Text
        {
            get
            {
                return this.textBox_First.Text + this.textBox_Second.Text;
            }
            set
            {
                this.textBox_Second.Text = value;
            }
        }

        public bool FirstReadOnly
        {
            get
            {
                return this.textBox_First.ReadOnly;
            }
            set
            {
                this.textBox_First.ReadOnly = value;
            }
        }

        public bool SecondReadOnly
        {
            get
            {
                return this.textBox_Second.ReadOnly;
            }
            set
            {
                this.textBox_Second.ReadOnly = value;
            }
        }

        public System.Windows.Forms.TextBox textBox_Second;
        public System.Windows.Forms.TextBox textBox_First;

        /// <summary>
        /// Assigning the stripped text raises TextChanged again, but the new text has no spaces, so
        /// the second call changes nothing.
        /// </summary>
        private void textBox_Second_TextChanged(object sender, EventArgs e)
        {
            if (this.textBox_Second.Text.Contains(" "))
            {
                string before = this.textBox_Second.Text.Substring(0, this.textBox_Second.SelectionStart).Replace(" ", "");
                this.textBox_Second.Text = this.textBox_Second.Text.Replace(" ", "");
                this.textBox_Second.SelectionStart = before.Length;
            }
        }

        /// <summary>
        /// Cancelling keeps focus in the box until the punctuation is removed; letters, digits and
        /// characters outside the pattern, such as "_", pass.
        /// </summary>
        private void textBox_Second_Validating(object sender, CancelEventArgs e)
        {
            Regex reg = new Regex(@"[~`!@#$%^&*()\-+={}\[\]:;'<>,./?\\|""]+");
            if (reg.IsMatch(this.textBox_Second.Text))
            {
                MessageBoxs.ShowWarningMessage(@"不得出现非法字符：[~`!@#$%^&*()\-+={}[]:;'<>,./?\|""]+");
                e.Cancel = true;
            }
        }
    }
}
