/*
 * Keeps a report template on one spreadsheet sheet as seven sections, each with a 1-based start
 * row and a row count. clsReport gives the same sheet to every section and pushes filter
 * conditions down to all of them. It maps a sheet row to its section by testing the sections in a
 * fixed order, and relays each section's BeforeSetSuperValue event to its own subscribers. After a
 * section is shown, hidden or resized, RefreshFromRow restacks the start rows. SetCellValue fills
 * the report in three steps: it refreshes every visible section, then writes their cells, then
 * applies print settings. SheetTag adds tag lookups on top, most of them handed to DesignTager.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Diagnostics;
using System.Runtime.Serialization;
using Cyroto.Common.ContextCache;

using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;


namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 类名：clsReport
    /// 功能说明：用于报表模块中，对报表进行设置
    /// </summary>
    [Serializable]
    public class clsReport
    {
        /// <summary>
        /// Stays null until sheetRpt is assigned; the sheetRpt getter and everything reading the
        /// sheet throw NullReferenceException before that.
        /// </summary>
        private SheetView _sheet;
        private string _AddCondition = "";

        [XmlIgnore]
        public virtual SheetView sheetRpt
        {
            get
            {
                // Automatic calculation is switched off on every read, so it stays off even if
                // other code turned it back on.
                _sheet.AutoCalculation = false;//2008/05/08 增加 
                return _sheet;
            }
            set
            {

                // The default cell type becomes text before the sheet is stored, so cells without
                // their own type show raw text.
                value.DefaultStyle.CellType = new TextCellType();
                value.AutoCalculation = false;//2008/05/08 增加

                _sheet=value;

                //2008-01-15 增加 begin
                TableHeader.sheet = value;  
                TableFooter.sheet = value;
                PageHeader.sheet = value;
                PageFooter.sheet = value;
                Sum.sheet = value;
                Detail.sheet = value;
                Normal.sheet = value;
                // Every section now shares this sheet. The Normal area spans the whole sheet, so
                // its row count follows the sheet's row count; sheetRpt already returns the new
                // sheet at this point.
                _Normal.RowCount = sheetRpt.RowCount;
                //2008-01-15 增加 end
            }
        }
        //表头区
        public  rptItem _TableHeader;
        public virtual rptItem TableHeader
        {
            get
            {
                 // Removing before adding keeps exactly one subscription however often the getter
                 // is read. Without the removal, each read would add another copy and the event
                 // would fire once per read.
                 _TableHeader.BeforeSetSuperValue -= new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                _TableHeader.BeforeSetSuperValue += new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                return _TableHeader;
            }
            set { _TableHeader = value; }
        }
        //表尾区
        private rptItem _TableFooter;
        public virtual  rptItem TableFooter
        {
            get
            {
                 // Same one-subscription rule; the shared relay handler forwards this section's
                 // event too.
                 _TableFooter.BeforeSetSuperValue -= new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                _TableFooter.BeforeSetSuperValue += new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                return _TableFooter;
            }
            set { _TableFooter = value; }
        }
        //页头区
        private rptItem _PageHeader;
        public virtual  rptItem PageHeader
        {
            get
            {
                 // Same one-subscription rule, through the shared relay handler.
                 _PageHeader.BeforeSetSuperValue -= new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                _PageHeader.BeforeSetSuperValue += new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                return _PageHeader;
            }
            set { _PageHeader = value; }
        }
        //页尾区
        private rptItem _PageFooter;
        public virtual rptItem PageFooter
        {
            get
            {
                 // Same one-subscription rule, through the shared relay handler.
                 _PageFooter.BeforeSetSuperValue -= new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                _PageFooter.BeforeSetSuperValue += new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                return _PageFooter;
            }
            set { _PageFooter = value; }
        }
        //汇总区
        private rptItem _Sum;
        public virtual  rptItem Sum
        {
            get
            {
                 // Same one-subscription rule, through the shared relay handler.
                 _Sum.BeforeSetSuperValue -= new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                _Sum.BeforeSetSuperValue += new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                return _Sum;
            }
            set { _Sum = value; }
        }
        //明细区
        private rptItem _Detail;
        public virtual  rptItem Detail
        {
            get
            {
                 // Same one-subscription rule, through the shared relay handler.
                 _Detail.BeforeSetSuperValue -= new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                _Detail.BeforeSetSuperValue += new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                return _Detail;
            }
            set { _Detail = value; }
        }
        //普通区
        private rptItem _Normal;
        public virtual  rptItem Normal
        {
            get
            {
                 // Same one-subscription rule, through the shared relay handler.
                 _Normal.BeforeSetSuperValue -= new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                _Normal.BeforeSetSuperValue += new SuperValueEvent(_TableHeader_BeforeSetSuperValue);
                return _Normal;
            }
            set { _Normal = value; }
        }
        //当前所属区域
        public virtual rptItem CurrentItem
        {
            get
            {
                SheetView sht = sheetRpt;
                // The active cell index is 0-based; adding 1 matches the 1-based FromRow scheme.
                // For example, an active cell at index 4 gives iRow 5. A new report's sheet has no
                // rows and so no active cell: its active row index still counts.
                int iRow = sht.ActiveRowIndex + 1;
                // The test means FromRow <= iRow <= FromRow + count - 1. Sections are tried top to
                // bottom and the first match wins. For example, with a TableHeader at FromRow 1
                // holding 3 rows, iRow 5 falls through to the next section.
                if (iRow > TableHeader.FromRow - 1 && iRow < TableHeader.FromRow + TableHeader.GetRowCount())
                {
                    return TableHeader;
                }
                else if (iRow > PageHeader.FromRow - 1 && iRow < PageHeader.FromRow + PageHeader.GetRowCount())
                {
                    return PageHeader;
                }
                else if (iRow > Sum.FromRow - 1 && iRow < Sum.FromRow + Sum.GetRowCount())
                {
                    return Sum;
                }
                else if (iRow > Detail.FromRow - 1 && iRow < Detail.FromRow + Detail.GetRowCount())
                {
                    return Detail;
                }
                else if (iRow > PageFooter.FromRow - 1 && iRow < PageFooter.FromRow + PageFooter.GetRowCount())
                {
                    return PageFooter;
                }
                else if (iRow > TableFooter.FromRow - 1 && iRow < TableFooter.FromRow + TableFooter.GetRowCount())
                {
                    return TableFooter;
                }
                else
                {
                    // Normal is the fallback for a row inside no other section.
                    return Normal;
                }
            }
        }
        //整体过滤条件
        private string _WholeCondition;
        public string WholeCondition
        {
            get { return _WholeCondition; }
            set
            {
                // Writes the backing fields directly, so all seven sections receive the same whole
                // condition without running the getters' event wiring.
                _WholeCondition = value;
                _TableHeader.WholeCondition = value;
                _PageHeader.WholeCondition = value;
                _Sum.WholeCondition = value;
                _Detail.WholeCondition = value;
                _PageFooter.WholeCondition = value;
                _TableFooter.WholeCondition = value;
                _Normal.WholeCondition = value;
            }
        }
        //整体过滤条件 格式为xml，保存设计参数 2007-01-16 增加
        private string _WholeConditionXml;
        public string WholeConditionXml
        {
            get { return _WholeConditionXml; }
            set { _WholeConditionXml = value; }
        }
        //运行时过滤条件
        private string _RunTimeCondition;
        public string RunTimeCondition
        {
            get { return _RunTimeCondition; }
            set
            {
                // Copies the run-time condition to all seven sections; SetCellValue clears it
                // again after each fill.
                _RunTimeCondition = value;
                _TableHeader.RunTimeCondition = value;
                _PageHeader.RunTimeCondition = value;
                _Sum.RunTimeCondition = value;
                _Detail.RunTimeCondition = value;
                _PageFooter.RunTimeCondition = value;
                _TableFooter.RunTimeCondition = value;
                _Normal.RunTimeCondition = value;
            }
        }
        

        //附加条件
        public string AddCondition
        {
            get { return _AddCondition; }
            set { _AddCondition = value; }
        }

        #region 构造函数

        public clsReport()
        {
            // Creates the sections but no sheet; sheetRpt must be assigned before CurrentItem or
            // any method that touches the sheet is used.
            _TableHeader = new rptItem(ItemStyle.TableHeader);
            _TableFooter = new rptItem(ItemStyle.TableFooter);
            _PageHeader = new rptItem(ItemStyle.PageHeader);
            _PageFooter = new rptItem(ItemStyle.PageFooter);
            _Sum = new rptItem(ItemStyle.Sum);
            _Detail = new rptItem(ItemStyle.Detail);
            _Normal = new rptItem(ItemStyle.Normal);
        }

        private void _TableHeader_BeforeSetSuperValue(object sender, ref AlarmEventArgs e)
        {
            // Forwards any section's event as this report's own, so subscribers see the report as
            // sender, not the section. Because e is passed by ref, changes made by subscribers
            // reach the section.
            OnBeforeSetSuperValue(ref e);
        }

        #endregion

        #region Method
        //获取当前行对应区域
        public rptItem GetCurrentItem(int CurRow)
        {

            try
            {
                // Same range test as CurrentItem, but CurRow is taken as already 1-based, with no
                // +1. Any exception is shown in a message box and null is returned.
                int iRow = CurRow; 
                if (iRow > TableHeader.FromRow - 1 && iRow < TableHeader.FromRow + TableHeader.GetRowCount())
                {
                    return TableHeader;
                }
                else if (iRow > PageHeader.FromRow - 1 && iRow < PageHeader.FromRow + PageHeader.GetRowCount())
                {
                    return PageHeader;
                }
                else if (iRow > Sum.FromRow - 1 && iRow < Sum.FromRow + Sum.GetRowCount())
                {
                    return Sum;
                }
                else if (iRow > Detail.FromRow - 1 && iRow < Detail.FromRow + Detail.GetRowCount())
                {
                    return Detail;
                }
                else if (iRow > PageFooter.FromRow - 1 && iRow < PageFooter.FromRow + PageFooter.GetRowCount())
                {
                    return PageFooter;
                }
                else if (iRow > TableFooter.FromRow - 1 && iRow < TableFooter.FromRow + TableFooter.GetRowCount())
                {
                    return TableFooter;
                }
                else
                {
                    return Normal;
                }
            }
            catch (Exception ae)
            {
                MessageBox.Show(ae.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        //增加或删除行
        public void CalItemRow(rptItem in_Item ,   bool bIncreament ,  int in_count)
        {
            // Insertion asks the section to add in_count rows at the active row.
            if (bIncreament )
            {
                in_Item.IncreamentRow(this.sheetRpt.ActiveRowIndex ,in_count, 1);
            }
            else
            {
                // A section never shrinks below one row. Otherwise the section's count drops
                // first, then in_count sheet rows are removed starting at the active row. Start
                // rows of later sections are not restacked here; RefreshFromRow does that.
                if (in_Item.RowCount ==1) return ;
              
                in_Item.DeleteRow(in_count);
                this.sheetRpt.RemoveRows(this.sheetRpt.ActiveCell.Row.Index, in_count);
                  
            }
        }

        //显示或隐藏区域
        public void SetItemVisible(rptItem in_Item )
        {
            // bVal is always the opposite of Visible, so the check always passes and each call
            // toggles the section.
            bool bVal = !in_Item.Visible;
            if (in_Item.Visible != bVal)
            {
                if (bVal)
                {  
                    // When showing, the flag is set and start rows restacked before ShowItem, so
                    // the section appears at its new position.
                    in_Item.Visible = true;
                    RefreshFromRow();
                    in_Item.ShowItem(true);
                }
                else
                {
                    // When hiding, ShowItem(false) runs while FromRow still points at the
                    // section's rows; only then are the flag cleared and start rows restacked.
                    in_Item.ShowItem(false);
                    in_Item.Visible = false;
                    RefreshFromRow();
                }
            }
        }

        //刷新各区域起始行，起始行发生改变时需刷新
        public void RefreshFromRow()
        {
            // Sections stack in the order TableHeader, PageHeader, Sum, Detail, PageFooter,
            // TableFooter, and hidden ones get FromRow 0. Each visible section starts one row
            // after the combined counts above it. For example, TableHeader 2 rows, PageHeader 1,
            // Sum 3: Sum starts at 4 and Detail at 2+1+3+1 = 7.
            if (!_TableHeader.Visible)
                _TableHeader.FromRow = 0;
            else
                _TableHeader.FromRow = 1;

            if (!_PageHeader.Visible)
                _PageHeader.FromRow = 0;
            else
                _PageHeader.FromRow = _TableHeader.GetRowCount() + 1;

            if (!_Sum.Visible)
                _Sum.FromRow = 0;
            else
                _Sum.FromRow = _TableHeader.GetRowCount() + _PageHeader.GetRowCount() + 1;

            if (!_Detail.Visible)
                _Detail.FromRow = 0;
            else
                _Detail.FromRow = _TableHeader.GetRowCount() + _PageHeader.GetRowCount() + _Sum.GetRowCount() + 1;

            if (!_PageFooter.Visible)
                _PageFooter.FromRow = 0;
            else
                _PageFooter.FromRow = _TableHeader.GetRowCount() + _PageHeader.GetRowCount() + _Sum.GetRowCount() + _Detail.GetRowCount() + 1;

            if (!_TableFooter.Visible)
                _TableFooter.FromRow = 0;
            else
                _TableFooter.FromRow = _TableHeader.GetRowCount() + _PageHeader.GetRowCount() + _Sum.GetRowCount() + _Detail.GetRowCount() + _PageFooter.GetRowCount() + 1;

            // Normal starts at row 1 and overlaps the other sections; the row lookups pick it only
            // when no other section matches.
            if (!_Normal.Visible)
                _Normal.FromRow = 0;
            else
                _Normal.FromRow = 1;
        }

        //设置整体过滤条件
        public void SetWholeCondition()
        {
            // The dialog opens with the current XML and text. On OK both are replaced; the setter
            // pushes the text to every section, but only the section under the active cell is
            // refreshed. Cancel changes nothing.
            Cyroto.Client.BizUI.TreeListEdit.SelectDialog slect = new Cyroto.Client.BizUI.TreeListEdit.SelectDialog();

            slect.ConditionXML = _WholeConditionXml;
            slect.ConditonStr = WholeCondition;
            slect.ShowDialog();
            if (slect.DialogResult == DialogResult.OK)
            {
                WholeCondition = slect.ConditonStr;
                _WholeConditionXml = slect.ConditionXML; //增加XML格式语句 
                CurrentItem.Refresh();
            }
            slect.Dispose();
        }
        //去除整体过滤条件
        public void DelWholeCondition()
        {
            // Blanks the whole condition in every section through the setter; only the active
            // section is refreshed.
            WholeCondition = "";
            _WholeConditionXml = "";
            CurrentItem.Refresh();
        }
        //设置运行时条件
        public void SetRunTimeCondition()
        {
            // Unlike SetWholeCondition, the dialog opens empty. On OK, its text becomes both the
            // run-time condition and the additional condition.
            Cyroto.Client.BizUI.TreeListEdit.SelectDialog slect = new Cyroto.Client.BizUI.TreeListEdit.SelectDialog();

            slect.ShowDialog();
            if (slect.DialogResult == DialogResult.OK)
            {
                RunTimeCondition = slect.ConditonStr;
                AddCondition = slect.ConditonStr;
            }
            slect.Dispose();
        }

        public void SetRunTimeCondition(string in_con)
        {
            // Sets both values from a string without a dialog.
            RunTimeCondition = in_con;
            AddCondition = in_con;
        }

        //获取整体过滤条件
        public string GetWholeCondition()
        {
            return WholeCondition;
        }

        //获取运行时条件
        public string GetRunTimeCondition()
        {
            return RunTimeCondition;
        }

        //清除全部Item
        public bool ClearAllAction()
        {
            // Stops at the first section that fails, so sections above it stay cleared and those
            // below keep their content.
            if (!TableHeader.ClearAllAction()) return false;
            if (!PageHeader.ClearAllAction()) return false;
            if (!Sum.ClearAllAction()) return false;
            if (!Detail.ClearAllAction()) return false;
            if (!PageFooter.ClearAllAction()) return false;
            if (!TableFooter.ClearAllAction()) return false;
            if (!Normal.ClearAllAction()) return false;

            return true;
        }

        private string GetPageFooter()
        {
            // Joins the text of every footer cell row by row, left to right, with no separators,
            // then sets each footer row's height to 0 so it shows only as the print footer. For
            // example, FromRow 10 with 2 rows reads 0-based sheet rows 9 and 10.
            if (PageFooter.Visible)
            {
                string pf = "";
                for (int i = 0; i < PageFooter.GetRowCount(); i++)
                {
                    for (int j = 0; j < sheetRpt.Columns.Count; j++)
                    {
                        pf += sheetRpt.Cells[i + PageFooter.FromRow - 1, j].Text;
                    }
                    //隐藏PageFooter区
                    sheetRpt.Rows[i + PageFooter.FromRow - 1].Height = 0;
                }

                return pf;
            }
            else return "";
        }

        //设置打印信息
        private void SetPrintInfo()
        {
            // The page header rows repeat on every printed page. The repeat bounds are 0-based, so
            // FromRow 3 with 2 rows gives start 2 and end 3.
            if (PageHeader.Visible)
            {
                sheetRpt.PrintInfo.BestFitCols = true;
                sheetRpt.PrintInfo.BestFitRows = true;
                sheetRpt.PrintInfo.RepeatRowStart = PageHeader.FromRow - 1;
                sheetRpt.PrintInfo.RepeatRowEnd = PageHeader.FromRow + PageHeader.GetRowCount() - 2;
            }

            if (PageFooter.Visible)
                sheetRpt.PrintInfo.Footer = GetPageFooter();

        }

        //检查数据关联关系
        public bool CheckRelation()
        {
            // Checks every visible section, plus Normal always; Sum also checks its conditions.
            // The first exception is shown and false is returned, skipping the sections after it.
            try
            {
                //检查报表区关系
                if(TableHeader.Visible)        TableHeader.CheckRelation();
                if (PageHeader.Visible) PageHeader.CheckRelation();

                if (Sum.Visible)
                {
                    Sum.CheckRelation();
                    Sum.CheckConditionRelation();
                }

                if (Detail.Visible) Detail.CheckRelation();
                if (PageFooter.Visible) PageFooter.CheckRelation();
                if (TableFooter.Visible) TableFooter.CheckRelation();
                Normal.CheckRelation();
            }
            catch (Exception ae)
            {
                MessageBox.Show(ae.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        //设置单元格数据
        public bool SetCellValue()
        {
            // The progress indicator is reset to 0 with a maximum of 500 before the fill starts.
            Cyroto.Client.BizUI.CellDialogs.ElriRo.clsProgress.MaxValue = 500;
            Cyroto.Client.BizUI.CellDialogs.ElriRo.clsProgress.value = 0;
            try
            {
                // Every visible section is refreshed before any section writes cells. Normal is
                // always refreshed and filled, even though it has a Visible flag.
                Cyroto.Client.BizUI.CellDialogs.ElriRo.clsProgress.AutoIncreatement() ;
                //初始化报表区数据
                if (TableHeader.Visible)   TableHeader.Refresh();
                if(TableFooter.Visible)    TableFooter.Refresh();
                if (PageHeader.Visible)    PageHeader.Refresh();
                if(PageFooter.Visible)     PageFooter.Refresh();
                if (Sum.Visible)           Sum.Refresh();
                if (Detail.Visible) Detail.Refresh();

                Normal.Refresh();

                //设置报表区单元格数据
                if (TableHeader.Visible) TableHeader.SetCellValue();
                if(TableFooter.Visible)   TableFooter.SetCellValue();
                if (PageHeader.Visible)  PageHeader.SetCellValue();           
                if(PageFooter.Visible)   PageFooter.SetCellValue();
                if (Sum.Visible)         Sum.SetCellValue();
                // After Detail is filled, RefreshFromRow restacks start rows; SetPrintInfo below
                // reads the page header and footer positions from that result.
                if (Detail.Visible)
                {
                    Detail.SetCellValue();
                    RefreshFromRow();
                }
                Normal.SetCellValue();
                // The run-time condition is cleared in every section after one fill, so the next
                // fill runs without it unless it is set again; AddCondition keeps its value.
                RunTimeCondition = "";

                SetPrintInfo();
                Cyroto.Client.BizUI.CellDialogs.ElriRo.clsProgress.Quit();
            }
            catch (Exception ae)
            {
                // On failure the progress indicator is closed as well, and false is returned.
                MessageBox.Show(ae.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Cyroto.Client.BizUI.CellDialogs.ElriRo.clsProgress.Quit();
                return false;
            }
            return true;
        }

        #endregion

        #region 为增加字段，在报表中相应的增加列
        /// <summary>
        /// Visible sections and Normal shift their own column data first; the sheet receives the
        /// new columns last. Errors are only shown in a message box, so the caller cannot tell that
        /// the insertion failed.
        /// </summary>
        public void InsertCol(int FromCol,int ColCount)
        {
            try
            {
                if (TableHeader.Visible) TableHeader.InsertCol(FromCol, ColCount);
                if (TableFooter.Visible) TableFooter.InsertCol(FromCol, ColCount);

                if (PageHeader.Visible) PageHeader.InsertCol(FromCol, ColCount);
                if (PageFooter.Visible) PageFooter.InsertCol(FromCol, ColCount);

                if (Sum.Visible) Sum.InsertCol(FromCol, ColCount);
                if (Detail.Visible) Detail.InsertCol(FromCol, ColCount);
                Normal.InsertCol(FromCol, ColCount);

                this.sheetRpt.AddColumns(FromCol, ColCount);
            }
            catch (Exception ae)
            {
                MessageBox.Show(ae.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Mirror of InsertCol: sections first, then the sheet's columns are removed; errors are
        /// only shown in a message box.
        /// </summary>
        public void RemoveCol(int FromCol, int ColCount)
        {
            try
            {
                if (TableHeader.Visible) TableHeader.RemoveCol(FromCol, ColCount);
                if (TableFooter.Visible) TableFooter.RemoveCol(FromCol, ColCount);

                if (PageHeader.Visible) PageHeader.RemoveCol(FromCol, ColCount);
                if (PageFooter.Visible) PageFooter.RemoveCol(FromCol, ColCount);

                if (Sum.Visible) Sum.RemoveCol(FromCol, ColCount);
                if (Detail.Visible) Detail.RemoveCol(FromCol, ColCount);
                Normal.RemoveCol(FromCol, ColCount);

                this.sheetRpt.RemoveColumns(FromCol,ColCount);
            }
            catch (Exception ae)
            {
                MessageBox.Show(ae.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 事件
        protected virtual void OnBeforeSetSuperValue(ref  AlarmEventArgs e)
        {
            // Raised only when there are subscribers; e is passed by ref, so their changes flow
            // back to the caller.
            if (BeforeSetSuperValue != null)
            {
                BeforeSetSuperValue(this, ref e);
            }
        }
        /// <summary>
        /// Raised for any section's BeforeSetSuperValue through the relay handler.
        /// </summary>
        public event SuperValueEvent BeforeSetSuperValue;

        #endregion
    }

    // 
    // 报表标记的编码、解码（ITager 接口的实现）
    //    一个 SheetView -> 一个 clsReport
    [Serializable]
    public class SheetTag : clsReport , ITager 
    {
        // 标记信息 ： 每个标签都有一个ID 指示
        public string ID; 

      /// <summary>
       /// 调试报表
      /// </summary>
        public void TempDebug()
        {
            // Runs the debug step on visible sections, and on Normal always.
            if (TableHeader.Visible)   TableHeader.TempDebug();
            if (PageHeader.Visible)    PageHeader.TempDebug();
            if (Sum.Visible)           Sum.TempDebug();
            if (Detail.Visible)        Detail.TempDebug();
            if (PageFooter.Visible)    PageFooter.TempDebug();
            if (TableFooter.Visible)   TableFooter.TempDebug();
            Normal.TempDebug();
        }

        /// <summary>
        /// Leaves the sheet unset; sheetRpt must be assigned before use.
        /// </summary>
        public SheetTag()
        {
        }
        public SheetTag(SheetView in_sheet)
        {
            // Goes through the sheetRpt setter, so every section gets this sheet and the text
            // default style.
            sheetRpt = in_sheet;
        }
        
        /// <summary>
        /// Reads nothing from info; the base constructor still creates empty sections.
        /// </summary>
        protected SheetTag(SerializationInfo info, StreamingContext context)
        {
        }


        //
        // 对 ITager接口的实现
        // 解码当前设定的区域

        public void Deserialize(string XmlContent)
        {
            // The content is parsed by a new DesignTager, which is not stored on this object.
            DesignTager d = new DesignTager();

            d.Deserialize(XmlContent);
        }

        //
        // 获取指定的表达
        public TagerStruct GetTager(int X, int Y, string TypeFlag)
        {
            // An empty TagerStruct is returned on every failed path: no section found, another
            // type flag, no matching row, or an exception.
            TagerStruct tager;
            tager = new TagerStruct();

            try
            {
                rptItem ritem;
                ritem = GetCurrentItem(Y);
                if (null == ritem) return tager;

                // Only the @TBLCOL and @PKEY tag types are looked up.
                if (TypeFlag != "@TBLCOL" && TypeFlag != "@PKEY") return tager;

                int tempRRow;
                tempRRow = ritem.GetRRow(Y);
                DataRow[] rls;
                // A DataTable.Select filter compares the values as strings, with X as the column
                // index and the row taken relative to the section. For example, X 3, relative row 2
                // and @PKEY give CalType='@PKEY' and RColIndex='3' and RRowIndex='2'. If several
                // rows match, the first is used.
                rls = ritem.ColumnCollection.Select("CalType='" + TypeFlag + 
                    "' and RColIndex='" + X.ToString() + "' and RRowIndex='" + tempRRow.ToString() + "' ");

                if (rls.Length < 1) return tager;

                tager.X =X;
                tager.Y =Y;
                tager.TypeFlag =TypeFlag;
                tager.Content =  rls[0]["ColName"].ToString() ;

                return tager;
            }
            catch (Exception ae)
            {
                MessageBox.Show(ae.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return tager;
            }

        }
        //
        // 获取当前对应报表中的标签
        public TagerStruct[] GetTagers()
        {
            DesignTager d = new DesignTager();
            return d.GetTagers();
        }
        //
        //
        // 获取当前制定类型的标签
        public TagerStruct[] GetTagers(string TypeFlag)
        {
            try
            {
                // Any other type flag gives an empty array, not null.
                if (TypeFlag != "@TBLCOL" && TypeFlag != "@PKEY")
                {
                    TagerStruct[] rtn_v;
                    rtn_v = new TagerStruct[0];
                    return rtn_v;
                }

                // Searches only the section under the active cell, not the whole report.
                DataRow[] rls = CurrentItem.ColumnCollection.Select("CalType='" + TypeFlag + "'");
                if (rls.Length < 1) return new TagerStruct[0];

                TagerStruct[] ret = new TagerStruct[rls.Length];
                for (int i = 0; i < rls.Length; i ++) 
                {
                    // Built from ColIndex and RowIndex, not the R-prefixed columns used by
                    // GetTager; a value that cannot be converted to int lands in the catch.
                    TagerStruct temp = new TagerStruct(Convert.ToInt32( rls[i]["ColIndex"]),
                                                            Convert.ToInt32(rls[i]["RowIndex"])
                                                            , TypeFlag,rls[i]["ColName"].ToString()
                                                             );

                    ret[i] = temp;
                }

                return ret ;
            }
            catch (Exception ae)
            {
                MessageBox.Show(ae.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return new TagerStruct[0];
            }
        }
        public TagerStruct[] GetTagers(int X, int Y)
        {
            DesignTager d = new DesignTager();

            return d.GetTagers(X, Y);
        }


        //
        // 是否有当前配置的表达
        public bool HaveTager(int X, int Y)
        {
            DesignTager d = new DesignTager();

            return d.HaveTager(X, Y);
        }

        public bool HaveTager(int X, int Y, string TypeFlag)
        {
            DesignTager d = new DesignTager();

            return d.HaveTager(X, Y, TypeFlag);
        }
        //
        //移除当前对象配置标识
        public void RemoveTager(int X, int Y, string TypeFlag)
        {
            DesignTager d = new DesignTager();
            d.RemoveTager(X, Y, TypeFlag);
        }

        public void RemoveTagers()
        {
            DesignTager d = new DesignTager();

            d.RemoveTagers();
        }
        public void RemoveTagers(string TypeFlag)
        {
            DesignTager d = new DesignTager();

            d.RemoveTagers(TypeFlag);
        }
        public void RemoveTagers(int X, int Y)
        {
            DesignTager d = new DesignTager();

            d.RemoveTagers(X, Y);
        }

        //序列化
        // 获取设置中产生的V1.0 版本的XML描述
        public string Serialize()
        {
            DesignTager d = new DesignTager();

            return d.Serialize();

        }
        //
        // 设置上下文中的配置
        public void SetTager(TagerStruct Tager)
        {
            DesignTager d = new DesignTager();
            d.SetTager(Tager);
        }

        private string DumpException(System.Exception ex)
        {
            string sz;

            // Combines the outer exception's details with those of its first inner exception only.
            sz =    WriteExceptionInfo(ex);

            if (null != ex.InnerException)
            {
                sz = sz + "\nInnerException\n" + WriteExceptionInfo(ex.InnerException);
                ex = ex.InnerException;
            }

            return sz;
        }

        private string WriteExceptionInfo(System.Exception ex)
        {
            string str;

           // Message, exception type, source, stack trace and failing method name, each on its own
           // line.
           str = ex.Message+
                "\n"+
              ex.GetType().FullName+
              "\n" +
              ex.Source+
              "\n" +
              ex.StackTrace+
              "\n" +
              ex.TargetSite.Name  ;

              return str;
        }
    }

    /// <summary>
    /// Adds nothing to clsReport; it exists as a separate serializable type.
    /// </summary>
    [Serializable]
    public class CellTag : clsReport
    {
        public CellTag()
        {
        }
    }

}
