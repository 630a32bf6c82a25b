/*
 * Library palette selector that raises a tooltip callback when the pointer rests over a single
 * master, and a context menu callback on a right-click over a building master. A 500 ms timer
 * created on mouse enter compares the pointer position between ticks. The libraryTooltip callback
 * receives the master to show, or null to hide. Clicking and leaving the palette also send null.
 */
using System;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using System.Windows.Forms;

namespace BuildingModeller
{
    [Serializable]
    public class BMLibrarySelectorTool : NLibrarySelectorTool
    {
        public delegate void LibraryContextMenu(BMMaster master);

        public event LibraryContextMenu libraryContextMenu;

        public delegate void LibraryTooltip(BMMaster master);

        public event LibraryTooltip libraryTooltip;

        /// <summary>
        /// Set once a master tooltip has been raised, so that resting on it does not raise it again
        /// on each tick; cleared when the pointer moves.
        /// </summary>
        private bool m_bTooltipActive = false;

        private Timer m_oHoverTimer;

        /// <summary>
        /// Screen position seen at the previous tick.
        /// </summary>
        private System.Drawing.Point m_oLastCoordinates = new System.Drawing.Point();

        public BMLibrarySelectorTool()
        {
            Mode = SelectorToolMode.SelectInside;
            HighlightRegionTargets = false;
            Enabled = true;
        }

        public BMLibrarySelectorTool(SelectorToolMode mode, bool highlightRegionTargets)
                                                          : base(mode, highlightRegionTargets)
        {
            Enabled = true;
        }

        public override bool ProcessMouseEnter(EventArgs e)
        {
            // Stops any timer left from an earlier enter before starting a fresh one.
            if (m_oHoverTimer != null)
            {
                m_oHoverTimer.Stop();
                m_oHoverTimer = null;
            }

            m_oHoverTimer = new Timer();
            m_oHoverTimer.Interval = 500;
            m_oHoverTimer.Tick += new EventHandler(m_oHoverTimer_Tick);
            m_oHoverTimer.Start();

            return base.ProcessMouseEnter(e);
        }

        private void ShowTooltip()
        {
            if (libraryTooltip != null)
            {
                // A tooltip is raised only when exactly one node is under the pointer and it is a
                // BMMaster; anything else sends null and leaves m_bTooltipActive false, so the
                // next still tick tries again.
                NNodeList l = GetSelectableNodesFromPoint();
                if (l.Count == 1)
                {
                    if (l[0] is BMMaster)
                    {
                        m_bTooltipActive = true;
                        libraryTooltip(l[0] as BMMaster);
                    }
                    else
                    {
                        libraryTooltip(null);
                    }
                }
                else
                {
                    libraryTooltip(null);
                }
            }
        }

        /// <summary>
        /// A tooltip needs two consecutive ticks at the same position, so it usually appears 500 to
        /// 1000 ms after the pointer stops; any movement hides it.
        /// </summary>
        private void m_oHoverTimer_Tick(object sender, EventArgs e)
        {
            if (m_oLastCoordinates.X == Control.MousePosition.X &&
                m_oLastCoordinates.Y == Control.MousePosition.Y)
            {
                if (!m_bTooltipActive)
                {
                    ShowTooltip();
                }
            }
            else
            {
                m_bTooltipActive = false;
                if(libraryTooltip != null)
                    libraryTooltip(null);
            }
            m_oLastCoordinates.X = Control.MousePosition.X;
            m_oLastCoordinates.Y = Control.MousePosition.Y;
        }

        public override bool ProcessMouseLeave(EventArgs e)
        {
            // Without a mouse enter first there is no timer to stop.
            if (m_oHoverTimer != null)
                m_oHoverTimer.Stop();
            m_oHoverTimer = null;

            if (libraryTooltip != null)
                libraryTooltip(null);

            return base.ProcessMouseLeave(e);
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            return base.ProcessMouseMove(e);
        }

        /// <summary>
        /// Hides any tooltip first; m_bTooltipActive is left set, so the tooltip does not come back
        /// while the pointer stays still.
        /// </summary>
        public override bool ProcessClick(EventArgs e)
        {
            if (libraryTooltip != null)
                libraryTooltip(null);

            bool b = base.ProcessClick(e);

            // Only when the base tool did not handle the click: a right-click over exactly one
            // Building master, with a subscriber present, raises libraryContextMenu and reports
            // the click as handled.
            if ( !b )
            {
                MouseEventArgs mouse = e as MouseEventArgs;

                if (mouse != null)
                {
                    if (mouse.Button == MouseButtons.Right)
                    {
                        NNodeList l = GetSelectableNodesFromPoint();
                        if (l.Count == 1)
                        {
                            if (l[0] is BMMaster)
                            {
                                if ((l[0] as BMMaster).MasterType == BMMaster.MasterTypeMask.Building)
                                {
                                    if (libraryContextMenu != null)
                                    {
                                        libraryContextMenu(l[0] as BMMaster);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return b;
        }
    }
}
