/*
 * A class with no members and no behaviour in this namespace.
 */
namespace Cyroto.Client.DOC.PersonnelManage
{
    public class PersonnelManagePlaceholder
    {
    }
}
