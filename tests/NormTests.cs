/*
 * 133 Cyroto.Norm.ExcuteDataBase: the SQL Server connection strings its unpack step builds (catalog
 * or attached file, login or integrated security) and the null returns that end a detach quietly.
 */
using System.Data;
using Cyroto.Norm.ExcuteDataBase;
using Xunit;

namespace Cyroto.Tests
{
    public class NormTests
    {
        [Fact]
        public void ConnString_NamesCatalogOrAttachedFile()
        {
            Assert.StartsWith("Data Source=srv;Initial Catalog=master;User ID=u;Password=p;",
                ExcuteDataBase.GetConnString("srv", "master", "u", "p", false));
            Assert.StartsWith("Data Source=srv;AttachDbFilename=C:\\db.mdf;User ID=u;Password=p;",
                ExcuteDataBase.GetConnString("srv", "C:\\db.mdf", "u", "p", true));
        }

        [Fact]
        public void IntegratedConnString_HasNoLogin()
        {
            string s = ExcuteDataBase.GetIntegratedConnString("srv", "GCZL", false);
            Assert.Contains("Initial Catalog=GCZL;Integrated Security=True;", s);
            Assert.DoesNotContain("User ID", s);
        }

        [Fact]
        public void MalformedConnString_GivesNoConnection()
        {
            Assert.Null(ExcuteDataBase.GetConntion("no equals sign here"));
        }

        [Fact]
        public void CommandOnOtherConnection_GivesNull()
        {
            IDbConnection other = new System.Data.Odbc.OdbcConnection();
            Assert.Null(ExcuteDataBase.GetDbCommand("select 1", other));
        }
    }
}
