/*
 * Defines the data kept for undo. A transaction is an ArrayList of BMTransactionItem entries named
 * by a type string, and each item pairs an element's BMId with a value object. The remaining
 * classes are read-only snapshots used as those values: conditioning settings, a removed view of
 * an element or connection, a connection's name and value, and an element's layer and location.
 * None of them offer a way to change their fields after construction.
 */
using System;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using RemObjects.Hydra;

namespace BuildingModeller
{
	internal class BMTransactionItem
	{
		private string m_strBMId;
		/// <summary>
		/// Typed as object so any snapshot class below fits; the type of the owning transaction
		/// tells which one it is.
		/// </summary>
		private object m_oValue;
		
		#region Constructor & Destructor
		
		public BMTransactionItem(string strBMId, object oValue)
		{
			m_strBMId = strBMId;
			m_oValue = oValue;
		}
		
		#endregion
		
		#region Properties
		
		public object Value
		{
			get { return m_oValue; }
		}
		
		public string BMId
		{
			get { return m_strBMId; }
		}
		#endregion
		
	}
	
	/// <summary>
	/// One undo step: the BMTransactionItem entries recorded between StartTransaction and
	/// CommitTransaction, undone together. Type names the action and decides how it is undone.
	/// </summary>
	internal class BMTransaction : System.Collections.ArrayList
	{
		private string m_strType;
		
		#region Constructor & Destructor
		
		public BMTransaction(string strType)
		{
			m_strType = strType;
		}
		
		#endregion
		
		#region Properties
		
		public string Type
		{
			get { return m_strType; }
		}
		#endregion
		
	}
	
	/// <summary>
	/// Holds conditioning settings exactly as passed in: static and AC levels, utilization profile,
	/// DHW flag, name and extra info.
	/// </summary>
	internal class BMConditioningData
	{
		private string m_strName;
		private string m_strAdditionalInfo;
		private string m_strUtilizationProfile;
		private int m_iStaticConditioning;
		private int m_iACConditioning;
		private bool m_bDHW;
		
		
		#region Constructor & Destructor
		public BMConditioningData(int iStaticConditioning, int iACConditioning,
		                          string strUtilizationProfile, bool bDHW,
		                          string strName, string strAdditionalInfo)
		{
			m_bDHW = bDHW;
			m_strAdditionalInfo = strAdditionalInfo;
			m_strName = strName;
			m_iStaticConditioning = iStaticConditioning;
			m_iACConditioning = iACConditioning;
			m_strUtilizationProfile = strUtilizationProfile;
		}
		#endregion
		
		#region Properties
		
		public int ACConditioning
		{
			get { return m_iACConditioning; }
		}
		
		public int StaticConditioning
		{
			get { return m_iStaticConditioning; }
		}
		
		public string AdditionalInfo
		{
			get { return m_strAdditionalInfo; }
		}
		
		public string Name
		{
			get { return m_strName; }
		}
		
		public bool DHW
		{
			get { return m_bDHW; }
		}
		
		public string UtilizationProfile
		{
			get { return m_strUtilizationProfile; }
		}
		
		#endregion
	}
	
	/// <summary>
	/// Each constructor sets only one pair, either element with element view or connection with
	/// connection view, so at most one of m_oElement and m_oConnection is non-null.
	/// </summary>
	internal class BMDeletedViewData
	{
		private ConnectionViewData m_oConData;
		private ElementViewData m_oElementData;
		private BMElement m_oElement;
		private BMConnection m_oConnection; 
		
		#region Constructor & Destructor
		public BMDeletedViewData(BMElement oElement, ElementViewData oElementData)
		{
			m_oElementData = oElementData;
			m_oElement = oElement;
		}
		
		public BMDeletedViewData(BMConnection oCon, ConnectionViewData oConData)
		{
			m_oConData = oConData;
			m_oConnection = oCon;
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Puts the stored view back through AddView on the element or connection; if neither is
		/// set it does nothing.
		/// </summary>
		public void PerformUndo()
		{
			if (m_oElement != null )
			{
				m_oElement.AddView(m_oElementData);
			}
			else if( m_oConnection != null )
			{
				m_oConnection.AddView(m_oConData);
			}
		}
		#endregion
	}
	
	/// <summary>
	/// The coverage popup stores a coverage's name and its value from before the edit here.
	/// </summary>
	internal class BMDeletedConnectionData
	{
		private string m_strName;
		private float m_fValue;
		
		
		#region Constructor & Destructor
		public BMDeletedConnectionData(string strName, float fValue)
		{
			m_strName = strName;
			m_fValue = fValue;
		}
		#endregion
		
		#region Accessor
		internal string Name
		{
			get { return m_strName; }
		}
		
		internal float Value
		{
			get { return m_fValue; }
		}
		#endregion
	}
	
	/// <summary>
	/// Keeps the layer id and location an element had.
	/// </summary>
	internal class BMDeletedElementData
	{
		private Guid m_oLayerID;
		private NPointF m_oLocation;
		
		
		#region Constructor & Destructor
		public BMDeletedElementData(Guid oLayerID, NPointF oLocation)
		{
			m_oLayerID = oLayerID;
			m_oLocation = oLocation;
		}
		#endregion
		
		#region Accessor
		internal Guid LayerId
		{
			get { return m_oLayerID; }
		}
		
		internal NPointF Location
		{
			get { return m_oLocation; }
		}
		#endregion
	}
	

}
