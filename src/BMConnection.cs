/*
 * Models a diagram link between two BMElement shapes that carries one or more percentage shares
 * and shows them as its label text. Each share is a Coverage keyed by an id. UpdateCoverage adds,
 * changes or removes a share, rewrites the label and makes both end elements rerun
 * CheckPlausibility; removing the last share takes the connector off its layer. A separate
 * ConnectionViewData array keeps one set of route points and one visibility flag per view, and
 * AddView and RemoveView grow and shrink it. InitResync nulls the share list, which the lookups
 * treat as empty and UpdateCoverage treats as a fresh start.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data.OleDb;

using Nevron.Diagram;
using Nevron.Dom;

namespace BuildingModeller
{
    [Serializable()]
    public class BMConnection : NRoutableConnector
    {
		#region "Variable initialization"
        /// <summary>
        /// Shares shown on this link: empty after the parameterless constructor and null after
        /// InitResync. UpdateCoverage never adds a second entry for an id already present.
        /// </summary>
        private Coverage[] m_oCoverages;
        /// <summary>
        /// Entry i holds the stored route points and visibility for view i, so callers must keep
        /// the index order in step with the views.
        /// </summary>
        private ConnectionViewData[] m_oViewData;
        protected int m_iVersionNumber = 1;
		#endregion

        /// <summary>
        /// Leaves the share list empty and builds no label, since UpdateLabel reads the first
        /// share; the first UpdateCoverage call then appends to the empty array and builds the
        /// label.
        /// </summary>
        public BMConnection()
            : base()
		{			
            this.m_oCoverages = new Coverage[0];			

			this.Protection = new NAbilities(AbilitiesMask.DenyConnect);
			
			this.Style.StrokeStyle = new Nevron.GraphicsCore.NStrokeStyle(1,Color.Black);						
			this.Labels.DefaultLabel.StyleSheetName = NDR.NameConnectorsStyleSheet;			
			StyleSheetName = NDR.NameConnectorsStyleSheet;

			BridgeTargets = Nevron.Diagram.BridgeTargets.None;
            this.RouteObstacleType = RouteObstacleType.Arbitrary;

            InitViewData(1);                                 
		}
		
		/// <summary>
		/// Starts with a single share built from the arguments, so UpdateLabel has an entry to
		/// show.
		/// </summary>
		public BMConnection(string strName, float fCoverage, string strBMId)			
		{
            this.RerouteAutomatically = RerouteAutomatically.Always;  			
			this.RouteObstacleType = RouteObstacleType.Arbitrary;                        			
			
			ConnectorType = RoutableConnectorType.PolyLine;
			
			this.m_oCoverages = new Coverage[1];
			this.m_oCoverages[0] = new Coverage(fCoverage,strName,strBMId);
			
			this.Protection = new NAbilities(AbilitiesMask.DenyConnect);
				
			this.Style.StrokeStyle = new Nevron.GraphicsCore.NStrokeStyle(1,Color.Black);						
			this.Labels.DefaultLabel.StyleSheetName = NDR.NameConnectorsStyleSheet;			
			StyleSheetName = NDR.NameConnectorsStyleSheet;

			BridgeTargets = Nevron.Diagram.BridgeTargets.None;			
			UpdateLabel();
			InitViewData(1);
		}
        

		/// <summary>
		/// Same setup as the three-argument constructor, but passes the connector type and reroute
		/// mode to the base before RerouteAutomatically is forced to Always here.
		/// </summary>
		public BMConnection(Nevron.Diagram.RoutableConnectorType enumType, RerouteAutomatically enumReroute, string strName, float fCoverage, string strBMId) : base (enumType, enumReroute)
		{			
            this.RerouteAutomatically = RerouteAutomatically.Always;
            RouteObstacleType = RouteObstacleType.Arbitrary;                        

            this.m_oCoverages = new Coverage[1];
			this.m_oCoverages[0] = new Coverage(fCoverage,strName,strBMId);
				
			this.Protection = new NAbilities(AbilitiesMask.DenyConnect);
			
			this.Style.StrokeStyle = new Nevron.GraphicsCore.NStrokeStyle(1,Color.Black);						
			this.Labels.DefaultLabel.StyleSheetName = NDR.NameConnectorsStyleSheet;			
			StyleSheetName = NDR.NameConnectorsStyleSheet;

			BridgeTargets = Nevron.Diagram.BridgeTargets.None;
			UpdateLabel();
			InitViewData(1);
		}
        
        /// <summary>
        /// Discards any existing view entries and creates iCount entries with no points, each
        /// taking the connector's current Visible value.
        /// </summary>
        internal void InitViewData(int iCount)
        {
            m_oViewData = new ConnectionViewData[iCount];
            for (int i = 0; i < iCount; i++)
            {
                m_oViewData[i] = new ConnectionViewData(new Nevron.GraphicsCore.NPointF[0], Visible);
            }
        }

        public ConnectionViewData[] ViewData
        {
            get { return m_oViewData; }
        }

        internal void AddView()
        {
            ConnectionViewData[] newViewData = new ConnectionViewData[m_oViewData.Length + 1];
            for (int i = 0; i < m_oViewData.Length; i++)
            {
                newViewData[i] = m_oViewData[i];
            }
            Nevron.GraphicsCore.NPointF[] temp;
            // With automatic rerouting off, the new entry copies the current route without its
            // first and last point: a route of 4 points stores points 1 and 2. Otherwise no points
            // are stored.
            if (this.RerouteAutomatically == RerouteAutomatically.Never)
            {
                temp = new Nevron.GraphicsCore.NPointF[Points.Length - 2];
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = Points[i + 1];
                }
            }
            else
            {
                temp = new Nevron.GraphicsCore.NPointF[0];
            }            
            newViewData[m_oViewData.Length] = new ConnectionViewData(temp, Visible);
            m_oViewData = newViewData;
        }

        /// <summary>
        /// Appends the caller's entry as is, without copying it.
        /// </summary>
        internal void AddView(ConnectionViewData oData)
        {
            ConnectionViewData[] newViewData = new ConnectionViewData[m_oViewData.Length + 1];
            for (int i = 0; i < m_oViewData.Length; i++)
            {
                newViewData[i] = m_oViewData[i];
            }
            newViewData[m_oViewData.Length] = oData;
            m_oViewData = newViewData;
        }

        /// <summary>
        /// Builds an array one shorter and skips iIndex by moving the source index j past it. With
        /// 3 entries and iIndex 1 the result holds old entries 0 and 2; with iIndex 2 the loop ends
        /// first and keeps 0 and 1.
        /// </summary>
        internal void RemoveView(int iIndex)
        {
            ConnectionViewData[] newViewData = new ConnectionViewData[m_oViewData.Length - 1];
            int j = 0;
            for (int i = 0; i < newViewData.Length; i++)
            {
                if (i == iIndex)
                    j++;
                newViewData[i] = m_oViewData[j++];                
            }
            m_oViewData = newViewData;
        }

        #region "properties"

        public int VersionNumber
        {
            get { return this.m_iVersionNumber; }
        }
       
        public Coverage[] Coverages
        {
            get{return this.m_oCoverages;}
        }
        #endregion


        /// <summary>
        /// Lets the base make the copy, then gives the clone its own Coverage objects, so changing
        /// a share on one connector leaves the other unchanged; a null list stays null.
        /// </summary>
        public override object Clone()
        {
            object oClone = base.Clone();
            BMConnection oBMClone = oClone as BMConnection;
            if (this.m_oCoverages == null)
                oBMClone.m_oCoverages = null;
            else
            {
                oBMClone.m_oCoverages = new Coverage[this.m_oCoverages.Length];
                for (int i = 0; i < this.m_oCoverages.Length; i++)
                {
                    oBMClone.m_oCoverages[i] = (Coverage)this.m_oCoverages[i].Clone();
                }
            }
            return oClone;
        }

        /// <summary>
        /// Same per-share copy as Clone, applied to the element the base returns for mapUIds.
        /// </summary>
        public override INElement CloneWithNewUniqueId(Hashtable mapUIds)
        {
            INElement oClone = base.CloneWithNewUniqueId(mapUIds);
            BMConnection oBMClone = oClone as BMConnection;
            if (this.m_oCoverages == null)
                oBMClone.m_oCoverages = null;
            else
            {
                oBMClone.m_oCoverages = new Coverage[this.m_oCoverages.Length];
                for (int i = 0; i < this.m_oCoverages.Length; i++)
                {
                    oBMClone.m_oCoverages[i] = (Coverage)this.m_oCoverages[i].Clone();
                }
            }
            return oClone;
        }
        
        internal void InitResync()
        {
            this.m_oCoverages = null;            
        }

        /// <summary>
        /// Looks up the share by strBMId, then takes one of three branches. An absent id is
        /// appended, even when fCoverage is zero or below. A found share is removed when fCoverage
        /// is zero or below, and otherwise gets the new value and name. Each path that keeps the
        /// connector rebuilds the label and rechecks both ends, which must be BMElement instances.
        /// </summary>
        public void UpdateCoverage(string strName, float fCoverage, string strBMId)
        {
            if (m_oCoverages == null)
            {
                m_oCoverages = new Coverage[1];
                m_oCoverages[0] = new Coverage(fCoverage, strName, strBMId);
                UpdateLabel();
                ((this.FromShape as BMElement)).CheckPlausibility();
                (this.ToShape as BMElement).CheckPlausibility();
                return;
            }
            
            Coverage oSpecCoverage = null;

            foreach (Coverage item in m_oCoverages)
            {
                if (item.strBMId == strBMId)
                {
                    oSpecCoverage = item;
                    break;
                }
            }
            
            Coverage[] oCoverages;
            if (oSpecCoverage == null)
            {//neu hinzufuegen
                oCoverages = m_oCoverages;
                m_oCoverages = new Coverage[oCoverages.Length + 1];
                for (int i = 0; i < oCoverages.Length; i++)
                {
                    m_oCoverages[i] = oCoverages[i];
                }
                m_oCoverages[oCoverages.Length] = new Coverage(fCoverage, strName, strBMId);
            }
            else if (fCoverage <= 0)
            {//loeschen
                oCoverages = m_oCoverages;
                m_oCoverages = new Coverage[oCoverages.Length - 1];
                int j = 0;
                for (int i = 0; i < oCoverages.Length; i++)
                {
                    if (oCoverages[i] != oSpecCoverage)
                    {
                        m_oCoverages[j++] = oCoverages[i];
                    }                    
                }
                // Once the last share is gone the connector leaves its layer. The end elements are
                // read before the removal and rechecked after it, so their checks no longer find
                // this link among the layer's children.
                if (m_oCoverages.Length == 0)
                {
                    BMElement from = this.FromShape as BMElement;
                    BMElement to = this.ToShape as BMElement;
                    (this.ParentNode as NLayer).RemoveChild(this);
                    from.CheckPlausibility();
                    to.CheckPlausibility();
                    return;
                }
            }

            else
            {//update
                oSpecCoverage.fCoverage = fCoverage;
                oSpecCoverage.strName = strName;
            }
            UpdateLabel();                         
            (this.FromShape as BMElement).CheckPlausibility();
            (this.ToShape as BMElement).CheckPlausibility();            
        }

        public BMElement FromElement
        {
            get { return this.FromShape as BMElement; }
        }

        public BMElement ToElement
        {
            get { return this.ToShape as BMElement; }
        }

        /// <summary>
        /// A null list counts as having no share.
        /// </summary>
        public bool ContainsSubConnection(string strBMId)
        {
            if (m_oCoverages == null)
                return false;
            foreach (Coverage item in m_oCoverages)
            {
                if (item.strBMId == strBMId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes one line per share, in list order, with one decimal and a percent sign: shares
        /// 33.333 and 66.7 give 33.3% and 66.7% on two lines. It reads entry 0 first, so it must
        /// only run while the list has an entry.
        /// </summary>
        private void UpdateLabel()
        {
            string strLabel = m_oCoverages[0].fCoverage.ToString("f1") + "%";
            if (m_oCoverages.Length > 1)
            {
                for (int i = 1; i < m_oCoverages.Length; i++)
                {
                    strLabel += "\n" + m_oCoverages[i].fCoverage.ToString("f1") + "%";
                }
            }
            this.Text = strLabel;
        }  
    }   
}
