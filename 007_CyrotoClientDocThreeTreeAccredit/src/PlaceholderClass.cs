/*
 * Declares an empty public class with no members.
 */
namespace Cyroto.Client.Doc.ThreeTreeAccredit
{
    public class PlaceholderClass
    {
    }
}
