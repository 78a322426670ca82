/*
 * Defines the section kinds a report item can have, their display labels, and a delegate for value
 * events whose arguments handlers may replace.
 */
using System;
using System.Windows.Forms;


namespace Cyroto.Client.BizUI
{
    [Serializable]
    public enum ItemStyle
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named member.
        /// </summary>
        TableHeader = 1,
        PageHeader = 2,
        Sum = 3,
        Detail = 4,
        PageFooter = 5,
        TableFooter = 6,
        Normal = 7, 
    }

    [Serializable]
    public struct Note
    {
        public const string TableHeader = "表头";
        public const string TableFooter = "表尾";
        public const string PageHeader = "页头";
        public const string PageFooter = "页尾";
        public const string Sum = "统计";
        public const string Detail = "明细";
    }

    [Serializable]
    public delegate void SuperValueEvent(object sender, ref AlarmEventArgs e);

}
