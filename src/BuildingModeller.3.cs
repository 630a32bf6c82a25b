using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.IO;

using Nevron.Diagram;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.Extensions;
using Nevron.Diagram.WinForm;
using Nevron.Drawing;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

using BuildingModeller.Forms;
using RemObjects.Hydra;
using Microsoft.Win32;

namespace BuildingModeller
{
  /// <summary>
  /// 
  /// </summary>
  public partial class BuildingModeller : VisualPlugin, IBuildingModeller
  {
    int m_iDetailViewType = -1;

    #region Change Mode
    int m_iMode = (int)EBMMode.View;


    /// <summary>
    /// Sets the mode for drawing.
    /// </summary>
    /// <param name="iMode">Access mode for drawing.
    /// Variants:
    /// Mode.View                =  2   Rights to only view is given
    /// Mode.EditLibrary         =  3   Only library to edit
    /// Mode.Edit                =  1   Rights to change, but with no possibility to upload data to server
    /// Mode.EditVariant         =  5   Edit the highest detail level
    /// Mode.EditVariantOverview =  4   Edit the lowest detail level
    /// </param>
    public void ClientSetMode(int iMode)
    {
      NTool drpTool = null;
      //Deselect
      view.Selection.DeselectAll();

      //remember mode
      m_iMode = iMode;

      // Every mode must set the tool state, the library tab, the context menu items and the drop
      // tool itself, because each case overwrites only what it lists; EBMMode.View, for example,
      // leaves the context menu items as the previous mode left them.
      switch ((EBMMode)m_iMode)
      {
        case EBMMode.View:
          // In view mode every tool on the drawing is switched off, including those
          // ClientEndInitDetailView turns on for the other modes.
          foreach (NTool tool in view.Controller.Tools) tool.Enabled = false;
          tabControl1.SelectedTab = tabPageView;

          if (tabControl1.TabPages.Contains(tabPageObjectLibrary)) tabControl1.TabPages.Remove(tabPageObjectLibrary);
          foreach (NLibraryGroup grp in m_oListLibGrpTemplates)
          {
            drpTool = grp.View.Controller.Tools.GetToolByName("BMLibraryDropTargetTool");
            if (drpTool != null) drpTool.Enabled = false;
          }

          break;

				case EBMMode.EditLibrary:
          if(!tabControl1.TabPages.Contains(tabPageObjectLibrary))tabControl1.TabPages.Add(tabPageObjectLibrary);
          // Drawing tools are enabled only while the variant is shown; in the detail view they
          // stay as ClientInitDetailView set them until ClientEndDetailView restores them.
          if (view.Document == m_oVariant)
          {
            foreach (NTool tool in view.Controller.Tools) tool.Enabled = true;
          }
          contextMenuAddZoneItem.Visible = true;
          contextMenuAddDCRVItem.Visible = true;
          contextMenuAddGURVItem.Visible = true;
          contextMenuAddTCRVItem.Visible = true;
          // EditLibrary is the only mode that lets templates be dropped into the custom template
          // libraries.
          foreach (NLibraryGroup grp in m_oListLibGrpTemplates)
          {
            drpTool = grp.View.Controller.Tools.GetToolByName("BMLibraryDropTargetTool");
            if (drpTool != null) drpTool.Enabled = true;
          }
          // The libraries are rebuilt after each mode change so they match the new mode; nothing
          // is rebuilt while no variant is loaded.
          if (m_oVariant != null) InitLibraries(m_oVariant.Overview, m_oVariant.ActiveLayer);
          break;

        case EBMMode.EditVariant:
          if (!tabControl1.TabPages.Contains(tabPageObjectLibrary)) tabControl1.TabPages.Add(tabPageObjectLibrary);
          if (view.Document == m_oVariant)
          {
            foreach (NTool tool in view.Controller.Tools) tool.Enabled = true;
          }
          contextMenuAddZoneItem.Visible = true;
          contextMenuAddDCRVItem.Visible = false;
          contextMenuAddGURVItem.Visible = false;
          contextMenuAddTCRVItem.Visible = false;

          foreach (NLibraryGroup grp in m_oListLibGrpTemplates)
          {
            drpTool = grp.View.Controller.Tools.GetToolByName("BMLibraryDropTargetTool");
            if (drpTool != null) drpTool.Enabled = false;
          }
          if (m_oVariant != null) InitLibraries(m_oVariant.Overview, m_oVariant.ActiveLayer);
          break;

        case EBMMode.Edit:
          if (!tabControl1.TabPages.Contains(tabPageObjectLibrary)) tabControl1.TabPages.Add(tabPageObjectLibrary);
          if (view.Document == m_oVariant)
          {
            foreach (NTool tool in view.Controller.Tools) tool.Enabled = true;
          }
          contextMenuAddZoneItem.Visible = false;
          contextMenuAddDCRVItem.Visible = false;
          contextMenuAddGURVItem.Visible = false;
          contextMenuAddTCRVItem.Visible = false;

          foreach (NLibraryGroup grp in m_oListLibGrpTemplates)
          {
            drpTool = grp.View.Controller.Tools.GetToolByName("BMLibraryDropTargetTool");
            if (drpTool != null) drpTool.Enabled = false;
          }
          if (m_oVariant != null) InitLibraries(m_oVariant.Overview, m_oVariant.ActiveLayer);
          break;

        case EBMMode.EditVariantOverview:
          if (!tabControl1.TabPages.Contains(tabPageObjectLibrary)) tabControl1.TabPages.Add(tabPageObjectLibrary);
          if (view.Document == m_oVariant)
          {
            foreach (NTool tool in view.Controller.Tools) tool.Enabled = true;
          }
          contextMenuAddZoneItem.Visible = true;
          contextMenuAddDCRVItem.Visible = true;
          contextMenuAddGURVItem.Visible = true;
          contextMenuAddTCRVItem.Visible = true;
          foreach (NLibraryGroup grp in m_oListLibGrpTemplates)
          {
            drpTool = grp.View.Controller.Tools.GetToolByName("BMLibraryDropTargetTool");
            if (drpTool != null) drpTool.Enabled = false;
          }
          if (m_oVariant != null) InitLibraries(m_oVariant.Overview, m_oVariant.ActiveLayer);
          break;

        // An unknown mode value falls back to view mode; this recursion ends because View is
        // handled by its own case.
        default:
          ClientSetMode((int)EBMMode.View);
          break;
      }
      // m_iMode has already been overwritten at this point, so after the default case it holds
      // View, not the unknown value.
      view.SmartRefresh(); 
    }
    #endregion

