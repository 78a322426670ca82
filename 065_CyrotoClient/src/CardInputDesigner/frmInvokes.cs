/*
 * Defines the action of a card hook (before/after new, save, delete, before/after modifying an
 * item): the same action editor as frmMenuDesign, with the description filled in because a hook
 * has none of its own. The caller reads ReturnInvokes after OK.
 */
namespace Cyroto.Client.CardInputDesigner
{
    /// <summary>
    /// 事件功能设计
    /// </summary>
    public class frmInvokes : frmMenuDesign
    {
        public frmInvokes()
        {
            this.Text = "事件设计器";
            this.ReturnDesc = "事件";
        }
    }
}
