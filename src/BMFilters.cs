/*
 * Defines shape filters that match diagram objects by their exact runtime class, and for
 * connections also by the BMId of a connected element or a sub-connection. BMFilters holds one
 * shared instance of each parameterless filter for queries such as a layer's Children call. The
 * ID-based filters take their ID in the constructor, so callers create one per ID. Every Filter
 * override decides on the type check and ID test shown and does not call the base Filter.
 */
using Nevron.Filters;
using Nevron.Diagram.Filters;
using Nevron.Diagram;

namespace BuildingModeller
{
	/// <summary>
	/// The static instances are created once and reused by every query; these filters have no
	/// fields, so one instance serves all calls.
	/// </summary>
	public static class BMFilters 
	{
		public static INFilter FilterBMElement				= new FilterBMElement();
		public static INFilter FilterBMElementZone			= new FilterBMElementZone();
		public static INFilter FilterBMElementDistribution	= new FilterBMElementDistribution();
		public static INFilter FilterBMElementGeneration	= new FilterBMElementGeneration();
		public static INFilter FilterBMElementTechnic		= new FilterBMElementTechnic();
		public static INFilter FilterBMElementShape		    = new FilterBMElementShape();
		public static INFilter FilterBMConnectorShape		= new FilterBMConnectorShape();
		public static INFilter FilterBMConnection			= new FilterBMConnection();
		public static INFilter FilterBMSubElement			= new FilterBMSubElement();
	}

	public class FilterBMConnection : NShapeTypeFilter
	{
		public FilterBMConnection() : base (ShapeType.Shape1D)
		{
		}

		public override bool Filter(object obj)
		{
			// GetType() equality matches BMConnection itself only, not classes derived from it.
			if( obj.GetType() == typeof( BMConnection ) )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMConnectionByID : NShapeTypeFilter 
	{
		string m_strID;

		public FilterBMConnectionByID(string strID) : base (ShapeType.Shape1D)
		{
			m_strID = strID;
		}

		public override bool Filter(object obj)
		{
			// A null ID matches nothing, before any type check.
			if( m_strID == null ) 
			{
				return false;
			}
			// The && short-circuits, so ContainsSubConnection runs only on objects whose type is
			// exactly BMConnection.
			if( obj.GetType() == typeof( BMConnection )  && (obj as BMConnection).ContainsSubConnection(m_strID) )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMConnectionAttachedTo : NShapeTypeFilter 
	{
		string m_strID;

		public FilterBMConnectionAttachedTo(string strID) : base (ShapeType.Shape1D)
		{
			m_strID = strID;
		}

		public override bool Filter(object obj)
		{
			if( m_strID == null ) 
			{
				return false;
			}
			// Matches when either end's BMId equals the ID, so a connection from A to B is found
			// with A's or B's ID; the From and To filters below each test one end only.
			if( obj.GetType() == typeof( BMConnection )  
				&& ((((obj as BMConnection).FromShape as BMElement).BMId == m_strID) || (((obj as BMConnection).ToShape as BMElement).BMId == m_strID)))
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMConnectionByFromID : NShapeTypeFilter 
	{
		string m_strID;

		public FilterBMConnectionByFromID(string strID) : base (ShapeType.Shape1D)
		{
			m_strID = strID;
		}

		public override bool Filter(object obj)
		{
			if( m_strID == null ) 
			{
				return false;
			}
			if( obj.GetType() == typeof( BMConnection )  && ((obj as BMConnection).FromShape as BMElement).BMId == m_strID )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMConnectionByToID : NShapeTypeFilter 
	{
		string m_strID;

		public FilterBMConnectionByToID(string strID) : base (ShapeType.Shape1D)
		{
			m_strID = strID;
		}

		public override bool Filter(object obj)
		{
			if( m_strID == null ) 
			{
				return false;
			}
			if( obj.GetType() == typeof( BMConnection )  && ((obj as BMConnection).ToShape as BMElement).BMId == m_strID )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMElement : NShapeTypeFilter
	{
		public FilterBMElement() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			// The classes are listed one by one because exact type comparison ignores inheritance:
			// any class not named here is rejected, even if derived from one that is.
			if( obj.GetType() == typeof( BMElement )
				|| obj.GetType() == typeof( BMElementZone )
				|| obj.GetType() == typeof( BMElementTechnic )
				|| obj.GetType() == typeof( BMElementGeneration )
				|| obj.GetType() == typeof( BMElementDistribution )
				|| obj.GetType() == typeof( BMSubElement ))
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMSubElement : NShapeTypeFilter
	{
		public FilterBMSubElement() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			// The drop tool uses this to find sub-elements already on the active layer when a
			// Unique one is dropped.
			if( obj.GetType() == typeof( BMSubElement ) )
			{
				return true;
			}
		
			return false;
		}
	}

	public class FilterBMElementZone: NShapeTypeFilter
	{
		public FilterBMElementZone() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			// A BMElementZone passes this filter and FilterBMElement, but none of the other
			// single-class filters.
			if( obj.GetType() == typeof( BMElementZone ) )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMElementDistribution: NShapeTypeFilter
	{
		public FilterBMElementDistribution() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			if( obj.GetType() == typeof( BMElementDistribution ) )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMElementGeneration: NShapeTypeFilter
	{
		public FilterBMElementGeneration() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			if( obj.GetType() == typeof( BMElementGeneration ) )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMElementTechnic: NShapeTypeFilter
	{
		public FilterBMElementTechnic() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			if( obj.GetType() == typeof( BMElementTechnic ) )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMElementShape: NShapeTypeFilter
	{
		public FilterBMElementShape() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			if( obj.GetType() == typeof( BMElementShape ) )
			{
				return true;
			}
			
			return false;
		}
	}

	public class FilterBMConnectorShape: NShapeTypeFilter
	{
		public FilterBMConnectorShape() : base (ShapeType.Shape2D)
		{
		}

		public override bool Filter(object obj)
		{
			if( obj.GetType() == typeof( BMConnectorShape ) )
			{
				return true;
			}
			
			return false;
		}
	}
}
