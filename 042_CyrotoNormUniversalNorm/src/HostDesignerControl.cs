/*
 * Mirrors the design-surface selection into a property grid. When the selection changes, it copies
 * the selected components into the inherited selection array and records the primary one as
 * SelectedControl. For a single selection only, it shows the nearest INormContainer ancestor in
 * DesignPropertyGrid, optionally limited to properties marked with PropertyView.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Cyroto.Interfaces;
using Cyroto.Common.Encoder;
using Cyroto.Common.ContextCache;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 设计器宿主
    /// </summary>
    public class HostDesignerControl : Cyroto.Hosting.HostControlBase
    {
        /// <summary>
        /// 当选择改变时处理
        /// </summary>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            ISelectionService s = (ISelectionService)serviceContainer.GetService(typeof(ISelectionService));
            if (s.SelectionCount == 0)
            {
                selection = new object[0];
            }
            else
            {
                this.selection = new object[s.SelectionCount];
                // The array was sized to SelectionCount just above, so CopyTo fills it exactly.
                s.GetSelectedComponents().CopyTo((object[])this.selection, 0);
            }

            if (s.PrimarySelection != null)
            {
                IComponent iCom = (IComponent)s.PrimarySelection;
                // The primary selection must be a Control for this cast to hold.
                SelectedControl = (Control)iCom;
                // With several items selected, the grid keeps showing its previous object.
                if (((object[])this.selection).Length == 1)
                {
                    if (this.DesignPropertyGrid != null)
                    {
                        Control topControl = GetTopControl(SelectedControl);
                        this.DesignPropertyGrid.SelectedObject = topControl;
                        // The attribute filter is applied only when OnlyCyrotoAtrribute is set.
                        if (this.OnlyCyrotoAtrribute)
                        {
                            //属性视图
                            this.DesignPropertyGrid.BrowsableAttributes = new AttributeCollection(new PropertyView());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks up Parent links and returns the first INormContainer, starting with c itself. For
        /// example, a text box inside a panel inside a container yields the container. Returns null
        /// when the chain ends without one.
        /// </summary>
        public virtual Control GetTopControl(Control c)
        {
            if (c is INormContainer)
            {
                return c;
            }
            else
            {
                if (c.Parent != null)
                    return GetTopControl(c.Parent);
                else
                    return null;
            }
        }
    }
}
