/*
 * What a template's Before/After events are told: the template, sheet and data row concerned and,
 * for saves, which save it is. A Before handler sets Handled to stop the template's own work.
 */
namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 第几次保存
    /// </summary>
    public enum EditTimes
    {
        First,
        Second,
        SecondESAVE
    }

    public class ReportArgs
    {
        public string TempleteID;

        public string SheetID;

        public string DataID;

        public EditTimes EditTime;

        public bool Handled;
    }
}
