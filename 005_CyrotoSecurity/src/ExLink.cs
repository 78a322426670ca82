/*
 * Diagram link between nodes that adds only constructors over the AddFlow Link, optionally taking
 * text or default link properties.
 */
using Lassalle.Flow;

public class ExLink : Link
{
        #region 构造
    /// <summary>
    /// 默认构造
    /// </summary>
    public ExLink() : base() { }
    /// <summary>
    /// 根据LinkProp构造
    /// </summary>
    public ExLink(DefLink deflink) : base(deflink) { }
    public ExLink(string txt) : base(txt) { }
    public ExLink(string txt, DefLink deflink) : base(txt, deflink) { }
    #endregion
}