    /// <summary>
    /// End of detail view
    /// </summary>
    private void ClientEndDetailView()
    {
      // in detail view layout library elements have to be enabled too
      if (m_iMode == (int)EBMMode.EditVariantOverview || m_iMode == (int)EBMMode.Edit ||
          m_iMode == (int)EBMMode.EditVariant         || m_iMode == (int)EBMMode.EditLibrary)
      {
        // Tools are re-enabled only for edit modes; in view mode they stay off when returning from
        // the detail view.
        foreach (NTool tool in view.Controller.Tools) tool.Enabled = true;
      }


      libraryBrowser.Enabled = true;
      // Switching back to the variant document must come after the tool state is restored so the
      // variant is never shown with the detail-view tool set.
      view.Document = m_oVariant;
      // The history is reset so undo cannot reach transactions recorded in the detail view.
      BMHistory.AutoReset();
    }

    /// <summary>
    /// Clear the whole scene and prepare the detail view for drawing
    /// </summary>
    /// <param name="iDetailViewType">
    /// Type of the detail view to init
    /// </param>
    public void ClientInitDetailView(int iDetailViewType)
    {
      m_iDetailViewType = iDetailViewType;
      // The detail view is emptied before new elements arrive through ClientAddDetailViewElement;
      // the caller must finish with ClientEndInitDetailView, which performs the layout and enables
      // the tools.
      m_oDetailView.ActiveLayer.RemoveAllChildren();

      if (m_iMode == (int)EBMMode.EditVariantOverview || m_iMode == (int)EBMMode.Edit ||
          m_iMode == (int)EBMMode.EditVariant         || m_iMode == (int)EBMMode.EditLibrary)
      {
        // All drawing tools are switched off while the detail view is filled;
        // ClientEndInitDetailView enables only the five tools it names again.
        foreach (NTool tool in view.Controller.Tools) tool.Enabled = false;
      }

      libraryBrowser.Enabled = true;//to display library when select element
      view.Document = m_oDetailView; //first display the detail view, wait to be finished in ClientEndInitDetailView

      SetDetailViewLibraries(iDetailViewType);
    }

