using Cyroto.Interfaces;
using Cyroto.Common.Encoder;
using Cyroto.Client.InputItems;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 归一化控件的接口，通过实现这个接口能够创建符合归一化标准的自定义用户控件
    /// </summary>
    public interface INormTager : IRPTTager
    {
        /// <summary>
        /// 表名
        /// </summary>
        string TABLENAME { get; set; }
        /// <summary>
        /// 标识
        /// </summary>
        string ID { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        string CODE { get; set; }
        /// <summary>
        /// 列名
        /// </summary>
        string COLNAME { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        string COLTYPE { get; set; }
        /// <summary>
        /// 显示类型
        /// </summary>
        string DISPTYPE { get; set; }
        /// <summary>
        /// 长度
        /// </summary>
        int COLLENGHT { get; set; }
        /// <summary>
        /// 小数位数
        /// </summary>
        int DECIMALLEN { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        string DESCRIPTION { get; set; }
        /// <summary>
        /// 是否可空
        /// </summary>
        string NULLABLE { get; set; }
        /// <summary>
        /// 是否可修改
        /// </summary>
        string OPENTYPE { get; set; }
        /// <summary>
        /// 范例
        /// </summary>
        string DEMOS { get; set; }
        /// <summary>
        /// 是否可见
        /// </summary>
        int CANBIZSEE { get; set; }
        /// <summary>
        /// 是否可编辑
        /// </summary>
        int CANBIZEDIT { get; set; }
        /// <summary>
        /// 是否显示标题
        /// </summary>
        int HAVEHEADER { get; set; }
        /// <summary>
        /// 是否显示数据区域
        /// </summary>
        int HAVEDATAZONE { get; set; }
        /// <summary>
        /// 取值公式
        /// </summary>
        string CODEFML { get; set; }
        /// <summary>
        /// 计算公式
        /// </summary>
        string COMPUTEFML { get; set; }
        /// <summary>
        /// 校验公式
        /// </summary>
        string VERIFYFML { get; set; }
        /// <summary>
        /// 参照公式
        /// </summary>
        string REFFML { get; set; }
        /// <summary>
        /// 表头行位置
        /// </summary>
        int COLORDER { get; set; }
    }
}
