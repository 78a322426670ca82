/*
 * Draws an amount-entry box as fifteen equal cells laid out from the right: fourteen digit cells
 * (分, 角, 元, then higher units) and a leftmost cell holding ¥, with an optional row of unit labels
 * above. The amount is kept as a digit string in hundredths, most significant first, and Value
 * divides it by 100. Every draw recomputes the cell rectangles that mouse hit-testing and the
 * Win32 caret reuse, so the caret can be placed only after the first paint. Digit and backspace
 * keys edit the string around the caret index, raise ValueChanged and trim leading zeros; in
 * Header mode, key, focus and mouse handling all return early.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Cyroto.Norm.UniversalNorm.Controls
{
    /// <summary>
    /// .NET版光标类的实现
    /// </summary>
    public class FinanceControl : Panel,IItemValue
    {
        #region 变量&初始化
        /// <summary>
        /// 创建几何光标，参数依次表示：控件句柄，图片句柄，光标宽度和高度
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="hBitmap"></param>
        /// <param name="nWidth"></param>
        /// <param name="nHeight"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, Int32 nWidth, Int32 nHeight);
        /// <summary>
        /// 显示光标
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool ShowCaret(IntPtr hWnd);
        /// <summary>
        /// 隐藏光标
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool HideCaret(IntPtr hWnd);
        /// <summary>
        /// 设置光标位置：X表示列位置，Y表示行位置
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool SetCaretPos(Int32 X, Int32 Y);
        /// <summary>
        /// 删除光标
        /// </summary>
        /// <returns></returns>
        [DllImport("User32.dll")]
        private static extern bool DestroyCaret();
        /// <summary>
        /// 删除GDI对象
        /// </summary>
        /// <param name="hObject"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// 退格键的ASCII值
        /// </summary>
        private const Char BackSpace = '\b';
        /// <summary>
        /// 人民币的符号
        /// </summary>
        private const Char RMBSymbol='¥';
        /// <summary>
        /// 小数位数
        /// </summary>
        private const Int32 ReservedAmount = 3;
        /// <summary>
        /// 光标的宽度
        /// </summary>
        private Int32 CaretSize = 9;
        /// <summary>
        /// 各个标题框的垂直位置
        /// </summary>
        private Int32 CaretY;
        /// <summary>
        /// 点击键盘
        /// </summary>
        private const Int32 WM_KEYDOWN = 256;
        /// <summary>
        /// 系统键盘
        /// </summary>
        private const Int32 WM_SYSKEYDOWN = 260;
        /// <summary>
        /// 当前光标索引
        /// </summary>
        private Int32 m_CurrentCaretIndex = 0;
        /// <summary>
        /// 金额
        /// </summary>
        private Int32 m_DigitalAmount;
        /// <summary>
        /// 文本格式
        /// </summary>
        private StringFormat Format;
        /// <summary>
        /// 数字字符串
        /// </summary>
        private StringBuilder m_DigitalString;
        /// <summary>
        /// 文本框列表
        /// </summary>
        private List<RectangleF> TextRectangles;
        /// <summary>
        /// 数字框列表
        /// </summary>
        private List<RectangleF> DigitalRectangles;
        /// <summary>
        /// 光标
        /// </summary>
        private Bitmap m_Caret;
        /// <summary>
        /// 光标位图句柄
        /// </summary>
        private IntPtr m_CaretBitmap = IntPtr.Zero;
        /// <summary>
        /// 字体
        /// </summary>
        private System.Drawing.Font myFont;
        /// <summary>
        /// 显示类型
        /// </summary>
        private Displaystyle m_Displaystyle;
        #endregion
        #region Create & Dispose
        public FinanceControl()
        {
            // UserPaint with AllPaintingInWmPaint and double buffering lets OnPaint draw the whole
            // surface in one pass; Selectable lets the panel take focus, which key entry and the
            // caret need.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.Selectable
                | ControlStyles.UserMouse
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);//控件双缓冲

            this.SetStyle(ControlStyles.ContainerControl, false);
            InitializeComponent();
            // Fifteen cells: indexes 0 to 13 hold digits and 14 holds ¥; both rectangle lists are
            // sized from this value, so it is set before they are built.
            this.m_DigitalAmount = 15;
            this.TabStop = true;//启动Tab键报错问题
            // The ¥ font is copied from Font at construction and does not follow later Font
            // changes.
            myFont = new System.Drawing.Font("Times New Roman", (float)(this.Font.Size + 1));//字体
            this.Finance_DisplayStyle = Displaystyle.All;
            Format = new StringFormat();     //文本格式      
            Format.Alignment = StringAlignment.Center;//文本布局为水平居中
            Format.LineAlignment = StringAlignment.Center;//文本布局为垂直居中
            this.m_DigitalString = new StringBuilder();
            this.TextRectangles = new List<RectangleF>();
            // Placeholder rectangles, all empty until DrawVerticalLines fills them on a draw.
            for (int i = 0; i < Finance_DigitalAmount; i++)
            {
                TextRectangles.Add(new RectangleF());
            }
            this.DigitalRectangles = new List<RectangleF>();
            for (int i = 0; i < Finance_DigitalAmount; i++)
            {
                DigitalRectangles.Add(new RectangleF());
            }
            // A 9×9 caret bitmap with a white upward triangle on black. Passed to CreateCaret as
            // the caret shape, its white pixels invert the screen and its black ones leave it, and
            // the width and height arguments are ignored.
            this.m_Caret = new Bitmap(this.CaretSize, this.CaretSize);
            using (Graphics g = Graphics.FromImage(this.m_Caret))
            {
                Point[] points ={new Point(4, 0),
                                 new Point(0, this.CaretSize - 1),
                                 new Point(this.CaretSize - 1, this.CaretSize - 1)};
                g.Clear(Color.Black);
                g.FillPolygon(Brushes.White, points);
            }
            // Starting from "000" fills the 分, 角 and 元 cells with 0; Value reads it as 0.
            this.m_DigitalString.Append("000");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_Caret.Dispose();
                this.myFont.Dispose();
                this.Format.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FinanceControl
            // 
            this.Name = "FinanceControl";
            this.ForeColor = System.Drawing.Color.Gray;
            this.BackColor = System.Drawing.Color.White;
            this.Size = new System.Drawing.Size(223, 60);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// 格式化值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string FormatValue(object value)
        {
            // Produces the hundredths digit string Text stores: round to two decimals, then drop
            // the point, so 12.5 gives "12.50" and then "1250", and 1.236 gives "124". The format
            // has no digit before the point, so 0 gives "00" and 0.5 gives "50".
            if(value is int || value is short || value is long || value is float || value is double)
            {
                return Convert.ToDouble(value).ToString(".00", CultureInfo.InvariantCulture).Replace(".","");
            }else if(value is decimal)
            {
                return ((decimal)value).ToString(".00", CultureInfo.InvariantCulture).Replace(".","");
            }else
            {
                // Other types go through their string form; text that does not parse leaves 0 and
                // yields "00", and a null value throws at ToString.
                double val = 0;
                double.TryParse(value.ToString(), out val);
                return val.ToString(".00", CultureInfo.InvariantCulture).Replace(".","");
            }
        }

        /// <summary>
        /// 获取文本框的值
        /// </summary>
        /// <param name="DigitalIndex"></param>
        /// <returns></returns>
        private string GetDigitalText(Int32 DigitalIndex)
        {
            // Maps a 1-based cell number, counted from the right, to its unit label: 1 分, 2 角, 3
            // 元, then 十 百 千 万 十 百 千 亿 十 百 千 up to 14. DrawHeader passes i + 1, so the ¥ cell (15)
            // gets an empty label.
            switch (DigitalIndex)
            {
                case 1:
                    return "分";
                case 2:
                    return "角";
                case 3:
                    return "元";
                case 4:
                    return "十";
                case 5:
                    return "百";
                case 6:
                    return "千";
                case 7:
                    return "万";
                case 8:
                    return "十";
                case 9:
                    return "百";
                case 10:
                    return "千";
                case 11:
                    return "亿";
                case 12:
                    return "十";
                case 13:
                    return "百";
                case 14:
                    return "千";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 计算字符的大小
        /// </summary>
        /// <param name="g"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        private SizeF GetCharSize(Graphics g, String str)
        {
            // Uses Font, not myFont; its height sets the label strip in All mode and the caret's
            // vertical offset.
            return g.MeasureString(str, this.Font);
        }

        /// <summary>
        /// 获取文本框的大小
        /// </summary>
        /// <param name="Width"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private float GetDistance(Int32 Width, Int32 value)
        {
            // Equal cell width, e.g. 223 / 15 ≈ 14.87 pixels.
            return ((Width * 1.0f) / value);
        }

        /// <summary>
        /// 获取数字框的索引
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        private Int32 GetDigitalIndex(Int32 X, Int32 Y)
        {
            Point pt = new Point(X, Y);
            // Stops before the last cell, so a click on the ¥ cell or outside every digit cell
            // returns -1. The rectangles are those of the latest draw.
            for (int i = 0; i < this.Finance_DigitalAmount - 1; i++)
            {
                if(DigitalRectangles[i].Contains(pt))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取光标显示的位置
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        private PointF GetCaretShowPos(RectangleF r)
        {
            // The caret is centred horizontally and placed below the cell's vertical centre by a
            // digit's height less 3 pixels. E.g. cell (100, 20, 14.87, 30) and a digit 14 high: X
            // = 100 + 2.935 → 103, Y = 20 + 10.5 + 11 = 41.5 → 42.
            SizeF size;
            using (Graphics g = this.CreateGraphics())
            {
                size = this.GetCharSize(g, "9");
            }
            PointF pt = new Point()
            {
                X = Convert.ToInt32(r.X + (r.Width - CaretSize) / 2),
                Y = Convert.ToInt32(r.Y + (r.Height - this.CaretSize) / 2 + size.Height - 3)
            };
            return pt;
        }

        /// <summary>
        /// 设置光标的位置
        /// </summary>
        /// <param name="Index"></param>
       private void SetCaretPos(Int32 Index)
        {
            // Chosen over the two-argument Win32 SetCaretPos by arity. An index inside the digit
            // string moves the caret there and becomes current; an empty string sends it to cell
            // 0; any other index, such as -1 from a missed click, changes nothing.
            PointF pt;
            if (Index >= 0 && Index < m_DigitalString.Length)
            {
                pt = GetCaretShowPos(DigitalRectangles[Index]);
                SetCaretPos((Int32)pt.X, (Int32)pt.Y);
                this.m_CurrentCaretIndex = Index;
                return;
            }
            if (m_DigitalString.Length == 0)
            {
                pt = GetCaretShowPos(DigitalRectangles[0]);
                SetCaretPos((Int32)pt.X, (Int32)pt.Y);
                this.m_CurrentCaretIndex = 0;
            }
        }

        /// <summary>
        /// 移除整数前面的"0"
        /// </summary>
        private void RemoveZeros()
        {
            // Counts leading zeros. If the first non-zero digit is at 角 or 分, or there is none,
            // leading zeros beyond three are removed: "000005" becomes "0005", "0000" becomes
            // "000". Otherwise all of them go: "000537" becomes "537".
            Int32 i = 0;
            for (; i < this.m_DigitalString.Length; i++)
            {
                if (m_DigitalString[i] != '0')
                {
                    break;
                }
            }
            if(i >= 1 && i <= m_DigitalString.Length)
            {
                if (i - 1 >= m_DigitalString.Length - ReservedAmount)
                {
                    if (i - ReservedAmount > 0)
                    {
                        m_DigitalString.Remove(0, i - ReservedAmount);
                    }
                }
                else
                {
                    m_DigitalString.Remove(0, i);
                }
                // Whenever any leading zero was found, even if none was removed, the caret moves
                // to the leftmost digit.
                this.m_CurrentCaretIndex = m_DigitalString.Length - 1;
                this.SetCaretPos(m_CurrentCaretIndex);
            }
        }
        #region UserControl方法的重写，如果创建着色器，那么就把着色器的方法重写
        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            //e.Handled:约定 true：不需要处理按键事件 false：需要处理
            //如果按下的不是有意义的键（退格，0-9），设置不需要处理
            if (this.m_Displaystyle == Displaystyle.Header)
                return;
            // Only backspace and 0 to 9 pass; every other character is marked handled and ignored.
            if ((e.KeyChar < BackSpace || e.KeyChar > BackSpace && e.KeyChar < '0' || e.KeyChar > '9'))
            {
                e.Handled = true;
                return;
            }
            if (e.KeyChar != BackSpace)//非退格键
            {
                // At most 14 digits, one per digit cell; further digits are dropped.
                if (m_DigitalString.Length < (Finance_DigitalAmount - 1))//是否超过控件可显示的文本个数Finance_DigitalAmount - 1
                {
                    if (m_CurrentCaretIndex == 0)
                    {
                        m_DigitalString.Append(e.KeyChar);
                    }
                    else
                    {
                        // Cell k shows the character at Length - 1 - k, so inserting at Length - k
                        // puts the new digit just right of the one under the caret and shifts that
                        // and higher digits left. E.g. "537" with the caret on 元 (k = 2) and key 9
                        // gives "5937"; for k = 0 this equals the append above.
                        m_DigitalString.Insert(this.m_DigitalString.Length - this.m_CurrentCaretIndex, e.KeyChar);
                    }
                    ValueChangedArgs args = new ValueChangedArgs();
                    args.Sender = this;
                    // Value is read before RemoveZeros, but leading zeros do not change the parsed
                    // decimal, so it matches the trimmed text.
                    args.Value = this.Value;
                    this.OnValueChagnged(this, args);
                    RemoveZeros();
                }
            }
            else
            {
                // From the leftmost digit the caret first steps one cell right; with a single
                // digit the target is -1 and nothing moves.
                if (m_CurrentCaretIndex == this.m_DigitalString.Length - 1)
                {
                    SetCaretPos(m_CurrentCaretIndex - 1);
                }
                if (this.m_CurrentCaretIndex >= 0 && this.m_CurrentCaretIndex < this.m_DigitalString.Length)
                {
                    // Removes the digit just left of the caret cell: "537" with the caret on 分
                    // becomes "57", and after the step above a caret on the leftmost digit removes
                    // that digit. A negative index happens only with one digit, which is removed,
                    // leaving an empty string that Value reads as 0.
                    Int32 i = this.m_DigitalString.Length - 2 - this.m_CurrentCaretIndex;
                    if (i >= 0)
                    {
                        this.m_DigitalString.Remove(i, 1);
                    }
                    else
                    {
                        this.m_DigitalString.Remove(0, 1);
                    }
                    ValueChangedArgs args = new ValueChangedArgs();
                    args.Sender = this;
                    args.Value = this.Value;
                    this.OnValueChagnged(this, args);
                    RemoveZeros();
                }
            }
            this.Invalidate();//重绘当前区域
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (this.m_Displaystyle == Displaystyle.Header)
                return;
            // The caret exists only while focused: created from the bitmap on each focus and
            // destroyed in OnLostFocus. It is shown only when a draw has already set the current
            // cell's rectangle.
            this.m_CaretBitmap = this.m_Caret.GetHbitmap();
            CreateCaret(this.Handle, this.m_CaretBitmap, 0, this.CaretSize);
            if (!this.DigitalRectangles[this.m_CurrentCaretIndex].IsEmpty)
            {
                SetCaretPos(m_CurrentCaretIndex);
                ShowCaret(this.Handle);
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (this.m_Displaystyle == Displaystyle.Header)
                return;
            // The Win32 caret is one per thread, so it is released as soon as focus leaves.
            HideCaret(this.Handle);
            DestroyCaret();
            if (this.m_CaretBitmap != IntPtr.Zero)
            {
                DeleteObject(this.m_CaretBitmap);
                this.m_CaretBitmap = IntPtr.Zero;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.m_Displaystyle == Displaystyle.Header)
            {
                base.OnMouseDown(e);
                return;
            }
            // A miss gives -1, which SetCaretPos ignores unless the string is empty, so the caret
            // stays where it was and is shown again.
            Int32 Index = GetDigitalIndex(e.X, e.Y);
            this.SetCaretPos(Index);
            ShowCaret(this.Handle);
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints through the same drawing path that Finance_GetImage uses.
            this.Finance_Draw(e.Graphics, this.ClientRectangle, this.BackColor);
            base.OnPaint(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.m_Displaystyle == Displaystyle.Header)
                return base.ProcessCmdKey(ref msg, keyData);
            // Caret indexes count from the right, so Left raises the index toward higher units and
            // Right lowers it, each clamped to 0 .. Length - 1 (0 when empty) and consumed. Up and
            // Down are consumed too, so no further key processing sees them.
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                PointF Pos;
                switch (keyData)
                {
                    case Keys.Left:
                        m_CurrentCaretIndex += 1;
                        if(this.m_DigitalString.Length > 0)
                        {
                            if(this.m_CurrentCaretIndex >= this.m_DigitalString.Length)
                            {
                                m_CurrentCaretIndex = this.m_DigitalString.Length - 1;
                            }
                            else if(m_CurrentCaretIndex < 0)
                            {
                                m_CurrentCaretIndex = 0;
                            }
                        }
                        else
                        {
                            m_CurrentCaretIndex = 0;
                        }
                        Pos = GetCaretShowPos(DigitalRectangles[this.m_CurrentCaretIndex]);
                        SetCaretPos((Int32)Pos.X, (Int32)Pos.Y);
                        return true;
                    case Keys.Right:
                        m_CurrentCaretIndex -= 1;
                        if(m_DigitalString.Length > 0)
                        {
                            if(this.m_CurrentCaretIndex >= this.m_DigitalString.Length)
                            {
                                m_CurrentCaretIndex = this.m_DigitalString.Length - 1;
                            }
                            else if (this.m_CurrentCaretIndex < 0)
                            {
                                m_CurrentCaretIndex = 0;
                            }
                        }
                        else
                        {
                            m_CurrentCaretIndex = 0;
                        }
                        Pos = GetCaretShowPos(DigitalRectangles[this.m_CurrentCaretIndex]);
                        SetCaretPos((Int32)Pos.X, (Int32)Pos.Y);
                        return true;
                    case Keys.Up:
                    case Keys.Down:
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #region 财务控件的方法：DrawVerticalLines，DrawDigital，DrawHeader，Finance_GetImage，Finance_Draw
        /// <summary>
        /// 画控件边框
        /// </summary>
        /// <param name="g"></param>
        /// <param name="r"></param>
        private void DrawVerticalLines(Graphics g,RectangleF r)
        {
            Int32 i = 0;
            float val = r.Left;
            float distance = GetDistance((int)r.Width, Finance_DigitalAmount);
            Pen pen1 = new Pen(Color.Red, 2);
            Pen pen2 = new Pen(Color.Gray, 2);
            while (i < this.Finance_DigitalAmount)
            {
                // This x is cell i's right edge and the cell extends leftward, so cell 0 is at the
                // far right. E.g. a 223-wide area from 0: cell 0's edge is at 222, cell 1's at
                // about 207.1.
                val = r.Right - distance * i - 1;//将最后一个字段的左边位置告诉val
                //下面的4个if语句负责画与文本框垂直的分割线
                if (i % 3 == 2)//演示当i等于2，5，8，11，14时，
                {
                    // Red at cell 2's edge marks the point between 元 and 角; grey at cells 5, 8, 11
                    // and 14 splits the integer cells into threes counting from 元.
                    if (i == 2)//当i为2时画一条红色的分割线
                    {
                        g.DrawLine(pen1, val, r.Top, val, r.Top + r.Height);
                    }
                    else//当i为5，8，11，14时画的是灰色的分割线
                    {
                        g.DrawLine(pen2, val, r.Top, val, r.Top + r.Height);
                    }
                }
                else
                {
                    g.DrawLine(Pens.LightBlue, val, r.Top, val, r.Top + r.Height);//灰蓝色的线
                }
                //标题框和数字框的显示
                if (Finance_DisplayStyle == Displaystyle.All)
                {
                    // In All mode labels sit in a strip one label high, 3 pixels from the top, and
                    // digit cells fill the rest less another label height at the bottom. These
                    // lists are shared state rewritten on every draw, including a Finance_GetImage
                    // call for another area.
                    TextRectangles[i] = new RectangleF(val + 1 - distance, r.Top + 3, distance, this.GetCharSize(g, "角").Height);
                    DigitalRectangles[i] = new RectangleF(TextRectangles[i].X, TextRectangles[i].Y + TextRectangles[i].Height, TextRectangles[i].Width, r.Height - TextRectangles[i].Height - this.GetCharSize(g, "角").Height);
                }
                else if (Finance_DisplayStyle == Displaystyle.Digital)
                {
                    // Digit cells take the full height here; Header mode below leaves
                    // DigitalRectangles as they were.
                    DigitalRectangles[i] = new RectangleF(val + 1 - distance, r.Top, distance, r.Height);
                }
                else if (Finance_DisplayStyle == Displaystyle.Header)
                {
                    TextRectangles[i] = new RectangleF(val + 1 - distance, r.Top, distance, r.Height);
                }
                i += 1;
            }
            pen1.Dispose();
            pen2.Dispose();
        }

        /// <summary>
        /// 绘制数字
        /// </summary>
        /// <param name="g"></param>
        private void DrawDigital(Graphics g)
        {
            // At most 14 digits, read from the end of the string so cell 0 gets the 分 digit; a
            // longer string set through Text shows only its last 14 characters. The ¥ always goes
            // in cell 14.
            Int32 index = Math.Min(this.m_DigitalString.Length, this.Finance_DigitalAmount - 1);
            for (int i = 0; i < index; i++)
            {
                g.DrawString(this.m_DigitalString[m_DigitalString.Length - 1 - i].ToString(),//Finance_DigitalAmount - 1表示可以显示的文本个数
                    this.Font, 
                    Brushes.Black, 
                    DigitalRectangles[i], 
                    this.Format);
            }
            g.DrawString(RMBSymbol.ToString(), 
                myFont, Brushes.Black, 
                DigitalRectangles[this.Finance_DigitalAmount - 1], 
                this.Format);
        }

        /// <summary>
        /// 绘制标题
        /// </summary>
        /// <param name="g"></param>
        private void DrawHeader(Graphics g)
        {
            // Labels use ForeColor, grey by default; digits are always drawn black.
            Brush m_TextBrush = new SolidBrush(this.ForeColor);
            for (int i = 0; i < Finance_DigitalAmount; i++)
            {
                g.DrawString(this.GetDigitalText(i + 1), this.Font, m_TextBrush, TextRectangles[i], Format);
            }
            m_TextBrush.Dispose();
        }

        /// <summary>
        /// 存储当前控件的图片
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public Bitmap Finance_GetImage(RectangleF r, Color BackColor)
        {
            // The bitmap is not disposed here; the caller owns it. Drawing at the origin also
            // replaces the shared cell rectangles with ones for this area until the next paint.
            Bitmap bit = new Bitmap((Int32)r.Width, (Int32)r.Height);
            using (Graphics g = Graphics.FromImage(bit))
            {
                g.Clear(BackColor);
                RectangleF rcf = new RectangleF(0, 0, r.Width, r.Height);
                this.Finance_Draw(g, rcf, BackColor);
            }
            return bit;
        }

        private void Finance_Draw(Graphics g, RectangleF r, Color BackColor)
        {
            // DrawVerticalLines runs first in every style because it lays out the rectangles the
            // label and digit drawing use.
            g.Clear(BackColor);
            switch (this.Finance_DisplayStyle)
            {
                case Displaystyle.All:
                    DrawVerticalLines(g, r);
                    DrawHeader(g);
                    DrawDigital(g);
                    break;
                case Displaystyle.Digital:
                    DrawVerticalLines(g, r);
                    DrawDigital(g);
                    break;
                case Displaystyle.Header:
                    DrawVerticalLines(g, r);
                    DrawHeader(g);
                    break;
            }
        }
        #endregion

        #region Public Fields 对控件的外部使用者可见的属性与方法
        public override string Text//控件文本
        {
            get
            {
                // The raw hundredths digits, e.g. "537" for 5.37.
                return m_DigitalString.ToString();//将数字字符串转换为数字
            }
            set
            {
                // Replaces the digits without raising ValueChanged, trimming zeros or changing the
                // caret index.
                if (this.m_DigitalString.ToString() != value)
                {
                    this.m_DigitalString.Remove(0, m_DigitalString.Length);//移除所有的value的字符串
                    this.m_DigitalString.Append(value);//添加value的字符串到m_DigitalString
                }
                this.Invalidate();//重绘当前区域
            }
        }
        /// <summary>
        /// 金额框个数
        /// </summary>
        [Browsable(false)]
        public Int32 Finance_DigitalAmount
        {
            get
            {
                // Always 15: set only in the constructor.
                return m_DigitalAmount;
            }
        }

        #region 使用Displaystyle枚举当控件不同状态时FinanceControl控件进行相应状态的赋值
        /// <summary>
        /// 显示的类型
        /// </summary>
        [DefaultValue(typeof(Displaystyle), "All")]
        public Displaystyle Finance_DisplayStyle
        {
            get
            {
                return m_Displaystyle;
            }
            set
            {
                // Only the next paint's layout and drawing change here; Header also makes the key,
                // focus and mouse handlers return early.
                m_Displaystyle = value;
                switch (value)
                {
                    case Displaystyle.Header:
                        break;
                    case Displaystyle.Digital:
                        this.CaretY = this.Height;
                        break;
                    case Displaystyle.All:
                        this.CaretY = this.Height / 3;
                        break;
                }
                this.Invalidate();
            }
        }
        #endregion
        /// <summary>
        /// 重写ToString方法，返回控件的文本内容
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Same raw hundredths digits as Text.
            return m_DigitalString.ToString();
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 使用OnValueChagnged方法定义ValueChanged事件参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnValueChagnged(Object sender, ValueChangedArgs e)
        {
            // Handlers live in the control's Events list under ValueChangedObj; with no subscriber
            // the entry is null and nothing is raised. Within this class only OnKeyPress calls it,
            // so assigning Text or Value does not notify.
            ValueChangedHanler ab = (ValueChangedHanler)this.Events[ValueChangedObj];
            if (ab != null)
                ab(sender, e);
        }
        /// <summary>
        /// 定义控件对象名去调用ValueChanged事件
        /// </summary>
        private static object ValueChangedObj = new object();

        /// <summary>
        /// 定义新的Value属性
        /// </summary>
        #region Value
        public object Value
        {
            get
            {
                // Parses the digits as a decimal, 0 when empty or unparseable, and divides by 100:
                // "537" gives 5.37.
                decimal def = 0;
                decimal.TryParse(this.Text, out def);
                return ((decimal)(def / (decimal)((double)Math.Pow(10.0, (double)2.0))));
            }
            set
            {
                // Setting 12.5 stores "1250", which reads back as 12.5.
                Text = FormatValue(value);
            }
        }
        #endregion

        /// <summary>
        /// 定义ValueChanged事件，外部接口调用ValueChanged时，调用控件内部的OnValueChagnged方法
        /// 进而调用ValueChangedObj的事件
        /// </summary>
        #region event
        public event ValueChangedHanler ValueChanged
        {
            add
            {
                // The static key is shared by all instances, but each control's own Events list
                // keeps its handlers apart.
                this.Events.AddHandler(ValueChangedObj, value);
            }
            remove
            {
                this.Events.RemoveHandler(ValueChangedObj, value);
            }
        }
	    #endregion
        #endregion
    }
}