		/// <summary>
		/// 入力ｲﾝﾀｰﾌｪｰｽ（IDL）を実装
		/// </summary>
    /// <param name="strBMId">ﾃﾝﾌﾟﾚｰﾄID</param>
		/// <param name="strName">要素名称</param>
		/// <param name="strAdditionalInfo">追加情報文字列</param>
		/// <param name="iType">ﾀｲﾌﾟ</param>
    /// <param name="strConfig"></param>
    public void ClientAddDetailViewElement(string strBMId, string strName, string strAdditionalInfo, int iType, string strConfig)
    {
      BMSubElement oSubElement = new BMSubElement();
      oSubElement.ElementName           = strName;
      oSubElement.ElementAdditionalInfo = strAdditionalInfo;
      oSubElement.BMId                  = strBMId;
      switch (iType)
      {
        case (int)BMTemplate.TypeID.Zone:
          oSubElement.Type = BMElement.BM_TYPE_ZONE;///1;
          break;
        case (int)BMTemplate.TypeID.FSU:
          oSubElement.Type = BMElement.BM_TYPE_FSU;    ///7;
          break;
        case (int)BMTemplate.TypeID.ExistingGeneration:
          oSubElement.Type = BMElement.BM_TYPE_GEN_EXISTING;///2;
          break;
        case (int)BMTemplate.TypeID.VehicleConsumption:
          // strConfig must not be null for vehicle consumption elements, since Contains is called
          // on it.
          if (strConfig.Contains("Combined"))
          { 
            oSubElement.Combined = true;
          }
          oSubElement.Type = BMElement.BM_TYPE_VEHICLE_CONSUMPTION;   ///6;
          break;
        case (int)BMTemplate.TypeID.Distribution:
          oSubElement.Type = BMElement.BM_TYPE_DIST;///3;
          break;
        case (int)BMTemplate.TypeID.Generation:
					oSubElement.Type = BMElement.BM_TYPE_GENERATION;///4;
          break;
        case (int)BMTemplate.TypeID.Technic:
					oSubElement.Type = BMElement.BM_TYPE_TECHNIQUE; ///5;
          break;
        // Any type id not listed here throws, and the element is not added to the detail view.
        default:
          throw new Exception("BuildingModeller.ClientAddDetailViewElement(string sBMId, string sName, string sAdditionalInfo, int iType)");
      }  
      oSubElement.Configuration = strConfig;
      
      //Keep BMId in history for deleting from BuildingModellerStorage later
      if (BMHistory.TransactionRecording == "Drag_New_Element")
      {
        BMHistory.AddToTransaction(oSubElement.BMId, "BMSubElement");
      }      
      
      // Set default appearance of sub element, if set before
      oSubElement.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
      oSubElement.DisplayGraphics       = m_bDisplayGraphics;

      m_oDetailView.ActiveLayer.AddChild(oSubElement);            
    }

    /// <summary>
    /// Setup the tools on drawing surface for detail view
    /// </summary>
    public void ClientEndInitDetailView()
    {
      // In view mode the detail view keeps all tools disabled, so it can be looked at but not
      // changed.
      if (m_iMode != (int)EBMMode.View)
      {
        // GetToolByName would return null for a missing name, and setting Enabled on that throws;
        // these five names must match the tools added in the constructor.
        view.Controller.Tools.GetToolByName("BMDragDropTargetTool").   Enabled = true;
        view.Controller.Tools.GetToolByName("BMClickableShapesTool"). Enabled = true;
        view.Controller.Tools.GetToolByName("BMContextMenuTool").     Enabled = true;
        view.Controller.Tools.GetToolByName("BMPopupWindowTool").     Enabled = true;
        view.Controller.Tools.GetToolByName("BMKeyboardTool").        Enabled = true;
      }

      UIPerformDetailViewLayout();
      BMHistory.AutoReset();
    }

