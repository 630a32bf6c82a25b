using System;

namespace BuildingModeller
{
	#region Element and type codes
	/// <summary>
	/// Type codes shared with the host. Each nested list repeats an enum of IBuildingModeller.cs
	/// under the names its callers use, so the values must stay equal to that enum.
	/// </summary>
	internal static class BMConstants
	{
		/// <summary>
		/// Element kinds as the host numbers them (enumBMElementTypes). cDHWGenerator is the
		/// sub-element code, which carries the sub-element type in the upper 16 bits. The library
		/// also passes cDISTRIBUTION and cDHWGenerator as master types; enumMasterType gives them
		/// the same numbers (ExistingBMElement 2, ExistingBMSubElement 5).
		/// </summary>
		public const int cZONE = 1;
		public const int cDISTRIBUTION = 2;
		public const int cGENERATION = 3;
		public const int cTECHNIC = 4;
		public const int cDHWGenerator = 5;

		/// <summary>
		/// enumDistributionType
		/// </summary>
		public static class DistributionType
		{
			public const int Heat = 0;
			public const int DHW = 1;
			public const int Cold = 2;
			public const int ACCold = 3;
			public const int ACHeat = 4;
			public const int HeatAirRV = 5;
			public const int ResidentialCold = 6;
		}

		/// <summary>
		/// enumGenerationType
		/// </summary>
		public static class GenerationType
		{
			public const int Heat = 0;
			public const int DHW = 1;
			public const int Cold = 2;
			public const int AC = 3;
			public const int RV = 4;
			public const int Wind = 5;
			public const int PV = 6;
		}

		/// <summary>
		/// enumTechnicType
		/// </summary>
		public static class TechnicType
		{
			public const int CoolingBattery = 0;
			public const int HeatingCoil = 1;
			public const int RefrigeratingMachine = 2;
			public const int HeatWaterRV = 3;
		}
	}

	/// <summary>
	/// Element kinds for JumpTo (enumBMElementTypes). A sub-element adds its type shifted by
	/// BM_ITEMTYPE_BITS.
	/// </summary>
	internal enum BMItemType
	{
		BM_ZONE = 1,
		BM_DC = 2,
		BM_GU = 3,
		BM_TC = 4,
		BM_SUB = 5,
		BM_ITEMTYPE_BITS = 16
	}

	/// <summary>
	/// enumBMSubElementTypes
	/// </summary>
	internal enum BMSubElementTypes
	{
		SUB_STORAGE_HEAT = 1,
		SUB_GENERATION_HEAT = 2,
		SUB_GENERATION_COOL = 3,
		SUB_PUMP_PRIMARY = 4,
		SUB_PUMP_SECONDARY = 5,
		SUB_GENERATION_DHW = 6,
		SUB_STORAGE_DHW = 7
	}

	/// <summary>
	/// enumGenerationType, for the units added from the context menu
	/// </summary>
	internal enum BMGenerationTypes
	{
		EL_RV_VALUE = 4,
		EL_WIND = 5,
		EL_PHOTOVOLTAIC = 6
	}

	/// <summary>
	/// enumTechnicType
	/// </summary>
	internal enum BMTechnicTypes
	{
		RV_VALUE = 3
	}

	/// <summary>
	/// enumDistributionType
	/// </summary>
	internal enum BMDistributionTypes
	{
		RV_CIRCUIT = 5
	}

	/// <summary>
	/// Distribution types under the names the zone's connection rules use; the numbers are those
	/// of enumDistributionType (WarmAir is the heat supply, Floor the heat-recovery air supply).
	/// </summary>
	internal enum eBMDistributionTypes
	{
		WarmAir = 0,
		HotWater = 1,
		ChilledCeilings = 2,
		CeilingCooling = 3,
		FlushingSystem = 4,
		Floor = 5
	}

	/// <summary>
	/// Technic types (enumTechnicType) under the names BMElementTechnic uses.
	/// </summary>
	internal enum TCType
	{
		Kuehlregister = 0,
		Heizregister = 1,
		Kaeltemaschine = 2,
		Waermerichter = 3
	}

