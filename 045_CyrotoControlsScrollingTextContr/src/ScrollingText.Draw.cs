/*
 * Animates the ticker on each timer tick. Every on-screen copy of an item is shifted, and the
 * whole area is redrawn straight onto a Graphics from CreateGraphics. The oldest copy is dropped
 * once it has left the area, and the next item is queued when enough gap has opened. Each
 * occurrence of an item index in TextFramesScrolling pairs, in order, with one entry in that
 * item's XOffSets. The pointer hit test walks the same two lists.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Cyroto.Controls.ScrollingTextControl
{
	public partial class ScrollingText : Control
	{
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The timer would go on drawing on the disposed control.
				timer.Dispose();
				// Brushes set through ForegroundBrush and BackgroundBrush are disposed here, so
				// the control owns them once they are set.
				if (foregroundBrush != null)
					foregroundBrush.Dispose();
				if (backgroundBrush != null)
					backgroundBrush.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "ScrollingText";
			this.Size = new System.Drawing.Size(300, 20);
		}

		//	Timer's event
		private void timer_Tick(object sender, System.EventArgs e)
		{
			//	Move the scrolling text
			IncrementScrollingTextFramesPosition();
			// Drawing comes after the move and before the drop and add steps, so a copy added on
			// this tick is first moved and drawn on the next one.
			using (Graphics g = CreateGraphics()) DrawScrollingText(g);
			RemoveFinishedScrollingText();
			AddOnNewScrollingText();
		}

		/// <summary>
		/// Shifts each copy in place by TextScrollSpeed pixels and recomputes its vertical offset
		/// every time, so a change of VerticleTextPosition or of the control height shows on the
		/// next tick.
		/// </summary>
		private void IncrementScrollingTextFramesPosition()
		{
			if (TextFrames.Count > 0)
			{
				for (int i = 0; i < TextFramesScrolling.Count; i ++)
				{
					//	First decide which ScrollingText we want to play with
					int iFrameToScroll = TextFramesScrolling[i];
					TextFrame textFrame = (TextFrame)TextFrames[iFrameToScroll];

					//	Default subscript for this instance of text frame
					int SubScript_XOffSetToPlayWith = NumOfSameElement(TextFramesScrolling, i);

					//	Now we check towards which direction we want to scroll
					float XOffSetToPlayWith = 0;
					switch (ScrollDirection)
					{
						case ScrollDirection.LeftToRight:
							XOffSetToPlayWith = textFrame.XOffSets[SubScript_XOffSetToPlayWith] + TextScrollSpeed;
							textFrame.XOffSets[SubScript_XOffSetToPlayWith] = XOffSetToPlayWith;
							break;
						case ScrollDirection.RightToLeft:
							XOffSetToPlayWith = textFrame.XOffSets[SubScript_XOffSetToPlayWith] - TextScrollSpeed;
							textFrame.XOffSets[SubScript_XOffSetToPlayWith] = XOffSetToPlayWith;
							break;
					}

					//	Set the text at the specific offset
					//	Check the text vertical offset
					switch (verticleTextPosition)
					{
						case VerticleTextPosition.Top:
							textFrame.YOffset = 2;
							break;
						case VerticleTextPosition.Center:
							// With a height of 20 and text 14 high, Center gives 10 - 7 = 3 and
							// Bottom gives 20 - 14 = 6, while Top is always 2.
							textFrame.YOffset = ClientRectangle.Height / 2f - textFrame.TextSize.Height / 2;
							break;
						case VerticleTextPosition.Bottom:
							textFrame.YOffset = ClientRectangle.Height - textFrame.TextSize.Height;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Counts the earlier occurrences of the value at iIndexToCheck, which is that copy's
		/// position in the item's XOffSets. With [0, 1, 0] and index 2, the value 0 occurs once
		/// before, so the result is 1 and item 0's second offset is used. A first occurrence always
		/// gives 0.
		/// </summary>
		private int NumOfSameElement(List<int> iArray, int iIndexToCheck)
		{
			int iNumOfSameElement = 0;
			int iNumberToCheck = (int)(iArray[iIndexToCheck]);
			for (int i = 0; i < iIndexToCheck; i ++)
			{
				if ((int)(iArray[i]) == iNumberToCheck)
				{
					iNumOfSameElement ++;
				}
			}
			return iNumOfSameElement;
		}

		/// <summary>
		/// Adds at most one copy per tick, always of the item after the newest one and wrapping to
		/// 0 after the last. The items therefore loop, and one item can be on screen more than
		/// once.
		/// </summary>
		private void AddOnNewScrollingText()
		{
			if ((TextFrames.Count > 0) && (TextFramesScrolling.Count > 0))
			{
				//	Not much at this point will we just add on as long as 
				//	the space is enough else we wait until scrolling the currently scrolling text
				//	out will apply to text frames have yet to start scrolling
				int i = TextFramesScrolling.Count - 1;
				int iLatestScrollingTextFrame = (int)(TextFramesScrolling[i]);
				TextFrame textFrame = (TextFrame)TextFrames[iLatestScrollingTextFrame];

				switch (ScrollDirection)
				{
					case ScrollDirection.RightToLeft:
						// With a width of 300, text 100 wide and a distance of 30, the next item
						// starts at the right edge once the newest offset drops below 170.
						if (textFrame.XOffSets[textFrame.XOffSets.Count - 1] + textFrame.TextSize.Width + TextFrameDistance < ClientRectangle.Right)
						{
							iLatestScrollingTextFrame ++;
							if (iLatestScrollingTextFrame >= TextFrames.Count)
							{
								iLatestScrollingTextFrame = 0;
							}
							TextFrame tempTextFrame = (TextFrame)TextFrames[iLatestScrollingTextFrame];
							tempTextFrame.XOffSets.Add(ClientRectangle.Right);
							TextFramesScrolling.Add(iLatestScrollingTextFrame);
						}
						break;
					case ScrollDirection.LeftToRight:
						// The next item starts at minus its own width, just outside the left side,
						// once the newest copy's left edge is more than TextFrameDistance into the
						// area.
						if (textFrame.XOffSets[textFrame.XOffSets.Count - 1] - TextFrameDistance > ClientRectangle.Left)
						{
							iLatestScrollingTextFrame ++;
							if (iLatestScrollingTextFrame >= TextFrames.Count)
							{
								iLatestScrollingTextFrame = 0;
							}
							TextFrame tempTextFrame = (TextFrame)TextFrames[iLatestScrollingTextFrame];
							tempTextFrame.XOffSets.Add(- tempTextFrame.TextSize.Width);
							TextFramesScrolling.Add(iLatestScrollingTextFrame);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Only the oldest copy is checked, against the edge it leaves by. Both lists lose their
		/// first entry together, so the pairing used by NumOfSameElement still holds.
		/// </summary>
		private void RemoveFinishedScrollingText()
		{
			//	Check if the top scroll is still in scroll region else remove
			if ((TextFrames.Count > 0) && (TextFramesScrolling.Count > 0))
			{
				int iCheckIfScrollIsStillInScrollingRegion = (int)(TextFramesScrolling[0]);
				TextFrame textFrame = (TextFrame)TextFrames[iCheckIfScrollIsStillInScrollingRegion];
				
				if (ScrollDirection == ScrollDirection.LeftToRight ? textFrame.XOffSets[0] >= ClientRectangle.Right : textFrame.XOffSets[0] + textFrame.TextSize.Width <= ClientRectangle.Left)
				{
					textFrame.XOffSets.RemoveAt(0);
					TextFramesScrolling.RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// Returns the TextFrames index of the first on-screen copy whose rectangle holds the
		/// point, or -1 when none does. It passes that copy's unclipped offset back through
		/// XOffset. The rectangle is cut to the visible width and is always placed as if the text
		/// were vertically centred.
		/// </summary>
		private int IsTextBeingHovered(System.Drawing.Point CursorPos, ref float XOffset)
		{
			for (int i = 0; i < TextFramesScrolling.Count; i ++)
			{
				int iIndexOfTextFrame = (int)(TextFramesScrolling[i]);
				TextFrame textFrame = (TextFrame)TextFrames[iIndexOfTextFrame];
				for (int j = 0; j < textFrame.XOffSets.Count; j ++)
				{
					//	Check if its in scrolling region Completely
					float iLeftBoundOfTextFrameOfSubScript = textFrame.XOffSets[j];
					float iRightBoundOfTextFrameOfSubScript = textFrame.XOffSets[j] + textFrame.TextSize.Width;
					int iVerticleOffSetOfTextFrame = (int)((this.ClientRectangle.Height - textFrame.TextSize.Height) / 2);

					if (iLeftBoundOfTextFrameOfSubScript < this.ClientRectangle.Left)
					{
						iLeftBoundOfTextFrameOfSubScript = this.ClientRectangle.Left;
					}

					if (iRightBoundOfTextFrameOfSubScript > this.ClientRectangle.Right)
					{
						iRightBoundOfTextFrameOfSubScript = this.ClientRectangle.Right;
					}

					System.Drawing.RectangleF TextFrameRect = new System.Drawing.RectangleF(iLeftBoundOfTextFrameOfSubScript, 
																							iVerticleOffSetOfTextFrame,
																							iRightBoundOfTextFrameOfSubScript - iLeftBoundOfTextFrameOfSubScript,
																							textFrame.TextSize.Height);
					if (TextFrameRect.Contains(CursorPos))
					{
						XOffset = textFrame.XOffSets[j];
						return iIndexOfTextFrame;
					}
				}
			}

			//	Else return invalid ref ID
			return -1;
		}

		/// <summary>
		/// Fills the area with BackgroundBrush if one is set, otherwise clears it with BackColor,
		/// then draws every copy. Items with a URL use ForegroundBrush when set and UrlColor
		/// otherwise, and items without a URL always use ForeColor.
		/// </summary>
		private void DrawScrollingText(Graphics g)
		{
			if (backgroundBrush != null)
			{
				g.FillRectangle(backgroundBrush, 0, 0, ClientSize.Width, ClientSize.Height);
			}
			else
			{
				g.Clear(BackColor);
			}

			for (int i = 0; i < TextFramesScrolling.Count; i ++)
			{
				//	First decide which ScrollingText we want to play with
				int iFrameToScroll = (int)(TextFramesScrolling[i]);
				TextFrame textFrame = (TextFrame)TextFrames[iFrameToScroll];
				
				//	Default subscript for this instance of text frame
				int SubScript_XOffSetToPlayWith = NumOfSameElement(TextFramesScrolling, i);

				// The rectangle is exactly as wide as the measured text and runs from YOffset to
				// the bottom, and the centred stringFormat keeps the text inside that width.
				System.Drawing.RectangleF TextRect = new System.Drawing.RectangleF(textFrame.XOffSets[SubScript_XOffSetToPlayWith], 
																					textFrame.YOffset,
																					textFrame.TextSize.Width, 
																					ClientRectangle.Height - textFrame.YOffset);
				if (!string.IsNullOrEmpty(textFrame.Url))
				{
					if (foregroundBrush != null)
					{
						g.DrawString(textFrame.Text, Font, foregroundBrush, TextRect, stringFormat);
					}
					else
					{
						using(Brush foreBrush = new SolidBrush(UrlColor))
						{
							g.DrawString(textFrame.Text, Font, foreBrush, TextRect, stringFormat);
						}
					}
				}
				else
				{
					using(Brush foreBrush = new SolidBrush(ForeColor))
					{
						g.DrawString(textFrame.Text, Font, foreBrush, TextRect, stringFormat);
					}
				}
			}
		}

		#endregion
	}
}
