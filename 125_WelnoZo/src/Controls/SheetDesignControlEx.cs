/*
 * Extends the base sheet designer so its cell is a CellControlEx, into which a report heading is
 * pushed when set non-empty, as TempateDesignControlEx does for templates.
 */
using System;

namespace WelnoZo.Controls
{
    public class SheetDesignControlEx : Cyroto.Projects.RailWay.SheetDesignControl
    {
        private CellControlEx _CellEx;
        private string _ReportHeader;

        public string ReportHeader
        {
            get { return _ReportHeader; }
            set
            {
                _ReportHeader = value;
                if (!string.IsNullOrEmpty(value))
                {
                    _CellEx.ReportHeader = value;
                }
            }
        }

        protected override void LoadControl()
        {
            try
            {
                _CellEx = new CellControlEx();
                base._Cell = _CellEx;
                base.LoadControl(_CellEx);
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }
    }
}
