/*
 * The units of the projects: a new unit is registered in BIZ_CDR_ORGINFO and linked to its project
 * in BIZ_CDR_CTDEP. The relations between a supervising unit and the construction units under it
 * are kept in BIZ_DEPRELATION (UPPERDEP, LOWERDEP, within project OFPRJ). The construction units
 * come as one text, each code preceded by '&'; each is taken from its former supervisor and put
 * under the new one.
 */
using System;

namespace Cyroto.BO
{
    public partial class LoginBO
    {
        /// <summary>
        /// 添加单位并挂到工程下
        /// </summary>
        public int InsertUnit(string PrjCode, string ID, string DepType, string DepName, string DepCode, string DepZizhi, string Explain)
        {
            if (Run("insert into BIZ_CDR_ORGINFO (ID, CODE, DEPNAME, DEPTYPE, DEPZIZHI, EXPLAIN) values (@p0, @p1, @p2, @p3, @p4, @p5)", ID, DepCode, DepName, DepType, DepZizhi, Explain) < 0)
            {
                return -1;
            }
            return Run("insert into BIZ_CDR_CTDEP (ID, OFPRJ, ATDEP) values (@p0, @p1, @p2)", Guid.NewGuid().ToString(), PrjCode, DepCode) < 0 ? -1 : 1;
        }
        /// <summary>
        /// 工程内的单位关系
        /// </summary>
        public int UnitRelation(string UpperDep, string LowerDeps, string PrjCode)
        {
            foreach (string code in LowerDeps.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Run("delete from BIZ_DEPRELATION where OFPRJ = @p0 and LOWERDEP = @p1", PrjCode, code) < 0
                    || Run("insert into BIZ_DEPRELATION (ID, OFPRJ, UPPERDEP, LOWERDEP) values (@p0, @p1, @p2, @p3)", Guid.NewGuid().ToString(), PrjCode, UpperDep, code) < 0)
                {
                    return -1;
                }
            }
            return 1;
        }
        /// <summary>
        /// 不分工程的单位关系
        /// </summary>
        public int JianLiUnitRelation(string UpperDep, string LowerDeps)
        {
            return UnitRelation(UpperDep, LowerDeps, "");
        }
    }
}
