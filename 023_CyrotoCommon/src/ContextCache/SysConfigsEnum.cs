/*
 * Lists the system configuration option names as enum members. Their numeric values follow
 * declaration order starting at 0, so inserting or reordering members changes the number of every
 * member after it.
 */
namespace Cyroto.Common.ContextCache
{
    /// <summary>
    /// 系统配置项
    /// </summary>
    public enum SysConfigsEnum
    {
        APPFLAG,
        SECUTYTYPE,
        HAVEAD,
        TRYDAYS,
        NEEDREG,
        HAVEREG,
        MASHINECODE,
        REGCODE,
        REGDATE,
        REGDAYS,
        FIRSTDAY,
        REGMAN,
        REGDEP,
        REGADD,
        REGPHONE,
        REGMPHONE,
        REGPOST,
        REGDADD,
        REGDEMAIL,
        REGQQ,
        REGMSN,
        REGMPAGE,
        VERTYPE,
        VERSION,
        OURAD,
        OURUPDATEADD,
        OURREGADD,
        OURACTIVEADD,
        OURMAIL,
        OURPHONE,
        OURQQ,
        OURMSN,
        OURFM,
        HAVEMSG,
        AUTODOWN,
        MONEYUSER,
        MONEYCOUNT
    }
}