    /// <summary>
    /// Shows the Print Dialog
    /// </summary>
    public void ClientShowPrintDialog()
    {
      PrintPreview form = null;
      try
      {
        form = new PrintPreview(m_oVariant);
        form.ShowDialog(this);
        form.Dispose();
      }
      catch (System.Drawing.Printing.InvalidPrinterException)
      {
        BMMessageBox.Show("Building Modeller", "Error", BMStaticMethods.GetLanguageString("ErrorNoPrinterInstalled"), MessageBoxButtons.OK);
        // The form is closed only when the printer exception comes after the form was created.
        if (form != null) form.Close();
      }
    }

    /// <summary>
    /// Shows the Image Dialog
    /// </summary>
    public void ClientShowImageDialog()
    {
      NImageExporter oImgExporter = new NImageExporter(m_oVariant);
      SaveFileDialog dlg = new SaveFileDialog();

      dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
      dlg.Filter           = "Bitmap (*.bmp)|*.bmp|Emf (*.emf)|*.emf|Exif (*.exif)|*.exif|Gif (*.gif)|*.gif|Jpeg (*.jpg; *.jpeg)|*.jpg|PNG (*.png)|*.png|Tiff (*.tiff)|*.tiff|WMF (*.wmf)|*.wmf"; 
      // FilterIndex is one-based; 0 is treated as the first entry, so Bitmap is the default.
      dlg.FilterIndex      = 0;
      dlg.RestoreDirectory = true;

      if (dlg.ShowDialog() == DialogResult.OK)
      {
        ImageFormat extension;
        // The case numbers follow the order of the entries in the filter string; reordering the
        // filter without this switch saves files in the wrong format.
        switch (dlg.FilterIndex)
        {
          case 1: extension = ImageFormat.Bmp; break;
          case 2: extension = ImageFormat.Emf; break;
          case 3: extension = ImageFormat.Exif; break;
          case 4: extension = ImageFormat.Gif; break;
          case 5: extension = ImageFormat.Jpeg; break;
          case 6: extension = ImageFormat.Png; break;
          case 7: extension = ImageFormat.Tiff; break;
          case 8: extension = ImageFormat.Wmf; break;
          // Any unexpected index falls back to Bitmap.
          default: extension = ImageFormat.Bmp; break;
        }
        oImgExporter.SaveToImageFile(dlg.FileName, extension);
      }
    }

    /// <summary>
    /// Client function
		/// Return the variant rendered as bitmap, Base64 encoded.
    /// </summary>
    /// <param name="strVariantId">The ID of the variant</param>
    /// <returns>The Base64 string of the bitmap.</returns>
    public string ClientGetBitmapAsString(string strVariantId)
    {
      BMVariant oVariant = GetVariant(strVariantId);
      // An unknown variant id yields null rather than an exception.
      if (oVariant == null) return null;

      NImageExporter oImgExporter = new NImageExporter(oVariant);
      Bitmap renderedImage       = oImgExporter.RenderToBitmap();

      MemoryStream oStream = new MemoryStream();
      // The image is always encoded as BMP before Base64, whatever format the view uses.
      renderedImage.Save(oStream, ImageFormat.Bmp);
      renderedImage.Dispose();
      string variantAsStr = Convert.ToBase64String(oStream.ToArray());
      oStream.Close();
      oStream.Dispose();
      
      return variantAsStr;
    }

    /// <summary>
    /// Client function
    /// If visible then update drawing
    /// </summary>
    public void ClientUpdateView()
    {
      // Only the detail view with a BMElement selected in the tree is refreshed; otherwise the
      // call does nothing.
      if (m_oBMHost != null  && view.Document == (m_oDetailView as NDocument) && navigationTree.SelectedNode.Tag is BMElement)
      {
        // These type numbers are the values the host expects for DetailView, not the BMElement
        // type constants.
        int iType=0;
        if (navigationTree.SelectedNode.Tag is BMElementZone)
        {
          iType = 1; //Zone
        }
        else if (navigationTree.SelectedNode.Tag is BMElementDistribution)
        {
          iType = 2; //Distribution
        }
        else if (navigationTree.SelectedNode.Tag is BMElementGeneration)
        {
          iType = 3; //Generation
        }
        else if (navigationTree.SelectedNode.Tag is BMElementTechnic)
        {
          iType = 4; //Technic
        }
        else
        {//Type unknown what to do ? 
          return;
        }
        m_oBMHost.DetailView((navigationTree.SelectedNode.Tag as BMElement).BMId, iType);
      }
    }

