/*
 * A move tool that writes committed moves into BMHistory as one transaction, refuses to start a
 * move on connections, connector shapes and the shapes named "Notepad" and "Examine", and chooses
 * its own hover cursor. A flag lets the base class's cursor requests through only outside the base
 * mouse-move handling.
 */
using System;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Collections;
using Nevron.Drawing;
using System.Windows.Forms;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.Filters;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Nevron.Diagram.WinForm;
using System.Windows.Forms.VisualStyles;


namespace BuildingModeller
{
    [Serializable]
    public class BMMoveTool : NMoveTool
    {
        /// <summary>
        /// While false, RequestReadyToActivateCursor drops cursor requests. It starts false and is
        /// cleared during the base mouse-move call.
        /// </summary>
        private bool bCursor;

        #region Constructors

        /// <summary>
        /// Constructs a BMMoveTool.
        /// </summary>
        public BMMoveTool( )
        {
            this.Name = "BMMoveTool";
            this.Enabled = true;
        }

        #endregion

     

        #region Processing

        /// <summary>
        /// Ends a move operation.
        /// </summary>
        /// <param name="commit">Specifies whether to commit the changes.</param>
        protected override void EndMove(bool commit)
        {
            // On commit, records each selected BMElement's BMId and Location as one "Move"
            // transaction before the base class finishes the move. Other selected nodes are not
            // recorded, and a cancelled move writes nothing.
            if (commit)
            {
                BMHistory.StartTransaction("Move");
                foreach (object tempShape in this.View.Selection.Nodes)
                {
                    if (tempShape is BMElement)
                    {
                        BMHistory.AddToTransaction((tempShape as BMElement).BMId, (tempShape as BMElement).Location);
                    }
                }
                BMHistory.CommitTransaction();
            }
            
            base.EndMove(commit);
        }

        public override void Activate()
        {
            // Hit-tests the shape under the mouse, and returns without activating for the cases
            // below so that those shapes are not dragged.
            NPointF position = this.View.GetMousePositionInDevice();
            NShape oHit = this.View.LastActiveDocumentContentHit(position, -1, NFilters.TypeNShape) as NShape;
            if (oHit != null)
            {
                // A connection stops the move only when it is the single selected node. With more
                // nodes selected, the move goes ahead.
                if (oHit is BMConnection && this.View.Selection.NodesCount == 1)
                    return;
                if (oHit is BMConnectorShape)
                    return;
                if (oHit.Name == "Notepad")
                    return;
                if (oHit.Name == "Examine")
                    return;
            }
            base.Activate();
        }
        /// <summary>
        /// Processes the OnMouseMove event.
        /// </summary>
        /// <param name="e">Additional event data.</param>
        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            // The flag is false during the base call, so cursor requests made by the base class
            // are dropped and only the ones below take effect.
            this.bCursor = false;
            bool result = base.ProcessMouseMove(e);
            this.bCursor = true;
            // While idle, shows the move cursor over a BM element shape. Only when no element is
            // hit, it shows a hand cursor over a connector shape. Over anything else no cursor is
            // requested.
            if (!this.IsActive)
            {
                NPointF position = this.View.GetMousePositionInDevice();
                NCompositeShape oHit = this.View.LastActiveDocumentContentHit(position, -1, BMFilters.FilterBMElementShape) as NCompositeShape;
                if (oHit != null)
                    this.RequestReadyToActivateCursor(NDWFR.CursorCanMove);
                else
                { 
                    oHit = this.View.LastActiveDocumentContentHit(position, -1, BMFilters.FilterBMConnectorShape) as NCompositeShape; 
                    if(oHit != null)
                        this.RequestReadyToActivateCursor(Cursors.Hand);
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the request on only while bCursor is true, which gives ProcessMouseMove control
        /// over the cursor.
        /// </summary>
        protected override void RequestReadyToActivateCursor(Cursor cursor)
        {
            if (this.bCursor == true)
                base.RequestReadyToActivateCursor(cursor);
        }
        #endregion
    }
}
