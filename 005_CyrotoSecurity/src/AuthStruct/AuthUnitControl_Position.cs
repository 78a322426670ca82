/*
 * Post node whose base record lives in BIZ_DEP_POSITION under actor flag @POSITION, and which also
 * records whether the post is a leader post. Copy reserves the next PostCode and inserts ID,
 * PostCode, Name and IsLeader. Only then does it add the offset copy to the diagram, carry the
 * leader setting across and copy the linked children.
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
    /// 自定义符合基础组织信息的岗位控件
    /// </summary>
    public class AuthUnitControl_Position : ExNode
    {
        /// <summary>
        /// 参与者类型标识
        /// </summary>
        protected override string ActorTypeFlag
        {
            // Whatever is assigned, AuthUnit reports @POSITION for posts.
            get
            {
                return "@POSITION";
            }
            set
            {
                base.ActorTypeFlag = "@POSITION";
            }
        }
        /// <summary>
        /// Defaults to false, so a post never marked as leader is inserted with IsLeader 0.
        /// </summary>
        private bool _ISLeader = false;
        /// <summary>
        /// 是否负责人岗位
        /// </summary>
        public bool ISLeader
        {
            get { return _ISLeader; }
            set { _ISLeader = value; }
        }
        /// <summary>
        /// 基础数据表
        /// </summary>
        public override string TableName
        {
            // Always BIZ_DEP_POSITION; assignments do not change which table is used.
            get
            {
                return "BIZ_DEP_POSITION";
            }
            set
            {
                base.TableName = value;
            }
        }


        public AuthUnitControl_Position() : base() { }
        public AuthUnitControl_Position(DefNode defnode) : base(defnode) { }
        public AuthUnitControl_Position(RectangleF rectangle) : base(rectangle) { }
        public AuthUnitControl_Position(RectangleF rectangle, DefNode defnode) : base(rectangle, defnode) { }
        public AuthUnitControl_Position(float left, float top, float width, float height) : base(left, top, width, height) { }
        public AuthUnitControl_Position(float left, float top, float width, float height, DefNode defnode) : base(left, top, width, height, defnode) 
        {
            TableName = "BIZ_DEP_POSITION";
        }
        public AuthUnitControl_Position(float left, float top, float width, float height, string text) : base(left, top, width, height, text) { }
        public AuthUnitControl_Position(float left, float top, float width, float height, string text, DefNode defnode) : base(left, top, width, height, text, defnode) { }

        /// <summary>
        /// 拷贝一个新对象
        /// </summary>
        public override object Copy()
        {
            AuthUnitControl_Position newNode;
            string newGuid;
            string newCode;
            string newName;

            newName = this.Text;
            try
            {
                // Placed 20 units right of the original at the same top, so Left 200 becomes 220.
                newNode = new AuthUnitControl_Position(this.Left + 20, this.Top, this.Width, this.Height, newName, this.defNode);
                newGuid = System.Guid.NewGuid().ToString();
                //取编码
                newCode = "";
                bool isError = true;
                // Post codes come from the PostCode column, not Code, with an empty seed; isError
                // starts true and must be cleared by the lookup or the copy stops.
                newCode = Cyroto.Client.BizCommon.GetCodeColNextCode(this.TableName, "PostCode",
                    newCode, ref isError);
                if (isError)
                {
                    MessageEx.WaringMsg("取编码错误");
                    return null;
                }
                // 插入基础数据
                string strSql = @"Insert Into " + this.TableName +
                     @" (ID,PostCode,Name,IsLeader)  values ('" + newGuid + "','" + newCode + "','" +
                      (this.Text ?? "").Replace("'", "''") + "'," +
                     Convert.ToInt32(this.ISLeader).ToString() +") \r\n ";
                // The leader flag goes in as a number: Convert.ToInt32 turns true into 1 and false
                // into 0, so a leader post's values end in ,1). The name has its single quotes
                // doubled, and a failed insert returns null before the node is placed.
                if (!SQL.ExecSql(strSql))
                {
                    MessageEx.WaringMsg("增加数据错误");
                    return null;
                }

                newNode.Guid = newGuid;
                newNode.Code = newCode;
                newNode.Name = this.Text;
                // Copied explicitly because the constructor leaves ISLeader false.
                newNode.ISLeader = this.ISLeader;
                newNode.Shape.Style = this.Shape.Style;
                newNode.FillColor = this.FillColor;
                newNode.NodeType = NodeTypeEnum.Position;
                AddFlow.Nodes.Add(newNode);
                // Children linked below the original post are copied and linked below this new
                // post.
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
