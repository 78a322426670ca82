// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread): the event
// arguments of a cell's text tip and of a selection about to change, which the report cell control
// (Cyroto.Client.Report.rptCellControl) names in its handlers.
using System;

namespace FarPoint.Win.Spread
{
    /// <summary>Asks for the text tip of the cell under the mouse.</summary>
    public partial class TextTipFetchEventArgs : EventArgs
    {
    }

    /// <summary>The selection of a sheet is about to change.</summary>
    public partial class SelectionChangingEventArgs : EventArgs
    {
    }
}
