/*
 * A plain data holder for one help-video question. QuestionManager saves and loads its four
 * properties as attributes of a Question element and searches by QuestionID or VideoKey;
 * PrevShowTag defaults to false, as it does when the attribute is missing on load.
 */
namespace Cyroto.Common.ContextCache
{
    /// <summary>
    /// 问题数据实体
    /// </summary>
   public class QuestionInfo
    {
        /// <summary>
        /// 问题标识
        /// </summary>
        private  string m_ID;

        /// <summary>
        /// 是否从头显视频
        /// </summary>
        private bool m_PrevShowTag;

        /// <summary>
        /// 视频路径
        /// </summary>
        private  string m_VideoPath;

        /// <summary>
        /// 视频Key
        /// </summary>
        private  string m_Description;

        /// <summary>
        /// 问题标识。
        /// </summary>
        public  string QuestionID
        {
            set { m_ID = value; }
            get { return m_ID; }
        }

        /// <summary>
        /// 是否从头显视频
        /// </summary>
        public  bool PrevShowTag
        {
            set { m_PrevShowTag = value; }
            get { return m_PrevShowTag; }
        }

        /// <summary>
        /// 视频路径
        /// </summary>
        public  string VideoPath
        {
            set { m_VideoPath = value; }
            get { return m_VideoPath; }
        }

        /// <summary>
        /// 视频Key
        /// </summary>
        public  string VideoKey
        {
            // VideoKey is stored in m_Description, and no separate description value exists.
            set { m_Description = value; }
            get { return m_Description; }
        }
    }
}
