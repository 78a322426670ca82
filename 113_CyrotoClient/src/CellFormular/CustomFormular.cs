/*
 * Adds three spreadsheet functions to the FarPoint calc engine, each a DnsFormular subclass that
 * reports its formula name, allowed argument count and an Evaluate result. Ta reads a whole number
 * and an optional level, either as literals or from single-cell references, and returns a fixed
 * coefficient from a table. COUNTER copies every cell of a range into an in-memory DataTable
 * together with its coordinates, then counts the rows that match a filter. SHEETTITLE builds a
 * title from whatever the shared CustomCache holds, so its result depends on state set elsewhere
 * before the sheet recalculates.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using Cyroto.Common.BizCommon;
using System.Data;

namespace Cyroto.Client.CellFormular
{
    public class Ta : DnsFormular
    {
        public override string Name
        {
            get { return "Ta"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Errors never propagate out of the argument reading: an argument that can't be read just
        /// leaves its default. Example: Ta(5) and Ta(5, 95) both give 0.953, while Ta(5, 90) or
        /// Ta(25) gives 0.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            double T = 0;

            int n = 0;
            // CalcConvert.ToInt is tried first. If it throws, the argument is cast to a cell
            // reference and its value is parsed with int.Parse. If that also fails, n stays 0 and
            // falls to the default case.
            try
            {
                n = CalcConvert.ToInt(args[0]);
            }
            catch
            {
                try
                {
                    CalcReference ca = (CalcReference)args[0];
                    object v = ca.GetValue(ca.Row, ca.Column);
                    n = int.Parse(v.ToString());
                }
                catch
                {
                }
            }


            // Defaults to 95 when the second argument is absent or unreadable. 95 is the only
            // level the table below has values for.
            int pci = 95;
            if (args.Length > 1)
            {
                try
                {
                    pci = CalcConvert.ToInt(args[1]);
                }
                catch
                {
                    try
                    {
                        CalcReference ca = (CalcReference)args[1];
                        pci = int.Parse(ca.GetValue(ca.Row, ca.Column).ToString());
                    }
                    catch
                    {

                    }
                }
            }

            switch (n)
            {
                case 2: if (pci == 95) { T = 4.465; } break;
                case 3: if (pci == 95) { T = 1.686; } break;
                case 4: if (pci == 95) { T = 1.177; } break;
                case 5: if (pci == 95) { T = 0.953; } break;
                case 6: if (pci == 95) { T = 0.823; } break;
                case 7: if (pci == 95) { T = 0.734; } break;
                case 8: if (pci == 95) { T = 0.670; } break;
                case 9: if (pci == 95) { T = 0.620; } break;
                case 10: if (pci == 95) { T = 0.580; } break;
                case 11: if (pci == 95) { T = 0.546; } break;
                case 12: if (pci == 95) { T = 0.518; } break;
                case 13: if (pci == 95) { T = 0.494; } break;
                case 14: if (pci == 95) { T = 0.473; } break;
                case 15: if (pci == 95) { T = 0.455; } break;
                case 16: if (pci == 95) { T = 0.438; } break;
                case 17: if (pci == 95) { T = 0.423; } break;
                case 18: if (pci == 95) { T = 0.410; } break;
                case 19: if (pci == 95) { T = 0.398; } break;
                case 20: if (pci == 95) { T = 0.387; } break;
                default: T = 0; break;
            }

            return T;
        }
    }

    public class COUNTER : DnsFormular
    {
        public override string Name
        {
            get { return "COUNTER"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 255;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override object Evaluate(object[] args)
        {
            //统计函数

            string vType = CalcConvert.ToString(args[0]);
            CalcReference refValue = (CalcReference)args[1];
            string sql = CalcConvert.ToString(args[2]);

            DataTable newTable = new DataTable();

            // The first argument picks the VALUE column type: "N" gives double, "D" gives
            // DateTime, and every other code gives string.
            if (vType == "S")
            {
                newTable.Columns.Add(new DataColumn("VALUE", typeof(string)));
            }
            else if (vType == "N")
            {
                newTable.Columns.Add(new DataColumn("VALUE", typeof(double)));
            }
            else if (vType == "D")
            {
                newTable.Columns.Add(new DataColumn("VALUE", typeof(DateTime)));
            }
            else if (vType == "S1")
            {
                newTable.Columns.Add(new DataColumn("VALUE", typeof(string)));
            }
            else if (vType == "S2")
            {
                newTable.Columns.Add(new DataColumn("VALUE", typeof(string)));
            }
            else
            {
                newTable.Columns.Add(new DataColumn("VALUE", typeof(string)));
            }
            newTable.Columns.Add(new DataColumn("X", typeof(int)));
            newTable.Columns.Add(new DataColumn("Y", typeof(int)));


            for (int i = 0; i < refValue.RowCount; i++)
            {
                for (int j = 0; j < refValue.ColumnCount; j++)
                {
                    DataRow dr = newTable.NewRow();
                    dr[0] = System.DBNull.Value;

                    object value = refValue.GetValue(refValue.Row + i, refValue.Column + j);

                    // An empty cell keeps DBNull. "S1" trims the text, and "S2" also removes the
                    // spaces inside it, so " a b " becomes "ab". For other codes the raw value is
                    // assigned and the DataTable converts it to the column type.
                    if (value != null)
                    {
                        dr[0] = value;

                        if (vType == "S")
                        {
                            dr[0] = value.ToString();
                        }

                        if (vType == "S1")
                        {
                            dr[0] = value.ToString().Trim();
                        }

                        if (vType == "S2")
                        {
                            dr[0] = value.ToString().Trim().Replace(" ","");
                        }
                    }
                    dr["X"] = refValue.Row + i;
                    dr["Y"] = refValue.Column + j;

                    newTable.Rows.Add(dr);
                }
            }

            // Arguments from the fourth one on fill the placeholders @0, @1 and so on. A reference
            // contributes the value of its top-left cell, and a missing value becomes DBNull,
            // whose text is empty.
            object[] sqlparam = new object[args.Length - 3];

            for (int i = 3; i < args.Length; i++)
            {
                CalcReference ca = args[i] as CalcReference;
                sqlparam[i-3] = ca != null ? ca.GetValue(ca.Row, ca.Column) : args[i];
                if (sqlparam[i-3] == null)
                {
                    sqlparam[i-3] = DBNull.Value;
                }
            }

            // Replacing from the highest index down stops @1 from consuming the start of @10 when
            // there are eleven or more parameters.
            for (int i = sqlparam.Length - 1; i >= 0; i--)
            {
                sql = sql.Replace("@" + i.ToString(), sqlparam[i].ToString());
            }

            // The text is a DataTable.Select filter expression over the VALUE, X and Y columns,
            // not a database query. The result is the number of matching cells.
            DataRow[] rowsc = newTable.Select(sql);

            return rowsc.Length;
        }
    }
    public class SHEETTITLE : DnsFormular
    {
        /// <summary>
        /// Holds the result of the most recent Evaluate call and is reset at the start of each
        /// call.
        /// </summary>
        public string ret = string.Empty;
        public SHEETTITLE()
        {

        }

        public override string Name
        {
            get { return "SHEETTITLE"; }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 0;
            }
        }

        public override object Evaluate(object[] args)
        {
            //没有选择的话就直接返回空白
            ret = string.Empty;
            try
            {

                if (Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE"))
                {

                    System.Windows.Forms.TreeNode selectNode = Cache.CustomCache["ZLGLMAINTREENODE"] as System.Windows.Forms.TreeNode;
                    if (selectNode != null)
                    {
                        ret = BizCommon.GetNodeText(selectNode, "@PRJ") + BizCommon.GetNodeText(selectNode, "@PCT");
                    }
                }
                else
                {
                    if (Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE_STRING"))
                    {
                        ret = Cache.CustomCache["ZLGLMAINTREENODE_STRING"].ToString();
                    }
                }

                return ret;
            }
            catch
            { 
            return "";
            }
        }
    }
}
