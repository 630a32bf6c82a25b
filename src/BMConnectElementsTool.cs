using System;

using Nevron;

using Nevron.Diagram;

// Graphics Primitives 
using Nevron.GraphicsCore;

using Nevron.Diagram.WinForm;
using System.Windows.Forms;

namespace BuildingModeller
{
    /// <summary>
    /// Processor for connecting visual elements
    /// </summary>
    [Serializable]
    public class BMConnectElementsTool : NCreateElementByTwoPointsTool
    {
        #region Control Events
        /// <summary>
        /// Is fired, when the connector has been created.
        /// </summary>
        public delegate void Connected(BMElement pFromElement, BMElement pToElement);
        public event Connected connected = null;
        #endregion

        #region Private members
        private BMElement m_ToElement;
        private BMElement m_FromElement;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public BMConnectElementsTool()
        {
            Name = "BMConnectElementsTool";
            SelectNewElement = true;
            StartMouseEvent = MouseEvent.MouseDown;
            EndMouseEvent = MouseEvent.MouseUp;
            Enabled = true;
        }

        #region NCreateElementTool Overrides
        /// <summary>
        /// Allows the data processor to redefine the specified element.
        /// </summary>
        /// <param name="node">New node.</param>
        protected override bool RedefineElement(INDiagramElement node, NPointF start, NPointF end)
        {
            if (node == null)
                return false;

            // Only an exact NRoutableConnector is accepted. A subclass would fail this test.
            if (node.GetType() != typeof(NRoutableConnector))
                return false;

            ((node as NRoutableConnector)).StartPoint = start;
            ((node as NRoutableConnector)).EndPoint = end;

            return true;
        }

        /// <summary>
        /// Gets the current system cursor.
        /// </summary>
        /// <returns></returns>
        protected override Cursor GetCurrentCursor()
        {
            if (IsActive)
            {
                if (m_ToElement == null)
                {
                    return NDWFR.CursorDisconnectPlug;
                }
                else
                {
                    return NDWFR.CursorConnectPlug;
                }

            }
            else
            {
                //  Get selected shape on mouse move
                NPointF oPoint = View.GetMousePositionInDevice();
                NCompositeShape oConnectionPoint = View.LastActiveDocumentContentHit(oPoint, -1, BMFilters.FilterBMConnectorShape) as NCompositeShape;
                if (oConnectionPoint != null)
                {
                    return Cursors.Hand;
                }
                else
                {
                    return Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Creates the diagram element used for preview. 
        /// </summary>
        /// <param name="preview">If true should create element for preview, otherwise should create the acctual element of the diagram.</param>
        /// <returns>Element used for preview.</returns>
        protected override INDiagramElement CreateElement(bool preview)
        {
            // Only a preview connector is ever built. Returning null for the real element means
            // the tool never inserts one itself, and ProcessMouseUp uses Element == null to tell
            // that case apart.
            if (preview)
            {
                return View.ElementFactory.CreateRoutableConnector(preview, RoutableConnectorType.CubicBezier);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// The tool starts only over a BMConnectorShape. Elements that cannot connect to the source
        /// are disabled, and mouse moves skip disabled shapes when choosing a target. Abort and
        /// Deactivate re-enable them.
        /// </summary>
        public override bool CanActivate()
        {
            NPointF oMousePosition = View.GetMousePositionInDevice();
            BMConnectorShape oConnect = View.LastActiveDocumentContentHit(oMousePosition, -1, BMFilters.FilterBMConnectorShape) as BMConnectorShape;

            if (oConnect == null)
            {
                return false;
            }
            else
            {
                m_FromElement = oConnect.Element;
                m_ToElement = null;

                // Set all elements to inactive, that are not connectable
                foreach (BMElement oElement in Document.ActiveLayer.Children(BMFilters.FilterBMElement))
                {
                    if (m_FromElement.Connectable(oElement) == BMElement.NOT_CONNECTABLE)
                    {
                        // The source element stays enabled even though it would refuse a
                        // connection to itself. This lets hovering over it clear the target.
                        if (oElement != m_FromElement)      // remain from element active
                        {
                            oElement.Enabled = false;
                        }
                    }
                }

                return true;
            }
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            // Process mouse move only, if active to assure right beahviour
            if (IsActive)
            {
                // update from point in connector creation mode
                NPointF oMousePosition = View.GetMousePositionInDevice();
                BMElementShape oShape = View.LastActiveDocumentContentHit(oMousePosition, -1, BMFilters.FilterBMElementShape) as BMElementShape;
                if (oShape != null)
                {
                    // Set highlight at elements
                    if (oShape.Enabled)       // Connectable check
                    {
                        // The old target loses its highlight only when the pointer is over a
                        // different element, so the current target does not flicker.
                        if (m_ToElement != null)
                        {
                            if (m_ToElement != oShape.Element)
                            {
                                m_ToElement.Highlight = false;
                            }
                        }

                        // Hovering over the source means there is no target, so releasing there
                        // does not raise Connected.
                        if (m_FromElement == oShape.Element)
                        {
                            m_ToElement = null;
                        }
                        else
                        {
                            m_ToElement = oShape.Element;
                            m_ToElement.Highlight = true;       // set highlight at second element
                        }

                        return base.ProcessMouseMove(e);
                    }
                }
                
                // The pointer is over nothing enabled, so the target is cleared and a release here
                // creates no connection.
                if (m_ToElement != null)
                {
                    m_ToElement.Highlight = false;  // switch off highlight
                    m_ToElement = null;             // disable pointer to second element, if no element has been hit
                }
            }
            
            return base.ProcessMouseMove(e);
        }

        /// <summary>
        /// Processes the mouse up event.
        /// </summary>
        /// <param name="e">EventArgs</param>
        /// <returns>True, if the event has been processed.</returns>
        public override bool ProcessMouseUp(MouseEventArgs e)
        {
            bool bSuccess = base.ProcessMouseUp(e);
            // Connected fires only when the base finished the gesture, no element was created, and
            // a target is set.
            if ((bSuccess) && (Element == null) && (m_ToElement != null))
            {
                if (connected != null)
                {
                    connected(m_FromElement, m_ToElement);
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Aborts the current processing.
        /// </summary>
        public override void Abort()
        {
            foreach (BMElement oElement in Document.ActiveLayer.Children(BMFilters.FilterBMElement))
            {
                // Set all elementss active after connector has been created
                if (!oElement.Enabled)
                {
                    oElement.Enabled = true;
                }
            }

            base.Abort();
        }

        /// <summary>
        /// Deactivates the processor.
        /// </summary>
        public override void Deactivate()
        {
            // Switch off all highlight
            if (m_ToElement != null)
            {
                m_ToElement.Highlight = false;
            }

            // Every element disabled by CanActivate is re-enabled here, so a finished or cancelled
            // drag leaves no element greyed out.
            foreach (BMElement oElement in Document.ActiveLayer.Children(BMFilters.FilterBMElement))
            {
                // Set all elements active again
                if (!oElement.Enabled)
                {
                    oElement.Enabled = true;
                }
            }

            base.Deactivate();
        }
        #endregion
    }
}
