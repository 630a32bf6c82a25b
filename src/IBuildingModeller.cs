/*
 * Defines the enumerations and the two interfaces through which a building-model component and its
 * host talk across a RemObjects Hydra cross-platform boundary. An IBuildingModeller implementation
 * receives its IBuildingModellerHost through ClientSetBMHost and can then call back through that
 * object. Calls into the component create and change variants, elements and connections, load and
 * save XML, and set view and skin options. Calls back through the host report connections,
 * coverage changes, deletions and renames, and request creation of elements or templates. Both
 * sides pass kinds and modes as plain int and identifiers as strings, so nothing here ties a given
 * int to a given enum and both sides must agree on the meaning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RemObjects.Hydra.CrossPlatform;

namespace BuildingModeller
{
	#region enums
	/// <summary>
	/// Implicit values 0 to 3 in declaration order, so inserting a member would shift every later
	/// value.
	/// </summary>
	public enum enumAirConditioning
	{
		NotAirConditioned,                                    // none
		SimpleACWithHeatExchangersWithoutControls,            // enumEnergies.Electrical.Name
		ACTemperatureControlledWithHeatingFunction,           // enumEnergies.Electrical.Name
		ACTemperatureControlledWithHeatingAndCoolingFunction  // enumEnergies.Electrical.Name
	}

	/// <summary>
	/// Implicit values 0 to 3, with NotConditioned as 0 and therefore the default value of the
	/// type.
	/// </summary>
	public enum enumConditioningByStaticSystems
	{
		NotConditioned,
		OnlyHeated, 
		OnlyCooled,
		HeatedAndCooled
	}

	public enum enumDetailViewType
	{
		Unknown,
		GenerationUnitHeat,
		GenerationUnitDHW,
		GenerationUnitCold
	};

	/// <summary>
	/// Numbering starts at 1, so the default value 0 of this type names no member.
	/// </summary>
	public enum enumDisplayMode
	{
		Default = 1,
		DefaultNamesOnly,
		Graphical
	}

	/// <summary>
	/// Starts at 1 like enumDisplayMode, so an unset field of this type holds 0, which is not a
	/// named member.
	/// </summary>
	public enum enumDisplayModeLibrary
	{
		IconsAndDetails = 1,
		IconsAndNames,
		IconsOnly,
		List,
		Thumbnails
	};
	/// <summary>
	/// Starts at 0 with Heat, as enumGenerationType does, but the two enums match only in their
	/// first three members: 3 is ACCold here and AC there.
	/// </summary>
	public enum enumDistributionType
	{
		Heat,
		DHW,
		Cold,
		ACCold,
		ACHeat,
		HeatAirRV,
		ResidentialCold
	}

	public enum enumGenerationType
	{
		Heat,
		DHW,
		Cold,
		AC,
		RV,
		Wind,
		PV
	}

	/// <summary>
	/// Starts at 1; the trailing comments describe where each kind of master comes from.
	/// </summary>
	public enum enumMasterType
	{
		CustomTemplate = 1,      // from user defined library (custom library), identified by ID and ID of template                     or 
		ExistingBMElement,      // from DB master library, identified by ID                                                            or
		NewBMElement,           // => new BMElement Series with instances                                                              or
		NewBMSubElement,        // => new BMElement series of subelements within 
		ExistingBMSubElement    // from DB master library, identified by ID
	}

	/// <summary>
	/// Full is 1, so 0 is not a valid named mode.
	/// </summary>
	public enum enumMode
	{
		Full = 1,
		Basic,
		Annex46,
		Standard,
		Annex46_Full
	}

	/// <summary>
	/// Values rise from OK = 1 to Error = 3; 0 names no member.
	/// </summary>
	public enum enumPlausibility
	{
		OK = 1,
		Warning,
		Error
	} ;


	/// <summary>
	/// Element kinds numbered from 1, with SubElement as 5.
	/// </summary>
	public enum enumBMElementTypes
	{
		Zone = 1,
		Distribution,
		GenerationUnit,
		TechnicCircuit,
		SubElement
	}

	/// <summary>
	/// Sub-element kinds numbered 1 to 7 in declaration order.
	/// </summary>
	public enum enumBMSubElementTypes
	{
		StorageHeat = 1,
		HeatingGenerator,
		CoolingGenerator,
		PumpPrimaryCircuit,
		PumpRecooling,
		DHWGenerator,
		StorageDHW
	}

	public enum enumTechnicType
	{
		CoolingBattery,
		HeatingCoil,
		RefrigeratingMachine,
		HeatWaterRV
	}

	// identical with the values in template class TemplateConstraintFilter
	public enum enumTemplateFilterHeat
	{
		/// <summary>
		/// Each value is a single bit, so several can be OR-ed into one int mask: Brennwert |
		/// Waermepumpe gives 2 | 4 = 6, and (mask &amp; 4) != 0 tests for Waermepumpe. The enum has
		/// no Flags attribute, so ToString on a combined value prints only the number.
		/// </summary>
		Niedertemperatur = 1,
		Brennwert = 2,
		Waermepumpe = 4,
		Elektroheizung = 8,
		Nah_Fernwaerme = 16,
		Hallenheizung = 32,
		KWK_BHKW = 64,
		Holz = 128,
		Anderer = 256
	}

	// identical with the values in template class TemplateConstraintFilter
	public enum enumTemplateFilterDHW
	{
		Kein_Warmwasser = 1,		// => Keine Warmwasserzonen mit Verteilung = DHW, hier wird gar nix erzeugt
		Dezentral = 2,				// => im Modell nur Zonen mit Verteilung = DHW, Warmwasserkreise sind dann auch Dezentral *!*!*!*!*!*!
		Zentral_mit_Heizung = 4,	// => im Modell nur Warmwasserzonen mit zugehöriger Warmwasserverteilung zusammen mit der heizungsgen.
		Zentral_mit_eigenem_Erzeuger = 8  // => im Modell nur Warmwasserzonen mit zugehöriger Warmwasserverteilung
	}

	// identical with the values in template class TemplateConstraintFilter
	public enum enumTemplateFilterSolar
	{
		/// <summary>
		/// Bit values 1, 2 and 4, combinable into one mask like the heat filter.
		/// </summary>
		Keine = 1,
		Nur_fuer_Warmwasser = 2,
		Fuer_Heizung_und_Warmwasser = 4
	}

	// identical with the values in template class TemplateConstraintFilter
	public enum enumTemplateFilterVentilation
	{
		Keine = 1
	}

	// identical with the values in template class TemplateConstraintFilter
	public enum enumTemplateFilterDCCold
	{
		Keine = 1		// unter Vorbehalt, siehe TemplateConstraintFilter
	}

	// identical with the values in template class TemplateConstraintFilter
	public enum enumTemplateFilterGUCold
	{
		Keine = 1
	}

	// identical with the values in template class TemplateConstraintFilter
	public enum enumTemplateFilterHeatEmission
	{
		/// <summary>
		/// Five bit values up to 16, so all of them together give the mask 31.
		/// </summary>
		Heizkoerper = 1,
		Bauteilintegrierte_Uebergabe_Fußbodenheizung = 2,
		Elektroheizung = 4,
		Luftheizung = 8,
		Andere = 16
	}


	#endregion

	/// <summary>
	/// The Guid attribute from System.Runtime.InteropServices gives this interface a fixed identity
	/// for interop, and both sides rely on it staying the same.
	/// </summary>
	[CrossPlatformInterface]
    [Guid("7A32E2AB-2CB0-4c0d-BC7A-79B0DB07F949")]
	public interface IBuildingModeller
	{
		/// <summary>
		/// Gives the implementation the host object it can call back through.
		/// </summary>
		void ClientSetBMHost(IBuildingModellerHost oBM);
    
		/// <summary>
		/// ClientInitNewBM and ClientEndInitNewBM are named as the start and end of building a new
		/// model for one variant.
		/// </summary>
		void ClientInitNewBM(string strVariantId, string strVariantName);
		void ClientEndInitNewBM();
	
		void ClientAddVariant(string strName, string strId);
		bool ClientChangeVariantName(string strBMId, string strName);
		bool ClientDeleteVariant(string strBMId);
		void ClientSetPlausibility(string strVariantId, string strBMId, bool bIsCritical, string strMessage);

		/// <summary>
		/// The zone form takes its conditioning as two ints plus a utilization profile name and a
		/// DHW flag; the other Add forms take a single int type.
		/// </summary>
		bool ClientAddBMElementZone(int iStaticConditioning, int iACConditioning, string strUtilizationProfile,
													  bool bDHW, string strVariantId, string strElementId, 
													  string strName, string strAdditionalInfo, bool bAddSubView);
		bool ClientAddBMElementDistribution(int iType, string strVariantId, string strElementId, 
																string strName, string strAdditionalInfo, bool bAddSubView);
		bool ClientAddBMElementGeneration(int iType, string strVariantId, string strElementId, 
															  string strName, string strAdditionalInfo, bool bAddSubView);
		bool ClientAddBMElementTechnic(int iType, string strVariantId, string strElementId, 
														string strName, string strAdditionalInfo, bool bAddSubView);


		bool ClientDeleteBMElement(string strVariantId, string strElementId);

		bool ClientConnectBMElements(string strVariantId, string strFromId, string strToId, string strBMId, string strName,
			float fCoverage);
		/// <summary>
		/// Two overloads: this one finds the connection by its from and to element ids, the next by
		/// the connection's own id.
		/// </summary>
		bool ClientDisconnectBMElements(string strVariantId, string strFromId, string strToId);
        bool ClientDisconnectBMElements(string strVariantID, string strBMId);
		bool ClientChangeCoverage(string strVariantId, string strBMId, string strFromId, string strToId, string strName,
			float fCoverage);

		bool ClientLoadFromXml(string strXML);
		string ClientSaveToXml();

		bool ClientSetActiveVariant(string strVariantId);

		bool ClientSetLanguage(string strLanguage);
		
		// Änderungen innerhalb der BMElemente
	
		bool ClientChangeElement(string strVariantId, string strBMId, string strName, string strAdditionalInfo);
		bool ClientChangeZoneConditioning(string strVariantId, string strBMId, int iStaticConditioning, 
																		  int iACConditioning, string strUtilizationProfile, bool bDHW, 
                                                                          string strName, string strAdditionalInfo);
		
		
		#region ersetzt ClientResync...
		/// <summary>
		/// Init, any number of ClientAddDetailViewElement calls, then ClientEndInitDetailView are
		/// named as one build of a detail view.
		/// </summary>
		void ClientInitDetailView(int iDetailViewType);
		void ClientAddDetailViewElement(string strBMId, string strName, string strAdditionalInfo, int iType, string strConfig);
        void ClientAddDetailViewCombinedGeneratorToLibrary(string strBMId, string strName, string strDescription, string strConfig);

		void ClientEndInitDetailView();

		#endregion

		#region new communication modules (ersetzt TemplateFactory)
		void ClientShowPrintDialog();
		void ClientShowImageDialog();
		string ClientGetBitmapAsString(string strVariantId); 
        #endregion

		#region forward methods do UI
		void ClientUpdateView();
		void ClientZoom(float fZoom);
		void ClientLayout();
		void ClientSetMode(int iMode);
		#endregion
		
		#region Resync with host
		/// <summary>
		/// Begin and End bracket the Resync calls, which cover GU, DC, TC, zones and connections
		/// one by one.
		/// </summary>
		void ClientBeginResyncWithHost();
		void ClientResyncGU(string strBMId, string strName, string strAdditionalInfo, int iType);
		void ClientResyncDC(string strBMId, string strName, string strAdditionalInfo, int iType);
		void ClientResyncTC(string strBMId, string strName, string strAdditionalInfo, int iType);
		void ClientResyncZone(string strBMId, string strName, string strAdditionalInfo, int iStaticCond, int iACCond, string strUtilizationProfile, bool bDHW);
		void ClientResyncConnection(string strBMId, string strFromId, string strToId, string strName, float fCoverage);
		void ClientEndResyncWithHost();
		#endregion

		void ClientAddCustomLibrary(string strBMId, string strName);
		void ClientAddCustomLibraryEntry(string strLibraryId, string strBMId, string strName, string strDescription, string strImage);
        /// <summary>
        /// Overload with seven extra int filter values whose names line up with the
        /// enumTemplateFilter enums; given the bit values there, each int can hold several options
        /// OR-ed together.
        /// </summary>
        void ClientAddCustomLibraryEntry(string strLibraryId, string strBMId, string strName, string strDescription, string strImage,
            int iEnumHeat, int iEnumDHW, int iEnumSolar, int iEnumEmission, int iEnumVentilation, int iEnumColdGenerator,
            int iEnumColdDistribution);

		void ClientSetDisplayMode(int iDisplayMode);
        void ClientSetDisplayModeLibrary(int iDisplayMode);

        /// <summary>
        /// Takes the same 29 ints in the same order as the BMColorTable constructor, so they can be
        /// passed to it unchanged; BMColorTable reads each one as a 32-bit ARGB value.
        /// </summary>
        void ClientSetUISkin(int iButtonPressedBorder, int iMenuItemBorder, int iMenuItemBorderMouseOver,
            int iMenuItemSelected, int iCheckBackground, int iCheckBackgroundMouseOver, int iGripDark, int iGripLight,
            int iMenuStripGradientBegin, int iMenuStripGradientEnd, int iImageMarginRevealedGradientBegin,
            int iImageMarginRevealedGradientEnd, int iMenuItemPressedGradientBegin, int iMenuItemPressedGradientEnd,
            int iButtonPressedGradientBegin, int iButtonPressedGradientEnd, int iButtonSelectedGradientBegin,
            int iButtonSelectedGradientEnd, int iOverflowButtonGradientBegin, int iOverflowButtonGradientEnd,
            int iButtonCheckedGradientBegin, int iButtonCheckedGradientEnd, int iImageMarginGradientBegin,
            int iImageMarginGradientEnd, int iMenuBorder, int iToolStripDropDownBackground, int iToolStripBorder,
            int iSeparatorDark, int iSeparatorLight);
	};

	/// <summary>
	/// Callback interface for the host side. It derives from IHYCrossPlatformInterface, while
	/// IBuildingModeller carries the CrossPlatformInterface attribute instead.
	/// </summary>
	[Guid("f346a3d3-9b07-48fe-9c96-50201761de72")]
	public interface IBuildingModellerHost : IHYCrossPlatformInterface
	{
		void Connected(string strCircuitId, string strLinkId, bool bIsTechnicCircuit, bool bIsEmission, 
			int iType, string strBMId, string strName, float fCoverage);
		void CoverageChanged(string strCircuitId, bool bIsTechnicCircuit, bool bIsEmission, 
			string strBMId, float fCoverage);
		/// <summary>
		/// Unlike Connected, this returns bool, as ElementDeleted, RemoveTemplateFromDB and
		/// Undelete do, so the host can report a result.
		/// </summary>
		bool Disconnected(string strCircuitId, string strBMId, bool bIsTechnicCircuit, 
			bool bIsEmission);

		bool ElementDeleted(int iType, string strBMId);
		void ElementNameChanged(int iType, string strBMId, string strName);

		void ZoneConditioningChanged(string strBMId, int iStaticConditioning, int iACConditioning);

        void JumpToDHWDemands(string strBMId);
		void JumpTo(string strBMId, int iType);
		void DetailView(string strBMId, int iType);
		void CreateZone(int iStaticConditioning, int iACConditioning, bool bDHW);
		void CreateGU(int iType);
		void CreateDC(int iType);
		void CreateTC(int iType);

		void CreateSubElement(int iType, string strConfig);

		void TemplateInserted(string strTemplateId);
		/// <summary>
		/// BeginAddTemplateToDB, AddTemplateItem and EndAddTemplateToDB are named as a start,
		/// repeated items and an end.
		/// </summary>
		void BeginAddTemplateToDB(string strTemplateId, string strName, string strDescription, string strImage);
		void AddTemplateItem(string strBMId, int iType);
		void EndAddTemplateToDB();
		bool RemoveTemplateFromDB(string strBMId);
		bool Undelete(string strBMId);

		/// <summary>
		/// Add and remove take the same pair of ids.
		/// </summary>
		void AddCombinedGenerator(string strBMId, string strGenerationUnitId);
		void RemoveCombinedGenerator(string strBMId, string strGenerationUnitId);

	} ;
}
