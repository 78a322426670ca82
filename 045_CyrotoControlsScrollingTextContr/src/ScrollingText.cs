/*
 * Sets up the ticker control and its public settings. Items are added to a list,
 * StartScrolling(true) measures them and seeds the first at an edge, and a WinForms timer then
 * drives the drawing code. Pointer moves are hit-tested against the scrolling copies. While one is
 * under the pointer the timer stops, the hand cursor shows and a leave notification is requested,
 * and leaving restarts the timer. Clicking a hovered item that has a URL passes the URL to
 * Process.Start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Cyroto.Controls.ScrollingTextControl
{
	public partial class ScrollingText : Control
	{
    	
		/// <summary>
		/// Sequential layout keeps the fields in the order the native TRACKMOUSEEVENT expects, and
		/// cbSize must hold the struct's size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct TRACKMOUSEEVENT
		{
			public int cbSize;
			public int dwFlags;
			public IntPtr hwndTrack;
			public int dwHoverTime;
		}
		
		/// <summary>
		/// Asks Windows for one leave message when the pointer leaves the window, which WinForms
		/// raises as MouseLeave. The request ends once that message is sent, so it is made again on
		/// every new hover.
		/// </summary>
		private const int TME_LEAVE = 0x00000002;
		[DllImport("comctl32.dll", EntryPoint = "_TrackMouseEvent")]
		private static extern bool _TrackMouseEvent(ref TRACKMOUSEEVENT tme);
		
		
		#region Private member variables

		/// <summary>
		/// Indices into TextFrames of the copies now on screen, oldest first. An index appears once
		/// per copy, so it can occur several times.
		/// </summary>
		private List<int> TextFramesScrolling = new List<int>();
		private List<TextFrame> TextFrames = new List<TextFrame>();
		private Timer timer;
		private ScrollDirection scrollDirection = ScrollDirection.RightToLeft;
		private	VerticleTextPosition verticleTextPosition = VerticleTextPosition.Center;
		private StringFormat stringFormat;
		//	Scrolling
		private int m_uiScrollSpeed;
		private int m_uiScrollAllowance;
		//	Constant 
		private const int SCROLLSPEED = 2;
		private const int SCROLLRATE = 85;
		private const int SCROLLALLOWANCE = 30;

		//	For hovering
		private bool	m_bOnHover;
		/// <summary>
		/// Index in TextFrames of the item under the pointer as found by IsTextBeingHovered, or -1
		/// when there is none.
		/// </summary>
		private int		m_iHoveredTextFrame;

		#endregion
		
		#region Constructor and destructors
		/// <summary>
		/// Constructor
		/// </summary>
		public ScrollingText():base()
		{
			// The text is drawn by the timer rather than in OnPaint, so an Invalidate only
			// repaints the background until the next tick.
			SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();

			//	Clear all
			TextFrames.Clear();
			TextFramesScrolling.Clear();

			//	Setting text scroll speed	
			m_uiScrollSpeed = DefaultTextScrollSpeed;

			//	Setting text scroll distance
			m_uiScrollAllowance = DefaultTextFrameDistance;

			//	False on construction
			m_bOnHover = false;

			//	Setup string format for drawing
			stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
	
			//	Create new timer
			timer = new Timer();

			//	Setting timer interval to 85 milliseconds
			timer.Interval = (int)DefaultTextScrollRate;

			//	Enable timer
			timer.Enabled = true;

			//	Attach event to timer
			timer.Tick += new EventHandler(timer_Tick);
		}

		#endregion

    	#region Public functions

		/// <summary>
		/// Only appends the item, which has no measured size or offset until StartScrolling(true)
		/// prepares all items. It always returns true.
		/// </summary>
		public bool AddScrollText(string strText, string strUrl)
		{
			TextFrame newTextFrame = new TextFrame(strText, strUrl);
			TextFrames.Add(newTextFrame);
			return true;
		}

		/// <summary>
		/// Empties both lists, so later ticks draw only the background. It always returns true.
		/// </summary>
		public bool RemoveAllScrollText()
		{
			TextFrames.Clear();
			TextFramesScrolling.Clear();
			Invalidate();
			return true;
		}

		//	Use to start/restart/resume scrolling the text
		public bool StartScrolling(bool bRestart)
		{
			// With no items this returns false and changes nothing. With bRestart false, scrolling
			// resumes from the current positions. With true, the on-screen list becomes item 0
			// alone, and PrepareTextFramesForScrolling must then give item 0 the single offset
			// that this entry pairs with.
			if (TextFrames.Count > 0)
			{
				timer.Enabled = false;
				if (bRestart)
				{
					TextFramesScrolling.Clear();
					TextFramesScrolling.Add(0);
					
					//	Resurrect
					PrepareTextFramesForScrolling();
					Invalidate();
				}
				timer.Enabled = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears every item's offsets and measures each item with the current Font, so a Font
		/// change shows only after a restart. Item 0 then starts at the left edge for left to
		/// right, fully visible at once, or at the right edge for right to left, just outside the
		/// area.
		/// </summary>
		private void PrepareTextFramesForScrolling()
		{
			//	Assemble the full text
			for (int i = 0; i < TextFrames.Count; i ++)
			{
				TextFrame tempTextFrame = (TextFrame)TextFrames[i];
				tempTextFrame.XOffSets.Clear();
				using (Graphics g = CreateGraphics())
					tempTextFrame.TextSize = g.MeasureString(tempTextFrame.Text, Font);
			}

			//	We're gonna plot this then
			if (TextFrames.Count > 0)
			{
				switch (ScrollDirection)
				{
					case ScrollDirection.LeftToRight:
						(TextFrames[0]).XOffSets.Add(ClientRectangle.Left);
						break;
					case ScrollDirection.RightToLeft:
						(TextFrames[0]).XOffSets.Add(ClientRectangle.Right);
						break;
				}
			}
		}

    	#endregion

    	#region Overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		//	Mouse trackers
		protected override void OnMouseMove(MouseEventArgs mea)
		{
			float XOffset = 0;
			// The hovered index is refreshed on every move, so OnClick acts on the item found at
			// the last move.
			m_iHoveredTextFrame = IsTextBeingHovered(mea.Location, ref XOffset);
			if (!m_bOnHover)
			{
				if (m_iHoveredTextFrame != -1)
				{
					//	Stop ticking
					timer.Enabled = false;

					m_bOnHover = true;
					this.Cursor = Cursors.Hand;

					TRACKMOUSEEVENT tme = new TRACKMOUSEEVENT();
					tme.cbSize = Marshal.SizeOf(typeof(TRACKMOUSEEVENT));
					tme.dwFlags = TME_LEAVE;
					tme.hwndTrack = this.Handle;

					// Where comctl32 is missing (Mono on Linux), the toolkit raises MouseLeave itself.
					try
					{
						_TrackMouseEvent(ref tme);
					}
					catch (DllNotFoundException)
					{
					}

					//	Draw border underline
					TextFrame textFrame = (TextFrame)TextFrames[m_iHoveredTextFrame];
					if (!string.IsNullOrEmpty(textFrame.Url))
					{
						// The line is drawn straight onto the screen 5 pixels above the bottom of
						// the area, and the next full redraw wipes it once the timer runs again.
						RectangleF TextRect = new RectangleF(XOffset, 
																textFrame.YOffset,
																textFrame.TextSize.Width, 
																ClientRectangle.Height - textFrame.YOffset);
						using (Graphics g = this.CreateGraphics())
						g.DrawLine(Pens.Red, 
									TextRect.Left, TextRect.Bottom - 5,
									TextRect.Right, TextRect.Bottom - 5);
					}
				}
			}
			else
			{
				// Moving off an item while still inside the control calls OnMouseLeave directly,
				// which restarts the timer without a real leave message.
				if (m_iHoveredTextFrame == -1)
				{
					this.Cursor = Cursors.Default;
					OnMouseLeave(new EventArgs());
				}
			}
			base.OnMouseMove(mea);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_bOnHover = false;
			timer.Enabled = true;
			base.OnMouseLeave(e);
		}

		protected override void OnClick(EventArgs e)
		{
			// Only a click on a hovered item with a non-empty URL does anything. Process.Start
			// then hands the URL to the shell, which opens it with its registered handler.
			if (m_bOnHover && (m_iHoveredTextFrame != -1))
			{
				TextFrame textFrame = (TextFrame)TextFrames[m_iHoveredTextFrame];
				if ((!string.IsNullOrEmpty(textFrame.Url)))
				{
					ProcessStartInfo startInfo = new ProcessStartInfo(textFrame.Url);
					Process.Start(startInfo);
				}
			}
		}

		#endregion

		#region Public Custom Attributes

		public int DefaultTextScrollRate
		{
			get
			{
				return (SCROLLRATE);
			}
		}

		public int DefaultTextScrollSpeed
		{
			get
			{
				return (SCROLLSPEED);
			}
		}


		public int DefaultTextFrameDistance	
		{
			get
			{
				return (SCROLLALLOWANCE);
			}
		}

		public bool ShowBorder
		{
			get
			{
				return this.showBorder;
			}
			set
			{
				this.showBorder = value;
			}
		}

		public Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				this.borderColor = value;
			}
		}

		public Color UrlColor
		{
			get
			{
				return this.urlColor;
			}
			set
			{
				this.urlColor = value;
			}
		}

		public Color UnderLineColor
		{
			get
			{
				return this.underLineColor;
			}
			set
			{
				this.underLineColor = value;
			}
		}

		/// <summary>
		/// Property for retriving and setting the distance between next scrolling text
		/// </summary>
		public	int TextFrameDistance
		{
			get
			{
				return m_uiScrollAllowance;
			}
			// Values of 30 or less become 30, so setting 10 gives 30 and setting 50 gives 50.
			set
			{
				//	Set a default first so the next checking will not be out
				m_uiScrollAllowance = SCROLLALLOWANCE;

				//	Checking
				if (value > SCROLLALLOWANCE)
				{
					m_uiScrollAllowance = value;		
				}
			}
		}

		/// <summary>
		/// Property for retriving and setting the timer interval
		/// </summary>
		public	int TextScrollRate	
		{
			get
			{
				return timer.Interval;
			}
			// Writes the timer interval in milliseconds directly, and the default is 85. The
			// WinForms Timer rejects values below 1 with an exception.
			set
			{
				timer.Interval = value;
			}
		}		

		/// <summary>
		/// Property for retriving and setting the scroll speed
		/// </summary>
		public	int TextScrollSpeed			
		{
			get
			{
				return m_uiScrollSpeed;
			}
			// This is the number of pixels each copy moves per tick. Values of 2 or less become 2,
			// so setting 1 gives 2 and setting 5 gives 5.
			set
			{
				//	Set a default first so the next checking will not be out
				m_uiScrollSpeed = SCROLLSPEED;

				//	Checking
				if (value > SCROLLSPEED)
				{
					m_uiScrollSpeed = value;
				}
			}
		}

		/// <summary>
		/// Property for retriving and setting the scroll direction
		/// </summary>
		public ScrollDirection ScrollDirection
		{
			get
			{
				return scrollDirection;
			}
			// Takes effect on the next tick without moving existing copies. Only
			// StartScrolling(true) re-seeds item 0 from the edge for the new direction.
			set
			{
				scrollDirection = value;
			}
		}

		public VerticleTextPosition VerticleTextPosition
		{
			get
			{
				return verticleTextPosition;
			}
			set
			{
				verticleTextPosition = value;	
			}
		}

		public Brush BackgroundBrush
		{
			get
			{
				return backgroundBrush;
			}
			set
			{
				backgroundBrush = value;
			}
		}

		public Brush ForegroundBrush
		{
			get
			{
				return foregroundBrush;
			}
			set
			{
				foregroundBrush = value;
			}
		}

		#endregion
	}

}