    /// <summary>
    /// Client function
    /// Zoom the view.
    /// </summary>
    public void ClientZoom(float fZoom)
    {
      view.Zoom(fZoom);
      m_fZoom = fZoom;

      if (m_oVariant != null)
      {
        // The minimum document size is the view size divided by the zoom, so the document always
        // fills the view, e.g. a 800 px wide view at zoom 2 needs a 400 wide document.
        m_oVariant.AutoBoundsMinSize = new NSizeF(view.Width / fZoom, view.Height / fZoom);
        m_oDetailView.AutoBoundsMinSize = new NSizeF(view.Width / fZoom, view.Height / fZoom);
      }
    }
    #region Smarter Layout
    /// <summary>
    /// Bettere Anordnung fuer EEuG Details, liefert Stapelhoehe fuer Neuanordnung
    /// </summary>
    /// <param name="oList"></param>
    /// <param name="iSpacing">Stapelhoehe (Platzhalter) </param>
    /// <returns>Sortierte Liste</returns>
    private NNodeList SortElementsGeneration(NNodeList oList, ref int iSpacing)
    {
      NNodeList oListResult = new NNodeList(oList); //Liste sortieren

      NNodeList oListFloat = new NNodeList(); //EEuG nach oben

      BMElement oElemHeating = null;
      BMElement oElemDHW = null;

      // Every element in the list is cast to BMElementGeneration; a non-generation element in the
      // list would make the cast yield null and the Type access throw.
      foreach (BMElement oElementGen in oList)
      {
        // Only the first element of each type is moved to the top; any further one of type 6 or
        // type 5 stays in its place in the result.
        if ((oElementGen as BMElementGeneration).Type == 6 && oElemHeating == null)
        {
          oElemHeating = oElementGen;
          oListResult.Remove(oElemHeating);
          oListFloat.Add(oElemHeating);
        }
        else if ((oElementGen as BMElementGeneration).Type == 5 && oElemDHW == null)
        {
          oElemDHW = oElementGen;
          oListResult.Remove(oElemDHW);
          oListFloat.Add(oElemDHW);
        }
      }

      // DHW is inserted first and heating second, both at index 0, so heating ends up above DHW.
      // Each one found raises iSpacing by one row, so iSpacing grows by at most 2.
      if (oElemDHW != null)
      {
        oListResult.Insert(0, oElemDHW);
        iSpacing = iSpacing + 1; //Erhoehung um 1 Versatz (Raum fuer oben geschobene Elemente schaffen)
      }

      if (oElemHeating != null)
      {
        oListResult.Insert(0, oElemHeating);
        iSpacing = iSpacing + 1; //Erhoehung um 1 Versatz (Raum fuer oben geschobene Elemente schaffen)
      }

      return oListResult;
    }
    #endregion
    /// <summary>
    /// Layout elements on client area 
    /// </summary>
    public void ClientLayout()
    {
      NNodeList oList;
      int iSpacing = 0;

      float spacingX = BMVariant.m_fSpacingX * BMVariant.m_fScale;
      float spacingY = BMVariant.m_fSpacingY * BMVariant.m_fScale;

      // Layout runs only on the variant document; in the detail view this method does nothing.
      if (view.Document == m_oVariant)
      {
        oList = m_oVariant.ActiveLayer.Children(BMFilters.FilterBMElementGeneration);
        NNodeList oListResult = SortElementsGeneration(oList, ref iSpacing);


        // Four columns, left to right: zones (i=0), distribution (i=1), generation (i=2), technic
        // (i=3); each column starts at startX = 5 + spacingX * i, e.g. with spacingX 100 the
        // generation column starts at x 205.
        for (int i = 0; i < 4; i++)
        {
          //Versatz (Platzhalter) mit EEuG Heating+DHW
          float spacing = iSpacing * spacingY + 5;
          float startX = 5 + spacingX * i; //5 Offset from left (anstatt 0/0)

          //Fall weise Liste
          if (i == 0) oList = m_oVariant.ActiveLayer.Children(BMFilters.FilterBMElementZone);
          else if (i == 1) oList = m_oVariant.ActiveLayer.Children(BMFilters.FilterBMElementDistribution);
          else if (i == 2) { spacing = 5 ; oList = oListResult; }
          else if (i == 3) oList = m_oVariant.ActiveLayer.Children(BMFilters.FilterBMElementTechnic);

          //Anordnen
          foreach (BMElement elem in oList)
          {
            if (elem.Visible)
            {
              elem.Location = new NPointF(startX, spacing);
              spacing += spacingY;
            }
          }

          //Hidden elements below visble ones
          foreach (BMElement elem in oList)
          {
            if (!elem.Visible)
            {
              elem.Location = new NPointF(startX, spacing);
              spacing += spacingY;
            }
          }
        }

        view.SmartRefresh();
      }
    }

