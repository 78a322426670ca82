/*
 * Internal-department node stored in BIZ_DEP_BASEINFO under actor flag @DEP. Unlike the other
 * nodes, it copies through the parent-aware Copy(ExNode), which CopyChildren calls with the new
 * parent. The next Code is requested with the parent copy's code as seed, and then the row is
 * inserted and the node and its children are placed.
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
    /// 自定义内部机构的控件
    /// </summary>
    public class AuthUnitControl_Dept : ExNode
    {
        /// <summary>
        /// 参与者类型标识
        /// </summary>
        protected override string ActorTypeFlag
        {
            // Fixed to @DEP, the same flag as organisation units; the setter ignores the value
            // given.
            get
            {
                return "@DEP";
            }
            set
            {
                base.ActorTypeFlag = "@DEP";
            }
        }
        /// <summary>
        /// 基础数据表
        /// </summary>
        public override string TableName
        {
            // Always BIZ_DEP_BASEINFO whatever is assigned, which is why Copy can leave TableName
            // unset on the new node.
            get
            {
                return "BIZ_DEP_BASEINFO";
            }
            set
            {
                base.TableName = value;
            }
        }


        public AuthUnitControl_Dept() : base() { }
        public AuthUnitControl_Dept(DefNode defnode) : base(defnode) { }
        public AuthUnitControl_Dept(RectangleF rectangle) : base(rectangle) { }
        public AuthUnitControl_Dept(RectangleF rectangle, DefNode defnode) : base(rectangle, defnode) { }
        public AuthUnitControl_Dept(float left, float top, float width, float height) : base(left, top, width, height) { }
        public AuthUnitControl_Dept(float left, float top, float width, float height, DefNode defnode) : base(left, top, width, height, defnode) 
        {
            TableName = "BIZ_DEP_BASEINFO";
        }
        public AuthUnitControl_Dept(float left, float top, float width, float height, string text) : base(left, top, width, height, text) { }
        public AuthUnitControl_Dept(float left, float top, float width, float height, string text, DefNode defnode) : base(left, top, width, height, text, defnode) { }

        /// <summary>
        /// 拷贝一个新对象
        /// </summary>
        public override object Copy(ExNode ParentNode)
        {
            AuthUnitControl_Dept newNode;
            string newGuid;
            string newCode;
            string newName;

            newName = this.Text;
            try
            {
                newNode = new AuthUnitControl_Dept(this.Left + 20, this.Top, this.Width, this.Height, newName, this.defNode);
                newGuid = System.Guid.NewGuid().ToString();
                //取编码
                newCode = "";
                // With no parent the seed stays empty. Otherwise the parent's Code, such as the
                // new code of a freshly copied unit, is passed to the lookup as its starting
                // value.
                if (ParentNode != null)
                {
                    newCode = ParentNode.Code; 
                }
                // Starts true, so unless the lookup clears it the copy stops with a warning and
                // returns null.
                bool isError = true;
                newCode = Cyroto.Client.BizCommon.GetCodeColNextCode(this.TableName, "Code",
                    newCode, ref isError);
                if (isError)
                {
                    MessageEx.WaringMsg("取编码错误");
                    return null;
                }

                // 插入基础数据
                string strSql = @"Insert Into " + this.TableName +
                     @" (ID,Code,Name)  values ('" + newGuid + "','" + newCode + "','" +
                     (this.Text ?? "").Replace("'", "''") + "') \r\n ";
                // The insert comes before any diagram change, so a failure returns null with the
                // diagram untouched; quotes in the name have already been doubled.
                if (!SQL.ExecSql(strSql))
                {
                    MessageEx.WaringMsg("增加数据错误");
                    return null;
                }


                newNode.Guid = newGuid;
                newNode.Code = newCode;
                newNode.Name = this.Text;
                newNode.Shape.Style = this.Shape.Style;
                newNode.FillColor = this.FillColor;
                newNode.NodeType = NodeTypeEnum.Dept;
                AddFlow.Nodes.Add(newNode);
                // Recurses into this department's own children, passing the new department on as
                // their parent.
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
