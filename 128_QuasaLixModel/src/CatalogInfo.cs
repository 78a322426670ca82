/*
 * Describes a portal section: its id, parent id, name, display mode, link, link target and order
 * number, each held in a private field behind a get/set property. MyActionEnum lists the display
 * modes a section can take. Instances are built empty or through the seven-argument constructor,
 * and are marked Serializable.
 */
using System;
namespace QuasaLix.Model
{
    /// <summary>
    /// 栏目实体类
    /// </summary>
    [Serializable]
    public class CatalogInfo
    {

        public CatalogInfo()
        { }
        /// <summary>
        /// Each argument is copied into its field without checks, so null strings stay null.
        /// </summary>
        public CatalogInfo(string id, string parentid, string catalogname, MyActionEnum myaction, string customUrl, string mytarget, int ordernum)
        {
            this.iD = id;
            this.PARENTID = parentid;
            this.CATALOGNAME = catalogname;
            this.MYACTION = myaction;
            this.CUSTOMURL = customUrl;
            this.MYTARGET = mytarget;
            this.ORDERNUM = ordernum;
        }
        #region Model
        string iD;
        public string ID
        {
            set { iD = value; }
            get { return iD; }
        }
        /// <summary>
        /// Holds the parent section's id as text; nothing here checks that it names an existing
        /// section.
        /// </summary>
        string PARENTID;
        public string ParentID
        {
            set { PARENTID = value; }
            get { return PARENTID; }
        }
        string CATALOGNAME;
        public string CatalogName
        {
            set { CATALOGNAME = value; }
            get { return CATALOGNAME; }
        }

        /// <summary>
        /// A parameterless instance leaves this at 0, which matches none of the named MyActionEnum
        /// members.
        /// </summary>
        MyActionEnum MYACTION;
        public MyActionEnum MyAction
        {
            set { this.MYACTION = value; }
            get { return MYACTION; }
        }
        string CUSTOMURL;
        public string CustomUrl
        {
            set { CUSTOMURL = value; }
            get { return CUSTOMURL; }
        }
        string MYTARGET;
        public string MyTarget
        {
            set { MYTARGET = value; }
            get { return MYTARGET; }
        }

        int ORDERNUM;
        public int OrderNum
        {
            set { ORDERNUM = value; }
            get { return ORDERNUM; }
        }

        #endregion Model

    }

    /// <summary>
    /// 栏目动作
    /// </summary>
    public enum MyActionEnum {
		/// <summary>
		/// Explicit values start at 1, so the enum's default value 0 has no name.
		/// </summary>
		LinkList=1,
		/// <summary>
		/// 表示不存在分级,但是栏目内容由概要和下一级标题构成 
		/// </summary>
		Summary=2,
		SummaryWithPic=3,
		/// <summary>
		/// 栏目内容为单页(Catalog uses it for a catalog with no action)
		/// </summary>
		Page
	}
}