    #region Member Variables
    private bool m_bTreeEventEnabled     = true;

    private float m_fZoom                = 1.0f;

    private bool  m_bDisplayAdditionalInfo = true;

    private bool  m_bDisplayGraphics     = true;

    private int   m_iDisplayMode         = 3;

    private bool  m_bHeat                = true;

    private bool  m_bDHW                 = true;

    private bool  m_bCold                = true;

    private bool  m_bACS                 = true;

    private bool  m_bACSTech             = true;

    private bool  m_bUpdateCheckMarks    = true;
    #endregion
    public BuildingModeller()
    {
      //Start license
      Nevron.NLicense oLicense = new Nevron.NLicense("YOUR-NEVRON-LICENSE-KEY");
      Nevron.NLicenseManager.Instance.SetLicense(oLicense);
      Nevron.NLicenseManager.Instance.LockLicense = true;

      // Initialize the Client Interface
      InitializeComponent();

      // Initialize the detail view and its properties
      m_oDetailView = new NDrawingDocument();
      m_oDetailView.Name = "DetailView";
      m_oDetailView.AutoBoundsMode = AutoBoundsMode.AllChildren;
      // At this point m_fZoom is still 1.0, so the minimum size equals the current view size.
      m_oDetailView.AutoBoundsMinSize = new NSizeF(view.Width / m_fZoom, view.Height / m_fZoom);

      // load resources (Library)
      m_oPersistencyManager = new NPersistencyManager();
      m_oPersistencyManager.Serializer.Assemblies = new Assembly[] {Assembly.GetCallingAssembly() };

      // Library Groups
      m_oLibGrpZones = libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpZones"));
      m_oLibGrpDist  = libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpDist"));
      m_oLibGrpGen   = libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpGen"));
      m_oLibGrpTech  = libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpTech"));

      m_oListLibGrpTemplates = new ArrayList();
      /// Create a template library.
      NLibraryGroup libTemplates = libraryBrowser.NewEmptyLibraryGroup(BMStaticMethods.GetLanguageString("m_LibGrpCustom"));
      libTemplates.Tag = "m_LibGrpCustom";
      m_oListLibGrpTemplates.Add(libTemplates);
      //for control of filter
      libTemplates.Document.Tag = new ArrayList();

      ///  Clear
      m_oLibGrpZones.View.Controller.Tools.Clear();
      m_oLibGrpDist.View.Controller.Tools.Clear();
      m_oLibGrpGen.View.Controller.Tools.Clear();
      m_oLibGrpTech.View.Controller.Tools.Clear();
      libTemplates.View.Controller.Tools.Clear();

      // Backgrounds
      m_oLibGrpZones.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244,243,238));
      m_oLibGrpDist.Document.BackgroundStyle.FillStyle  = new NColorFillStyle(Color.FromArgb(244,243,238));
      m_oLibGrpGen.Document.BackgroundStyle.FillStyle   = new NColorFillStyle(Color.FromArgb(244,243,238));
      m_oLibGrpTech.Document.BackgroundStyle.FillStyle  = new NColorFillStyle(Color.FromArgb(244,243,238));
      libTemplates.Document.BackgroundStyle.FillStyle   = new NColorFillStyle(Color.FromArgb(244,243,238));

