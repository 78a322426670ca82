/*
 * What the tests on the local server share: UseLocalServer points the login context at the local
 * services (ISLocalService) over a fresh copy of the template database Module/CyrotoModule.db.
 */
using System;
using System.IO;
using Cyroto.Common.ContextCache;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    internal static class LocalServer
    {
        internal static void UseLocalServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            ctx.LocalStartPath = dir.TrimEnd('/', '\\');
            ctx.DataAdapterType = "SQLITE";
            ctx.DataBaseType = "SQLITE";
            ctx.DataSource = file;
            ctx.DataISIntegrated = "False";
            ctx.DataISAttach = "False";
        }
    }
}
