/*
 * Sheet kinds whose int value FirstSave stores in SCDF; NULL (0) means unset.
 */
namespace Cyroto.Clinet.DOC.DesignSheetEx
{
    public enum PublicEnum : int
    {
        NULL = 0,
        PUBLIC = 1,
        PRIVATE = 2,
        PUBLICFILE = 3,
        PRIVATEFILE = 4,
    }
}
