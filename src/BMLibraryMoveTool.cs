/*
 * Library move tool that is enabled on creation; the parameterless constructor picks
 * MoveWithinDraw mode, the other passes the mode and the duplication choice to the base, and
 * DoDragDrop only defers to the base.
 */
using System;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;

namespace BuildingModeller
{
    [Serializable]
    public class BMLibraryMoveTool : NLibraryMoveTool
    {
        public BMLibraryMoveTool()
        {
            Enabled = true;
            Mode = MoveToolMode.MoveWithinDraw;
        }

        public BMLibraryMoveTool(MoveToolMode mode, bool allowDuplication)
                                                       : base(mode, allowDuplication)
        {
            Enabled = true;
        }

        protected override void DoDragDrop()
        {            
            base.DoDragDrop();
        }
    }
}
