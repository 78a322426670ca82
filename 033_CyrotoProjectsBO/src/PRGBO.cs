/*
 * Deletes project, contract, item-list and plan data from the progress tables, and saves planned
 * and reported progress quantities. Each delete method opens one connection, builds a fixed list
 * of DELETE statements and runs them through ExcuteCommands under a single Transaction, so all of
 * them commit or all roll back. The save methods load the matching rows into a DataSet, change or
 * add rows in memory and write them back with one Update call. Every saved row gets the current
 * user, the current time and an SCAP value that starts at 1 and grows by 0.0001 on each later
 * change. All SQL text is built by concatenation, so every caller-supplied value first goes
 * through SqlValue or SqlLikePrefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.Specialized;

using Cyroto.BO;
using Cyroto.Data.DataBase;
using Cyroto.Common;

namespace Cyroto.Projects.BO
{
    /// <summary>
    /// Uses the connection, command, query and update helpers it inherits from BOBase. Each public
    /// method returns 1 or the Update result on success and -1 after logging an exception.
    /// </summary>
    public class PRGBO : BOBase
    {
        public PRGBO()
            : base()
        {
        }

        /// <summary>
        /// Doubles single quotes so that a value placed between quotes in SQL text stays one
        /// literal, for example O'Neil becomes O''Neil. A null value is returned unchanged.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a complete LIKE operand that matches values starting with the given text. For
        /// example A_1 becomes 'A!_1%' ESCAPE '!', so the underscore is matched literally and only
        /// the added % acts as a wildcard.
        /// </summary>
        private static string SqlLikePrefix(string value)
        {
            string escaped = SqlValue(value);
            if (escaped != null)
            {
                // '!' must be doubled before % and _ are escaped. Otherwise the '!' added in front
                // of them would itself be doubled and would no longer escape them.
                escaped = escaped.Replace("!", "!!").Replace("%", "!%").Replace("_", "!_");
            }
            // A null value adds nothing between the quotes, so the pattern becomes '%' and matches
            // every code.
            return "'" + escaped + "%' ESCAPE '!'";
        }

        /// <summary>
        /// Removes a project and its rows in six tables. The project code is matched against the
        /// code column in BIZ_CDR_PRJITEM and against OFPRJ in the other five tables.
        /// </summary>
        public int DelPrj(string Prj)
        {
            IDbConnection cn = this.GetConntion();

            // The Transaction is created before the try block so that the catch block can roll it
            // back.
            Transaction t = new Transaction(cn);
            try
            {
                StringCollection sqlList = new StringCollection();
                sqlList.Add("delete from BIZ_CDR_PRJITEM where code = '" + SqlValue(Prj) + "'");
                sqlList.Add("delete from BIZ_MSP_SUBSCT where OFPRJ = '" + SqlValue(Prj) + "'");
                sqlList.Add("delete from BIZ_PRG_PARTLIST where OFPRJ = '" + SqlValue(Prj) + "'");
                sqlList.Add("delete from BIZ_PRG_PLANMAIN where OFPRJ = '" + SqlValue(Prj) + "'");
                sqlList.Add("delete from BIZ_PRG_MPLAN where OFPRJ = '" + SqlValue(Prj) + "'");
                sqlList.Add("delete from BIZ_PRG_PRG where OFPRJ = '" + SqlValue(Prj) + "'");

                string[] sqls = new string[sqlList.Count];
                sqlList.CopyTo(sqls, 0);

                // All six deletes run under t. If one of them fails, the exception skips Commit,
                // and the catch block rolls back the deletes that had already run.
                this.ExcuteCommands(sqls, t);

                t.Commit();


                // Close errors are swallowed, so a failed close after a successful commit still
                // counts as success.
                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }

                Log.LogEvents("删除工程");
                // Returns 1 whether or not any rows were deleted.
                return 1;
            }
            catch (Exception ex)
            {
                t.Rollback();
                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }
                Log.LogException(this.GetType(), "DelPrj", ex);
                return -1;
            }
        }

        /// <summary>
        /// Removes one contract, given as pct, within project prj. The contract code is matched
        /// against CODE in BIZ_MSP_SUBSCT, OFCONT in the part-list and plan-header tables, and OFCT
        /// in the two progress tables.
        /// </summary>
        public int DelPct(string prj,string pct)
        {
            IDbConnection cn = this.GetConntion();

            Transaction t = new Transaction(cn);
            try
            {
                StringCollection sqlList = new StringCollection();
                sqlList.Add("delete from BIZ_MSP_SUBSCT where OFPRJ = '" + SqlValue(prj)+"' AND CODE = '"+SqlValue(pct)+"'");
                sqlList.Add("delete from BIZ_PRG_PARTLIST where OFPRJ = '" + SqlValue(prj) + "' AND OFCONT = '" + SqlValue(pct) + "'");
                sqlList.Add("delete from BIZ_PRG_PLANMAIN where OFPRJ = '" + SqlValue(prj) + "' AND OFCONT = '" + SqlValue(pct) + "'");
                sqlList.Add("delete from BIZ_PRG_MPLAN where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "'");
                sqlList.Add("delete from BIZ_PRG_PRG where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "'");

                string[] sqls = new string[sqlList.Count];
                sqlList.CopyTo(sqls, 0);

                this.ExcuteCommands(sqls, t);

                t.Commit();


                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }

                Log.LogEvents("删除合同");
                return 1;
            }
            catch (Exception ex)
            {
                t.Rollback();
                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }
                Log.LogException(this.GetType(), "DelPrj", ex);
                return -1;
            }
        }

        

        /// <summary>
        /// Removes item-list entries whose codes start with lst, within one project and contract.
        /// Because it is a prefix match, lst = 01 also removes 0101 and 01A. The part list is
        /// matched on CODE, and both progress tables are matched on OFSUBCT.
        /// </summary>
        public  int DelLst(string prj,string pct,string lst)
        {
            IDbConnection cn = this.GetConntion();

            Transaction t = new Transaction(cn);
            try
            {
                StringCollection sqlList = new StringCollection();
                sqlList.Add("delete from BIZ_PRG_PARTLIST where OFPRJ = '" + SqlValue(prj) + "' AND OFCONT = '" + SqlValue(pct) + "' AND CODE LIKE " + SqlLikePrefix(lst));
                sqlList.Add("delete from BIZ_PRG_MPLAN where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND OFSUBCT LIKE " + SqlLikePrefix(lst));
                sqlList.Add("delete from BIZ_PRG_PRG where OFPRJ = '" + SqlValue(prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND OFSUBCT LIKE " + SqlLikePrefix(lst));

                string[] sqls = new string[sqlList.Count];
                sqlList.CopyTo(sqls, 0);

                this.ExcuteCommands(sqls, t);

                t.Commit();


                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }

                Log.LogEvents("删除清单");
                return 1;
            }
            catch (Exception ex)
            {
                t.Rollback();
                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }
                Log.LogException(this.GetType(), "DelPrj", ex);
                return -1;
            }
        }

        /// <summary>
        /// Removes one plan: its header row in BIZ_PRG_PLANMAIN, found by ID, and every
        /// planned-quantity and reported-progress row that points to it through OFPLAN.
        /// </summary>
        public  int DelPlan(string PlanID)
        {
            IDbConnection cn = this.GetConntion();

            Transaction t = new Transaction(cn);
            try
            {
                StringCollection sqlList = new StringCollection();
                sqlList.Add("delete from BIZ_PRG_PLANMAIN where ID = '" + SqlValue(PlanID) + "'");
                sqlList.Add("delete from BIZ_PRG_MPLAN where OFPLAN = '" + SqlValue(PlanID) + "'");
                sqlList.Add("delete from BIZ_PRG_PRG where OFPLAN = '" + SqlValue(PlanID) + "'");

                string[] sqls = new string[sqlList.Count];
                sqlList.CopyTo(sqls, 0);

                this.ExcuteCommands(sqls, t);

                t.Commit();


                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }

                Log.LogEvents("删除计划");
                return 1;
            }
            catch (Exception ex)
            {
                t.Rollback();
                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }
                Log.LogException(this.GetType(), "DelPrj", ex);
                return -1;
            }
        }

        /// <summary>
        /// Merges the rows of the first table in PlanDetailSet into the planned quantities stored
        /// in BIZ_PRG_MPLAN for one project, contract and plan. An input row's CODE is matched
        /// against OFSUBCT: a match is updated, and no match adds a new row. Returns the Update
        /// result, or -1 if any step throws.
        /// </summary>
        public  int SavePlan(string Prj,string pct,string ofplan,DataSet PlanDetailSet)
        {
            try
            {
                // Only the rows of this project, contract and plan are loaded, so matching by
                // OFSUBCT below covers only that plan.
                string SQL = "select ID,OFPRJ,OFCT,OFPLAN,OFSUBCT,NOCODE,DESCRIPTION,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM,PRICE,SCUS,SCTS,SCCT,SCAP FROM BIZ_PRG_MPLAN where OFPRJ ='" + SqlValue(Prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND OFPLAN = '" + SqlValue(ofplan) + "'";
                DataSet PlanCheckSet = this.GetDataSet(SQL);

                for (int i = 0; i < PlanDetailSet.Tables[0].Rows.Count; i++)
                {
                    string SubCT = PlanDetailSet.Tables[0].Rows[i]["CODE"].ToString();
                    // Select also sees rows added earlier in this loop. If CODE appears twice in
                    // the input, the second occurrence updates the row the first one added instead
                    // of adding another. If several stored rows share an OFSUBCT, only the first
                    // is changed.
                    DataRow[] rows = PlanCheckSet.Tables[0].Select("OFSUBCT = '" + SqlValue(SubCT) + "'");
                    DataRow Newrow;
                    if (rows.Length > 0)
                    {
                        Newrow = rows[0];
                        Newrow["NOCODE"] = PlanDetailSet.Tables[0].Rows[i]["NOCODE"].ToString();
                        Newrow["DESCRIPTION"] = PlanDetailSet.Tables[0].Rows[i]["DESCRIPTION"].ToString();
                        Newrow["STRENGTHNUM"] = PlanDetailSet.Tables[0].Rows[i]["STRENGTHNUM"].ToString();
                        Newrow["VERIFYNUM"] = PlanDetailSet.Tables[0].Rows[i]["VERIFYNUM"].ToString();
                        Newrow["APPROVENUM"] = PlanDetailSet.Tables[0].Rows[i]["APPROVENUM"].ToString();
                        Newrow["SANCTIONNUM"] = PlanDetailSet.Tables[0].Rows[i]["SANCTIONNUM"].ToString();
                        Newrow["PRICE"] = PlanDetailSet.Tables[0].Rows[i]["PRICE"].ToString();
                        // The stamp values come from the current login context, and SCCT is always
                        // set to 2.
                        Newrow["SCUS"] = global::Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.UserName;
                        Newrow["SCTS"] = DateTime.Now;
                        Newrow["SCCT"] = 2;

                        // SCAP is read back as text and parsed. If parsing fails, for example
                        // because the value is empty, Scap stays 1, so the saved value becomes
                        // 1.0001. A stored value of 1.0003 becomes 1.0004.
                        string scAP = Newrow["SCAP"].ToString();
                        double Scap = 1;
                        try
                        {
                            Scap = double.Parse(scAP);
                        }
                        catch
                        { }
                        Scap += 0.0001;
                        Newrow["SCAP"] = Scap;
                    }
                    else
                    {
                        Newrow = PlanCheckSet.Tables[0].NewRow();
                        // New rows get a fresh GUID string as ID, so the stored IDs are unique
                        // across calls.
                        Newrow["ID"] = System.Guid.NewGuid().ToString();
                        Newrow["OFPRJ"] = Prj;
                        Newrow["OFCT"] = pct;
                        Newrow["OFPLAN"] = ofplan;
                        Newrow["OFSUBCT"] = SubCT;
                        Newrow["NOCODE"] = PlanDetailSet.Tables[0].Rows[i]["NOCODE"].ToString();
                        Newrow["DESCRIPTION"] = PlanDetailSet.Tables[0].Rows[i]["DESCRIPTION"].ToString();
                        Newrow["STRENGTHNUM"] = PlanDetailSet.Tables[0].Rows[i]["STRENGTHNUM"].ToString();
                        Newrow["VERIFYNUM"] = PlanDetailSet.Tables[0].Rows[i]["VERIFYNUM"].ToString();
                        Newrow["APPROVENUM"] = PlanDetailSet.Tables[0].Rows[i]["APPROVENUM"].ToString();
                        Newrow["SANCTIONNUM"] = PlanDetailSet.Tables[0].Rows[i]["SANCTIONNUM"].ToString();
                        Newrow["PRICE"] = PlanDetailSet.Tables[0].Rows[i]["PRICE"].ToString();
                        Newrow["SCUS"] = global::Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.UserName;
                        Newrow["SCTS"] = DateTime.Now;
                        Newrow["SCCT"] = 2;
                        double Scap = 1;
                        // A newly added row starts at SCAP 1, and each later save through this
                        // method or SavePRGInputCheck adds 0.0001.
                        Newrow[ "SCAP"] = Scap;
                        PlanCheckSet.Tables[0].Rows.Add(Newrow);

                    }
                    
                }
                // Update writes both the changed rows and the newly added rows of PlanCheckSet in
                // one call. The method itself opens no Transaction.
                return this.Update(PlanCheckSet);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "SavePlan", ex);
                return -1;
            }
        }

        /// <summary>
        /// Records reported progress in BIZ_PRG_PRG for one project, contract and plan. Unlike
        /// SavePlan, it never updates existing rows: every input row becomes a new record with a
        /// new GUID, SCAP 1 and its STARTTM. Calling it twice with the same input stores each entry
        /// twice.
        /// </summary>
        public int SavePRGInput(string Prj, string pct, string ofplan, DataSet InputDetailSet)
        {
            try
            {
                // The query loads the existing rows only to provide the table schema. Nothing
                // below changes those rows.
                string SQL = "select ID,OFPRJ,OFCT,OFPLAN,OFSUBCT,NOCODE,DESCRIPTION,STARTTM,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM,PRICE,SCUS,SCTS,SCCT,SCAP FROM BIZ_PRG_PRG where OFPRJ ='" + SqlValue(Prj) + "' AND OFCT = '" + SqlValue(pct) + "' AND OFPLAN = '" + SqlValue(ofplan) + "'";
                DataSet PlanCheckSet = this.GetDataSet(SQL);

                for (int i = 0; i < InputDetailSet.Tables[0].Rows.Count; i++)
                {
                    string SubCT = InputDetailSet.Tables[0].Rows[i]["CODE"].ToString();
                    DataRow[] rows = PlanCheckSet.Tables[0].Select("OFSUBCT = '" + SqlValue(SubCT) + "'");
                    DataRow Newrow;

                    Newrow = PlanCheckSet.Tables[0].NewRow();
                    Newrow["ID"] = System.Guid.NewGuid().ToString();
                    Newrow["OFPRJ"] = Prj;
                    Newrow["OFCT"] = pct;
                    Newrow["OFPLAN"] = ofplan;
                    Newrow["OFSUBCT"] = SubCT;
                    Newrow["NOCODE"] = InputDetailSet.Tables[0].Rows[i]["NOCODE"].ToString();
                    Newrow["DESCRIPTION"] = InputDetailSet.Tables[0].Rows[i]["DESCRIPTION"].ToString();
                    Newrow["STARTTM"] = InputDetailSet.Tables[0].Rows[i]["STARTTM"].ToString();
                    Newrow["STRENGTHNUM"] = InputDetailSet.Tables[0].Rows[i]["STRENGTHNUM"].ToString();
                    Newrow["VERIFYNUM"] = InputDetailSet.Tables[0].Rows[i]["VERIFYNUM"].ToString();
                    Newrow["APPROVENUM"] = InputDetailSet.Tables[0].Rows[i]["APPROVENUM"].ToString();
                    Newrow["SANCTIONNUM"] = InputDetailSet.Tables[0].Rows[i]["SANCTIONNUM"].ToString();
                    Newrow["PRICE"] = InputDetailSet.Tables[0].Rows[i]["PRICE"].ToString();
                    Newrow["SCUS"] = global::Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.UserName;
                    Newrow["SCTS"] = DateTime.Now;
                    Newrow["SCCT"] = 2;
                    double Scap = 1;
                    Newrow["SCAP"] = Scap;
                    PlanCheckSet.Tables[0].Rows.Add(Newrow);
                }
                // Only the added rows are pending, so Update inserts exactly as many rows as
                // InputDetailSet has.
                return this.Update(PlanCheckSet);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "SavePlan", ex);
                return -1;
            }
        }

        /// <summary>
        /// Writes reviewed quantities back to existing BIZ_PRG_PRG rows, matched by the ID column
        /// of the input. First it reads those rows in batches of ten IDs. Then it overwrites the
        /// four quantity columns, stamps each row and raises its SCAP. Returns the Update result,
        /// or -1 on any exception.
        /// </summary>
        public int SavePRGInputCheck(DataSet InputDetailSet)
        {
            try
            {
                
                // Sets the number of ten-ID batches. For 23 input rows, times is 3 and the batches
                // cover rows 0-9, 10-19 and 20-22. For exactly 20 rows, times is also 3, so the
                // third batch is empty and is skipped.
                int times = InputDetailSet.Tables[0].Rows.Count / 10 + 1;
                // The condition 1<>1 is never true, so this query returns an empty table that has
                // the right columns to collect the rows read in batches.
                string SQL = "select ID,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM,SCUS,SCTS,SCCT,SCAP FROM BIZ_PRG_PRG where 1<>1";
                DataSet PlanCheckSet = this.GetDataSet(SQL);
                for (int j = 0; j < times; j++)
                {
                    string ids = "";
                    for (int k = 0; k < 10; k++)
                    {
                        if ((j * 10 + k) < InputDetailSet.Tables[0].Rows.Count)
                        {
                            string id = InputDetailSet.Tables[0].Rows[j * 10 + k]["ID"].ToString();
                            // Builds a chain such as ID = 'a' OR ID = 'b' OR, where each ID is
                            // quote-escaped.
                            ids = ids + "ID = '" + SqlValue(id) + "' OR ";
                        }
                       
                    }
                    // Trim drops the final space, and TrimEnd then removes the trailing O and R
                    // characters of the last OR. The result, for example ID = 'a' OR ID = 'b', is
                    // left as a valid WHERE condition.
                    ids = ids.Trim().TrimEnd("OR".ToCharArray());
                    if (ids != "")
                    { 
                        SQL = "select ID,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM,SCUS,SCTS,SCCT,SCAP FROM BIZ_PRG_PRG where " + ids;
                    }
                    else
                    {
                        continue;
                    }

                    DataSet SetTmp = this.GetDataSet(SQL);
                    for (int i = 0; i < SetTmp.Tables[0].Rows.Count; i++)
                    {
                        // ImportRow copies each row together with its unchanged row state. The
                        // edits below therefore mark the rows as modified, and Update writes them
                        // as updates, not inserts.
                        PlanCheckSet.Tables[0].ImportRow(SetTmp.Tables[0].Rows[i]);
                    }
                }
                
                
                
                // Only IDs found in the database reach this loop, so input rows with unknown IDs
                // are ignored.
                for (int i = 0; i < PlanCheckSet.Tables[0].Rows.Count; i++)
                {
                    

                    DataRow Newrow = PlanCheckSet.Tables[0].Rows[i];
                    string id = PlanCheckSet.Tables[0].Rows[i]["ID"].ToString();
                    
                    // Each stored row must have a matching input row. If none matches, rows[0]
                    // throws, nothing is written, and the method returns -1.
                    DataRow[] rows = InputDetailSet.Tables[0].Select("ID = '" + SqlValue(id) + "'");



                    // The quantity values are copied as they are, without the ToString conversion
                    // used in SavePlan, so their types and nulls carry through.
                    Newrow["STRENGTHNUM"] = rows[0]["STRENGTHNUM"];
                    Newrow["VERIFYNUM"] = rows[0]["VERIFYNUM"];
                    Newrow["APPROVENUM"] = rows[0]["APPROVENUM"];
                    Newrow["SANCTIONNUM"] = rows[0]["SANCTIONNUM"];

                    
                    Newrow["SCUS"] = global::Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.UserName;
                    Newrow["SCTS"] = DateTime.Now;
                    Newrow["SCCT"] = 2;

                    // The same version step as in SavePlan: parse SCAP, fall back to 1 if parsing
                    // fails, then add 0.0001.
                    string scAP = Newrow["SCAP"].ToString();
                    double  Scap = 1;
                    try
                    {
                        Scap = double.Parse(scAP);
                    }
                    catch
                    { }
                    Scap += 0.0001;
                    Newrow["SCAP"] = Scap;
                    
                }
                int iReturn = this.Update(PlanCheckSet);
                Log.LogEvents("审查进度");
                return iReturn;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "SavePRGInputCheck", ex);
                return -1;
            }
        }

        /// <summary>
        /// Removes the item-list entries whose CODE starts with lst, together with the BIZ_PRG_DATA
        /// and BIZ_PRG_TMPUSE rows whose OFTYPE holds one of those entries' IDs. A null lst matches
        /// every code.
        /// </summary>
        public  int Item_DelLst( string lst)
        {
            IDbConnection cn = this.GetConntion();

            Transaction t = new Transaction(cn);
            try
            {
                // The order matters: the first two deletes find their rows through a subquery on
                // BIZ_PRG_ITEMLIST. If the item-list rows were deleted first, those subqueries
                // would match nothing and the dependent rows would be left behind.
                string[] sqls = new string[]{"delete from BIZ_PRG_DATA where OFTYPE IN (select ID FROM BIZ_PRG_ITEMLIST WHERE CODE LIKE " + SqlLikePrefix(lst) + ")"
                    ,"DELETE FROM BIZ_PRG_TMPUSE WHERE OFTYPE IN (select ID FROM BIZ_PRG_ITEMLIST WHERE CODE LIKE " + SqlLikePrefix(lst) + ")"
                , "DELETE FROM BIZ_PRG_ITEMLIST WHERE CODE LIKE " + SqlLikePrefix(lst)
                };
                
                

                // All three statements run in one transaction, so dependent rows and item-list
                // rows are removed together or not at all.
                this.ExcuteCommands(sqls, t);

                t.Commit();


                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }

                Log.LogEvents("删除清单");
                return 1;
            }
            catch (Exception ex)
            {
                t.Rollback();
                if (cn.State != ConnectionState.Closed)
                {
                    try
                    {
                        cn.Close();
                    }
                    catch
                    { }
                }
                Log.LogException(this.GetType(), "DelPrj", ex);
                return -1;
            }
        }

    }
}
