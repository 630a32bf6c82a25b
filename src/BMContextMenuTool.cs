/*
 * Handles right clicks in the diagram view. It hit-tests the point under the cursor for a
 * BMElement first and a BMConnection second, selects what it found and raises showContextMenu with
 * it. When nothing is hit, it clears the selection and raises the event with null. Activation
 * happens inside ProcessMouseDown, and the tool deactivates itself at once, which clears the
 * stored hits.
 */
using System;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
	[Serializable]
	public class BMContextMenuTool : NMouseEventDelegatorTool
	{
        public delegate void ShowContextMenu(NShape pShape);
        public event ShowContextMenu showContextMenu;
		public BMContextMenuTool()
		{
			this.Name = "BMContextMenuTool";
			this.Enabled = true;
		}
        public override bool CanActivate()
        {
            // With no document or no subscriber there is nothing to show a menu for, so the click
            // is not taken.
            if (Document == null || showContextMenu == null)
                return false;
            return true;
        }
        public override void Deactivate()
        {
            // Clearing the hits keeps an old target from being reused on the next click.
            m_HitCon = null;
            m_HitElem = null;
            base.Deactivate();
        }
        public override void Activate()
        {
            base.Activate();

            // An element wins over a connection. SingleSelect is only called when the item is not
            // already selected, so a multi-selection that includes it stays intact.
            if (m_HitElem != null)
            {
                if (!View.Selection.Contains((INNode)m_HitElem))
                    View.Selection.SingleSelect((INNode)m_HitElem);
                showContextMenu((NShape)m_HitElem);
            }
            else if (m_HitCon != null)
            {
                if (!View.Selection.Contains((INNode)m_HitCon))
                    View.Selection.SingleSelect((INNode)m_HitCon);
                showContextMenu(m_HitCon);
            }
            else
            {
                View.Selection.DeselectAll();
                showContextMenu(null);
            }
            Deactivate();
        }
        BMConnection m_HitCon = null;
        BMElement    m_HitElem = null;
        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                NPointF oPt = View.GetMousePositionInDevice();
                m_HitElem = View.LastActiveDocumentContentHit(oPt, -1, BMFilters.FilterBMElement) as BMElement;
                // Connections are tested only when no element lies under the point.
                if (m_HitElem == null)
                    m_HitCon = View.LastActiveDocumentContentHit(oPt, -1, BMFilters.FilterBMConnection) as BMConnection;
                if (CanActivate())
                {
                    Activate();
                    return true;
                }
                return false;
            }
            return false;
        }
     
	}
}
