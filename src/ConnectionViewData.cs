/*
 * Holds the route points and visibility that one view keeps for a connection, and serializes both
 * together with a version number. Points passed to the constructor or the setter are copied one by
 * one, so later changes to the caller's array do not reach the stored route.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.Data.OleDb;

using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
    [Serializable]
    public class ConnectionViewData : ISerializable, ICloneable
    {
        #region "Variable initialization"
        private NPointF[] m_oPoints;
        protected int m_iVersionNumber = 1;
        private bool m_bVisible = true;
        #endregion

        /// <summary>
        /// A null array gives an empty route.
        /// </summary>
        public ConnectionViewData( NPointF[] oPoints, bool bVisible )
        {
            if (oPoints == null)
                m_oPoints = new NPointF[0];
            else
                m_oPoints = new NPointF[oPoints.Length];
            for (int i = 0; i < m_oPoints.Length; i++)
            {
                m_oPoints[i] = new NPointF(oPoints[i].X, oPoints[i].Y);
            }
            m_bVisible = bVisible;
        }

        /// <summary>
        /// Reads the same three keys GetObjectData writes; the deserialized array is stored without
        /// the point-by-point copy.
        /// </summary>
        public ConnectionViewData(SerializationInfo info, StreamingContext ctxt)
        {
            // get version number for conversion of older to new version
            this.m_iVersionNumber = (int)info.GetValue("m_iVersionNumber", typeof(int));
            this.m_oPoints = (NPointF[])info.GetValue("m_oPoints", typeof(NPointF[]));
            this.m_bVisible = (bool)info.GetValue("m_bVisible", typeof(bool));        
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("m_iVersionNumber", this.m_iVersionNumber);
            info.AddValue("m_oPoints", this.m_oPoints);
            info.AddValue("m_bVisible",this.m_bVisible);
        }

        #region "Properties"

        public int VersionNumber
        {
            get { return this.m_iVersionNumber; }
        }

        public NPointF GetPointAt(int iIndex)
        {
            return this.m_oPoints[iIndex];
        }

        public NPointF [] Points
        {
            // The getter returns the stored array itself, so writes into it change this entry.
            get {return m_oPoints;}
            set {
                m_oPoints = new NPointF[value.Length];
                for (int i = 0; i < m_oPoints.Length; i++)
                {
                    m_oPoints[i] = new NPointF(value[i].X, value[i].Y);
                }

            }
        }

        public bool Visible
        {
            get { return this.m_bVisible; }
            set { m_bVisible = value; }
        }
        #endregion

        /// <summary>
        /// The copy gets its own points but the default version number 1.
        /// </summary>
        public object Clone()
        {
            return new ConnectionViewData(m_oPoints, m_bVisible);
        }
    
    }
}
