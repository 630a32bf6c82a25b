/*
 * Receives drops of library items onto the diagram and turns each into an application-level event.
 * Both drag methods read the NLibraryDataObject from the drag data. Enter only clears the effect
 * when that object is missing. Drop reads the first master, picks a drag effect by its
 * BMMasterType, lets the base tool perform the drop and then raises the matching event. In four of
 * the five branches nothing happens after the base drop unless the event has a subscriber.
 */
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using System;
using System.Windows.Forms;
using BuildingModeller.Forms;

namespace BuildingModeller
{
	[Serializable]
	public class BMDragDropTargetTool : NDragDropTargetTool
	{
		public delegate void ExistingElementDragged(BMElement pElement, NLayer pLayer);
		public delegate void TemplateInserted(string sTemplateId);
		public delegate void NewElementDragged(int iElementType, int iType, Nevron.GraphicsCore.NPointF pLocation);
		public delegate void NewSubElementDragged(int iSubElementType, string sConfiguration);
		public delegate void CombinedSubElementDragged(string sBMId);

		/// <summary>
		/// Each event is raised only after a null check, so an event without a subscriber is simply
		/// skipped.
		/// </summary>
		public event ExistingElementDragged		existingElementDragged;
		public event TemplateInserted			templateInserted;
		public event NewElementDragged			newElementDragged;
		public event NewSubElementDragged		newSubElementDragged;
		public event CombinedSubElementDragged	combinedSubElementDragged;

		public BMDragDropTargetTool() : base()
		{
			Name = "BMDragDropTargetTool";
			Enabled = true;
		}

		/// <summary>
		/// Without a library data object the effect is set to None before the base call, so the
		/// base tool sees a drop that is not accepted; with one, the effect is not touched here.
		/// </summary>
		public override bool ProcessDragEnter(DragEventArgs e) 
		{
			NLibraryDataObject pData = e.Data.GetData("Library Data Object", true) as NLibraryDataObject;
			
			if( pData == null ) 
			{
				e.Effect = DragDropEffects.None;
			}
			return base.ProcessDragEnter( e );
		}

		/// <summary>
		/// Only Masters[0] is used. Each branch sets e.Effect before the base drop so the base tool
		/// works with that effect; data without a library data object returns true without calling
		/// the base.
		/// </summary>
		public override bool ProcessDragDrop(DragEventArgs e)
		{
			NLibraryDataObject pData = e.Data.GetData("Library Data Object", true) as NLibraryDataObject;

			if( pData == null )
			{
				return true;
			}

			BMMaster pMaster = pData.Masters[0] as BMMaster;
			bool bRet = true;

			if( pMaster.MasterType == BMMasterType.Template ) 
			{
				e.Effect = DragDropEffects.None;
				bRet = base.ProcessDragDrop( e );

				if( templateInserted != null )
				{
					templateInserted( pMaster.BMId );
				}
			} 
			else if( pMaster.MasterType == BMMasterType.Element ) 
			{
				e.Effect = DragDropEffects.Move;
				bRet = base.ProcessDragDrop( e );
				// Runs after the base drop and whether or not anyone listens: connections for the
				// element's BMId are added in the active layer, using the overview of the document
				// cast to BMVariant.
				BMStaticMethods.AutoAddElementConnections(Document.ActiveLayer, (Document as BMVariant).Overview, pMaster.BMElement.BMId);

				if( existingElementDragged != null ) 
				{
					existingElementDragged( pMaster.BMElement, Document.ActiveLayer );
				}

				return bRet;
			}
			else if( pMaster.MasterType == BMMasterType.ElementBlock )
			{
				e.Effect = DragDropEffects.Copy;
				bRet = base.ProcessDragDrop( e );

				if( newElementDragged != null ) 
				{
					BMElement pElement = pMaster.BMElement;
					int iElementType;
					int iType = -1;

					// Exact type checks map the class to a code: zone 1, distribution 2,
					// generation 3, technic 4; zones keep iType -1. Any other class, even a
					// derived one, returns true. Example: a BMElementGeneration of Type 5 raises
					// newElementDragged(3, 5, location).
					if( pElement.GetType() == typeof( BMElementZone ) )
					{
						iElementType = 1;
					}
					else if( pElement.GetType() == typeof( BMElementGeneration ) )
					{	
						iElementType = 3;
						iType = (pElement as BMElementGeneration).Type;
					}
					else if( pElement.GetType() == typeof( BMElementDistribution ) )
					{	
						iElementType= 2;
						iType = (pElement as BMElementDistribution).Type;
					}
					else if( pElement.GetType() == typeof( BMElementTechnic ) )
					{
						iElementType= 4;
						iType = (pElement as BMElementTechnic).Type;
					}
					else
					{
						return true;
					}

					// The shape the base drop just placed is looked up by BMId for its location
					// and then removed, so only the codes and the location reach the subscriber;
					// with no subscriber this block is skipped and the shape stays.
					Nevron.GraphicsCore.NPointF pLocation = BMStaticMethods.GetElement(Document.ActiveLayer, pElement.BMId).Location;
					
					BMStaticMethods.RemoveElementFromLayer(Document.ActiveLayer, pElement.BMId);

					if( newElementDragged != null )
					{
						newElementDragged( iElementType, iType, pLocation );
					}
				}
			}
			else if( pMaster.MasterType == BMMasterType.SubElementBlock ) 
			{
				e.Effect = DragDropEffects.None;
				bRet = base.ProcessDragDrop( e );
				bool bCreateNewSubElement = true;

				if( newSubElementDragged == null ) 
				{
					bCreateNewSubElement = false;
				}

				// For a Unique sub-element, every sub-element on the active layer is compared by
				// Type; the first match shows the message, stops the scan and suppresses the
				// event.
				if( (pMaster.BMElement as BMSubElement).Unique )
				{
					Nevron.Dom.NNodeList pSubElements = Document.ActiveLayer.Children(BMFilters.FilterBMSubElement);
					foreach( BMSubElement pSEl in pSubElements )
					{
						if( pSEl.Type ==  (pMaster.BMElement as BMSubElement).Type )
						{
							bCreateNewSubElement = false;
							BMMessageBox.Show("Building Modeller", BMStaticMethods.GetLanguageString("MBUniqueSubElementCaption"),
								BMStaticMethods.GetLanguageString("MBUniqueSubElement"), System.Windows.Forms.MessageBoxButtons.OK);
							break;
						}
					}
				}

				if( bCreateNewSubElement ) 
				{
					newSubElementDragged( (pMaster.BMElement as BMSubElement).Type, (pMaster.BMElement as BMSubElement).Configuration );
				}
			}
			else if( pMaster.MasterType == BMMasterType.SubElement ) 
			{
				e.Effect = DragDropEffects.Move;
				bRet = base.ProcessDragDrop( e );

				if( combinedSubElementDragged != null ) 
				{
					combinedSubElementDragged( (pMaster.BMElement as BMSubElement).BMId );
				}
			}
			else 
			{
				throw new System.Exception("BMDragDropTargetTool.ProcessDragDrop(DragEventArgs e)");
			}

			return bRet;
		}
	}
}
