/*
 * The small platform parts as the program reaches them: 099's expression helpers, 062's update
 * plug-in loaded by name through Agent, 019's property view filter.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using IS.VELVETO.Common;
using Xunit;

namespace Cyroto.Tests
{
    public class PlatformPartsTests
    {
        [Fact]
        public void ColumnExpressionLosesItsMarkersOutsideQuotedText()
        {
            // The @TBL_CODE_ and @COL_NAME_ markers are dropped outside quotes, so the expression
            // becomes BIZ_A.X, while the quoted '@COL_NAME_keep' stays as it is.
            Assert.Equal("BIZ_A.X + '@COL_NAME_keep'",
                TSQLHelper.GetFullColWithoutSysMthd("@TBL_CODE_BIZ_A.@COL_NAME_X + '@COL_NAME_keep'", ""));
            // An unclosed quote makes the result an empty string.
            Assert.Equal("", TSQLHelper.GetFullColWithoutSysMthd("@COL_NAME_X + 'open", ""));
            // Returns the lowest index of any listed string: "b" is at 3, ";" is at 4, and "x" is
            // absent, so the result is 3. When none is found the result is -1.
            Assert.Equal(3, TSQLHelper.GetFirstOffset("a, b; c", new[] { ";", "b", "x" }));
            Assert.Equal(-1, TSQLHelper.GetFirstOffset("abc", new[] { "x" }));
        }

        [Fact]
        public void UpdatePluginLoadedByNameClearsReadOnlyFilesUnderTheStartFolder()
        {
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // The start path is the base directory without a trailing separator.
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            string dir = Path.Combine(Application.StartupPath, "UpdateEventTest");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "locked.txt");
            File.WriteAllText(file, "x");
            new FileInfo(file).IsReadOnly = true;
            try
            {
                IAutoRun plugin = (IAutoRun)Agent.GetCellMthdInstance("Cyroto.Client.UpdateEvent.dll", "Cyroto.Client.UpdateEvent.UpdateBase");
                plugin.Start();

                Assert.False(new FileInfo(file).IsReadOnly);
            }
            finally
            {
                // Read-only is cleared again first because Directory.Delete fails on read-only
                // files.
                new FileInfo(file).IsReadOnly = false;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PropertyControlCanShowOnlyThePropertiesMarkedForView()
        {
            PropertyControls.PropertyControl control = new PropertyControls.PropertyControl();
            Label bound = new Label();
            control.BindObject(bound, true);

            PropertyGrid grid = (PropertyGrid)typeof(PropertyControls.PropertyControl)
                .GetField("MyPropertyGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            Assert.Same(bound, grid.SelectedObject);
            // PropertyGrid shows only properties that carry every attribute in
            // BrowsableAttributes, so PropertyView being present limits the view to marked
            // properties.
            Assert.Contains(grid.BrowsableAttributes.Cast<Attribute>(), a => a is PropertyView);
        }
    }
}
