/*
 * Library drop target that reports no drag effect back to the source on a drop and then raises
 * templateAdded, so a listener can react to the new content.
 */
using System;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using System.Windows.Forms;

namespace BuildingModeller
{
    [Serializable]
    public class BMLibraryDropTargetTool : NLibraryDropTargetTool
    {
        public delegate void TemplateAdded();

        public event TemplateAdded templateAdded;


        public BMLibraryDropTargetTool()
        {
            Name = "BMLibraryDropTargetTool";
            Enabled = true;
        }


        public override bool ProcessDragEnter(DragEventArgs e)
        {
            // Drags that carry no library data object get no effect before the base tool handles
            // them.
            NLibraryDataObject dataObject = e.Data.GetData("Library Data Object", true) as NLibraryDataObject;
            if (dataObject == null)
            {
                e.Effect = DragDropEffects.None;
            }

            return base.ProcessDragEnter(e);
        }


        public override bool ProcessDragDrop(DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            // The base result is ignored: templateAdded fires after each drop when a listener is
            // subscribed, and the method always reports the drop as handled.
            base.ProcessDragDrop(e);

            if (templateAdded != null)
                templateAdded();

            return true;
        }
    }
}
