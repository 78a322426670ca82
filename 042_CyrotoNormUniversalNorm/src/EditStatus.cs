/*
 * Edit states None, Init, Reading and Editing, numbered 0 to 3.
 */
namespace Cyroto.Norm.UniversalNorm
{
    public enum EditStatus { None, Init, Reading, Editing }
}
