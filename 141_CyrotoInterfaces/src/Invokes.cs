/*
 * A configured command of an input screen (before/after new, save, delete, or an item change):
 * what kind it is and the value it carries (an action flag, a business ID, a DLL or a formula).
 */
using System;

namespace Cyroto.Interfaces
{
    /// <summary>
    /// 执行类型
    /// </summary>
    public enum InvokeType
    {
        INVOKE_ACTION,
        INVOKE_BIZ,
        INVOKE_DLL,
        INVOKE_FORMULA
    }

    /// <summary>
    /// 执行程序
    /// </summary>
    [Serializable]
    public class Invokes
    {
        public InvokeType InvokeType;
        public string InvokeValue = "";
    }
}
