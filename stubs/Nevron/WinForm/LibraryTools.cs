// Stand-in for Nevron Diagram for .NET: the palette tools of Nevron.Diagram.WinForm (selection and
// drag start in a library view, drops into a library view) and the drop target of the drawing
// view that inserts dragged masters.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    /// <summary>
    /// Accepts drops of library masters onto the drawing: a drop inserts a copy of the first
    /// dragged master's content into the active layer, centred on the drop point; nothing when
    /// the effect is None.
    /// </summary>
    public class NDragDropTargetTool : NTool
    {
        public NDragDropTargetTool()
        {
        }

        /// <summary>A drag of library masters gets the copy effect.</summary>
        public override bool ProcessDragEnter(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(NLibraryDataObject.FormatName))
                return false;
            e.Effect = (e.AllowedEffect & DragDropEffects.Copy) != 0 ? DragDropEffects.Copy : e.AllowedEffect & DragDropEffects.Move;
            return true;
        }

        public override bool ProcessDragDrop(DragEventArgs e)
        {
            NLibraryDataObject data = e.Data.GetData(NLibraryDataObject.FormatName, true) as NLibraryDataObject;
            NDrawingView view = View;
            if (data == null || data.Masters.Count == 0 || e.Effect == DragDropEffects.None || view == null ||
                Document == null || Document.ActiveLayer == null)
                return false;

            Point client = view.PointToClient(new Point(e.X, e.Y));
            NPointF drop = view.DeviceToWorld(new NPointF(client.X, client.Y));
            NMaster master = (NMaster)data.Masters[0];

            // Copies with new ids, so a master can be dropped more than once.
            Hashtable map = new Hashtable();
            NNodeList copies = new NNodeList();
            bool first = true;
            NRectangleF bounds = new NRectangleF();
            foreach (INNode child in master.Children(null))
            {
                NModel copy = ((NDiagramElement)child).CloneWithNewUniqueId(map) as NModel;
                if (copy == null)
                    continue;
                copies.Add(copy);
                bounds = first ? copy.Bounds : NRectangleF.Union(bounds, copy.Bounds);
                first = false;
            }
            if (first)
                return false;

            NPointF center = bounds.Center;
            foreach (NModel copy in copies)
            {
                NPointF location = copy.Location;
                copy.Location = new NPointF(location.X + drop.X - center.X, location.Y + drop.Y - center.Y);
                Document.ActiveLayer.AddChild(copy);
            }
            return true;
        }
    }

    /// <summary>Selection inside a library view: a press selects the master under the mouse.</summary>
    public class NLibrarySelectorTool : NTool
    {
        SelectorToolMode m_eMode;
        bool m_bHighlightRegionTargets;

        public NLibrarySelectorTool()
        {
        }

        public NLibrarySelectorTool(SelectorToolMode mode, bool highlightRegionTargets)
        {
            m_eMode = mode;
            m_bHighlightRegionTargets = highlightRegionTargets;
        }

        public SelectorToolMode Mode
        {
            internal get { return m_eMode; }
            set { m_eMode = value; }
        }

        public bool HighlightRegionTargets
        {
            internal get { return m_bHighlightRegionTargets; }
            set { m_bHighlightRegionTargets = value; }
        }

        /// <summary>The masters under the mouse.</summary>
        public NNodeList GetSelectableNodesFromPoint()
        {
            NNodeList result = new NNodeList();
            NLibraryView view = OwnerView as NLibraryView;
            if (view == null)
                return result;
            NPointF mouse = view.GetMousePositionInDevice();
            NMaster master = view.MasterAt(new Point((int)mouse.X, (int)mouse.Y));
            if (master != null)
                result.Add(master);
            return result;
        }

        /// <summary>Selects the master under the mouse (none on empty space); leaves the press to the next tools.</summary>
        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            NLibraryView view = OwnerView as NLibraryView;
            if (view == null)
                return false;
            NMaster master = view.MasterAt(e.Location);
            if (master == null)
                view.Selection.DeselectAll();
            else
                view.Selection.SingleSelect(master);
            return false;
        }
    }

    /// <summary>Drags masters out of a library view: a press on a master and a move past the drag size.</summary>
    public class NLibraryMoveTool : NTool
    {
        MoveToolMode m_eMode;
        bool m_bAllowDuplication;
        NMaster m_oPressedMaster;
        Point m_oPressPoint;

        public NLibraryMoveTool()
        {
        }

        public NLibraryMoveTool(MoveToolMode mode, bool allowDuplication)
        {
            m_eMode = mode;
            m_bAllowDuplication = allowDuplication;
        }

        public MoveToolMode Mode
        {
            internal get { return m_eMode; }
            set { m_eMode = value; }
        }

        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            NLibraryView view = OwnerView as NLibraryView;
            m_oPressedMaster = null;
            if (view == null || e.Button != MouseButtons.Left)
                return false;
            m_oPressedMaster = view.MasterAt(e.Location);
            m_oPressPoint = e.Location;
            return false;
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            if (m_oPressedMaster == null || (e.Button & MouseButtons.Left) == 0)
                return false;
            Size drag = SystemInformation.DragSize;
            if (Math.Abs(e.X - m_oPressPoint.X) <= drag.Width / 2 && Math.Abs(e.Y - m_oPressPoint.Y) <= drag.Height / 2)
                return false;
            // The drag runs to its end inside DoDragDrop; the tool does not stay active, so a drop
            // on its own view still reaches the drop tools there.
            bool start = CanActivate();
            if (start)
                DoDragDrop();
            m_oPressedMaster = null;
            return start;
        }

        public override bool ProcessMouseUp(MouseEventArgs e)
        {
            m_oPressedMaster = null;
            return false;
        }

        /// <summary>Starts the drag of the selected masters ("Library Data Object").</summary>
        protected virtual void DoDragDrop()
        {
            NView view = OwnerView;
            if (view == null)
                return;
            NNodeList masters = new NNodeList();
            foreach (INNode node in view.Selection.Nodes)
            {
                if (node is NMaster)
                    masters.Add(node);
            }
            if (masters.Count == 0 && m_oPressedMaster != null)
                masters.Add(m_oPressedMaster);
            if (masters.Count == 0)
                return;
            DataObject data = new DataObject(NLibraryDataObject.FormatName, new NLibraryDataObject(masters));
            view.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }
    }

    /// <summary>Accepts drops of library masters into a library view; a drop with an effect adds copies of them.</summary>
    public class NLibraryDropTargetTool : NTool
    {
        public NLibraryDropTargetTool()
        {
        }

        public override bool ProcessDragEnter(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(NLibraryDataObject.FormatName))
                return false;
            e.Effect = DragDropEffects.Copy;
            return true;
        }

        public override bool ProcessDragDrop(DragEventArgs e)
        {
            NLibraryDataObject data = e.Data.GetData(NLibraryDataObject.FormatName, true) as NLibraryDataObject;
            NLibraryView view = OwnerView as NLibraryView;
            if (data == null || view == null || e.Effect == DragDropEffects.None)
                return false;
            foreach (INNode master in data.Masters)
                view.Document.AddChild((INNode)((NDiagramElement)master).CloneWithNewUniqueId(new Hashtable()));
            return true;
        }
    }
}