	/// <summary>
	/// Generation types as BMElementTechnic.Connectable compares them with BMElementGeneration.Type,
	/// so the numbers are enumGenerationType values. They follow from the technic rules: the unit
	/// that feeds the heating coil, the refrigerating machine and the heat recovery is the heat
	/// unit; the one that feeds the cooling coil and is fed by the refrigerating machine is the
	/// cold unit; both coils feed the AC unit, and the heat recovery feeds the RV unit.
	/// </summary>
	internal enum ETYPE
	{
		Strom = 0,
		Gas = 2,
		Fernwaerme = 3,
		Solarenergie = 4
	}
	#endregion

	#region Master types
	/// <summary>
	/// Master types (enumMasterType) that the drop target tool compares with BMMaster.MasterType,
	/// which is an int, hence constants rather than an enum.
	/// </summary>
	internal static class BMMasterType
	{
		public const int Template = 1;
		public const int Element = 2;
		public const int ElementBlock = 3;
		public const int SubElementBlock = 4;
		public const int SubElement = 5;
	}

	/// <summary>
	/// enumMasterType; templates made from the selection are custom templates.
	/// </summary>
	internal enum BMMasterTypes
	{
		M_MANUAL = 1
	}

	/// <summary>
	/// Type ids the host sends with ClientAddDetailViewElement. They are the sub-element types
	/// (enumBMSubElementTypes) the host receives in CreateSubElement, so each maps onto the
	/// BMElement.BM_TYPE_* code of the same number.
	/// </summary>
	internal static class BMTemplate
	{
		internal enum TypeID
		{
			Zone = 1,
			ExistingGeneration = 2,
			Distribution = 3,
			Generation = 4,
			Technic = 5,
			VehicleConsumption = 6,
			FSU = 7
		}
	}
	#endregion

	#region Modes and connection results
	/// <summary>
	/// Value of Connectable that keeps the direction of a new connection.
	/// </summary>
	internal enum BMConnectable
	{
		C_FROM_TO = 1
	}

	/// <summary>
	/// Drawing modes as ClientSetMode receives them (enumMode numbers).
	/// </summary>
	internal enum EBMMode
	{
		Edit = 1,
		View = 2,
		EditLibrary = 3,
		EditVariantOverview = 4,
		EditVariant = 5
	}

	/// <summary>
	/// The same mode numbers under the names of the multi-selection menu. MODE_DEMANDS_HEAT is 3,
	/// the mode in which zones cannot be deleted, so the zone's delete item is hidden there.
	/// MODE_ONLINE is 4, the other mode with the custom template library (1 and 5 hide it, 2 allows
	/// no selection). The code does not tell which of 1 and 5 is DHW and which is wind.
	/// </summary>
	internal enum BMClientMode
	{
		MODE_DEMANDS_DHW = 1,
		MODE_DEMANDS_HEAT = 3,
		MODE_ONLINE = 4,
		MODE_WIND = 5
	}
	#endregion
}

namespace BuildingModeller.Controls
{
}

namespace BMViewHost
{
	/// <summary>
	/// Type and conditioning keys of the view host; the numbers are those of enumDistributionType,
	/// enumGenerationType, enumConditioningByStaticSystems and enumAirConditioning.
	/// </summary>
	public static class KeysStandard
	{
		public const int Standard_Distribution_Heat = 0;
		public const int Standard_Distribution_WW = 1;
		public const int Standard_Distribution_CoolWater = 2;

		public const int Standard_Generator_Heat = 0;
		public const int Standard_Generator_WW = 1;
		public const int Standard_Generator_Cool = 2;
		public const int Standard_Generator_AC = 3;

		// static conditioning
		public const int Conditioning_None = 0;
		public const int Conditioning_Heating = 1;
		public const int Conditioning_Cooling = 2;
		public const int Conditioning_BothConditioning = 3;

		// air conditioning
		public const int Conditioning_ByZone = 1;
		public const int Conditioning_Ventilation = 2;
		public const int Conditioning_Humidification = 3;
	}
}
