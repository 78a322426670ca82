/*
 * 032 Cyroto.Services and the auth runtime: a service call by name runs the method of an assembly
 * in the start folder (loose arguments, overloads, errors); a business, a tree node, a column or
 * an action is allowed for administrators or as the user's (else the role's) cached auth rows
 * grant it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Auths.Runtime;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;

namespace Cyroto.Tests
{
    public class ServiceCallsAndAuthTests
    {
        private static void UseLocalStartFolder()
        {
            ClientLoginInfos.ClientLoginInfo.ISLocalService = true;
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }

        [Fact]
        public void CallServiceWithLooseArgumentsRunsTheNamedMethodInTheStartFolder()
        {
            UseLocalStartFolder();
            Assert.Equal(new[] { "a", "b" }, (string[])Agent.CallService("Cyroto.Common.Split.dll", "SplitString", "a,b", ","));
        }

        [Fact]
        public void CallLocalServicePicksTheOverloadThatTakesTheArguments()
        {
            UseLocalStartFolder();
            Assert.Equal(new[] { "a", "b" }, (string[])Transfer.CallLocalService("Cyroto.Common.Split.dll", "SplitString", new object[] { "[a][b]", "[", "]" }));
        }

        [Fact]
        public void CallLocalServiceFailsWithoutAMatchingMethodAndPassesOnTheMethodsOwnError()
        {
            UseLocalStartFolder();
            Assert.Throws<MissingMethodException>(() => Transfer.CallLocalService("Cyroto.Common.Split.dll", "SplitString", new object[] { "a", 1 }));
            Assert.Throws<ArgumentNullException>(() => Transfer.CallLocalService("Cyroto.Common.Split.dll", "SplitString", new object[] { "a", null }));
        }

        private static DataTable Login(string UserName, string RoleCode, int RoleType)
        {
            ClientLoginInfos.ClientLoginInfo.UserName = UserName;
            ClientLoginInfos.ClientLoginInfo.UserRoleCode = RoleCode;
            ClientLoginInfos.ClientLoginInfo.UserRoleType = RoleType;
            DataSet ds = new DataSet();
            DataTable auth = ds.Tables.Add("SYS_TREEAUTH");
            foreach (string col in new[] { "TREENAME", "AUTHOBJ", "ISROLE", "LIKEAS", "TREETAGER", "CANSEE", "CANEDIT" })
            {
                auth.Columns.Add(col);
            }
            auth.Rows.Add("A852F436-6CBB-44B8-AF8D-EEB97400BEC9", "u1", "0", "BIZ1");
            auth.Rows.Add("A852F436-6CBB-44B8-AF8D-EEB97400BEC9", "r1", "1", "BIZ2");
            auth.Rows.Add("OTHERTREE", "u1", "0", "BIZ3");
            auth.Rows.Add("ZLGL", "u1", "0", "01", "@PRJ");
            DataTable action = ds.Tables.Add("SYS_ACTIONAUTH");
            foreach (string col in new[] { "UIID", "AUTHTYPEFLAG", "AUTHOR", "ACTIONTYPEFLAG" })
            {
                action.Columns.Add(col);
            }
            action.Rows.Add("UI1", "@ROLE", "r1", "@NEW|@SAVE");
            AddTable(ds, "SYS_USERS", "USERNAME,USERROLE,OFPOST", "u1,r1,P1", "u2,r1,P2");
            AddTable(ds, "BIZ_DEP_POSITION", "POSTCODE,TODEP", "P1,D11", "P2,D2");
            AddTable(ds, "BIZ_DEP_BASEINFO", "CODE,OFDEP", "D1,", "D11,D1", "D2,");
            Cache.TableDictionary = ds;
            return auth;
        }

        private static void AddTable(DataSet ds, string Name, string Columns, params string[] Rows)
        {
            DataTable table = ds.Tables.Add(Name);
            foreach (string col in Columns.Split(','))
            {
                table.Columns.Add(col);
            }
            foreach (string row in Rows)
            {
                table.Rows.Add(row.Split(','));
            }
        }

        private static string Units(AuthUnitStruct[] units)
        {
            return string.Join(" ", Array.ConvertAll(units, u => u.ActorTypeFlag + ":" + u.AuthActor));
        }

        [Fact]
        public void OrganisationUnitsFollowUsersPositionsAndDepartmentsUpAndDown()
        {
            Login("u1", "r1", 1);
            Assert.Equal("@POSITION:P1", Units(AuthCommonRuntime.GetPosition("u1")));
            Assert.Equal("@DEP:D11", Units(AuthCommonRuntime.GetDepartment("u1")));
            Assert.Equal("@USER:u1 @ROLE:r1 @POSITION:P1 @DEP:D11 @DEP:D1",
                Units(AuthCommonRuntime.GetAllUperAuthUnit(new AuthUnitStruct() { ActorTypeFlag = "@USER", AuthActor = "u1" })));
            Assert.Equal("@DEP:D1 @DEP:D11 @POSITION:P1 @USER:u1",
                Units(AuthCommonRuntime.GetAllSubAuthUnit(new AuthUnitStruct() { ActorTypeFlag = "@DEP", AuthActor = "D1" })));
            Assert.Equal("@ROLE:r1 @USER:u1 @USER:u2",
                Units(AuthCommonRuntime.GetAllSubAuthUnit(new AuthUnitStruct() { ActorTypeFlag = "@ROLE", AuthActor = "r1" })));
        }

        [Fact]
        public void BizAuthGoesByTheUsersRowsOrElseTheRolesAndAdministratorsHoldAll()
        {
            Login("u1", "r1", 1);
            Assert.True(AuthCommonRuntime.GetBizAuth("BIZ1"));
            Assert.False(AuthCommonRuntime.GetBizAuth("BIZ2"));
            Assert.False(AuthCommonRuntime.GetBizAuth("BIZ3"));

            Login("u2", "r1", 1);
            Assert.True(AuthCommonRuntime.GetBizAuth("BIZ2"));
            Assert.False(AuthCommonRuntime.GetBizAuth("BIZ1"));

            Login("u2", "r2", 0);
            Assert.True(AuthCommonRuntime.GetBizAuth("BIZ9"));
        }

        [Fact]
        public void TreeNodeIsAllowedWhenItOrAParentMatchesAGrantedRow()
        {
            Login("u1", "r1", 1);
            TreeNode prj = new TreeNode("工程");
            prj.Tag = new Selection() { Value = "01", TypeFlag = "@PRJ" };
            TreeNode item = new TreeNode("清单");
            item.Tag = new Selection() { Value = "0101", TypeFlag = "@ITEM" };
            prj.Nodes.Add(item);
            TreeNode other = new TreeNode("其他");
            other.Tag = new Selection() { Value = "02", TypeFlag = "@PRJ" };
            Assert.True(AuthCommonRuntime.NodeHaveAuth("ZLGL", item));
            Assert.False(AuthCommonRuntime.NodeHaveAuth("ZLGL", other));
            Assert.False(AuthCommonRuntime.NodeHaveAuth("OTHERTREE", item));
        }

        [Fact]
        public void ActionAuthReadsTheFlagListOfTheUsersOrRolesRowForTheScreen()
        {
            Login("u1", "r1", 1);
            Assert.True(AuthCommonRuntime.GetActionAuth("UI1", "@save", UIType.BizUI));
            Assert.False(AuthCommonRuntime.GetActionAuth("UI1", "@DELETE", UIType.BizUI));
            Assert.False(AuthCommonRuntime.GetActionAuth("UI2", "@NEW", UIType.BizUI));
        }

        [Fact]
        public void ColumnsAreAllOpenUntilColumnRowsAreGrantedThenOnlyAsGranted()
        {
            DataTable auth = Login("u1", "r1", 1);
            ColumnAuthType open = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "VERIFYNUM");
            Assert.True(open.PermitSee && open.PermitEdit);

            auth.Rows.Add("B1EA3B17-22B6-4E12-B0B3-32B2AECB756E", "u1", "0", "BIZ_PRG_PRG.STRENGTHNUM", "@Column", "1", "0");
            ColumnAuthType granted = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "STRENGTHNUM");
            Assert.True(granted.PermitSee);
            Assert.False(granted.PermitEdit);
            ColumnAuthType other = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "VERIFYNUM");
            Assert.False(other.PermitSee || other.PermitEdit);
        }
    }
}
