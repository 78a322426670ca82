/*
 * Business-role node whose base record lives in SYS_ROLES under actor flag @ROLE, and which
 * carries a role type. Copy reserves the next ROLECODE and inserts ID, ROLECODE, ROLENAME and
 * RoleType. It then adds the offset copy to the diagram, sets its fields and copies the children
 * linked below the original.
 */
using System;
using Lassalle.Flow;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;
using Cyroto.Common.ContextCache;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Client.BizUIS;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 自定义符号基础角色信息的业务角色控件
    /// </summary>
    public class AuthUnitControl_Role : ExNode
    {
        /// <summary>
        /// Role type text written with the role row; a null value is written as an empty string.
        /// </summary>
        private string _RoleType;

        /// <summary>
        /// 参与者类型标识
        /// </summary>
        protected override string ActorTypeFlag
        {
            // The setter ignores its value, so AuthUnit always reports @ROLE.
            get
            {
                return "@ROLE";
            }
            set
            {
                base.ActorTypeFlag = "@ROLE";
            }
        }

        public string RoleType
        {
            get { return _RoleType; }
            set { _RoleType = value; }
        }
        /// <summary>
        /// 基础数据表
        /// </summary>
        public override string TableName
        {
            // Always SYS_ROLES whatever is assigned.
            get
            {
                return "SYS_ROLES";
            }
            set
            {
                base.TableName = value;
            }
        }


        public AuthUnitControl_Role() : base() { }
        public AuthUnitControl_Role(DefNode defnode) : base(defnode) { }
        public AuthUnitControl_Role(RectangleF rectangle) : base(rectangle) { }
        public AuthUnitControl_Role(RectangleF rectangle, DefNode defnode) : base(rectangle, defnode) { }
        public AuthUnitControl_Role(float left, float top, float width, float height) : base(left, top, width, height) { }
        public AuthUnitControl_Role(float left, float top, float width, float height, DefNode defnode) : base(left, top, width, height, defnode) 
        {
            TableName = "SYS_ROLES";
        }
        public AuthUnitControl_Role(float left, float top, float width, float height, string text) : base(left, top, width, height, text) { }
        public AuthUnitControl_Role(float left, float top, float width, float height, string text, DefNode defnode) : base(left, top, width, height, text, defnode) { }

        /// <summary>
        /// 拷贝一个新对象
        /// </summary>
        public override object Copy()
        {
            AuthUnitControl_Role newNode;
            string newGuid;
            string newCode;
            string newName;

            newName = this.Text;
            try
            {
                // The copy sits 20 units right of the original, with the same size, text and
                // template.
                newNode = new AuthUnitControl_Role(this.Left + 20, this.Top, this.Width, this.Height, newName, this.defNode);
                newGuid = System.Guid.NewGuid().ToString();
                //取编码
                newCode = "";
                bool isError = true;
                // Role codes come from the ROLECODE column with an empty seed; isError starts
                // true, so only a lookup that clears it lets the copy continue.
                newCode = Cyroto.Client.BizCommon.GetCodeColNextCode(this.TableName, "ROLECODE",
                    newCode, ref isError);
                if (isError)
                {
                    MessageEx.WaringMsg("取编码错误");
                    return null;
                }
                // 插入基础数据
                string strSql = @"Insert Into " + this.TableName +
                     @" (ID,ROLECODE,ROLENAME,RoleType)  values ('" + newGuid + "','" + newCode + "','" +
                      (this.Text ?? "").Replace("'", "''") +
                      "','" + (this.RoleType ?? "").Replace("'", "''") + "') \r\n  ";
                // Before this insert, both name and role type have single quotes doubled and null
                // replaced by empty text. A failure returns null before the node is placed.
                if (!SQL.ExecSql(strSql))
                {
                    MessageEx.WaringMsg("增加数据错误");
                    return null;
                }

                newNode.Guid = newGuid;
                newNode.Code = newCode;
                newNode.Name = this.Text;
                // The role type is taken over from the original, and the node's Name keeps the
                // original text.
                newNode.RoleType = this.RoleType;
                newNode.Shape.Style = this.Shape.Style;
                newNode.FillColor = this.FillColor;
                newNode.NodeType = NodeTypeEnum.Role;
                AddFlow.Nodes.Add(newNode);
                // Children linked below the original role are copied and linked below this new
                // role.
                CopyChildren(newNode);
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return null;
            }
            return newNode;
        }

    }
}
