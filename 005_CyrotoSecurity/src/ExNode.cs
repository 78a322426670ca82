/*
 * Base node for the organisation diagram: it extends an AddFlow Node with the identifier, code,
 * name and base-data table of the record the node shows, plus an actor-type flag that each
 * subclass fixes. Copying follows a template. The virtual Copy methods here return null, and each
 * concrete node overrides one of them to insert a base record and place a copy. CopyChildren then
 * walks this node's outgoing links and calls Copy on each recognised child, so copying one node
 * duplicates its whole linked subtree beneath the new copy. Errors are shown as a warning and turn
 * the result into null instead of propagating.
 */
using System;
using System.Collections.Generic;
using Lassalle.Flow;
using System.Drawing;
using Cyroto.Interfaces;
using Cyroto.Common.ContextCache;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Security.AuthStruct;

public class ExNode : Node, ITager
{
    #region 属性
    /// <summary>
    /// Created once per node and handed out by AuthUnit, so every caller reads and changes this
    /// same instance unless the setter replaces it.
    /// </summary>
    private AuthUnitStruct _AuthUnit = new AuthUnitStruct();
    public enum NodeTypeEnum
    {
        None=-1,
        Unit = 0,   // 组织形式结构
        Dept = 1,   // 内部机构结构
        Position = 2, // 内部岗位结构
        Role = 3    // 业务角色结构
    }
    /// <summary>
    /// Until a Copy or caller sets it, a new node reports Unit (0), the enum's zero value, not
    /// None.
    /// </summary>
    private NodeTypeEnum _NodeType;   // 节点类型
    public NodeTypeEnum NodeType
    {
        get { return _NodeType; }
        set { _NodeType = value; }
    }

    /// <summary>
    /// The four subclasses override both accessors with a fixed flag, so the value held here only
    /// matters for a plain ExNode.
    /// </summary>
    private string _ActorTypeFlag;
    /// <summary>
    /// 作用单元的参与者类型标识
    /// </summary>
    protected virtual string ActorTypeFlag
    {
        get
        {
            return _ActorTypeFlag;
        }
        set
        {
            _ActorTypeFlag = value;
        }
    }
    /// <summary>
    /// 作用单元 
    /// </summary>
    public AuthUnitStruct AuthUnit
    {
        get 
        {
            // Stamps the current flag onto the unit on every read. The returned AuthUnit therefore
            // always carries the subclass flag, for example @POSITION for a post node, even after
            // the setter swaps in another AuthUnitStruct.
            _AuthUnit.ActorTypeFlag = this.ActorTypeFlag;
            return _AuthUnit; 
        }
        set 
        {
            _AuthUnit = value; 
        }
    }
    private string _Guid; 
    public string Guid
    {
        get { return _Guid; }
        set { _Guid = value; }
    }
    private string _Code; 
    public string Code 
    {
        get { return _Code; }
        set { _Code = value; }
    }
    private string _Name; 
    public string Name 
    {
        get { return _Name; }
        set { _Name = value; }
    }
    private string _TableName;  // 基础数据表名
    /// <summary>
    /// Subclasses override the getter with a fixed table name, so for them the table cannot be
    /// changed through this property.
    /// </summary>
    public virtual string TableName
    {
        get { return _TableName; }
        set { _TableName = value; }
    }
    private float _Left; 
    public float Left
    {
        // Reports the node's current position in the diagram, so it follows any move made in the
        // view; Top, Width and Height likewise read Location and Size.
        get { return this.Location.X; }
        set { _Left = value; this.Location = new PointF(value, this.Location.Y); }
    }
    private float _Top; 
    public float Top
    {
        get { return this.Location.Y; }
        set { _Top = value; this.Location = new PointF(this.Location.X, value); }
    }
    private float _Width; 
    public float Width
    {
        get { return this.Size.Width; }
        set { _Width = value; this.Size = new SizeF(value, this.Size.Height); }
    }
    private float _Height; 
    public float Height
    {
        get { return this.Size.Height; }
        set { _Height = value; this.Size = new SizeF(this.Size.Width, value); }
    }

    /// <summary>
    /// 获取业务默认值的字典
    /// </summary>
    protected Dictionary<string, object> _ProDefaultValues = new Dictionary<string, object>();
    public virtual Dictionary<string, object> ProDefaultValues
    {
        get { return _ProDefaultValues; }
        set { _ProDefaultValues = value; }
    }
    /// <summary>
    /// 公共Action的字典
    /// 用于执行工具栏上的公共Action
    /// </summary>
    protected Dictionary<string, string> _PublicActions = new Dictionary<string, string>();
    public virtual Dictionary<string, string> PublicActions
    {
        get { return _PublicActions; }
        set { _PublicActions = value; }
    }
    /// <summary>
    /// 公共属性字典
    /// 用于填充工具栏上修改属性的菜单项
    /// </summary>
    protected Dictionary<string, Type> _PublicProperties = new Dictionary<string, Type>();
    public virtual Dictionary<string, Type> PublicProperties
    {
        get { return _PublicProperties; }
        set { _PublicProperties = value; }
    }
    //组件完整信息
    private Dictionary<string, Dictionary<string, string>> _UIActions = new Dictionary<string, Dictionary<string, string>>();
    public Dictionary<string, Dictionary<string, string>> UIActions
    {
        get { return _UIActions; }
        set { _UIActions = value; }
    } 
    #endregion

