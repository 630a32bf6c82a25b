/*
 * A mouse tool that opens an edit popup when the user double-clicks with the left button: a name
 * popup for an element shape, or a coverage popup for a connection. The double-click handler
 * hit-tests to fill element or line, and CanActivate checks that one of them is set. Activate then
 * shows the matching modal dialog and forwards its change events through this tool's own events.
 * Deactivate clears both targets.
 */
using System;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using RemObjects.Hydra;

namespace BuildingModeller
{
	[Serializable]
	public class BMPopupWindowTool : NMouseEventDelegatorTool
	{
		#region Public Delegates
		
		public delegate void ElementNameChanged(int iType, string sBMId, string sName);
		public delegate void CoverageChanged(string sCircuitId, bool bIsTechnicCircuit, bool bIsEmission, string sBMId, string sName, float fCoverage);
		
		
		public event BMPopupWindowTool.ElementNameChanged elementNameChanged;
		public event BMPopupWindowTool.CoverageChanged coverageChanged;
		
		#endregion
		
		#region Private Members
		BMElement element;
		BMConnection line;
		
		/// <summary>
		/// ProcessDoubleClick receives plain EventArgs with no button, so the button of the last
		/// mouse down is remembered here.
		/// </summary>
		bool m_bLeftButton;
		#endregion
		
		#region Constructor
		public BMPopupWindowTool()
		{
			Name = "BMPopupWindowTool";
			Enabled = true;
		}
		#endregion
		
		#region Activation
		
		public override bool CanActivate()
		{
			if (element != null  || line != null)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// ShowDialog blocks until the popup closes. The coverage popup raises popUpClosed while
		/// closing, which calls Deactivate and clears element and line, so code after a dialog here
		/// cannot rely on those fields.
		/// </summary>
		public override void Activate()
		{
			base.Activate ();
			if(element != null)
			{
				//The popup that changes the element name.
				BMEnterNamePopup popUp = new BMEnterNamePopup(element);
				popUp.elementNameChanged += new BMEnterNamePopup.ElementNameChanged(popUp_elementNameChanged);
				popUp.popUpClosed += new BMEnterNamePopup.PopUpClosed(popUp_popUpClosed);
	
				popUp.ShowDialog(); 
				popUp.Dispose();
			}
			
			
			if(line != null)
			{
				BMEnterCoveragePopup coveragePopUp = new BMEnterCoveragePopup( line, base.Document);
				coveragePopUp.coverageChanged += new BMEnterCoveragePopup.CoverageChanged(popUp_coverageChanged);
				
				coveragePopUp.popUpClosed += new BMEnterCoveragePopup.PopUpClosed(popUp_popUpClosed);
				coveragePopUp.ShowDialog();
				coveragePopUp.Dispose();
			}
		}
		
		#endregion
		
		#region Events
		/// <summary>
		/// Re-raises the popup's event unchanged so listeners subscribe to the tool rather than to
		/// each popup.
		/// </summary>
		private void popUp_coverageChanged(string sCircuitId, bool bIsTechnicCircuit, bool bIsEmission, string sBMId, string sName, float fCoverage)
		{
			if(coverageChanged != null)
			{
				coverageChanged( sCircuitId, bIsTechnicCircuit, bIsEmission, sBMId,  sName,  fCoverage);
			}
		}
		
		private void popUp_popUpClosed()
		{
			Deactivate();
		}
		
		private void popUp_elementNameChanged(int iType, string sBMId, string sName)
		{
			if(elementNameChanged != null)
			{
				elementNameChanged(iType, sBMId, sName);
 			}
		}
		#endregion

		
		
		#region Overrides
		public override void Deactivate()
		{
			base.Deactivate ();
			element = null;
			line = null;
		}
		
		public override bool ProcessMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
            {
                m_bLeftButton = true;
            }
            else
            {
                m_bLeftButton = false;
            }
            return base.ProcessMouseDown(e);
		}
		

		public override bool ProcessDoubleClick(EventArgs e)
		{
			if (!m_bLeftButton)
			{
				return false;
			}
			
			// Both targets are cleared first so a miss leaves nothing to activate. Element shapes
			// are tested before connections, so a hit on a shape wins over a line under it.
			element = null;
			line = null;
			NPointF devicePoint = View.GetMousePositionInDevice(); 
			
			BMElementShape oShape = View.LastActiveDocumentContentHit(devicePoint, -1, BMFilters.FilterBMElementShape) as BMElementShape;
			
			if(oShape == null)
			{
				line = View.LastActiveDocumentContentHit(devicePoint, -1, BMFilters.FilterBMConnection) as BMConnection;
			}
			else
			{
				element = oShape.Element;
			}
			
			
			// The result tells the caller whether this tool acted on the double-click.
			if (CanActivate())
			{
				Activate();
				return true;
			}
			return false;
		}
		#endregion
	}
}
