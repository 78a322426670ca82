using System.Collections.Generic;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 将表设计器的定义，整理成规范化表结构数据
    /// </summary>
    public class NormTableStruct
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName = "";
        /// <summary>
        /// 主要字段
        /// </summary>
        public Dictionary<string, INormTager> Fields = new Dictionary<string, INormTager>();
        /// <summary>
        /// 描述字段
        /// </summary>
        public Dictionary<string, INormTager> FieldDescriptions = new Dictionary<string, INormTager>();
    }
}
