using System;
using System.Runtime.Serialization;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
	/// <summary>
	/// This class represents view data information for an BuildingModeller element.
	/// </summary>
	[Serializable]
	public class ElementViewData : ISerializable, ICloneable
	{
		#region Fields

		protected int		m_iVersionNumber = 1;
		
		/// <summary>
		/// Location for a SubView
		/// </summary>
		private NPointF			m_oLocation 		= new NPointF();
		
		/// <summary>
		/// Visibility for a SubView
		/// </summary>
		private bool			m_bVisible			= true;

		#endregion

		
		#region Constructor && Deserialize
		
		/// <summary>
		/// Initializes a new instance of the ElementViewData class
		/// </summary>
		/// <param name="oLocation">Element location</param>
		/// <param name="bVisible">Element visability on SubView</param>
		public ElementViewData(NPointF oLocation, bool bVisible)
		{
			m_oLocation.X = oLocation.X;
			m_oLocation.Y = oLocation.Y;

			m_bVisible = bVisible;
		}

		/// <summary>
		/// Serialization Constructor for ElementViewData
		/// </summary>
		public ElementViewData(SerializationInfo info, StreamingContext ctxt)
		{
			m_iVersionNumber  = (int)info.GetValue("m_iVersionNumber" , typeof(int));
			// Fields are read by name, in the same order as in GetObjectData; changing a name
			// breaks loading of files already saved.
			m_oLocation = (NPointF)info.GetValue("m_oLocation", typeof(NPointF));
			m_bVisible = (bool)info.GetValue("m_bVisible", typeof(bool));
		}
		
		#endregion


		#region Serialization

		/// <summary>
		/// Serialize Object of ElementViewData
		/// </summary>
		/// <param name="info">Serialize Stream</param>
		/// <param name="ctxt">Serialize context</param>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("m_iVersionNumber", m_iVersionNumber);
			info.AddValue("m_oLocation", m_oLocation);
			info.AddValue("m_bVisible", m_bVisible);
		}

		#endregion
		

		#region Properties
		/// <summary>
		/// Request the versionnumber of the ElementViewData
		/// </summary>
		public int VersionNumber
		{
			get { return m_iVersionNumber; }
		}
		

		#endregion

		#region ICloneable Members
		/// <summary>
		/// Clones an ElementViewData
		/// </summary>
		public object Clone()
		{
			// The constructor copies X and Y, so the clone does not share its location with the
			// original.
			return new ElementViewData(m_oLocation, m_bVisible);
		}
		#endregion
		
		/// <summary>
		/// Represents location on current SubView
		/// </summary>
		public NPointF  Location
		{
			get { return m_oLocation; }
			set
			{
				// Copies the coordinates into this object's own point instead of keeping the
				// caller's point.
				m_oLocation.X = value.X;
				m_oLocation.Y = value.Y;
			}
		}
		
		/// <summary>
		/// Represents Element visability on current SubView
		/// </summary>
		public bool Visible
		{
			get { return m_bVisible; }
			set
			{
				m_bVisible = value;	
			}			
		}
	}
}
