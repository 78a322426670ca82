/*
 * Design-surface control whose constructor builds its main context menu through
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace InputBase
{
    public partial class DesignContainer : Cyroto.Bases.ControlBases.ControlBase
    {
        public DesignContainer()
        {
            InitializeComponent();
        }
    }
}
