/*
 * Maps designer tags stored on a FarPoint SheetView to database columns, then writes the sheet's
 * cell values into a table through the remote service agent. Every read of SheetTager parses the
 * sheet's Tag text into a new DesignTager. The lookup methods query that tager by the "@TBLCOL" or
 * "@Formular" kind. New and Update both collect the "@TBLCOL" tags, build a SELECT from their
 * table and field names plus ID, SCUS, SCST and SCPT, copy each tagged cell into one row and send
 * the table to the "Update" service. Sheet must be set before any other member is used.
 */
using System;
using System.Data;
using FarPoint.Win.Spread;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.Split;

namespace CellInputClass
{
    /// <summary>
    /// FarPoint控件回显单元影响数据操作。
    /// </summary>
    public class CellInputClass : ICellInputClass
    {
        #region ICellInputClass 成员

        /// <summary>
        /// 构造函数
        /// </summary>
        public CellInputClass()
        {
        }

        /// <summary>
        /// Backing field set by the caller; SheetTager, New and Update all read the sheet through
        /// it.
        /// </summary>
        private SheetView _Sheet;
        /// <summary>
        /// FarPoint控件SheetView，该控件标签对象Tag属性值不为空。
        /// </summary>
        public SheetView Sheet
        {
            get
            {
                return _Sheet;
            }
            set
            {
                _Sheet = value;
            }
        }

