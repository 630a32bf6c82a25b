/*
 * A palette master that wraps a diagram shape. It carries an id, an integer master type, an
 * optional tooltip image and seven integer template filter values (Heat, DHW, Solar, Emission,
 * Ventilation, ColdGenerator, ColdDistribution). Id, type and image are set only by the
 * constructors and are read-only afterwards. The filter values are plain settable integers with no
 * checks. BMElement gives typed access to the master's first child.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.Diagram.WinForm;
using Nevron.IO;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
	public class BMMaster : NMaster
    {
        int m_iMasterType;
        string m_strBMId;

        /// <summary>
        /// The filter values start at zero until a caller sets them.
        /// </summary>
        int m_iEnumHeat;
        int m_iEnumDHW;
        int m_iEnumSolar;
        int m_iEnumEmission;
        int m_iEnumVentilation;
        int m_iEnumColdGenerator;
        int m_iEnumColdDistribution;

        private System.Drawing.Image m_oImg;

        #region Master types
        /// <summary>
        /// Master type of the sub-element palette entries (enumMasterType.NewBMSubElement).
        /// </summary>
        public enum BMMasterType
        {
            COMPOUND = 4
        }

        /// <summary>
        /// Master type of the templates that offer the library context menu (custom templates,
        /// enumMasterType.CustomTemplate). MasterType is an int, so this is a constant.
        /// </summary>
        public static class MasterTypeMask
        {
            public const int Building = 1;
        }
        #endregion

        /// <summary>
        /// The parameterless constructor leaves the id null, the type 0 and the image null.
        /// </summary>
        public BMMaster()
        {

        }
        /// <summary>
        /// The caller supplies the id, so uniqueness across masters depends on the caller.
        /// </summary>
        public BMMaster(NShape oShape, string strBMId, int iMasterType, string strName, string strText, System.Drawing.Image oImg)
            : base(oShape, NGraphicsUnit.Pixel, strName, strText)
        {
            m_strBMId = strBMId;
            m_iMasterType = iMasterType;
            m_oImg = oImg;
        }

        /// <summary>
        /// A new GUID is made on each call, so two masters built from the same element get
        /// different ids. No tooltip image is set here, so TooltipImage returns null.
        /// </summary>
        public BMMaster(BMElement oElement, int iMasterType, string strName, string strText)
            : base(oElement, NGraphicsUnit.Pixel, strName, strText)
        {
            m_strBMId = Guid.NewGuid().ToString();
            m_iMasterType = iMasterType;
        }
        public Image TooltipImage
        {
            get { return m_oImg; }
        }
        public int TemplateFilterHeat
        {
            get { return m_iEnumHeat; }
            set { m_iEnumHeat = value; }
        }
        public int TemplateFilterDHW
        {
            get { return m_iEnumDHW; }
            set { m_iEnumDHW = value; }
        }
        public int TemplateFilterSolar
        {
            get { return m_iEnumSolar; }
            set { m_iEnumSolar = value; }
        }
        public int TemplateFilterEmission
        {
            get { return m_iEnumEmission; }
            set { m_iEnumEmission = value; }
        }
        public int TemplateFilterVentilation
        {
            get { return m_iEnumVentilation; }
            set { m_iEnumVentilation = value; }
        }
        public int TemplateFilterColdGenerator
        {
            get { return m_iEnumColdGenerator; }
            set { m_iEnumColdGenerator = value; }
        }
        public int TemplateFilterColdDistribution
        {
            get { return m_iEnumColdDistribution; }
            set { m_iEnumColdDistribution = value; }
        }
        public int MasterType
        {
            get { return m_iMasterType; }
        }
        public string BMId
        {
            get { return m_strBMId; }
        }
        /// <summary>
        /// Only the first child is examined. The result is null when there are no children or the
        /// first child is not a BMElement, even if a later child is one.
        /// </summary>
        public BMElement BMElement
        {
            get
            {
                if (ChildrenCount(null) == 0)
                    return null;
                if ((GetChildAt(0) is BMElement))
                    return GetChildAt(0) as BMElement;
                else
                    return null;
            }
        }

    } // End of class BMMaster
}
