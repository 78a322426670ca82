/*
 * Metering: an interim measurement certificate (BIZ_MSP_MIDDLEMS) that has passed all four audits is
 * shifted into the measure table of its list type: BIZ_MSP_LISTMNG into BIZ_MSP_LISTMS, CHGLIST into
 * CHGMS, DAYLIST into DAYLISTMS, DDCTLIST into DDCTMS, SUBLIST into SUBMS, SUPLIST into SUPMS. The
 * measure row takes the certificate's ID and the columns both tables have; LISTCODE is the CODE of the
 * list row of the same contract section and list item, as the measure screens link it.
 */
using System;
using System.Data;
using Cyroto.Data.DataBase;

namespace Cyroto.BO
{
    public partial class LoginBO
    {
        private static readonly string[] ListTables = { "BIZ_MSP_LISTMNG", "BIZ_MSP_CHGLIST", "BIZ_MSP_DAYLIST", "BIZ_MSP_DDCTLIST", "BIZ_MSP_SUBLIST", "BIZ_MSP_SUPLIST" };
        private static readonly string[] MeasureTables = { "BIZ_MSP_LISTMS", "BIZ_MSP_CHGMS", "BIZ_MSP_DAYLISTMS", "BIZ_MSP_DDCTMS", "BIZ_MSP_SUBMS", "BIZ_MSP_SUPMS" };

        /// <summary>
        /// 转入清单计量表：六组中间计量单依次为工程量、变更、计日工、扣款、附加、额外清单的，在一个事务中写入各自的计量表；
        /// 已转入过的（同 ID）再转入时更新。成功返回 1，出错返回 -1
        /// </summary>
        public int ShiftTo(DataRow[] ListRows, DataRow[] ChgRows, DataRow[] DayRows, DataRow[] DdctRows, DataRow[] SubRows, DataRow[] SupRows)
        {
            DataRow[][] groups = { ListRows, ChgRows, DayRows, DdctRows, SubRows, SupRows };
            try
            {
                DataService ds = DataServer;
                DataSet data = new DataSet();
                for (int i = 0; i < groups.Length; i++)
                {
                    DataTable dt = ds.GetDataTable("select * from " + MeasureTables[i]);
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["ID"] };
                    data.Tables.Add(dt);
                    foreach (DataRow mid in groups[i])
                    {
                        DataRow row = dt.Rows.Find(mid["ID"]);
                        if (row == null)
                        {
                            row = dt.NewRow();
                            row["ID"] = mid["ID"];
                            dt.Rows.Add(row);
                        }
                        foreach (DataColumn c in mid.Table.Columns)
                        {
                            if (c.ColumnName != "ID" && dt.Columns.Contains(c.ColumnName))
                            {
                                row[c.ColumnName] = mid[c];
                            }
                        }
                        row["LISTCODE"] = ds.ExcuteScalar("select CODE from " + ListTables[i] + " where CTCTNUM = @p0 and LISTPRJ = @p1",
                            new object[] { mid["CTCTNUM"], mid["LISTPRJ"] }) ?? DBNull.Value;
                    }
                }
                ds.Update(data);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "ShiftTo", ex);
                return -1;
            }
        }
    }
}
