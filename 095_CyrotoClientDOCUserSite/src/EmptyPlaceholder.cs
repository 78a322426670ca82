/*
 * Declares an empty public class with no members in this namespace.
 */
namespace Cyroto.Client.DOC.UserSite
{
    public class EmptyPlaceholder
    {
    }
}