    #region 构造
    public ExNode() : base() { }
    /// <summary>
    /// Keeps its own reference to the DefNode template, which the subclasses' Copy passes on so
    /// that the copy is built from the same template.
    /// </summary>
    public ExNode(DefNode defnode):base(defnode) { _defNode = defnode; }
    public ExNode(RectangleF rectangle):base(rectangle) 
    {
        this._Left = rectangle.Left;
        this._Top = rectangle.Top;
        this._Width = rectangle.Width;
        this._Top = rectangle.Top;
    }
    public ExNode(RectangleF rectangle,DefNode defnode):base(rectangle,defnode) 
    {
        this._Left = rectangle.Left;
        this._Top = rectangle.Top;
        this._Width = rectangle.Width;
        this._Top = rectangle.Top;
        _defNode = defnode;
    }
    public ExNode(float left, float top, float width, float height) : base(left, top, width, height) 
    {
        this._Left =left;
        this._Top=top;
        this._Width=width;
        this._Height = height;
    }
    public ExNode(float left, float top, float width, float height,DefNode defnode) : base(left, top, width, height,defnode) 
    {
        this._Left =left;
        this._Top=top;
        this._Width=width;
        this._Height = height;
        _defNode = defnode;
    }
    public ExNode(float left, float top, float width, float height,string text) : base(left, top, width, height,text) 
    {
        this._Left =left;
        this._Top=top;
        this._Width=width;
        this._Height = height;
        this.Text = text;
    }
    public ExNode(float left, float top, float width, float height,string text, DefNode defnode) : base(left, top, width, height, text, defnode) 
    {
        this._Left =left;
        this._Top=top;
        this._Width=width;
        this._Height = height;
        _defNode = defnode;
        this.Text = text;
    }
    #endregion

    #region 节点私有属性信息维护

    private DefNode _defNode; 
    public DefNode defNode
    {
        get { return _defNode; }
        set { _defNode = value; }
    }
 
    #endregion

    #region 保存节点
    /// <summary>
    /// Returns null by default. Unit, Position and Role override this overload, while Dept
    /// overrides Copy(ExNode) instead, so calling the wrong overload on a node yields null.
    /// </summary>
    public virtual object Copy()
    {
        try
        {
            return null;
        }
        catch (Exception ex)
        {
            MessageEx.WaringMsg(ex.Message);
            return null;
        }
    }
    /// <summary>
    /// Parent-aware overload that CopyChildren uses for departments, so their new code can be
    /// derived from the copied parent; the base version returns null.
    /// </summary>
    public virtual object Copy(ExNode ParentNode)
    {
        try
        {
            return null;
        }
        catch (Exception ex)
        {
            MessageEx.WaringMsg(ex.Message);
            return null;
        }
    }
    /// <summary>
    /// Copies every child of a known type reached through this node's outgoing links and links each
    /// copy under node, the already placed copy of this node. Each child's Copy ends in
    /// CopyChildren itself, so the subtree is copied depth first. Always returns null; an exception
    /// stops the walk with a warning.
    /// </summary>
    public virtual object CopyChildren(ExNode node)
    {
        try
        {
            // 设置单元的子节点
            // 设置组织单元节点间的链接
            foreach (ExLink childLink in this.OutLinks)
            {
                object childEntity = childLink.Dst;
                if (childEntity is AuthUnitControl_Unit)
                {
                    AuthUnitControl_Unit childUnit = (AuthUnitControl_Unit)childEntity;
                    AuthUnitControl_Unit childCopy =
                        (AuthUnitControl_Unit)childUnit.Copy();
                    // Each new link takes the diagram's default link properties, not the look of
                    // the original link.
                    ExLink childCopyLink = new ExLink(this.AddFlow.DefLinkProp);
                    ((ExAddFlow)this.AddFlow).AddLinkEx(childCopyLink, node, childCopy);
                }
                else if (childEntity is AuthUnitControl_Dept)
                {
                    AuthUnitControl_Dept childUnit = (AuthUnitControl_Dept)childEntity;
                    // Departments receive the new parent, so their code is seeded from the copied
                    // parent's code rather than the original's.
                    AuthUnitControl_Dept childCopy =
                        (AuthUnitControl_Dept)childUnit.Copy(node);
                    ExLink childCopyLink = new ExLink(this.AddFlow.DefLinkProp);
                    ((ExAddFlow)this.AddFlow).AddLinkEx(childCopyLink, node, childCopy);
                }
                else if (childEntity is AuthUnitControl_Position)
                {
                    AuthUnitControl_Position childUnit = (AuthUnitControl_Position)childEntity;
                    AuthUnitControl_Position childCopy =
                        (AuthUnitControl_Position)childUnit.Copy();
                    ExLink childCopyLink = new ExLink(this.AddFlow.DefLinkProp);
                    ((ExAddFlow)this.AddFlow).AddLinkEx(childCopyLink, node, childCopy);
                }
                else if (childEntity is AuthUnitControl_Role)
                {
                    AuthUnitControl_Role childUnit = (AuthUnitControl_Role)childEntity;
                    AuthUnitControl_Role childCopy =
                        (AuthUnitControl_Role)childUnit.Copy();
                    ExLink childCopyLink = new ExLink(this.AddFlow.DefLinkProp);
                    ((ExAddFlow)this.AddFlow).AddLinkEx(childCopyLink, node, childCopy);
                }
            }

            return null;
        }
        catch (Exception ex)
        {
            MessageEx.WaringMsg(ex.Message);
            return null;
        }
    }
    #endregion
}