      // Images
      m_oLibGrpZones.Image      = Images.ic_zonen;  
      m_oLibGrpZones.SmallImage = Images.ic_zonen_k;
      // Selecting index 1 and then 0 forces the library browser to switch groups, so the first
      // group is shown as selected with its images.
      libraryBrowser.SelectedIndex = 1;
      libraryBrowser.SelectedIndex = 0;

      m_oLibGrpTech.Image      = Images.ic_technikkreis;
      m_oLibGrpTech.SmallImage = Images.ic_technikkreis_k;

      m_oLibGrpGen.Image       = Images.ic_ezeugereinheit;
      m_oLibGrpGen.SmallImage  = Images.ic_ezeugereinheit_k;

      m_oLibGrpDist.Image      = Images.ic_verteilkreise;
      m_oLibGrpDist.SmallImage = Images.ic_verteilkreise_k;

      //Libraries Tools
      //////////////////////////////////////////////////////
      // New LibrarySelectorTool for every new library
      // Needed for scroll down library
      NTool tool = new BMLibrarySelectorTool();

      // subscribe to event of the new library
      ((BMLibrarySelectorTool)tool).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
				

      // and add the instance of this library
      libTemplates.View.Controller.Tools.Add( tool);
			((BMLibrarySelectorTool)tool).libraryTooltip += new BMLibrarySelectorTool.LibraryTooltip(BuildingModeller_libraryTooltip);


      // New LibrarySelectorTool for every new library
      tool = new BMLibrarySelectorTool();