        /// <summary>
        /// 当前SheetView控件设计器标签结构。
        /// </summary>
        public ITager SheetTager
        {
            get
            {
                // A new tager is built on each read, so nothing parsed is kept and changes to
                // Sheet.Tag show on the next access; with no Tag an empty tager is returned.
                DesignTager tag = new DesignTager();
                if (Sheet.Tag == null)
                {
                    return tag;
                }
                string dealTagText = Sheet.Tag.ToString();
                // Deserialization errors are swallowed, so malformed Tag text yields whatever the
                // tager holds after the failed call instead of an exception.
                try
                {
                    tag.Deserialize(dealTagText);
                }
                catch
                {
                }
                return tag;
            }
        }
        /// <summary>
        /// 获取Sheet的单元格(x,y)对应的标签字段数学表达式公式信息（格式为[表名.字段名]运算符[表明.字段名]）
        /// 当单元格对应字段名的标签不存后，返回空字符串
        /// </summary>
        /// <param name="x">输入单元格在行</param>
        /// <param name="y">输入单元格在列</param>
        /// <returns>记录内容的字符串</returns>
        public  string GetFmlDesign(int x,int y)
        {
            TagerStruct tag=new TagerStruct ();
            // The first TagerStruct is replaced by the lookup result for cell (x, y) of the
            // "@Formular" kind.
            tag = this.SheetTager.GetTager(x, y, "@Formular");
            return tag.Content;
        }
        /// <summary>
        /// 获取Sheet的单元格(x,y)对应的标签列关联字段信息（格式为[表名.字段名]），
        /// 当单元格对应字段名的标签不存后，返回空字符串
        /// </summary>
        /// <param name="x">输入单元格在行</param>
        /// <param name="y">输入单元格在列</param>
        /// <returns>记录内容的字符串</returns>
        public  string GetColDesign(int x,int y)
        {
            TagerStruct tag = new TagerStruct();
            tag = this.SheetTager.GetTager(x, y, "@TBLCOL");
            return tag.Content; 
        }
        /// <summary>
        /// 获取所有列的标签字段信息
        /// </summary>
        /// <returns></returns>
        public TagerStruct[] GetDesignCols()
        {
            // Returns one entry per "@TBLCOL" tag, each carrying its cell position in X and Y and
            // its "table.field" text in Content.
            return SheetTager.GetTagers("@TBLCOL");
        }
         /// <summary>
        /// 获取所有公式的标签字段信息
        /// </summary>
        /// <returns></returns>
        public TagerStruct[] GetDesignFmls()
        {
            return SheetTager.GetTagers("@Formular");
        }
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="DataID"></param>
        public void New(string DataID)
        {
            
        
        TagerStruct[] tag=GetDesignCols();
        if (tag.Length == 0)
        {
        }
        else
        {
//准备数据表结构
            string TableName=string.Empty ,FlsName=string.Empty;
            // Each Content must contain a dot, or nameSplit[1] throws. TableName is overwritten on
            // each pass, so the last tag's table is queried, while every field is appended with a
            // trailing comma. Example: tags "T.A" and "T.B" give TableName "T" and, after the next
            // line, FlsName "A,B,ID , SCUS, SCST,SCPT".
            for (int i = 0; i < tag.Length;i++ )
            {
                string[] nameSplit = tag[i].Content.Split('.');
                TableName = nameSplit[0];
                FlsName = FlsName + (nameSplit[1])+ ",";
            }
            FlsName  =FlsName + "ID , SCUS, SCST,SCPT";
          
            // The always-false WHERE clause returns no rows, so the table arrives with only the
            // column schema that NewRow needs.
            DataTable dataTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "SELECT " + FlsName + " FROM " + TableName + " WHERE 1 <> 1" }) as DataTable;
            DataRow dr = dataTable.NewRow();
            // A new GUID keys the row, and SCPT stores DataID so that Update can later find this
            // row by it.
            dr["ID"]=Guid.NewGuid().ToString ();
            dr["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
          
            dr["SCST"] =BizCommon.GetLocalSite();
            dr["SCPT"]=DataID;
//循环赋值
            for (int i = 0; i < tag.Length; i++)
            {
               
               int x = tag[i].X;
               int y = tag[i].Y;
               string content = tag[i].Content;
               string[] nameSplit = Spliter.SplitString(content, ".");
               string fldName = nameSplit[1];
               // Tag X is used as the row index and Y as the column index; an empty cell is
               // written as DBNull.Value.
               dr[fldName] =Sheet.Cells[x,y].Value ?? DBNull.Value;
               
          }
//保存数据
            dataTable.Rows.Add(dr);
            object new1 = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dataTable });
            // The service result is converted through its string form to an int; any count other
            // than one shows a warning rather than throwing.
            int dbResult = int.Parse(new1.ToString());
            if (dbResult != 1)
            {
                FrameManager.ShowWarning("增加数据保存失败！");
 
        }
      }
     

        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="DataID"></param>
        public void Update(string DataID)
        {
            TagerStruct[] tag = GetDesignCols();
            if (tag.Length == 0)
            {
            }
            else
            {
                //准备数据表结构
                string TableName = string.Empty,FlsName=string.Empty, id = string.Empty;
                for (int i = 0; i < tag.Length; i++)
                {
                    string[] nameSplit = tag[i].Content.Split('.');
                    TableName =nameSplit[0];
                    FlsName =FlsName+(nameSplit[1]+ ",");
                }
                FlsName = FlsName + "ID , SCUS, SCST ,SCPT";
                // The row is selected by SCPT. Single quotes in DataID are doubled so the value
                // stays inside the SQL string literal, and a null DataID matches an empty SCPT.
                DataTable dataTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "SELECT " + FlsName + " FROM " +
                    TableName + " WHERE SCPT = '" + (DataID ?? string.Empty).Replace("'", "''") + "'" }) as DataTable;
                // Only the first matching row is edited, and Rows[0] throws when no row has this
                // SCPT; ID and SCPT keep their stored values.
                DataRow dataRow = dataTable.Rows[0];
                dataRow["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
              
                dataRow["SCST"] =BizCommon.GetLocalSite(); 
                //循环赋值
                for (int i = 0; i < tag.Length; i++)
                {

                    int x = tag[i].X;
                    int y = tag[i].Y;
                    string content = tag[i].Content;
                    string[] nameSplit = Spliter.SplitString(content, ".");
                    string fldName = nameSplit[1];
                    // Same cell-to-field copy as in New: X is the row and Y the column, and an
                    // empty cell becomes DBNull.Value.
                    dataRow[fldName] = Sheet.Cells[x, y].Value ?? DBNull.Value;
                }

                //保存数据
                object new1 = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dataTable });
                // As in New, a result other than one affected row triggers a warning and no
                // exception.
                int dbResult = int.Parse(new1.ToString());
                if (dbResult != 1)
                {
                    FrameManager.ShowWarning("修改数据保存失败！");
                    
                }
                
            }
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="DataID"></param>
        public void GetData(string DataID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
