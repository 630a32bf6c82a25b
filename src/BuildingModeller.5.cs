/*
 * Builds the detail-view component libraries for the building modeller: seven library groups for
 * heat generation, heat storage, DHW generation, DHW storage, cold generation, cold primary and
 * cold recooling parts. Each group is created empty in the library browser with a localized title,
 * a shared background colour, a large and a small image, and a controller whose tool list holds
 * only a BMLibrarySelectorTool and a BMLibraryMoveTool. All groups start hidden. Each group's
 * document is then filled with BMMaster templates, and each template wraps one BMSubElement. The
 * sub-element's Type and Configuration string identify the part it stands for.
 */
using RemObjects.Hydra;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Nevron.Diagram.WinForm;

namespace BuildingModeller
{
    public partial class BuildingModeller : VisualPlugin, IBuildingModeller{
        
        /// <summary>
        /// Runs in fixed phases: create all seven groups, style them, replace their tools, hide
        /// them, then fill their documents. The later phases dereference the m_oLibGrp fields, so
        /// the seven assignments at the top must come first; libraryBrowser must already exist when
        /// this runs. Every group gets the same treatment except for its title, images and
        /// contents, so adding a group means touching each phase below.
        /// </summary>
        private void InitDetailViewLibraries(){

            // Each call adds a new empty group to libraryBrowser and keeps it in a field; the
            // title comes from BMStaticMethods.GetLanguageString with the field-like key, so the
            // visible name depends on the current language table when this method runs.
            m_oLibGrpHeatGen = this.libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpHeatGen"));
            m_oLibGrpHeatStore = this.libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpHeatStore"));
            m_oLibGrpColdGen = this.libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpColdGen"));
            m_oLibGrpColdPrime = this.libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpColdPrime"));
            m_oLibGrpColdRecool = this.libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpColdRecool"));
            m_oLibGrpDHWGen = this.libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpDHWGen"));
            m_oLibGrpDHWStore = this.libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpDHWStore"));

			// Each group gets its own NColorFillStyle instance with the same RGB value (244, 243,
			// 238), applied to the group's document background rather than to the browser control.
			m_oLibGrpHeatGen.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));
            m_oLibGrpHeatStore.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));
            m_oLibGrpColdGen.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));
            m_oLibGrpColdPrime.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));
            m_oLibGrpColdRecool.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));
            m_oLibGrpDHWGen.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));
            m_oLibGrpDHWStore.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));

			// The large images are shared between groups of the same role: the three generator
			// groups (cold, DHW, heat) use ic_erzeuger, and the two storage groups (heat, DHW) use
			// ic_speicher.
			m_oLibGrpColdGen.Image = Images.ic_erzeuger;
            m_oLibGrpColdPrime.Image = Images.ic_primaerkreis;
            m_oLibGrpColdRecool.Image = Images.ic_rueckkuehlkreis; 
            m_oLibGrpDHWGen.Image = Images.ic_erzeuger;
            m_oLibGrpDHWStore.Image = Images.ic_speicher; 
            m_oLibGrpHeatGen.Image = Images.ic_erzeuger;
            m_oLibGrpHeatStore.Image = Images.ic_speicher; 
            // The small images follow the same pairing as the large ones above, using the _k
            // variant of each image for every group.
            m_oLibGrpColdGen.SmallImage = Images.ic_erzeuger_k;
            m_oLibGrpColdPrime.SmallImage = Images.ic_primaerkreis_k;
            m_oLibGrpColdRecool.SmallImage = Images.ic_rueckkuehlkreis_k; 
            m_oLibGrpDHWGen.SmallImage = Images.ic_erzeuger_k;
            m_oLibGrpDHWStore.SmallImage = Images.ic_speicher_k; 
            m_oLibGrpHeatGen.SmallImage = Images.ic_erzeuger_k;
            m_oLibGrpHeatStore.SmallImage = Images.ic_speicher_k;

			// Empties each controller's tool list, so after the two Add calls per group below each
			// view holds exactly a selector tool and a move tool, in that order.
			m_oLibGrpHeatGen.View.Controller.Tools.Clear();
			m_oLibGrpHeatStore.View.Controller.Tools.Clear();
			m_oLibGrpColdGen.View.Controller.Tools.Clear();
			m_oLibGrpColdPrime.View.Controller.Tools.Clear();
			m_oLibGrpColdRecool.View.Controller.Tools.Clear();
			m_oLibGrpDHWGen.View.Controller.Tools.Clear();
			m_oLibGrpDHWStore.View.Controller.Tools.Clear();

            // Declared as the base NTool so one variable can hold both tool kinds; the selector
            // lines cast it back to BMLibrarySelectorTool to reach its libraryContextMenu event.
            NTool t;

            // A fresh selector tool is created for each group, because one tool instance is added
            // to only one controller here; all seven subscribe the same handler,
            // BuildingModeller_libraryContextMenu, so that one method serves context-menu requests
            // from every group.
            t = new BMLibrarySelectorTool();
            ((BMLibrarySelectorTool)t).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            // The selector is added before the move tool in every group, so it sits first in each
            // controller's tool list.
            m_oLibGrpHeatGen.View.Controller.Tools.Add(t);

            t = new BMLibrarySelectorTool();
            ((BMLibrarySelectorTool)t).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            m_oLibGrpHeatStore.View.Controller.Tools.Add(t);

            t = new BMLibrarySelectorTool();
            ((BMLibrarySelectorTool)t).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            m_oLibGrpColdGen.View.Controller.Tools.Add(t);

            t = new BMLibrarySelectorTool();
            ((BMLibrarySelectorTool)t).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            m_oLibGrpColdPrime.View.Controller.Tools.Add(t);

            t = new BMLibrarySelectorTool();
            ((BMLibrarySelectorTool)t).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            m_oLibGrpColdRecool.View.Controller.Tools.Add(t);

            t = new BMLibrarySelectorTool();
            ((BMLibrarySelectorTool)t).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            m_oLibGrpDHWGen.View.Controller.Tools.Add(t);

            t = new BMLibrarySelectorTool();
            ((BMLibrarySelectorTool)t).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            m_oLibGrpDHWStore.View.Controller.Tools.Add(t);

			// Each group also gets its own BMLibraryMoveTool instance; no event is attached to
			// these, unlike the selector tools above.
			t = new BMLibraryMoveTool();
			m_oLibGrpHeatGen.View.Controller.Tools.Add(t);

			t = new BMLibraryMoveTool();
			m_oLibGrpHeatStore.View.Controller.Tools.Add(t);

			t = new BMLibraryMoveTool();
			m_oLibGrpColdGen.View.Controller.Tools.Add(t);

			t = new BMLibraryMoveTool();
			m_oLibGrpColdPrime.View.Controller.Tools.Add(t);

			t = new BMLibraryMoveTool();
			m_oLibGrpColdRecool.View.Controller.Tools.Add(t);

			t = new BMLibraryMoveTool();
			m_oLibGrpDHWGen.View.Controller.Tools.Add(t);

			t = new BMLibraryMoveTool();
			m_oLibGrpDHWStore.View.Controller.Tools.Add(t);

            // All seven groups are left hidden when this method returns; nothing in this method
            // sets IsVisible back to true.
            m_oLibGrpHeatGen.IsVisible = false;
            m_oLibGrpHeatStore.IsVisible = false;
            m_oLibGrpColdGen.IsVisible = false;
            m_oLibGrpColdPrime.IsVisible = false;
            m_oLibGrpColdRecool.IsVisible = false;
            m_oLibGrpDHWGen.IsVisible = false;
            m_oLibGrpDHWStore.IsVisible = false;

            #region Heizung Erzeuger
			//--------------------------------------------------------------------------------------------------------
			m_oLibGrpHeatGen.Document.RemoveAllChildren();
			//--------------------------------------------------------------------------------------------------------
			BMSubElement SubElement = null;
			// SubElement and Master are reused as scratch variables, but each block below creates
			// new objects, so no two masters share a sub-element. Each region first calls
			// RemoveAllChildren on its group's document, so the group ends up holding exactly the
			// masters added in that region.
			BMMaster Master = null;
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			// The display flags are copied from the plugin's current field values once, at build
			// time; the template sub-elements hold only those bool values, so later changes to the
			// fields do not reach them through these assignments.
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            // A new Guid string per template makes each library item's BMId distinct, including
            // between templates that share a display name in different groups.
            SubElement.BMId = System.Guid.NewGuid().ToString();
			// Type is stored as the int value of the BMSubElementType enum; every template in this
			// region uses HEATGEN, matching the heat-generation group it is added to.
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			// The Configuration string, not the display name, is what tells templates apart. For
			// example, "ConventionalBoiler_1" here and "DHWConventionalBoiler_1" in the DHW region
			// share the same display-name key.
			SubElement.Configuration = "ConventionalBoiler_1";
			// Icon sets the picture the sub-element carries; some icons are reused across
			// templates, so the icon alone does not identify a template.
			SubElement.Icon = Images.w_erz_konv_kessel;
			// Every master here is built as BMMasterType.COMPOUND with two localized strings: the
			// element name from its own key and the shared "NewElementDragText" key, which is the
			// same for every template in every group.
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_ConventionalBoiler"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			// Masters are appended in code order, so the order of these blocks is the order of the
			// heat-generation document's children.
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			// Same pattern as the first block, with only Configuration, Icon and the name key
			// changed; copying a block means changing all three of these and keeping Type
			// consistent with the target group.
			SubElement.Configuration = "HeatPump_1";
			SubElement.Icon = Images.w_erz_wp;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_HeatPump"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			SubElement.Configuration = "DecentralCHP_1";
			SubElement.Icon = Images.w_erz_kwk;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DecentralCHP"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			SubElement.Configuration = "DistrictHeating_1";
			SubElement.Icon = Images.w_erz_fern;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DistrictHeating"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			// The combined variants use their own configuration strings and _kombi icons but
			// otherwise follow the same steps as the single variants above.
			SubElement.Configuration = "CombinedConventionalBoiler_1";
			SubElement.Icon = Images.w_erz_konv_kessel_kombi;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_CombinedConventionalBoiler"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			SubElement.Configuration = "CombinedHeatPump_1";
			SubElement.Icon = Images.w_erz_wp_kombi;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_CombinedHeatPump"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			SubElement.Configuration = "DecentralCombinedCHP_1";
			SubElement.Icon = Images.w_erz_kwk_kombi;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DecentralCombinedCHP"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			// "SolarCombined_1" exists only in the heat-generation group; the DHW group has its
			// own solar template with a different configuration and icon.
			SubElement.Configuration = "SolarCombined_1";
			SubElement.Icon = Images.w_erz_solar_kombi;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_SolarCombined"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			SubElement.Configuration = "Biomass_1";
			SubElement.Icon = Images.w_erz_biom;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_Biomass"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			SubElement.Configuration = "DecentrallyFuelled_1";
			SubElement.Icon = Images.w_erz_dez_brenn;
			// The configuration string and the language key are separate literals here, as in
			// every block, so each must be checked on its own when renamed.
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DecentrallyFueled"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);			
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
			SubElement.Configuration = "Electrical_1";
			SubElement.Icon = Images.w_erz_eletr;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_Electrical"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);

            //--------------------------------------------------------------------------------------------------------
            SubElement = new BMSubElement(BMVariant.m_fScale);
            SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
            SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;
            // This block is indented differently from its neighbours but performs the same seven
            // steps in the same order.
            SubElement.Configuration = "DecentralHall_1";
            SubElement.Icon = Images.w_erz_dezent_hallenhzg;
            Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DecentralHall"), BMStaticMethods.GetLanguageString("NewElementDragText"));
            m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;

			// Reuses the w_erz_wp icon of the "HeatPump_1" template, so on screen the two items
			// differ only by their localized names; the Configuration strings keep them apart.
			SubElement.Configuration = "HeatPumpRV_1";
			SubElement.Icon = Images.w_erz_wp;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_HeatPumpRV"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATGEN;

			// Likewise shares w_erz_wp_kombi with "CombinedHeatPump_1"; this is the fourteenth and
			// last template added to the heat-generation group.
			SubElement.Configuration = "HeatPumpRVCombined_1";
			SubElement.Icon = Images.w_erz_wp_kombi;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_HeatPumpRVCombined"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			#endregion

            #region Warmwasser Erzeuger
			//--------------------------------------------------------------------------------------------------------
			m_oLibGrpDHWGen.Document.RemoveAllChildren();
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			// Starts the DHW-generation group, whose document was just cleared; every template
			// here uses Type DHWGEN and a configuration string prefixed with "DHW".
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWGEN;
			// Shares both its icon and its name key with the heat-generation
			// "ConventionalBoiler_1" template; only Type and Configuration make it a DHW part.
			SubElement.Configuration = "DHWConventionalBoiler_1";
			SubElement.Icon = Images.w_erz_konv_kessel;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_ConventionalBoiler"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpDHWGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWGEN;
			// The next three blocks mirror heat pump, CHP and district heating from the heat
			// region, reusing their icons and name keys with DHW-prefixed configurations.
			SubElement.Configuration = "DHWHeatPump_1";
			SubElement.Icon = Images.w_erz_wp;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_HeatPump"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpDHWGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWGEN;
			SubElement.Configuration = "DHWDecentralCHP_1";
			SubElement.Icon = Images.w_erz_kwk;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DecentralCHP"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpDHWGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWGEN;
			SubElement.Configuration = "DHWDistrictHeating_1";
			SubElement.Icon = Images.w_erz_fern;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DistrictHeating"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpDHWGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWGEN;
			// From here on the DHW templates use their own w_erz_tww_ icons and DHW-specific name
			// keys; none of these three has a counterpart in the heat-generation group.
			SubElement.Configuration = "DHWSolarHeating_1";
			SubElement.Icon = Images.w_erz_tww_solar;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DHWSolarHeating"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpDHWGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWGEN;
			SubElement.Configuration = "DHWElectricalFlowHeating_1";
			SubElement.Icon = Images.w_erz_tww_durchlauf;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DHWElectricalFlowHeating"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpDHWGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWGEN;
			// The configuration literal and the name key differ in wording here, so a search by
			// one text will not find the other.
			SubElement.Configuration = "DHWDirectedHeatingStorage_1";
			SubElement.Icon = Images.w_erz_tww_direkt;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_DHWDirectHeatingStorage"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			// This is the seventh and last template added to the DHW-generation group.
			m_oLibGrpDHWGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			#endregion

            #region Heizung Speicher
			//--------------------------------------------------------------------------------------------------------
			m_oLibGrpHeatStore.Document.RemoveAllChildren();
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			// The heat-storage group gets a single template, added after its document is cleared;
			// it uses Type HEATSTORE.
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.HEATSTORE;
			SubElement.Configuration = "StorageHeat_1";
			// Both storage templates use the same speicher icon; the group image assigned earlier
			// is ic_speicher, which is a different image.
			SubElement.Icon = Images.speicher;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_StorageHeat"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpHeatStore.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			#endregion

            #region Warmwasser Speicher
			//--------------------------------------------------------------------------------------------------------
			m_oLibGrpDHWStore.Document.RemoveAllChildren();
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			// The DHW-storage group also holds one template, with Type DHWSTORE and configuration
			// "StorageDHW_1"; apart from these and the name key it matches the heat-storage block.
			SubElement.Type = (int)BMSubElement.BMSubElementType.DHWSTORE;
			SubElement.Configuration = "StorageDHW_1";
			SubElement.Icon = Images.speicher;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_StorageDHW"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpDHWStore.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			#endregion

            #region Kühlung Erzeuger
			//--------------------------------------------------------------------------------------------------------
			m_oLibGrpColdGen.Document.RemoveAllChildren();
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			// The cold-generation group holds two templates of Type COLDGEN, added after its
			// document is cleared: a compression chiller and an absorption chiller.
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.COLDGEN;
			// The chiller configurations carry no group prefix; Type COLDGEN is what ties them to
			// this group.
			SubElement.Configuration = "CompressionChiller_1";
			SubElement.Icon = Images.k_erz_kompression;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_CompressionChiller"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpColdGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.COLDGEN;
			SubElement.Configuration = "AbsorptionChiller_1";
			SubElement.Icon = Images.k_erz_absorption;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_AbsorptionChiller"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			// Second and last template of the cold-generation group; both cold-generation masters
			// use the k_erz_ icon family.
			m_oLibGrpColdGen.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			#endregion

            #region Kühlung Rückkühlung
			//--------------------------------------------------------------------------------------------------------
			m_oLibGrpColdRecool.Document.RemoveAllChildren();
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			// The recooling group holds one template; its Type is RECOOLING, and the group itself
			// is stored in m_oLibGrpColdRecool.
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			// The enum member used here is RECOOLING rather than a cold-prefixed name, so searches
			// for the group's template by the COLD prefix will not find it.
			SubElement.Type = (int)BMSubElement.BMSubElementType.RECOOLING;
			SubElement.Configuration = "PumpRecooling_1";
			SubElement.Icon = Images.pumpe_rueckkuehl;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_PumpRecooling"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			m_oLibGrpColdRecool.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			#endregion

            #region Kühlung Primärkreis
			//--------------------------------------------------------------------------------------------------------
			m_oLibGrpColdPrime.Document.RemoveAllChildren();
			//--------------------------------------------------------------------------------------------------------
			SubElement = new BMSubElement(BMVariant.m_fScale);
			// The primary-circuit group holds one template, added after its document is cleared,
			// with Type PRIMARY.
			SubElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;
            SubElement.DisplayGraphics = this.m_bDisplayGraphics;
            SubElement.BMId = System.Guid.NewGuid().ToString();
			SubElement.Type = (int)BMSubElement.BMSubElementType.PRIMARY;
			// The configuration "PumpPrimary_1" pairs with the recooling group's
			// "PumpRecooling_1"; both are pump templates with their own icons.
			SubElement.Configuration = "PumpPrimary_1";
			SubElement.Icon = Images.pumpe_primaer;
			Master = new BMMaster(SubElement, (int)BMMaster.BMMasterType.COMPOUND, BMStaticMethods.GetLanguageString("SubElementName_PumpPrimary"), BMStaticMethods.GetLanguageString("NewElementDragText"));
			// Last step of the method: after this the seven groups are styled, tooled, hidden and
			// filled, and nothing further is done to them here.
			m_oLibGrpColdPrime.Document.AddChild(Master);
			//--------------------------------------------------------------------------------------------------------
			#endregion
		}
    }
}