      // subscribe to event of the new library
      ((BMLibrarySelectorTool)tool).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);

      // and add the instance of this library
      m_oLibGrpZones.View.Controller.Tools.Add( tool);

      // New LibrarySelectorTool for every new library
      tool = new BMLibrarySelectorTool();

      // subscribe to event of the new library
      ((BMLibrarySelectorTool)tool).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);

      // and add the instance of this library
      m_oLibGrpDist.View.Controller.Tools.Add( tool);

      // New LibrarySelectorTool for every new library
      tool = new BMLibrarySelectorTool();

      // subscribe to event of the new library
      ((BMLibrarySelectorTool)tool).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);

      // and add the instance of this library
      m_oLibGrpGen.View.Controller.Tools.Add( tool);

      // and add the instance of this library
      tool = new BMLibrarySelectorTool();

      // subscribe to event of the new library
      ((BMLibrarySelectorTool)tool).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);

      // and add the instance of this library
      m_oLibGrpTech.View.Controller.Tools.Add( tool);


      //////////////////////////////////////////////////////
      // 2. Moving of shapes in libraries
      // Needed so that we can move the templates themselves in the library
      // New LibraryMoveTool for every new library 
      tool = new BMLibraryMoveTool();
      libTemplates.View.Controller.Tools.Add( tool);

      tool = new BMLibraryMoveTool();
      m_oLibGrpZones.View.Controller.Tools.Add( tool);

      tool = new BMLibraryMoveTool();
      m_oLibGrpDist.View.Controller.Tools.Add( tool);

      tool = new BMLibraryMoveTool();
      m_oLibGrpGen.View.Controller.Tools.Add( tool);

      tool = new BMLibraryMoveTool();
      m_oLibGrpTech.View.Controller.Tools.Add( tool);

      // 3. drag and drop of new template
      tool = new BMLibraryDropTargetTool();
			((BMLibraryDropTargetTool)tool).templateAdded += new BMLibraryDropTargetTool.TemplateAdded(BuildingModeller_templateAdded);
      libTemplates.View.Controller.Tools.Add( tool);

      InitDetailViewLibraries();


      #region Initialisierung ShechViewController 
      // initialisieren Hauptzeichenflaeche
      view.BeginInit();
      // Change selected shape appearance
      view.InteractiveAppearance.SelectedAppearanceChangeMode = AppearanceChangeMode.None;

      // Init List for variants
      m_oVariantList = new ArrayList();

      // 1. Type of tools (per view)

      // 1.1 Clear
      view.Controller.Tools.Clear();

      // Move
      tool = new BMMoveTool();
      view.Controller.Tools.Add( tool);

      //adjust handle for Polyline in circle, must be changed for view
      tool = new BMHandleTool();
      view.Controller.Tools.Add( tool);

      // Marking and Selection in Library
      tool = new BMClickableShapesTool();
      (tool as BMClickableShapesTool).detailView += new BMClickableShapesTool.DetailView(BuildingModeller_detailView);
      (tool as BMClickableShapesTool).showInputMask += new BMClickableShapesTool.ShowInputMask(BuildingModeller_showInputMask);
      view.Controller.Tools.Add( tool);

      // Connect Elements
      tool = new BMConnectElementsTool();
      (tool as BMConnectElementsTool).connected += new BMConnectElementsTool.Connected(BuildingModeller_connected);
      view.Controller.Tools.Add( tool);

      // Selector Rectangle
      tool = new BMSelectorTool();
      view.Controller.Tools.Add( tool);

      // Keyboard: Strg+Z
      tool = new BMKeyboardTool();
      (tool as BMKeyboardTool).deleteSelection += new BMKeyboardTool.DeleteSelection(BuildingModeller_deleteSelection);
      (tool as BMKeyboardTool).undoTransaction += new BMKeyboardTool.UndoTransaction(BMHistory_undoTransaction);

      view.Controller.Tools.Add( tool);

      // Popup window: Editing
      tool = new BMPopupWindowTool();
      (tool as BMPopupWindowTool).elementNameChanged += new BMPopupWindowTool.ElementNameChanged(BuildingModeller_elementNameChanged);
      (tool as BMPopupWindowTool).coverageChanged +=new BMPopupWindowTool.CoverageChanged(BuildingModeller_coverageChanged);
      view.Controller.Tools.Add( tool);

      // Context menu: Adding Zones, Company names etc.
      tool = new BMContextMenuTool();
      (tool as BMContextMenuTool).showContextMenu += new BMContextMenuTool.ShowContextMenu(BuildingModeller_showContextMenu);

      view.Controller.Tools.Add( tool);

      // drag and drop of new template
      tool = new BMDragDropTargetTool();
      (tool as BMDragDropTargetTool).existingElementDragged += new BMDragDropTargetTool.ExistingElementDragged(BuildingModeller_existingElementDragged);
      (tool as BMDragDropTargetTool).templateInserted += new BMDragDropTargetTool.TemplateInserted(BuildingModeller_templateInserted);
      (tool as BMDragDropTargetTool).newElementDragged   += new BMDragDropTargetTool.NewElementDragged(BuildingModeller_newElementDragged);
      (tool as BMDragDropTargetTool).newSubElementDragged += new BMDragDropTargetTool.NewSubElementDragged(BuildingModeller_newSubElementDragged);
      (tool as BMDragDropTargetTool).combinedSubElementDragged += new BMDragDropTargetTool.CombinedSubElementDragged(BuildingModeller_combinedSubElementDragged);
      view.Controller.Tools.Add( tool);

      /// 1.3 Special settings (per view)
      view.GlobalVisibility.ShowPorts = false;
      view.Grid.Visible = false;
      view.TrackersManager.ShowBoundsTrackers = false;
      view.TrackersManager.ShowGeometryPointsTrackers = true;
      view.TrackersManager.ShowShapeControlPointsTrackers = false;
      view.TrackersManager.ShowRotatatedBoundsTrackers = false;
      view.TrackersManager.ShowPinPointTrackers = false;
      view.TrackersManager.ShowRotationTrackers = false;
      view.HorizontalRuler.Visible = false;
      view.VerticalRuler.Visible = false;
      view.SnapManager.SnapTo = NSnapTargets.Shape;
      view.SnapManager.SnapStrength.Ports = 0;
      #endregion

      #region Initialisierung Eventsubscription
      // initialisieren Hauptzeichenflaeche

      view.EventSinkService.NodeDeselected       += new NodeEventHandler(EventSinkService_NodeDeselected);
      view.EventSinkService.NodeSelected         += new NodeEventHandler(EventSinkService_NodeSelected);
      view.EventSinkService.NodeInserted         += new ChildNodeEventHandler(EventSinkService_NodeInserted);
      // Prevent multiple selections
      view.EventSinkService.NodeSelecting += new NodeCancelEventHandler(EventSinkService_NodeSelecting);

      view.EndInit();
      #endregion

      // Switch to view mode per default
      ClientSetMode((int)EBMMode.View);
      // Set language to german
      ClientSetLanguage("de-DE");
    }
  }
}
