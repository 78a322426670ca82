/*
 * The upload/download service's version stamp: UpdateRows100OnlyModify raises the SCAP version of
 * the rows whose IDs it is given by 0.0001, so the next exchange sees them as changed.
 */
using System.Data;

namespace Cyroto.BO
{
    public class UpDownLoaderBO : BOBase
    {
        public UpDownLoaderBO()
            : base()
        {
        }

        /// <summary>
        /// 修改版本号：数据集第一个表的各行（按 ID）SCAP 加 0.0001，成功返回 1
        /// </summary>
        public int UpdateRows100OnlyModify(DataSet ds)
        {
            DataTable dt = ds.Tables[0];
            string[] sqls = new string[dt.Rows.Count];
            for (int i = 0; i < sqls.Length; i++)
            {
                sqls[i] = "update " + dt.TableName + " set SCAP = ISNULL(SCAP, 1) + 0.0001 where ID = '" + dt.Rows[i]["ID"].ToString().Replace("'", "''") + "'";
            }
            return ExcuteCommands(sqls) == null ? -1 : 1;
        }
    }
}
