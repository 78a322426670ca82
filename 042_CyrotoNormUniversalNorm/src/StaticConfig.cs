/*
 * The licence check the column designer runs before its formula editors: the session's licence
 * state (read at login from the system settings) must be in force. A product that needs no
 * activation passes; an activated one passes within REGDAYS (365 when unset) of REGDATE; any other
 * passes within TRYDAYS (60 when unset) of FIRSTDAY, the same periods the start applies. Past them
 * the user is told and the program ends.
 */
using System;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using static Cyroto.Common.ContextCache.ClientLoginInfos;

/// <summary>
/// 授权检查
/// </summary>
public static class StaticConfig
{
    public static void CheckFinished()
    {
        if (ClientLoginInfo.NEEDREG == "-1") return;
        bool reg = ClientLoginInfo.HAVEREG == "1";
        DateTime from;
        if (DateTime.TryParse(reg ? ClientLoginInfo.REGDATE : ClientLoginInfo.FIRSTDAY, out from))
        {
            int days;
            if (!int.TryParse(reg ? ClientLoginInfo.REGDAYS : ClientLoginInfo.TRYDAYS, out days)) days = reg ? 365 : 60;
            if ((DateTime.Today - from).Days <= days) return;
        }
        MessageBoxs.ShowWarningMessage(reg ? "激活已过期，请重新激活后使用。" : "试用期已结束，请激活后使用。");
        Application.Exit();
    }
}
