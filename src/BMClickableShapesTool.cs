using System;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
    [Serializable]
    public class BMClickableShapesTool : NMouseEventDelegatorTool
    {
        #region Fields

        private NCompositeShape m_ClickedShape;

        #endregion

        #region Events

        public delegate void DetailView(string sBMId);
        public event DetailView detailView;                //Event für DetailView
        public delegate void ShowInputMask(string sBMId, int iType);
        public event ShowInputMask showInputMask;         //Event für InputMask

        #endregion

        #region Constructors

        public BMClickableShapesTool() 
		{
			Name = "BMClickableShapesTool";
            // Enables the tool to intercept key events
			Enabled = true;			
		}

        #endregion

        #region NTool Members

        /// <summary>
        /// Only the two icons with a subscriber, or an element shape two levels below a
        /// sub-element, start the tool.
        /// </summary>
        public override bool CanActivate()
        {
            // Isn't clicked on a shape
            if (m_ClickedShape == null)
                return false;
            // ClickedShape is the notepad and an event is subscript
            if (showInputMask != null && m_ClickedShape.Name == "Notepad")
                return true;
            // ClickedShape is the examine-lens and an event is subscript
            if (detailView != null && m_ClickedShape.Name == "Examine")
                return true;
            // ClickedShape not the notepad or the examinelens
            // and the parent is a detail node
            if (m_ClickedShape.GetType() == typeof(BMElementShape) 
                && m_ClickedShape.ParentNode.ParentNode.GetType() == typeof(BMSubElement))
                return true;
            // don't match the conditions
            return false;
        }

        /// <summary>
        /// Clearing the hit ensures a later check never acts on a stale shape.
        /// </summary>
        public override void Deactivate()
		{
            m_ClickedShape = null;
			base.Deactivate ();
		}

        /// <summary>
        /// Every path ends in Deactivate, so the tool handles one click and then gives control
        /// back.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            // ClickedShape is the Examine or the Notepad
            // parent is a element shape, parent of this is a element
            if (m_ClickedShape.Name == "Examine" || m_ClickedShape.Name == "Notepad")
            {
                Int32 iType;
                // if it is a zone
                if (m_ClickedShape.ParentNode.ParentNode.GetType() == typeof(BMElementZone))
                    iType = 1;
                // if it is a distribution
                else if (m_ClickedShape.ParentNode.ParentNode.GetType() == typeof(BMElementDistribution))
                    iType = 2;
                // if it is a generation
                else if (m_ClickedShape.ParentNode.ParentNode.GetType() == typeof(BMElementGeneration))
                    iType = 3;
                // if it is a technic
                else if (m_ClickedShape.ParentNode.ParentNode.GetType() == typeof(BMElementTechnic))
                    iType = 4;
                // if it is a subelement with a type
                else if (m_ClickedShape.ParentNode.ParentNode.GetType() == typeof(BMSubElement))
                    iType = 5 + ((int)(m_ClickedShape.ParentNode.ParentNode as BMSubElement).Type << 16);
                else // nothing match so stop work
                {
                    Deactivate();
                    return;
                }

                // Both events are known non-null here because CanActivate checked the matching
                // subscriber before activating.
                if (m_ClickedShape.Name == "Notepad")
                {
                    showInputMask((m_ClickedShape.ParentNode.ParentNode as BMElement).BMId, iType);
                }
                else // Examine
                {
                    detailView((m_ClickedShape.ParentNode.ParentNode as BMElement).BMId);
                }
            }
            else if (m_ClickedShape.ParentNode.ParentNode.GetType() == typeof(BMSubElement))
            {
                // Selects the owning sub-element rather than the clicked inner shape.
                base.View.Selection.SingleSelect(m_ClickedShape.ParentNode.ParentNode);
            }
            Deactivate();
        }

        public override bool ProcessClick(EventArgs e)
        {
            NPointF ptCurrentMousePosition = View.GetMousePositionInDevice();
            // Takes the topmost composite shape under the mouse; a miss leaves the field null and
            // CanActivate rejects it.
            m_ClickedShape = View.LastActiveDocumentContentHit(ptCurrentMousePosition, -1, Nevron.Diagram.Filters.NFilters.TypeNCompositeShape) as NCompositeShape;
            if (CanActivate())
            {
                Activate();
                return true;
            }
            else
                return false;
        }

        #endregion
    }
}
