/*
 * A small control that shows a table's description next to a combo box listing that table's
 * columns, both looked up in Cache.TableDictionary when TableName is set. SelectedColumnName
 * returns the chosen column's COLNAME, or "" when nothing is selected. A resize handler keeps the
 * label just to the left of the combo.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm.Controls
{
    public partial class ColumnsItem : UserControl
    {
        public ColumnsItem()
        {
            InitializeComponent();
        }

        public string TableName
        {
            get
            {
                if (label_TblName.Tag == null) return "";
                return label_TblName.Tag.ToString();
            }
            set
            {
                label_TblName.Tag = value;
                try
                {
                    string tableName = value;
                    // Single quotes are doubled for the DataTable.Select filter, so the name O'X
                    // is matched as 'O''X'. A null name filters on an empty string.
                    string filterName = (tableName ?? "").Replace("'", "''");

                    DataRow[] mRows = Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + filterName + "'");
                    // Matching column rows are copied into a clone of table 1's schema, so the
                    // combo binds to its own table, using COLNAME as the value and showing
                    // DESCRIPTION.
                    DataTable tbl = Cache.TableDictionary.Tables[1].Clone();
                    for (int i = 0; i < mRows.Length; i++)
                    {
                        tbl.ImportRow(mRows[i]);
                    }

                    this.comboBox_Columns.DataSource = tbl;
                    this.comboBox_Columns.ValueMember = "COLNAME";
                    this.comboBox_Columns.DisplayMember = "DESCRIPTION";

                    mRows = Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + filterName + "'");

                    // Uses the table's description from table 0 when a row is found. Otherwise the
                    // label shows the raw name in brackets.
                    if (mRows.Length > 0)
                    {
                        this.label_TblName.Text = mRows[0]["DESCRIPTION"].ToString();
                    }
                    else
                    {
                        this.label_TblName.Text = "表单【" + tableName + "】";
                    }

                }
                catch { }
            }
        }

        public string SelectedColumnName
        {
            get
            {
                if (this.comboBox_Columns.SelectedValue == null) return "";
                return this.comboBox_Columns.SelectedValue.ToString();
            }
        }

        private void label_TblName_Resize(object sender, EventArgs e)
        {
            // Keeps the label's right edge 8 pixels left of the combo. With the combo at x = 122
            // and a label 60 wide, the label moves to x = 54.
            this.label_TblName.Location = new System.Drawing.Point(comboBox_Columns.Left - label_TblName.Width - 8, label_TblName.Top);
        }
    }
}
