/*
 * Sheet kinds whose int value the template saves store in SCDF; NULL (0) means unset. The
 * railway workbench (097) names the public and private kinds Public/Private for templates and
 * 工作流表单设计/私有表单设计 for sheets.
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
        Public = 1,
        Private = 2,
        工作流表单设计 = 1,
        私有表单设计 = 2,
    }
}
