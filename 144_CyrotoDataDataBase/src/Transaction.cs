/*
 * One database transaction on a connection. The constructor opens the connection when it is
 * closed and begins the transaction; DataService runs commands under it until Commit or Rollback.
 */
using System.Data;

namespace Cyroto.Data.DataBase
{
    public class Transaction
    {
        private IDbConnection _Connection;
        private IDbTransaction _DbTransaction;

        public Transaction(IDbConnection cn)
        {
            _Connection = cn;
            if (cn.State != ConnectionState.Open)
            {
                cn.Open();
            }
            _DbTransaction = cn.BeginTransaction();
        }
        public IDbConnection Connection
        {
            get { return _Connection; }
        }
        public IDbTransaction DbTransaction
        {
            get { return _DbTransaction; }
        }
        /// <summary>
        /// 提交事务
        /// </summary>
        public void Commit()
        {
            _DbTransaction.Commit();
        }
        /// <summary>
        /// 回滚事务
        /// </summary>
        public void Rollback()
        {
            _DbTransaction.Rollback();
        }
    }
}
