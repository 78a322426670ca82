/*
 * The auth model shared by the designers and the runtime: an auth unit is an actor (a user, role,
 * position or department code) with its type flag such as "@USER"; a column auth says whether the
 * current user may see and edit a column; UIType names the kind of screen an action belongs to.
 */
using System;

namespace Cyroto.Interfaces
{
    /// <summary>
    /// 权限单元
    /// </summary>
    [Serializable]
    public class AuthUnitStruct
    {
        /// <summary>
        /// 参与者类型标识
        /// </summary>
        public string ActorTypeFlag { get; set; }
        /// <summary>
        /// 参与者
        /// </summary>
        public string AuthActor { get; set; }
    }

    /// <summary>
    /// 列权限
    /// </summary>
    public class ColumnAuthType
    {
        public bool PermitSee;
        public bool PermitEdit;
    }

    /// <summary>
    /// 界面类型
    /// </summary>
    public enum UIType
    {
        BizUI,
        BizForm
    }
}
