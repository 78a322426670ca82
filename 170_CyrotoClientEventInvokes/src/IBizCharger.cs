/*
 * Marks what Agent.CallBiz hands back for a business that was opened and now takes charge of its
 * own window: the start page counts such a result as success.
 */
namespace Cyroto.Client.EventInvokes
{
    /// <summary>
    /// 业务承载者
    /// </summary>
    public interface IBizCharger
    {
    }
}
