/*
 * Wraps a TableFlow canvas in a user control that places tables, draws links between their columns
 * and writes those links to the database. Tables and links go straight to the canvas through
 * AddTable and AddLink. The Delete key removes the selected table or link after a confirmation
 * prompt. Save turns each RelationArow into an insert for SYS_TBLRELAION or SYS_COLREFS, chosen by
 * RelationType, puts one delete in front and runs the batch in one call. RelationType is kept on
 * the canvas, and new links copy it, so it should be set before links are drawn.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Lassalle.Flow;

namespace Cyroto.Client.TableRelation
{
    public partial class RelationPicture : UserControl
    {
        public RelationPicture()
        {
            InitializeComponent();

            // InitializeComponent only creates tfMain and adds groupBox1 to the control, so
            // without this the canvas would never be shown inside the group box.
            groupBox1.Controls.Add(tfMain);

            // Selection changes on the canvas are passed on to ItemSelectionChange subscribers.
            tfMain.SelectionChange += new Lassalle.Flow.AddFlow.SelectionChangeEventHandler(tfMain_SelectionChange);
        }

        /// <summary>
        /// Relays the canvas event with the canvas as sender; an exception thrown by any subscriber
        /// is caught and shown as a warning instead of reaching the canvas.
        /// </summary>
        private void tfMain_SelectionChange(object sender, SelectionChangeArgs e)
        {
            try
            {
                if (itemSelectionChange != null)
                {
                    itemSelectionChange(sender, e);
                }
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }

        private Lassalle.Flow.AddFlow.SelectionChangeEventHandler itemSelectionChange;
        public event Lassalle.Flow.AddFlow.SelectionChangeEventHandler ItemSelectionChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                itemSelectionChange += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                itemSelectionChange -= value;
            }
        }
        /// <summary>
        /// Stored on the canvas, not here: TableFlow copies it onto each new link and uses it to
        /// decide whether to ask for an expression, and Save switches on it for every link.
        /// </summary>
        public LinkType RelationType
        {
            set
            {
                tfMain.RelationType = value;
            }
            get
            {
                return tfMain.RelationType;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null passes through as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the part before the first dot, e.g. Orders.CustID gives Orders; with no dot, or
        /// a dot in first position, the input comes back unchanged, and a null input shows a
        /// warning and returns null.
        /// </summary>
        public string GetTable(string str)
        {
            try
            {
                if (str.IndexOf(".") > 0)
                {
                    return str.Substring(0, str.IndexOf("."));
                }
                return str;
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
                return str;
            }
        }

        /// <summary>
        /// Returns everything after the first dot, e.g. Orders.CustID gives CustID and a.b.c gives
        /// b.c; no dot or a leading dot returns the input unchanged.
        /// </summary>
        public string GetCol(string str)
        {
            try
            {
                if (str.IndexOf(".") > 0)
                {
                    return str.Substring(str.IndexOf(".") + 1);
                }
                return str;
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
                return str;
            }
        }

        public bool AddTable(string in_Name)
        {
            try
            {
                // Strips any column part, so Orders and Orders.CustID both place the table Orders.
                in_Name = GetTable(in_Name);
                return tfMain.AddTable(in_Name);
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
                return false;
            }
        }

        public bool AddLink(string OrgTable, string OrgField, string DistTable, string DistField, string Relation)
        {
            try
            {
                return tfMain.AddLink(OrgTable, OrgField, DistTable, DistField, Relation);
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
                return false;
            }
        }

        public void Clear()
        {
            try
            {
                // TableCount is reset too because it picks the horizontal slot of the next table;
                // otherwise the next table would land right of empty space.
                tfMain.Nodes.Clear();
                tfMain.Items.Clear();
                tfMain.TableCount = 0;
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }

        /// <summary>
        /// Builds one SQL batch, a delete for the current relation type followed by one insert per
        /// link with a fresh Guid as ID, and returns the result of SQL.ExecSql; any exception shows
        /// a warning and returns false.
        /// </summary>
        public bool Save()
        {
            try
            {
                string SQLStr = "";

                // Nodes holds headers and fields as well as tables, so every node is counted;
                // below two nothing is written and success is reported.
                if (tfMain.Nodes.Count < 2)
                {
                    return true;
                }

                string StrTable = null;
                string DstTable = null;
                List<KeyValuePair<string, string>> Pairs = new List<KeyValuePair<string, string>>();

                // Delete scope defaults to the first two TableNodes in node order; these are only
                // kept when no RelationArow exists.
                for (int i = 0; i < tfMain.Nodes.Count; i++)
                {
                    if (tfMain.Nodes[i] is TableNode)
                    {
                        if (StrTable == null) StrTable = ((TableNode)tfMain.Nodes[i]).TableName;
                        else if (DstTable == null) DstTable = ((TableNode)tfMain.Nodes[i]).TableName;
                    }
                }

                foreach (Item item in tfMain.Items)
                {
                    if (item is RelationArow)
                    {
                        RelationArow link = (RelationArow)item;
                        // Uses the control's RelationType, not the link's own.
                        switch (RelationType)
                        {
                            case LinkType.KuoZhan:
                                // KuoZhan and ZhuZi rows differ only in the RelationType column,
                                // '02' and '01'.
                                SQLStr += "Insert Into SYS_TBLRELAION(ID,FirstTbl,FirstTblCol,SecondTbl,SecondTblCol,Expression,RelationType) Values ('"
                                    + Guid.NewGuid().ToString() + "','"
                                    + SqlText(link.OrgTable) + "','"
                                    + SqlText(link.OrgField) + "','"
                                    + SqlText(link.DstTable) + "','"
                                    + SqlText(link.DstField) + "','"
                                    + SqlText(link.RelationStr) + "','02') \r\n";
                                break;

                            case LinkType.ZhuZi:
                                SQLStr += "Insert Into SYS_TBLRELAION(ID,FirstTbl,FirstTblCol,SecondTbl,SecondTblCol,Expression,RelationType) Values ('"
                                    + Guid.NewGuid().ToString() + "','"
                                    + SqlText(link.OrgTable) + "','"
                                    + SqlText(link.OrgField) + "','"
                                    + SqlText(link.DstTable) + "','"
                                    + SqlText(link.DstField) + "','"
                                    + SqlText(link.RelationStr) + "','01') \r\n";
                                break;

                            case LinkType.YinYong:
                                // The referenced column is stored as table.column, e.g.
                                // Customers.ID, which the delete below matches by prefix.
                                SQLStr += "Insert Into SYS_COLREFS(ColName,Expression,ID,TableName,RefedColExp) Values ('"
                                    + SqlText(link.OrgField) + "','"
                                    + SqlText(link.RelationStr) + "','"
                                    + Guid.NewGuid().ToString() + "','"
                                    + SqlText(link.OrgTable) + "','"
                                    + SqlText(link.DstTable) + "." + SqlText(link.DstField) + "') \r\n";
                                break;
                        }
                        // Each distinct table pair is kept once, so every linked pair gets a delete.
                        KeyValuePair<string, string> pair = new KeyValuePair<string, string>(link.OrgTable, link.DstTable);
                        if (!Pairs.Contains(pair)) Pairs.Add(pair);
                    }
                }

                // Prepended so the delete runs before the inserts, e.g. for ZhuZi from Orders to
                // Customers: delete the '01' rows with FirstTbl Orders and SecondTbl Customers,
                // then insert each link.
                if (Pairs.Count == 0) Pairs.Add(new KeyValuePair<string, string>(StrTable, DstTable));
                foreach (KeyValuePair<string, string> pair in Pairs)
                {
                StrTable = pair.Key;
                DstTable = pair.Value;
                switch (RelationType)
                {
                    case LinkType.KuoZhan:
                        SQLStr = "Delete from SYS_TBLRELAION where RelationType='02' and FirstTbl='"
                            + SqlText(StrTable) + "' and SecondTbl='"
                            + SqlText(DstTable) + "' \r\n" + SQLStr;

                        break;

                    case LinkType.ZhuZi:
                        SQLStr = "Delete from SYS_TBLRELAION where RelationType='01' and  FirstTbl='"
                            + SqlText(StrTable) + "' and SecondTbl='"
                            + SqlText(DstTable) + "' \r\n" + SQLStr;
                        break;

                    // The pattern Customers.% removes every reference from table StrTable whose
                    // referenced column belongs to DstTable.
                    case LinkType.YinYong:
                        SQLStr = "Delete from SYS_COLREFS where TableName='"
                            + SqlText(StrTable) + "' and RefedColExp like '"
                            + SqlText(DstTable) + ".%' \r\n" + SQLStr;
                        break;
                }
                }

                return SQL.ExecSql(SQLStr + " \r\n");
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
                return false;
            }
        }

        private void tfMain_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                int keyValue = e.KeyValue;
                // Only a selected TableNode or RelationArow is removed; fields and other items are
                // ignored.
                if (keyValue == (int)Keys.Delete)
                {
                    if (tfMain.SelectedItem is TableNode)
                    {
                        RemoveNode((Node)tfMain.SelectedItem);
                    }
                    if (tfMain.SelectedItem is RelationArow)
                    {
                        RemoveLink((Link)tfMain.SelectedItem);
                    }
                }
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }

        /// <summary>
        /// The link is removed only when the user answers Yes.
        /// </summary>
        private void RemoveLink(Link link)
        {
            try
            {
                if (MessageEx.AskMsg("确认要删除吗？") == DialogResult.Yes)
                {
                    link.Remove();
                }
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }

        /// <summary>
        /// Also lowers TableCount, e.g. after three tables and one removal the next table takes
        /// slot 2 at x = 473.
        /// </summary>
        private void RemoveNode(Node node)
        {
            try
            {
                if (MessageEx.AskMsg("确认要删除吗？") == DialogResult.Yes)
                {
                    node.Remove();
                    tfMain.TableCount--;
                }
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }
    }
}
