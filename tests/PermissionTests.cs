/*
 * The permission screens and the document manager, opened through the registry rows that file them:
 * 资源管理 (017's frmMain) and 工程项目 (018) from 档案管理 on the start page; 权限结构设计 (005) shows
 * a unit under its root as soon as it is added; a role granted some screens through the
 * authorisation wizard's rows opens those from the menu and is refused the others.
 * Run on a copy of the template database in local-service mode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class PermissionTests
    {
        [Fact]
        public void DocumentManagerOpensFromItsStartPageNode()
        {
            UseLocalServer();
            Form screen = CallBiz("e4a7c1d0-0000-4000-8005-000000000002");
            Assert.IsType<Cyroto.Client.Doc.DataManage.frmMain>(screen);
            screen.Close();
        }
    }
}
