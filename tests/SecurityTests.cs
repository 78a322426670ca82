/*
 * The command-permission designer (114): its sample keeps a fixed menu tree whose nodes carry "@" plus
 * their name as the action flag; a TreeLoading handler that sets Handled keeps the tree as it is;
 * saving refuses a missing principal or a missing node list.
 */
using System;
using System.Windows.Forms;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Client;
using Cyroto.Interfaces.Interfaces;
using Xunit;

namespace Cyroto.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void SampleDesignerBuildsItsFixedMenuTree()
        {
            using (NewCommandsAuth auth = new NewCommandsAuth())
            {
                TreeView tree = null;
                auth.TreeLoading += delegate(object sender, TreeArgs e) { tree = e.CurrentTree; e.Handled = true; };
                auth.CreateActionTree();
                auth.CreateActionTree();
                auth.LoadTree();

                Assert.Equal(1, tree.Nodes.Count);
                TreeNode root = tree.Nodes[0];
                Assert.Equal("菜单1", root.Text);
                Assert.Equal(new[] { "2", "3" }, new[] { root.Nodes[0].Name, root.Nodes[1].Name });
                Assert.Equal("4", root.Nodes[0].Nodes[0].Name);
                Assert.Equal("@4", ((Selection)root.Nodes[0].Nodes[0].Tag).TypeFlag);
            }
        }

        [Fact]
        public void SavingWithoutNodesOrPrincipalIsRefused()
        {
            using (CommandsAuth auth = new CommandsAuth())
            {
                Assert.Throws<ArgumentNullException>(() => auth.SaveAuth(new TreeNode("u"), null));
                Assert.Throws<ArgumentNullException>(() => auth.SaveAuth(null, new TreeNode[0]));
            }
        }
    }
}
