/*
 * A selection tool that keeps connections in step with the elements they join: rectangle selection
 * and Ctrl-click select a connection only when both of its ends end up selected. The key handlers
 * track the Control key in m_bStrgDown, and both selection paths read that flag to decide whether
 * elements already in the selection count as the other end.
 */
using System;

using Nevron;

using Nevron.Diagram;

using Nevron.Dom;

// Graphics Primitives 
using Nevron.GraphicsCore;

using Nevron.Diagram.WinForm;
using System.Windows.Forms;

namespace BuildingModeller
{
    [Serializable]
    public class BMSelectorTool : NSelectorTool
    {
        /// <summary>
        /// True while Control is held. Key down with Control sets it, and any key up without
        /// Control clears it.
        /// </summary>
        private bool m_bStrgDown = false;

        /// <summary>
		/// Constructor
		/// </summary>
		public BMSelectorTool()
		{
			Name = "BMSelectorTool";

            // Activate tool 
			Enabled = true;

            // Select action doesn't have to drill down into shape containers 
            AllowDrillDown = false;
            
			// The selection action will highlight region targets (regions that extend diagram elements)
			HighlightRegionTargets = true;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mode">The mode of the new tool.</param>
		/// <param name="allowDrillDown">Allow drill down.</param>
		/// <param name="highlightRegionTargets">Highlight region targets.</param>
		public BMSelectorTool(SelectorToolMode mode, bool allowDrillDown, bool highlightRegionTargets) : base(mode, allowDrillDown, highlightRegionTargets)
		{
            // Activate tool 
			Enabled = true;
		}

        /// <summary>
        /// Builds the rectangle selection in two passes. First, every connection the base tool
        /// found is dropped. Then, for each remaining element, each attached connection is put back
        /// when its other end is also inside the rectangle or, with Ctrl held, is already selected.
        /// </summary>
        protected override NNodeList GetSelectableNodesFromRect(NRectangleF rect)
        {
            // Get base selectable nodes
            NNodeList aAvailable = base.GetSelectableNodesFromRect(rect);

            // Get all elements
            NNodeList aCorrect = new NNodeList();
            foreach (INNode oNode in aAvailable)
            {
                if (!(oNode is BMConnection))
                {
                    aCorrect.Add(oNode);
                }
            }

            NNodeList conn = new NNodeList(), toAppend = new NNodeList();
            foreach (BMElement oElement in aCorrect)
            {
                // Get all attached connections
                conn = Document.ActiveLayer.Children(new FilterBMConnectionAttachedTo(oElement.BMId));
                foreach (BMConnection oConn in conn)
                {
                    // A connection lying fully in the rectangle reaches this point once from each
                    // end, so toAppend can hold it twice. AddRangeNoDuplicates below keeps just
                    // one copy.
                    if ((oConn.FromShape as BMElement).BMId == oElement.BMId)
                    {
                        if (aCorrect.Contains(oConn.ToShape))
                        {
                            toAppend.Add(oConn);
                        }
                        else if (m_bStrgDown)
                        {
                            // The other end is looked up by BMId in the active layer, and that
                            // element is checked against the current selection.
                            if (View.Selection.Contains(BMStaticMethods.GetElement(Document.ActiveLayer, (oConn.ToShape as BMElement).BMId)))
                            {
                                toAppend.Add(oConn);
                            }
                        }
                    }
                    else if ((oConn.ToShape as BMElement).BMId == oElement.BMId)
                    {
                        if (aCorrect.Contains(oConn.FromShape))
                        {
                            toAppend.Add(oConn);
                        }
                        else if (m_bStrgDown)
                        {
                            if (View.Selection.Contains(BMStaticMethods.GetElement(Document.ActiveLayer, (oConn.FromShape as BMElement).BMId)))
                            {
                                toAppend.Add(oConn);
                            }
                        }
                    }
                }
            }

            aCorrect.AddRangeNoDuplicates(toAppend);
            return aCorrect;
        }

        /// <summary>
        /// Without Ctrl, the base click selection is used unchanged.
        /// </summary>
        protected override void ClickSelect()
        {
            if (m_bStrgDown)
            {
                // Get selected shape 
                NPointF devicePoint = View.GetMousePositionInDevice();
                BMElement oElement = View.LastActiveDocumentContentHit(devicePoint, -1, BMFilters.FilterBMElement) as BMElement;

                // Figure out what has been selected 
                if (oElement != null)
                {
                    // Select the selected element
                    base.ClickSelect();

                    // Decide, wheter to select attached connections
                    NNodeList aConn = Document.ActiveLayer.Children(new FilterBMConnectionAttachedTo(oElement.BMId));
                    // After the base click has toggled the element, its attached connections are
                    // reconciled. A selected connection is dropped when its element is no longer
                    // selected, and an unselected one is added when both of its ends are now
                    // selected.
                    foreach (BMConnection oConn in aConn)
                    {
                        if (View.Selection.Contains(oConn))
                        {
                            if (!View.Selection.Contains(oElement))
                            {
                                View.Selection.Deselect(oConn);
                            }
                        }
                        else if (View.Selection.Contains(oConn.FromShape) && View.Selection.Contains(oConn.ToShape))
                        {
                            View.Selection.MultiSelect(oConn);
                        }
                    }
                }
            }
            else
            {
                base.ClickSelect();
            }
        }

        public override bool ProcessKeyDown(KeyEventArgs e)
        {
            if (e.Control)
            {
                m_bStrgDown = true;
            }
            return base.ProcessKeyDown(e);
        }

        public override bool ProcessKeyUp(KeyEventArgs e)
        {
            // e.Control reflects the modifier state, so releasing Control itself arrives with it
            // false and clears the flag.
            if (!e.Control)
            {
                m_bStrgDown = false;
            }
            return base.ProcessKeyUp(e);
        }
    }
}
