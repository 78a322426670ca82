/*
 * Sheet kinds whose int value the template saves store in SCDF; NULL (0) means unset.
 */
namespace Cyroto.Projects.RailwayCell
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
