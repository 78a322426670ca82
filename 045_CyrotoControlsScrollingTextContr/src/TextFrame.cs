/*
 * Holds one ticker item: its text, an optional URL, its measured size, its vertical offset and the
 * horizontal offsets of each of its copies now on screen.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Cyroto.Controls.ScrollingTextControl
{
    public class TextFrame
    {
        #region Private member variables

        private string _strText;
        private string _strUrl;
        /// <summary>
        /// Stays zero until the control measures the text when scrolling is restarted.
        /// </summary>
        private SizeF _TextSize;
        /// <summary>
        /// One left-edge offset per on-screen copy of this item, oldest first. It is kept in step
        /// with the occurrences of this item's index in the control's TextFramesScrolling.
        /// </summary>
        private List<float> m_iXOffSets = new List<float>();
        /// <summary>
        /// Set by the control on every tick from VerticleTextPosition and the control height.
        /// </summary>
        private float _YOffSet;

        #endregion

        #region Constructors and destructors

        public TextFrame()
        {
            _TextSize.Height = 0;
            _TextSize.Width = 0;

            _strText = string.Empty;
            _strUrl = string.Empty;

            m_iXOffSets.Clear();
        }

        /// <summary>
        /// strUrl may be null or empty, and such items are drawn in the plain text colour and
        /// ignore clicks.
        /// </summary>
        public TextFrame(string strText, string strUrl)
        {
            _TextSize.Height = 0;
            _TextSize.Width = 0;

            _strText = strText;
            _strUrl = strUrl;

            m_iXOffSets.Clear();
        }

        #endregion

        #region Properties
        public string Text
        {
            get
            {
                return _strText;
            }
            set
            {
                _strText = value;
            }
        }

        public string Url
        {
            get
            {
                return _strUrl;
            }
            set
            {
                _strUrl = value;
            }
        }

        public SizeF TextSize
        {
            get
            {
                return _TextSize;
            }
            set
            {
                _TextSize = value;
            }
        }

        public List<float> XOffSets
        {
            get
            {
                return m_iXOffSets;
            }
            set
            {
                m_iXOffSets = value;
            }
        }

        public float YOffset
        {
            get
            {
                return _YOffSet;
            }
            set
            {
                _YOffSet = value;
            }
        }

        #endregion
    }
}
