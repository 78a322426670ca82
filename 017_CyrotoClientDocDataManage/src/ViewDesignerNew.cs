/*
 * Builds the view designer's list of column items, either blank ones added on demand or ones
 * rebuilt from a saved view definition. Assigning the data set reads its second table, takes the
 * field rows and then the sheet-cell rows, each in INDEX order, and creates one ViewDesignItemNew
 * per row with its description, column expression, column kind and data type filled in. Every item
 * is added to Items and wired to item_ItemActived.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using DataManager;

namespace Cyroto.Client.Doc.DataManage
{
    public class ViewDesignerNew : DataManager.ViewDesigner
    {
        /// <summary>
        /// Places the new item 8 pixels below the lowest existing one, so repeated adds stack
        /// downward; it gets a fresh Guid name and the designer's mode, so its cell picker opens
        /// that mode's template.
        /// </summary>
        public override void Add()
        {
            ViewDesignItemNew item = new ViewDesignItemNew();
            item.Name = Guid.NewGuid().ToString();
            item.ModeID = this.ModeID;
            item.Location = new System.Drawing.Point(8, LastItemBottom() + 8);
            Items.Controls.Add(item);

            item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
        }

        public virtual DataSet GridViewSet
        {
            get
            {
                return base.GridViewSet;
            }
            set
            {
                // Assigning null only stores it, and no items are built.
                _GridViewSet = value;

                if (_GridViewSet != null)
                {
                    // Tables[1] must exist with COLTYPE and INDEX columns; sorting by INDEX makes
                    // the items appear in saved order.
                    DataRow[] trueRows = _GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'", "INDEX");
                    DataRow[] outRows = _GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                    DataRow[] XYRows = _GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");

                    for (int i = 0; i < outRows.Length; i++)
                    {
                        String colName = outRows[i]["COLLONGEXP"].ToString();
                        String shortName = outRows[i]["COLSHORTEXP"].ToString();
                        String colDesc = outRows[i]["COLDESC"].ToString();
                        String sheetId = outRows[i]["SHEETID"].ToString();
                        String x = outRows[i]["X"].ToString();
                        String y = outRows[i]["Y"].ToString();
                        String len = outRows[i]["LEN"].ToString();

                        String dataType = "";
                        // DATATYPE is optional; when the table lacks it, the value stays empty and
                        // the column is treated as text.
                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE"))
                        {
                            dataType = outRows[i]["DATATYPE"].ToString();
                        }

                        ViewDesignItemNew item = new ViewDesignItemNew();
                        Items.Controls.Add(item);
                        item.Name = Guid.NewGuid().ToString();
                        item.ModeID = this.ModeID;
                        // The item is already in Items, so Count includes it: with two controls
                        // and a height of 30, the item lands at 2*30+8 = 68.
                        item.Location = new System.Drawing.Point(8, Items.Controls.Count * item.Height + 8);
                        item.ColName.Text = colDesc;
                        item.ColumnName = colName;
                        // Index 1 marks a field column; the sheet-cell columns below use index 0.
                        item.ColType.SelectedIndex = 1;

                        // An empty name or System.String selects text (0), System.DateTime selects
                        // date (1) and System.Double selects number (2); any other type name
                        // leaves the selection as the control had it.
                        if (dataType == "" || dataType == typeof(string).FullName)
                        {
                            item.ColDataType.SelectedIndex = 0;
                        }

                        if (dataType == typeof(DateTime).FullName)
                        {
                            item.ColDataType.SelectedIndex = 1;
                        }

                        if (dataType == typeof(double).FullName)
                        {
                            item.ColDataType.SelectedIndex = 2;
                        }

                        item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }

                    for (int i = 0; i < XYRows.Length; i++)
                    {
                        String colName = XYRows[i]["COLLONGEXP"].ToString();
                        String shortName = XYRows[i]["COLSHORTEXP"].ToString();
                        String colDesc = XYRows[i]["COLDESC"].ToString();
                        String sheetId = XYRows[i]["SHEETID"].ToString();
                        String x = XYRows[i]["X"].ToString();
                        String y = XYRows[i]["Y"].ToString();
                        String len = XYRows[i]["LEN"].ToString();

                        String dataType = "";
                        if (_GridViewSet.Tables[1].Columns.Contains("DATATYPE"))
                        {
                            dataType = XYRows[i]["DATATYPE"].ToString();
                        }

                        ViewDesignItemNew item = new ViewDesignItemNew();
                        Items.Controls.Add(item);
                        item.Name = Guid.NewGuid().ToString();
                        item.ModeID = this.ModeID;
                        // Sheet-cell items keep the saved sheet in SheetID as well as inside the
                        // CellXY text.
                        item.SheetID = sheetId;
                        item.Location = new System.Drawing.Point(8, Items.Controls.Count * item.Height + 8);
                        item.ColName.Text = colDesc;
                        item.ColumnName = colName;

                        item.ColType.SelectedIndex = 0;
                        // Rebuilds the row,column,sheet text that the cell picker writes, from the
                        // saved X, Y and SHEETID: for example, X 3, Y 5 and sheet 1 give 3,5,1.
                        item.CellXY.Text = x + "," + y + "," + sheetId;

                        if (dataType == "" || dataType == typeof(string).FullName)
                        {
                            item.ColDataType.SelectedIndex = 0;
                        }

                        if (dataType == typeof(DateTime).FullName)
                        {
                            item.ColDataType.SelectedIndex = 1;
                        }

                        if (dataType == typeof(double).FullName)
                        {
                            item.ColDataType.SelectedIndex = 2;
                        }

                        // Loaded items report activation to the same handler as items created
                        // through Add.
                        item.ItemActived += new ViewDesignItem.ItemActivedHandler(item_ItemActived);
                    }
                }
            }
        }
    }
}
