using System;
using System.Collections.Generic;

namespace PelraTec
{
    /// <summary>
    /// Init takes FieldType values, which carry type and digits, while the FieldDictionary property
    /// holds only the Type.
    /// </summary>
    public interface IERPFormular
    {
        /// <summary>
        /// 代码中的字典
        /// </summary>
        Dictionary<string, Type> FieldDictionary { get; set; }
        /// <summary>
        /// 描述到字段名称的字典
        /// </summary>
        Dictionary<string, string> KeyDictionary { get; set; }

        string ReturnValue { get; set; }

        /// <summary>
        /// 翻译公式
        /// </summary>
        /// <returns></returns>
        string Translate();
        /// <summary>
        /// 创建树
        /// </summary>
        void CreateWordsTree();
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="KeyDictionary"></param>
        /// <param name="FieldDictionary"></param>
        void Init(Dictionary<string, string> KeyDictionary, Dictionary<string, FieldType> FieldDictionary);

    }
}
