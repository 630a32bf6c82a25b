/*
 * Stores one share on a connection: a value, a name and the id that BMConnection.UpdateCoverage
 * uses to find it. Saved data uses the keys sName and sBMId rather than the field names, so
 * reading and writing must keep those keys matched.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.Data.OleDb;

namespace BuildingModeller
{
    [Serializable]
    public class Coverage : ISerializable, ICloneable
    {
        public float fCoverage;
        public string strName;
        public string strBMId;
        protected int iVersionNumber = 2;

        public Coverage(float fCoverage, string strName, string strBMId)
        {
            this.fCoverage = fCoverage;
            this.strName = strName;
            this.strBMId = strBMId;
        }

        public Coverage( SerializationInfo info, StreamingContext ctxt )
        {
            this.fCoverage = (float)info.GetValue("fCoverage", typeof(float));
            this.strName = (string)info.GetValue("sName", typeof(string));	
            this.strBMId = (string)info.GetValue("sBMId", typeof(string));
            // A stored version overrides the default 2.
            this.iVersionNumber = (int)info.GetValue("iVersionNumber", typeof(int));
        }

        public int VersionNumber
        {
            get { return this.iVersionNumber; }
        }

        public void GetObjectData( SerializationInfo info, StreamingContext ctxt )
        {
            info.AddValue("fCoverage",this.fCoverage);
            info.AddValue("sName",this.strName);
            info.AddValue("sBMId",this.strBMId);
            info.AddValue("iVersionNumber", this.iVersionNumber);
        }

        /// <summary>
        /// The copy carries the default version, not one read from saved data.
        /// </summary>
        public object Clone()
        {
            return new Coverage(this.fCoverage, this.strName, this.strBMId);
        }
    }
}
