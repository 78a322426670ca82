/*
 * Organisation-unit node whose base record lives in BIZ_DEP_BASEINFO and whose actor flag is fixed
 * to @DEP. Its Copy builds a node of the same size 20 units to the right, obtains the next free
 * Code and inserts an ID/Code/Name row. Only then does it add the node to the diagram and copy the
 * linked children beneath it.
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
    /// 自定义符合基础组织信息的控件
    /// </summary>
    public class AuthUnitControl_Unit : ExNode
    {
        /// <summary>
        /// 参与者类型标识
        /// </summary>
        protected override string ActorTypeFlag
        {
            // The setter writes @DEP to the base field whatever value it is given, so AuthUnit
            // always reports @DEP.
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
            // Always BIZ_DEP_BASEINFO. The setter only reaches the base field, which this getter
            // ignores, so neither the constructor's assignment nor the copy's TableName line
            // changes the table.
            get
            {
                return "BIZ_DEP_BASEINFO";
            }
            set
            {
                base.TableName = value;
            }
        }


        public AuthUnitControl_Unit() : base() { }
        public AuthUnitControl_Unit(DefNode defnode) : base(defnode) { }
        public AuthUnitControl_Unit(RectangleF rectangle) : base(rectangle) { }
        public AuthUnitControl_Unit(RectangleF rectangle, DefNode defnode) : base(rectangle, defnode) { }
        public AuthUnitControl_Unit(float left, float top, float width, float height) : base(left, top, width, height) { }
        public AuthUnitControl_Unit(float left, float top, float width, float height, DefNode defnode) : base(left, top, width, height, defnode) 
        {
            //内部单元中的组织单元的数据来源于基础数据
            TableName = "BIZ_DEP_BASEINFO";
        }
        public AuthUnitControl_Unit(float left, float top, float width, float height, string text) : base(left, top, width, height, text) { }
        public AuthUnitControl_Unit(float left, float top, float width, float height, string text, DefNode defnode) : base(left, top, width, height, text, defnode) { }

        /// <summary>
        /// 拷贝一个新对象
        /// </summary>
        public override object Copy()
        {
            AuthUnitControl_Unit newNode;
            string newGuid;
            string newCode;
            string newName;

            newName=this.Text;
            try
            {
                // Example: an original at Left 100, Top 40 yields a copy at Left 120, Top 40, with
                // the same size, text and DefNode template.
                newNode = new AuthUnitControl_Unit(this.Left + 20, this.Top, this.Width, this.Height, newName,this.defNode );
                newGuid = System.Guid.NewGuid().ToString();
                //取编码
                newCode = "";
                // Starts true, so the copy goes on only if the code lookup clears it; the seed
                // passed in is empty, unlike departments, which seed from the parent's code.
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
                     @" (ID,Code,Name)  values ('" + newGuid + "','" + newCode + "','"+
                     (this.Text ?? "").Replace("'", "''") +"') \r\n";
                // The row is written before the node joins the diagram, so a failed code lookup or
                // insert returns null and leaves the diagram unchanged. Single quotes in the name
                // were doubled so that a name such as R'D stays inside the SQL literal.
                if (!SQL.ExecSql(strSql))
                {
                    MessageEx.WaringMsg("增加数据错误");
                    return null;
                }

                newNode.Guid = newGuid;
                newNode.Code = newCode;
                newNode.Name = this.Text;
                newNode.TableName = this.TableName;
                newNode.Shape.Style = this.Shape.Style;
                newNode.FillColor = this.FillColor;
                newNode.NodeType = ExNode.NodeTypeEnum.Unit;
                // The copy joins the original's diagram before CopyChildren links child copies to
                // it.
                AddFlow.Nodes.Add(newNode);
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
