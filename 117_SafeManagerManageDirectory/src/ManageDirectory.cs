/*
 * Sets up a tree window over the BIZ_SAF_INDEX table, then fills its tree from the SAFEMNGTREE
 * definition.
 */
using System.Windows.Forms;

namespace SafeManager.ManageDirectory
{
	internal class ManageDirectory: Cyroto.Client.ItemManager.TypeTreeSet.TreeMainForm
	{
		public ManageDirectory()
		{
			this.GUID = "BCC8221C-9ED0-426e-9C67-4B9D2299CB24";
			this.Text = "管理目录";
			this.TableName= "BIZ_SAF_INDEX";
		}

		public override void LoadTreeView()
		{
			this.InitTreeView();
			this.InitContextMenu();

			Cyroto.Client.BizUIS.BizUIS bizProcess = new Cyroto.Client.BizUIS.BizUIS();
            // The top node text is set before LoadTrees, which builds the tree beneath that node.
            bizProcess.TopNodeText = "示例工程";
            bizProcess.LoadTrees(this.TreeView, "SAFEMNGTREE");
		}
	}
}
