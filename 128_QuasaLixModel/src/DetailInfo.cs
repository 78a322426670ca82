/*
 * Carries one content item: catalog id, title, body, picture, link, timestamp text, tag and order
 * number. Each value sits behind a get/set property over a private field, except the timestamp,
 * whose field is itself public. Instances are built empty or through the nine-argument
 * constructor, and are marked Serializable.
 */
using System;
namespace QuasaLix.Model
{
    /// <summary>
    /// 信息项实体类
    /// </summary>
    [Serializable]
    public class DetailInfo
    {
        public DetailInfo()
        { }
        /// <summary>
        /// Arguments go straight into the fields. The scts argument comes seventh and ordernum
        /// eighth, the reverse of the property order, so callers must pass the timestamp string
        /// before the int.
        /// </summary>
        public DetailInfo(string iD, string catalogid, string title, string content, string picture, string customUrl, string scts, int ordernum, string OfTag)
        {
            this.id = iD;
            this.CATALOGID = catalogid;
            this.TITLE = title;
            this.CONTENT = content;
            this.PICTURE = picture;
            this.CUSTOMURL = customUrl;
            this.Scts = scts;
            this.OFTAG = OfTag;
            this.ORDERNUM = ordernum;
        }
        #region Property

        string id;
        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            set { id = value; }
            get { return id; }
        }
        string CATALOGID;
        public string CatalogID
        {
            set { CATALOGID = value; }
            get { return CATALOGID; }
        }
        string TITLE;
        public string Title
        {
            set { TITLE = value; }
            get { return TITLE; }
        }
        string CONTENT;
        public string Content
        {
            set { CONTENT = value; }
            get { return CONTENT; }
        }
        string PICTURE;
        public string Picture
        {
            set { PICTURE = value; }
            get { return PICTURE; }
        }
        string CUSTOMURL;
        public string CustomURL
        {
            set { CUSTOMURL = value; }
            get { return CUSTOMURL; }
        }
        /// <summary>
        /// Left at 0 when the parameterless constructor is used.
        /// </summary>
        int ORDERNUM;
        public int OrderNum
        {
            set { ORDERNUM = value; }
            get { return ORDERNUM; }
        }
        /// <summary>
        /// 时间信息,yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string Scts;
        /// <summary>
        /// The public Scts field and this property read and write the same string, so a change
        /// through either is seen by the other. The text is kept as given and never parsed here.
        /// </summary>
        public string SCTS
        {
            set { Scts = value; }
            get { return Scts; }
        }
        string OFTAG;
        public string Tag
        {
            set { OFTAG = value; }
            get { return OFTAG; }
        }
        #endregion Property

    }
}
