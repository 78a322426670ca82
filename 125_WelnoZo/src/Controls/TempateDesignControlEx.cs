/*
 * Extends the base template designer so its cell is a CellControlEx and a stored report heading is
 * pushed into that cell when set non-empty and again after each sheet double-click.
 */
using System;
using Cyroto.Client.BizUI;
using System.Windows.Forms;

namespace WelnoZo.Controls
{
    public class TempateDesignControlEx : Cyroto.Projects.RailWay.TempateDesignControl
    {
        private CellControlEx _Cell;
        private string _ReportHeader;
        public CellControlEx Cell{
            get { return _Cell; }
        }
        /// <summary>
        /// Cell stays null until LoadControl runs, so a non-empty header set earlier throws; an
        /// empty header is stored but never sent to Cell.
        /// </summary>
        public string ReportHeader {
            get { return _ReportHeader; }
            set {
                _ReportHeader = value;
                if(!string.IsNullOrEmpty(value)){
                    Cell.ReportHeader = value;
                }
            }
        }
        public TempateDesignControlEx():base()
        {
        }

        protected override void LoadControl()
        {
            try
            {
                _Cell = new CellControlEx();
                base.LoadControl(_Cell);
                // The base class keeps its own _Cell field, so both layers work on the same
                // instance.
                base._Cell = _Cell;
            }
            catch (Exception err) { MessageEx.WaringMsg(err.Message); }
        }

        protected override void LeftSheetTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            base.LeftSheetTree_NodeMouseDoubleClick(sender, e);
            // Re-assigning the stored header after the base handler runs pushes it into Cell
            // again, unless it is empty.
            ReportHeader = ReportHeader;
        }
    }
}
