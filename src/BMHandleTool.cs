/*
 * Extends the diagram handle tool so that dragging a point handle either stops the tool at once
 * for shape-extent and shape-world points or otherwise turns off automatic rerouting on the owning
 * BMConnection.
 */
using System;
using Nevron.Diagram.WinForm;

namespace BuildingModeller
{
    [Serializable]
    public class BMHandleTool : NHandleTool
    {
        #region Constructors

        public BMHandleTool() 
		{
			Name = "BMHandleTool";
            // Enables the tool to intercept key events
			Enabled = true;			
		}

        #endregion

        #region Overrides

        public override void Activate()
        {
            base.Activate();

            if (DraggedHandle != null && DraggedHandle is NPointHandle)
            {
                // These two point types end the drag here, before the owner is cast to
                // BMConnection below.
                if ((DraggedHandle as NPointHandle).PointInfo.Type == Nevron.Diagram.PointType.ShapeExtends || (DraggedHandle as NPointHandle).PointInfo.Type == Nevron.Diagram.PointType.ShapeWorld)
                {
                    Deactivate();
                    return;
                }
                ((DraggedHandle as NPointHandle).PointInfo.OwnerShape as BMConnection).RerouteAutomatically = Nevron.Diagram.RerouteAutomatically.Never;
            }
        }

        #endregion
    }
}
