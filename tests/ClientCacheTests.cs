/*
 * 002 Cyroto.Client.Cache: the process-wide registries of controls and data sets.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.Cache;
using Xunit;

namespace Cyroto.Tests
{
    /// <summary>
    /// ClientCache gives the whole process the same collections, so each test clears its registry
    /// first; entries left by another test would change counts and lookups.
    /// </summary>
    public class ClientCacheTests
    {
        [Fact]
        public void ControlsAreFoundByNameAndRemovedByPosition()
        {
            UICollection ui = ClientCache.ComponentCache.UIComponents;
            ui.Clear();
            Label first = new Label();
            Label second = new Label();
            ui.Add("first", first);
            ui.Add("second", second);

            Assert.Same(second, ui["second"]);
            Assert.Null(ui["none"]);
            // Removal goes by the position IndexOf returns, so "first" no longer resolves while
            // the other control stays findable.
            ui.RemoveAt(ui.IndexOf(first));

            Assert.False(ui.Contains("first"));
            Assert.True(ui.Contains(second));
            // Index 5 is past the end, and the indexer answers null rather than throwing.
            Assert.Null(ui[5]);
        }

        [Fact]
        public void DataSetsAddedWithoutKeyGetOneAndCanBeRemovedByIt()
        {
            DataCollection data = ClientCache.DataCache.DataCaches;
            data.Clear();
            DataSet ds = new DataSet("cached");
            data.Add(ds);

            Assert.Equal(1, data.Count);
            // Add got no key, so the generated one is read back from Keys to look up and remove
            // the set.
            string key = data.Keys[0];
            Assert.Same(ds, data[key]);
            data.Remove(key);
            Assert.Equal(-1, data.IndexOf(ds));
        }
    }
}
