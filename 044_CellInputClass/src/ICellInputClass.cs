using FarPoint.Win.Spread;
using Cyroto.Common.Encoder;
namespace CellInputClass
{
    /// <summary>
    /// FarPoint控件回显单元影响数据操作接口。
    /// </summary>
   public interface ICellInputClass
    {
        /// <summary>
        /// FarPoint控件SheetView，该控件标签对象Tag属性值不为空。
        /// </summary>
        SheetView Sheet { get; set; }
        /// <summary>
        /// 当前SheetView控件设计器标签结构。
        /// </summary>
        ITager SheetTager { get; }
        /// <summary>
        /// 获取Sheet的单元格(x,y)对应的标签列关联字段信息（格式为[表名.字段名]），
        /// 当单元格对应字段名的标签不存后，返回空字符串
        /// </summary>
        /// <param name="x">输入单元格在行</param>
        /// <param name="y">输入单元格在列</param>
        /// <returns>记录内容的字符串</returns>
        string GetColDesign(int x, int y);
        /// <summary>
        /// 获取Sheet的单元格(x,y)对应的标签字段数学表达式公式信息（格式为[表名.字段名]运算符[表明.字段名]）
        /// 当单元格对应字段名的标签不存后，返回空字符串
        /// </summary>
        /// <param name="x">输入单元格在行</param>
        /// <param name="y">输入单元格在列</param>
        /// <returns>记录内容的字符串</returns>
         string GetFmlDesign(int x, int y);
        /// <summary>
        /// 获取所有列的标签字段信息
        /// </summary>
        /// <returns></returns>
        TagerStruct[] GetDesignCols();
        /// <summary>
        /// 获取所有公式的标签字段信息
        /// </summary>
        /// <returns></returns>
        TagerStruct[] GetDesignFmls();
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="DataID"></param>
        void New(string DataID);
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="DataID"></param>
        void Update(string DataID);
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="DataID"></param>
        void GetData(string DataID);
    }
}
