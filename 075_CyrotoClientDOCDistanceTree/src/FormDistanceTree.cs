/*
 * On load, hands the tree view to DistanceTreeClass, which builds the two-branch tree and fills
 * its nodes on click.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;

namespace Cyroto.Client.DOC.DistanceTree
{
  /// <summary>
  /// 远程维护
  /// </summary>
  public partial class FormDistanceTree : Cyroto.Client.BizUI.UIBase.FormBase
  {
    public FormDistanceTree()
    {
      InitializeComponent();
      this.Load += new System.EventHandler(this.FormDistanceTree_Load);
    }

    private void FormDistanceTree_Load(object sender, EventArgs e)
    {
      DistanceTreeClass Dc = new DistanceTreeClass();
      Dc.GetDoubleTree(this.MainTree);
      // Still takes effect after the tree is built, because each click reads this flag.
      Dc.IsDispSheet = true;
    }
  }
}
