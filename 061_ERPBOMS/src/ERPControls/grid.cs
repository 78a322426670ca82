/*
 * Binds the first table of a DataSet to a grid view, labels each column and gives it an editor
 * from BizCommon metadata, and saves edits through remote services. SetValues binds the data and
 * calls SetGridEditor, which ends in BestFitCols to apply hidden widths and read-only rules. New,
 * SaveNew, SaveUpdate and DeleteData share GridData, TableName, IsSaved and NowEditState, and each
 * commits the active cell through EndCellEdit before reading rows. SaveUpdate sends only changed
 * rows, then writes picture and large binary values in chunks through SaveBigDataValue.
 * DataBeforeAdd and DataBeforeDelete let subscribers cancel by setting Handled, and DataAdded
 * reports a finished addition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Split;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUI.TreeListEdit.Dialogs;
using Cyroto.Client.BizUIS;

namespace ERPBOMS.ERPControls
{
    public partial class grid : UserControl
    {

        //表名
        public string TableName = "";

        //数据集
        public DataSet GridData = null;
        //设置当前编辑状态
        private EditState _NowEditState = EditState.iNone;
        /// <summary>
        /// When true, BestFitCols makes every column read-only and SaveUpdate returns without
        /// sending anything.
        /// </summary>
        private bool ReadOnlyMode = false;

        public grid()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Being virtual, a subclass can override it and see each change made by New, InitData and
        /// SaveNew.
        /// </summary>
        public virtual EditState NowEditState
        {
            get
            {
                return _NowEditState;
            }
            set
            {
                _NowEditState = value;
            }
        }
        //全部保存标记
        public bool IsSaved = true;
        /// <summary>
        /// 添加新行的代理
        /// </summary>
        public delegate void DataBeforeAddHandler(object sender, DataArgs args);
        /// <summary>
        /// 行添加完成
        /// </summary>
        public delegate void DataAddedHandler(object sender, DataArgs args);
        /// <summary>
        /// 删除行的代理代理
        /// </summary>
        public delegate void DataBeforeDeleteHandler(object sender, DataArgs args);

        #region 代理事件
        //添加
        internal object BeforeAddObj = new object();
        /// <summary>
        /// Handlers are kept in the component's Events list under the BeforeAddObj key, so each of
        /// the three events keeps its own delegate chain while the three key objects stay distinct.
        /// </summary>
        public event DataBeforeAddHandler DataBeforeAdd
        {
            add
            {
                Events.AddHandler(BeforeAddObj, value);
            }
            remove
            {
                Events.RemoveHandler(BeforeAddObj, value);
            }
        }
        /// <summary>
        /// 引发添加之前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDataBeforeAdd(object sender, DataArgs args)
        {
            // The combined delegate for the key is null when nobody subscribed, so nothing runs
            // and args comes back untouched.
            DataBeforeAddHandler handler = (DataBeforeAddHandler)Events[BeforeAddObj];
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        internal object obj = new object();
        public event DataAddedHandler DataAdded
        {
            add
            {
                Events.AddHandler(obj, value);
            }
            remove
            {
                Events.RemoveHandler(obj, value);
            }
        }
        /// <summary>
        /// 引发添加事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDataAdded(object sender, DataArgs args)
        {
            DataAddedHandler handler = (DataAddedHandler)Events[obj];
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        /// <summary> 
        /// 必须引发删除之前的事件，由消息接受者来判断是否可以进行删除操作，
        /// 如果不可能删除，则接受消息后设置DataArgs的Handle参数为true，这
        /// 样就阻止了真正的删除操作并提示删除失败。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDataBeforeDelete(object sender, DataArgs args)
        {
            // DeleteData reads args.Handled only after every subscriber has run, so the value left
            // by the last handler decides.
            DataBeforeDeleteHandler handler = (DataBeforeDeleteHandler)Events[delObj];
            if (handler != null)
            {
                handler(sender, args);
            }
        }
        internal object delObj = new object();
        public event DataBeforeDeleteHandler DataBeforeDelete
        {
            add
            {
                Events.AddHandler(delObj, value);
            }
            remove
            {
                Events.RemoveHandler(delObj, value);
            }
        }
        #endregion

        private void grid_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired by SetValues; any cell edit marks the data unsaved until SaveUpdate succeeds and
        /// sets IsSaved back to true.
        /// </summary>
        private void gridView_CellValueChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.CellValueChangedEventArgs e)
        {
            this.IsSaved = false;
        }
        /// <summary>
        /// 设置显示列表数据源
        /// </summary>
        /// <param name="ValueData"></param>
        public virtual void SetValues( DataSet ValueData)
        {
            // Any exception while clearing the old columns and binding is swallowed, so a failed
            // reset does not stop the new data from being bound.
            try
            {
                this.gridView.Columns.Clear();
                this.gridControl.DataSource = null;
            }
            catch
            {
            }

            // On null the grid is left empty but GridData keeps the previous DataSet, so New and
            // SaveUpdate still act on that old data.
            if (ValueData == null)
            {
                this.gridControl.DataSource = null;
                return;
            }

            this.GridData = ValueData;
            // Only the first table is shown and edited; the other methods also work on Tables[0],
            // so ValueData needs at least one table.
            this.gridControl.DataSource = ValueData.Tables[0];

            // Removing before adding keeps exactly one subscription however many times SetValues
            // runs.
            this.gridView.CellValueChanged -= new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanged);
            this.gridView.CellValueChanged += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanged);

            // Runs after the binding because SetGridEditor casts gridControl.DataSource to a
            // DataTable and walks the view's current columns.
            this.SetGridEditor();
        }
        /// <summary>
        /// 设置网格列描述及编辑器
        /// </summary>
        public virtual void SetGridEditor()
        {
            //增加对新加列的编辑
            DataTable  gdtValue = (DataTable)this.gridControl.DataSource;
            for (int i = 0; i < this.gridView.Columns.Count; i++)
            {
                IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn gcol = this.gridView.Columns[i];
                // AbsoluteIndex is used to find the matching DataTable column, which relies on the
                // view's columns lining up one-to-one with the table's columns.
                int icoIndex = gcol.AbsoluteIndex;
                string sColName = gcol.FieldName;


                //对连接查询的列名进行处理
                string ColFullName = gdtValue.Columns[icoIndex].Caption;

                // A caption "Class_Code.Class_name" from a join gives the table name "Class_Code"
                // and sColName "Class_name" for this column only. The TableName field is kept.
                string sTabName = TableName;
                if (ColFullName.IndexOf(".") != -1)
                {
                    //Class_Code.Class_name
                    string[] strs = Spliter.SplitString(ColFullName, ".");
                    sTabName = strs[0];//
                    sColName = strs[1].Trim();
                }

                // The caption comes from the description stored for the table and bare column
                // name; for a plain column these are TableName and FieldName.
                gcol.Caption = BizCommon.GetColDesc(sTabName, sColName);
                // Unlike the caption, the display type is looked up with gcol.FieldName rather
                // than the split name, still under sTabName.
                string strDataDateType = BizCommon.GetColDispType(sTabName, gcol.FieldName);
                switch (strDataDateType)
                {
                    // Date columns keep the grid's default editor.
                    case "DATE":
                    case "DATETIME":
                        break;
                    case "BOOL":
                        IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit rit = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit();//复选编辑控件
                        // Checked and unchecked values are 1 and 0 converted to the column's type,
                        // so an Int16 column stores (short)1 and (short)0 and a Boolean column
                        // stores true and false.
                        rit.ValueChecked = Convert.ChangeType(1, gcol.ColumnType); 
                        rit.ValueUnchecked = Convert.ChangeType(0, gcol.ColumnType);
                        gcol.ColumnEdit = rit;
                        break;
                    default:
                        GridEditor ge = new GridEditor();
                        // Every other type gets a GridEditor keyed by the table name and FieldName
                        // joined with '|', and the editor is told which view it edits.
                        ge.TableNameAndColName = sTabName + "|" + gcol.FieldName;
                        gcol.ColumnEdit = ge;
                        ge.SourceView = this.gridView;
                        break;
                }
            }

            // Width and permission rules run last, so SetColReadOnly there removes any editor just
            // assigned above.
            this.BestFitCols();
        }
        /// <summary>
        /// 设置最佳订宽
        /// </summary>
        private void BestFitCols()
        {
            // Best fit runs before the loop, so the zero widths set below are what stays for
            // hidden columns.
            this.gridView.BestFitColumns();

            DataTable gdtValue = (DataTable)this.gridControl.DataSource;
            //根据权限设置列可编辑标记
            DataTable colAuth = BizCommon.GetColAuth(TableName);

            // Three independent checks can hide a column by setting Width and MinWidth to 0: the
            // ID field, a four-character name starting with SC, and the NOTDISP permission flag.
            for (int i = 0; i < this.gridView.Columns.Count; i++)
            {
                IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn gcol = this.gridView.Columns[i];
                int icoIndex = gcol.AbsoluteIndex;
                string sColName = gcol.FieldName;
                //对连接查询的列名进行处理
                string ColFullName = gdtValue.Columns[icoIndex].Caption;

                if (ColFullName.IndexOf(".") != -1)
                {
                    //Class_Code.Class_name
                    string[] strs = Spliter.SplitString(ColFullName, ".");
                    // Only the column part of a joined caption is used here; permissions are still
                    // read for TableName.
                    sColName = strs[1].Trim();
                }
                if (gcol.FieldName == "ID") 
                {
                    gcol.MinWidth = 0;
                    gcol.Width = 0;
                }
                #region 设置输入编号主键列为不显示
                string colValue = sColName;
                colValue = colValue.ToUpper().Trim();
                // After upper-casing and trimming, "scus" becomes "SCUS" (starts with SC, length
                // 4) and is hidden, while "SCODE" has length 5 and stays visible.
                if (colValue.IndexOf("SC") == 0 && colValue.Length == 4)
                {
                    gcol.MinWidth = 0;
                    gcol.Width = 0;
                }
                #endregion
                // Permission rows are matched where UNAUCOL equals FieldName, and only the first
                // match is used.
                DataRow[] colRow = colAuth.Select("UNAUCOL='" + gcol.FieldName + "'");
                if (colRow != null && colRow.Length > 0)
                {
                    DataRow dr = colRow[0];
                    // NOTDISP takes precedence, so a hidden column skips the NOTEDIT check; both
                    // flags go through Convert.ToBoolean, which throws on a DBNull value.
                    if (Convert.ToBoolean(dr["NOTDISP"]))
                    {
                        gcol.MinWidth = 0;
                        gcol.Width = 0;
                    }
                    else if (Convert.ToBoolean(dr["NOTEDIT"]))
                    {
                        this.SetColReadOnly(gcol);
                    }

                    // ReadOnlyMode makes the column read-only whether or not a permission row
                    // exists, which is why both branches check it.
                    if (this.ReadOnlyMode)
                    {
                        this.SetColReadOnly(gcol);
                    }
                }
                else
                {
                    if (this.ReadOnlyMode)
                    {
                        this.SetColReadOnly(gcol);
                    }
                }

            }
        }

        public void SetColReadOnly(IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn Column)
        {
            // Assigning replaces every other option with just select, copy and read-only, so
            // options set elsewhere on the column are dropped.
            Column.Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.
                CanSelect |
                IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanCopy |
                IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.ReadOnly;

            // Clearing the editor also drops the check box or GridEditor set by SetGridEditor.
            Column.ColumnEdit = null;
        }
/// <summary>
/// //向数据集表末尾添加一行
/// </summary>
/// <returns></returns>
        public virtual DataRow New()
        {
            //保存当前填写的数据
            this.EndCellEdit();
            //设置当前编辑状态为新增状态
            this.NowEditState = EditState.New; 

            // NewRow builds a detached row with the table's schema; it is not in the table until
            // Rows.Add below.
            DataRow ndr = this.GridData.Tables[0].NewRow();
           //对DATAROW 初始化
            this.InitData(ndr);

            //引发添加事件
            DataArgs args = new DataArgs();
            args.NowRow = ndr;
            // Subscribers see the initialised row before it is added; by then InitData has reset
            // NowEditState to iNone, so they no longer see the New state set above.
            this.OnDataBeforeAdd(this, args);
            //判定添加之前是否有一些事情变更
            if (args.Handled)
            {
                // A handled add returns the detached row without adding or saving it, and the
                // state stays iNone.
                return ndr;
            }
            //先向数据集表末尾添加一行
            this.GridData.Tables[0].Rows.Add(ndr);
            // SaveNew calls SaveUpdate, which sends every pending change in Tables[0], not only
            // this row; if the save fails the row stays in the table as an added row.
            this.SaveNew();

            //设置当前编辑状态为更新状态
            this.NowEditState = EditState.iUpdate;

            //引发添加后的完成事件
            DataArgs args1 = new DataArgs();
            args1.NowRow = ndr;
            this.OnDataAdded(this, args1);
            //添加完成后，要把最后一行聚焦，以便进行修改操作
            ((IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.ColumnView)this.gridView).MoveLast();
            // The caller gets the same row that was added, after the grid has moved focus to the
            // last row.
            return ndr;
        }

        /// <summary>
        /// 先向数据集表末尾添加一行,对新加行数据初始化
        /// </summary>
        /// <param name="dr">末尾添加的行</param>
        public virtual void InitData(DataRow  dr)
        {
            // New relies on this reset: the New state it set before calling here becomes iNone.
            this.NowEditState = EditState.iNone;//设置当前编辑状态为无编辑状态
            string sColDateType = "EDIT";
            ColTypesEnum  sc;
            foreach (System.Data.DataColumn col in this.GridData.Tables[0].Columns)
            {
                // A column with an empty name is renamed in GridData's schema to the part after
                // the first '.' of its caption, so "A.B" gives "B"; a caption with no '.' makes
                // the [1] index throw.
                if (col.ColumnName.Length <= 0)
                {
                    col.ColumnName = col.Caption.Split(new char[] { '.' })[1];
                }
                // These defaults form one else-if chain on DataType, so a column matched by type
                // never reaches the ID or SCUS checks; DateTime columns get the current local
                // time.
                if (col.DataType == System.Type.GetType("System.DateTime"))
                {
                    dr[col.ColumnName] = System.DateTime.Now;
                }
                else if (col.DataType == System.Type.GetType("System.Int16"))                //int 数据类型
                {
                    // The DataRow converts the string "0" to the column's numeric type, giving 0
                    // for each of the six numeric types.
                    dr[col.ColumnName] = "0";
                }
                else if (col.DataType == System.Type.GetType("System.Int32"))                //int 数据类型
                {
                    dr[col.ColumnName] = "0";
                }
                else if (col.DataType == System.Type.GetType("System.Int64"))                //int 数据类型
                {
                    dr[col.ColumnName] = "0";
                }
                else if (col.DataType == System.Type.GetType("System.Decimal"))              //decimal数据类型
                {
                    dr[col.ColumnName] = "0";
                }
                else if (col.DataType == System.Type.GetType("System.Single"))              //single数据类型
                {
                    dr[col.ColumnName] = "0";
                }
                else if (col.DataType == System.Type.GetType("System.Double"))              //double数据类型
                {
                    dr[col.ColumnName] = "0";
                }
                else if (col.ColumnName == "ID")          
                {
                    // A fresh Guid per row, which SaveUpdate later uses as the key when writing
                    // large binary values.
                    dr[col.ColumnName] = System.Guid.NewGuid();
                }
                else if (col.ColumnName == "SCUS") 
                {
                    // SCUS, unless a type branch above already filled it, gets the logged-in user
                    // name.
                    dr[col.ColumnName] = ClientLoginInfos.ClientLoginInfo.UserName;
                }


                // The display type is read for every column after the defaults, so a UserCode or
                // RoleCode type overrides any default set for the same column.
                sColDateType = BizCommon.GetColDispType(TableName, col.ColumnName);
                // Enum.Parse ignores case but throws when the text is not a ColTypesEnum name,
                // which aborts InitData and with it New.
                sc = (ColTypesEnum)Enum.Parse(typeof(ColTypesEnum), sColDateType, true);
                switch (sc)
                {
                    case ColTypesEnum.UserCode:
                        dr[col.ColumnName] = ClientLoginInfos.ClientLoginInfo.UserName;
                        break;
                    case ColTypesEnum.RoleCode:
                        dr[col.ColumnName] = ClientLoginInfos.ClientLoginInfo.UserRoleCode;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 保存新增记录。具体可以参考BizGridCtrl控件
        /// </summary>
        public virtual void SaveNew()
        {
            // Commits the active cell first; SaveUpdate does the same again before it reads the
            // changes.
            this.EndCellEdit();
            this.SaveUpdate();
            //设置当前编辑状态为更新状态
            this.NowEditState = EditState.iUpdate;
        }
        /// <summary>
        /// 保存修改记录。具体可以参考BizGridCtrl控件
        /// </summary>
        public virtual void SaveUpdate()
        {
            this.EndCellEdit();
            // Read-only mode sends nothing and leaves IsSaved and the row states unchanged.
            if (this.ReadOnlyMode)
            {
                return;
            }
            // Changes are taken from a copy, so removing the large binary columns below leaves
            // GridData's own schema intact.
            DataTable saveDataTable = this.GridData.Tables[0].Copy();

            // GetChanges returns null when no row is added, modified or deleted, so an unchanged
            // table makes no service call.
            DataTable Changs = saveDataTable.GetChanges();
            if (Changs == null)
            {
                return;
            }
            //根据列显示类型将大型数据移到列表外
            List<RowProValue> values = new List<RowProValue>();
            // Columns whose display type is PICTURE or BIGBINARY are collected row by row, keyed
            // by ID, to be written separately after the main update.
            foreach (System.Data.DataColumn col in Changs.Columns)
            {
                string sColDataType = BizCommon.GetColDispType(TableName, col.ColumnName).ToUpper();
                if (sColDataType == "PICTURE" || sColDataType == "BIGBINARY")
                {
                    foreach (DataRow dr in Changs.Rows)
                    {
                        // Deleted rows are skipped because their current values cannot be read;
                        // their deletion still goes through Update.
                        if (dr.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }
                        RowProValue rpv = new RowProValue(col.ColumnName, sColDataType, dr[col.ColumnName],
                            "ID", dr["ID"].ToString());
                        values.Add(rpv);
                    }
                }

            }

            //保存前先去掉保存大型数据二进制的列
            foreach (RowProValue value1 in values)
            {
                // A column yields one RowProValue per changed row, so the Contains check stops a
                // second Remove of the same column from throwing.
                if (Changs.Columns.Contains(value1.ColumnName))
                {
                    Changs.Columns.Remove(value1.ColumnName);
                }

            }

            // The changes are sent under TableName rather than the copy's own table name.
            Changs.TableName = TableName;

            // The reply is turned into an int through its string form; only 1 counts as success,
            // and any other value shows the failure message and leaves every row state pending.
            int iret = int.Parse(Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", Changs).ToString());

            if (iret == 1)
            {
                try
                {
                    // Large values are written in 10240-byte chunks only after the rows exist; a
                    // failure there jumps to the catch, skipping AcceptChanges and leaving IsSaved
                    // false.
                    this.SaveBigDataValue(values, 10240);
                    saveDataTable.AcceptChanges();
                    // Accepting on GridData resets the row states so the next GetChanges does not
                    // send these rows again.
                    this.GridData.AcceptChanges();
                    this.IsSaved = true;
                }
                catch
                {
                    MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Column errors are cleared after a successful Update even when the large-value
                // write failed.
                this.gridView.ClearColumnErrors();
            }
            else
            {
                MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public virtual void DeleteData()
        {
            // Nothing is deleted or saved when no row is selected.
            if (this.gridView.GetSelectedRows() == null || this.gridView.GetSelectedRows().Length == 0)
            {
                return;
            }

            int[] seleRows = this.gridView.GetSelectedRows();
            // Every selected row is checked for dependent child data first; one dependent row
            // cancels the whole deletion before the user is asked.
            for (int i = 0; i < seleRows.Length; i++)
            {
                DataRow seleRow = this.gridView.GetDataRow(seleRows[i]);
                bool bConstraint = BizCommon.HaveDependData(TableName, seleRow);
                if (bConstraint)
                {
                    FrameManager.ShowWarning("您要删除的数据在子表中还在使用,为了保证数据完整性,您不能删除所选数据!\r\n");
                    return;
                }

            }

            // Any answer other than Yes deletes nothing but still runs the focus moves at the end.
            DialogResult result = FrameManager.ShowQuestion("提示", "删除后无法恢复，您确定要删除选中的这些行数据吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                int[] seles = this.gridView.GetSelectedRows();
                if (seles == null)
                {
                    return;
                }
                //引发删除之前事件，并修改DataArgs的Handle参数，使之保持一致，这样就阻止了真正的删除操作了。
                DataArgs args = new DataArgs();
                // Subscribers receive the selected row handles, not DataRows.
                args.SelectedRows = seles;
                this.OnDataBeforeDelete(this, args);
                //判定删除之前是否有一些事情更新而不能进行删除了，如两级表删除在往往如此。如不可删除，则阻止删除并提示删除失败。
                if (args.Handled)//是否继续执行删除
                {
                    return;
                }

                // Sorting and deleting from the highest handle down keeps the lower handles
                // pointing at the right rows: selected {5, 2, 7} become {2, 5, 7} and are deleted
                // as 7, 5, 2.
                Array.Sort(seles);
                for (int k = seles.Length - 1; k >= 0; k--)
                {
                    this.gridView.DeleteRow(seles[k]);
                }

                // Deleted rows are sent to the service through the same update path as edits.
                this.SaveUpdate();
            }

            // Moves focus one row forward and back; the early returns above skip this step.
            this.gridView.MoveNext();
            this.gridView.MovePrev();
        }
        /// <summary>
        /// 结束网格对正被编辑的单元格的编辑
        /// </summary>
        public void EndCellEdit()
        {
            // Closing the editor and posting the current row puts a value still being typed into
            // the DataTable, so GetChanges in SaveUpdate sees it.
            this.gridView.CloseEditor();
            this.gridView.UpdateCurrentRow();
        }




        /// <summary>
        /// 保存大数据
        /// </summary>
        /// <param name="bigDataValues"></param>
        /// <param name="block"></param>
        private void SaveBigDataValue(List<RowProValue> bigDataValues, int block)
        {
            //对图片类型进行专门的保存
            foreach (RowProValue bigValue in bigDataValues)
            {
                // Values that are not byte arrays, such as DBNull for an empty picture, are
                // skipped.
                if (!(bigValue.DataValue is byte[]))
                {
                    continue;
                }
                byte[] mydata = (byte[])bigValue.DataValue;
                if (mydata == null)
                {
                    continue;
                }
                long mylength = mydata.LongLength;
                // The value is split into full blocks plus a remainder: 25000 bytes with a block
                // of 10240 gives times = 2 and rem = 4520, written at offsets 0, 10240 and 20480.
                int times = (int)(mylength / block);
                //先保存字节长度不为0的图片数据
                if (mydata != null)
                {
                    ProgressDialog pd = new ProgressDialog();
                    // The progress bar counts bytes and reaches its maximum after the remainder;
                    // the int cast limits this to lengths that fit in an int.
                    pd.progressBar.Maximum = (int)mylength;
                    pd.progressBar.Step = block;
                    pd.Show();
                    int startIndex = 0;
                    MemoryStream ms = new MemoryStream(mydata);
                    try
                    {
                        for (int i = 0; i < times; i++)
                        {
                            byte[] subdata = new byte[block];
                            ms.Read(subdata, 0, block);

                            // Each chunk goes to SaveDataToBlobColumn with the row's ID column and
                            // value and the byte offset startIndex, so the offsets follow the
                            // order the chunks are read.
                            int rret = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn", this.TableName,
                                    bigValue.IDColumnName, bigValue.IDValue, bigValue.ColumnName, startIndex, subdata);
                            startIndex += block;
                            pd.progressBar.Value = startIndex;
                        }
                        // A length that is an exact multiple of the block sends no remainder call.
                        int rem = (int)(mylength % block);
                        if (rem > 0)
                        {
                            byte[] subdata = new byte[rem];
                            ms.Read(subdata, 0, rem);
                            int rret = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn", this.TableName,
                                    bigValue.IDColumnName, bigValue.IDValue, bigValue.ColumnName, startIndex, subdata);

                            startIndex += rem;
                            pd.progressBar.Value = startIndex;
                        }
                    }
                    finally
                    {
                        // The stream is disposed and the dialog closed even when a service call
                        // throws; that exception then reaches SaveUpdate's catch.
                        if (ms != null)
                        {
                            ms.Dispose();
                        }
                        pd.Close();
                    }
                }
            }
        }
    }
}
