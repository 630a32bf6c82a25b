/*
 * Checks the view features of the real plug-in through its client interface, each test on a fresh
 * PluginFixture that is disposed when it ends. Where the plug-in opens a modal dialog, OnModal
 * lets the test act inside that dialog while the call is still blocked. Results are read from the
 * plug-in's private fields, from bitmaps it exports, from files it writes, and from the calls the
 * recording host saw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nevron.Diagram.WinForm;
using Xunit;

namespace BuildingModeller.Tests
{
    /// <summary>
    /// Print preview, image export, bitmap for the host, zoom, layout, update view, display
    /// modes, access mode, UI language and skin (jobs A13 to A18).
    /// </summary>
    public class ViewSettingsTests
    {
        #region Helpers

        /// <summary>Calls call and hands the first modal form it opens to act (which must close it).</summary>
        private static void OnModal(Action call, Action<Form> act)
        {
            // A WinForms timer ticks on the UI thread, and a modal dialog runs its own message
            // loop, so the ticks still arrive while call is blocked inside ShowDialog.
            using (Timer oTimer = new Timer())
            {
                oTimer.Interval = 200;
                oTimer.Tick += delegate
                {
                    foreach (Form oForm in Application.OpenForms)
                    {
                        if (oForm.Modal && oForm.Visible)
                        {
                            // Stopped before act so the same dialog is not handed over twice; if
                            // act does not close it, call never returns.
                            oTimer.Stop();
                            act(oForm);
                            return;
                        }
                    }
                };
                // If call opens no modal form, it returns on its own and the timer is disposed
                // unused.
                oTimer.Start();
                call();
            }
        }

        /// <summary>
        /// Depth first and lazy: each control is yielded before its own children, so the whole tree
        /// of a dialog is visited.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control oParent)
        {
            foreach (Control oChild in oParent.Controls)
            {
                yield return oChild;
                foreach (Control oGrandChild in AllControls(oChild))
                    yield return oGrandChild;
            }
        }

        private static BMElement Element(PluginFixture f, string strId)
        {
            // Looks the id up in the active layer of the plug-in's current variant, so the element
            // returned is the very shape whose properties the tests change and read.
            return BMStaticMethods.GetElement(f.Field<BMVariant>("m_oVariant").ActiveLayer, strId);
        }

        /// <summary>Right mouse-down on the empty canvas, as the user does it; true when the general menu opens.</summary>
        private static bool RightClickOpensMenu(PluginFixture f)
        {
            // The point 20 pixels in from the bottom right corner is taken to be empty canvas, so
            // the general menu, not an element menu, should answer.
            NDrawingView oView = f.Field<NDrawingView>("view");
            ContextMenuStrip oMenu = f.Field<ContextMenuStrip>("contextMenuGeneral");
            // Down then up, because a right click takes both; after them the menu is either shown
            // or was refused.
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(oView, new object[] { new MouseEventArgs(MouseButtons.Right, 1, oView.Width - 20, oView.Height - 20, 0) });
            typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(oView, new object[] { new MouseEventArgs(MouseButtons.Right, 1, oView.Width - 20, oView.Height - 20, 0) });
            // Visibility is read before Close, and the menu is closed every time, so each check
            // starts from a closed menu.
            bool bOpen = oMenu.Visible;
            oMenu.Close();
            return bOpen;
        }

        #endregion

        #region A13 Print preview, image export, bitmap

        [Fact]
        public void PrintDialogShowsThePreviewOrTheNoPrinterMessage()
        {
            // The outcome depends on the machine: with no printer installed a message box is
            // expected, otherwise the preview form.
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                bool bNoPrinter = PrinterSettings.InstalledPrinters.Count == 0;
                List<string> oTexts = new List<string>();
                Type oModalType = null;
                object oPreviewDocument = null;

                // The texts of every control are collected so the message can be found whichever
                // label or box holds it.
                OnModal(f.Client.ClientShowPrintDialog, oForm =>
                {
                    oModalType = oForm.GetType();
                    if (oForm is PrintPreview)
                        oPreviewDocument = (oForm as PrintPreview).Document;
                    foreach (Control oControl in AllControls(oForm))
                        oTexts.Add(oControl.Text);
                    oForm.Close();
                });

                if (bNoPrinter)
                {
                    Assert.Equal(typeof(global::BuildingModeller.Forms.BMMessageBox), oModalType);
                    Assert.Contains(BMStaticMethods.GetLanguageString("ErrorNoPrinterInstalled"), oTexts);
                }
                else
                {
                    Assert.Equal(typeof(PrintPreview), oModalType);
                    Assert.NotNull(oPreviewDocument);
                }
            }
        }

        [Fact]
        public void ImageDialogWritesTheDrawingInTheChosenFormat()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                // A unique name in the temp folder, so parallel or repeated runs never read each
                // other's file.
                string strFile = Path.Combine(Path.GetTempPath(), "bm-image-" + Guid.NewGuid().ToString("N") + ".png");
                try
                {
                    // The combo offering PNG gets that format; any other combo is taken as the
                    // file name box and gets the path. Save is pressed only after all combos are
                    // set.
                    OnModal(f.Client.ClientShowImageDialog, oForm =>
                    {
                        foreach (Control oControl in AllControls(oForm))
                        {
                            ComboBox oCombo = oControl as ComboBox;
                            if (oCombo != null && oCombo.Items.Contains("PNG (*.png)"))
                                oCombo.SelectedIndex = oCombo.Items.IndexOf("PNG (*.png)");
                            else if (oCombo != null)
                                oCombo.Text = strFile;
                        }
                        foreach (Control oControl in AllControls(oForm))
                            if (oControl is Button && oControl.Text.Replace("&", "") == "Save")
                                (oControl as Button).PerformClick();
                    });

                    // Reading throws if the dialog wrote no file, and the leading four bytes must
                    // equal the expected file header.
                    byte[] aFile = File.ReadAllBytes(strFile);
                    Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, new[] { aFile[0], aFile[1], aFile[2], aFile[3] });
                }
                finally
                {
                    // Runs even when an assertion fails; File.Delete does not throw when the file
                    // was never written.
                    File.Delete(strFile);
                }
            }
        }

        [Fact]
        public void BitmapAsStringIsABmpOfTheWholeDrawing()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                BMElement oZone = Element(f, "Z1");
                // Far beyond the view, so only an export of the whole drawing holds it
                oZone.Location = new Nevron.GraphicsCore.NPointF(3000, 2000);

                // The string is Base64; decoded, it must start with the 'B' 'M' header and load as
                // a bitmap.
                byte[] aBitmap = Convert.FromBase64String(f.Client.ClientGetBitmapAsString("V1"));
                Assert.Equal((byte)'B', aBitmap[0]);
                Assert.Equal((byte)'M', aBitmap[1]);
                // With the zone at (3000, 2000), the bitmap must reach at least 3000 plus its
                // width across and 2000 plus its height down.
                using (Bitmap oBitmap = new Bitmap(new MemoryStream(aBitmap)))
                    Assert.True(oBitmap.Width >= 3000 + oZone.Width && oBitmap.Height >= 2000 + oZone.Height);

                // An unknown variant id gives null rather than an image.
                Assert.Null(f.Client.ClientGetBitmapAsString("NoSuchVariant"));
            }
        }

        #endregion

        #region A14 Zoom, layout, update view

        [Fact]
        public void ZoomScalesTheDrawingAndSizesTheDocumentToTheView()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                f.Client.ClientAddBMElementDistribution(0, "V1", "DC1", "Heating", "", false);
                NDrawingView oView = f.Field<NDrawingView>("view");

                // At zoom 0.5 the view shows twice its size in drawing units, so a view of 800 by
                // 600 pixels implies a document of at least 1600 by 1200.
                f.Client.ClientZoom(0.5f);

                // The document is at least the view's size at that zoom, as the exported drawing shows
                using (Bitmap oBitmap = new Bitmap(new MemoryStream(Convert.FromBase64String(f.Client.ClientGetBitmapAsString("V1")))))
                    Assert.Equal(new Size(oView.Width * 2, oView.Height * 2), oBitmap.Size);
            }
        }

        [Fact]
        public void LayoutPutsFourColumnsWithRenewableGeneratorsFirstAndHiddenElementsLast()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z2", "Store", "", false);
                f.Client.ClientAddBMElementDistribution(0, "V1", "DC1", "Heating", "", false);
                f.Client.ClientAddBMElementGeneration(0, "V1", "GU1", "Boiler", "", false);
                f.Client.ClientAddBMElementGeneration(5, "V1", "GU2", "Wind", "", false);
                f.Client.ClientAddBMElementGeneration(6, "V1", "GU3", "PV", "", false);
                f.Client.ClientAddBMElementTechnic(1, "V1", "TC1", "Coil", "", false);
                // Z1 is hidden before the layout, so the zone column must put it after the visible
                // Z2.
                Element(f, "Z1").Visible = false;

                f.Client.ClientLayout();

                // fRow is the height of one row: GU2 lies one row below GU3, so a positive value
                // means PV comes before wind.
                float fRow = Element(f, "GU2").Location.Y - Element(f, "GU3").Location.Y;
                Assert.True(fRow > 0, "PV above wind");
                // The boiler follows one row below wind, so renewables take the top two rows of
                // the generator column.
                Assert.Equal(Element(f, "GU2").Location.Y + fRow, Element(f, "GU1").Location.Y, 1);
                // The other columns start below the two generators moved to the top
                Assert.Equal(Element(f, "GU1").Location.Y, Element(f, "Z2").Location.Y, 1);
                Assert.Equal(Element(f, "GU1").Location.Y, Element(f, "DC1").Location.Y, 1);
                Assert.Equal(Element(f, "GU1").Location.Y, Element(f, "TC1").Location.Y, 1);
                // The hidden zone comes one row below Z2, the last visible zone.
                Assert.Equal(Element(f, "Z2").Location.Y + fRow, Element(f, "Z1").Location.Y, 1);
                // Columns run left to right: zones, distribution, generation, technic.
                Assert.True(Element(f, "Z2").Location.X < Element(f, "DC1").Location.X
                    && Element(f, "DC1").Location.X < Element(f, "GU1").Location.X
                    && Element(f, "GU1").Location.X < Element(f, "TC1").Location.X);
                // The renewables stand in the generator column itself, not in a column of their
                // own.
                Assert.Equal(Element(f, "GU1").Location.X, Element(f, "GU3").Location.X);
            }
        }

        [Fact]
        public void UpdateViewAsksTheHostForTheShownDetailViewOnly()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementGeneration(0, "V1", "GU1", "Boiler", "", false);
                TreeView oTree = f.Field<TreeView>("navigationTree");
                TreeNode oNode = oTree.Nodes.Find("Boiler", true)[0];

                // Selecting a tree node asks the host for that element's detail view at once.
                oTree.SelectedNode = oNode;
                Assert.Equal("DetailView(GU1, 3)", f.Host.Calls[f.Host.Calls.Count - 1]);
                f.Host.Calls.Clear();
                // Before the host has filled a detail view, an update sends nothing.
                f.Client.ClientUpdateView();
                Assert.Empty(f.Host.Calls);

                // The host answers DetailView by filling the detail view
                f.Client.ClientInitDetailView(1);
                f.Client.ClientEndInitDetailView();
                // Now the update asks again, exactly once, for the element still selected.
                f.Client.ClientUpdateView();
                Assert.Equal(new[] { "DetailView(GU1, 3)" }, f.Host.Calls);
            }
        }

        #endregion

        #region A15 Display modes, A16 access mode

        [Fact]
        public void DisplayModesSwitchBetweenTextNamesOnlyAndPictures()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                f.Client.ClientAddBMElementGeneration(0, "V1", "GU1", "Boiler", "", false);
                BMElement oZone = Element(f, "Z1");
                BMElement oGenerator = Element(f, "GU1");

                // Mode 1 shows additional text and no pictures on zones and generators alike.
                f.Client.ClientSetDisplayMode(1);
                Assert.True(oZone.DisplayAdditionalInfo && !oZone.DisplayGraphics && !oGenerator.DisplayGraphics);
                f.Client.ClientSetDisplayMode(2);
                // Mode 2 turns the additional text off, leaving names only.
                Assert.True(!oZone.DisplayAdditionalInfo && !oZone.DisplayGraphics && !oGenerator.DisplayAdditionalInfo);
                // Pictures on, the names-only setting is kept; unknown modes change nothing
                f.Client.ClientSetDisplayMode(3);
                Assert.True(!oZone.DisplayAdditionalInfo && oZone.DisplayGraphics && oGenerator.DisplayGraphics);
                // Mode 7 is not a known mode, so the state left by mode 3 must hold.
                f.Client.ClientSetDisplayMode(7);
                Assert.True(!oZone.DisplayAdditionalInfo && oZone.DisplayGraphics);
            }
        }

        [Fact]
        public void ViewModeSwitchesToolsOffAndHidesTheLibraryWhileEditModesBringThemBack()
        {
            using (PluginFixture f = new PluginFixture())
            {
                TabControl oTabs = f.Field<TabControl>("tabControl1");
                TabPage oLibrary = f.Field<TabPage>("tabPageObjectLibrary");
                NDrawingView oView = f.Field<NDrawingView>("view");
                ToolStripMenuItem oRVItem = f.Field<ToolStripMenuItem>("contextMenuAddGURVItem");
                ToolStripMenuItem oZoneItem = f.Field<ToolStripMenuItem>("contextMenuAddZoneItem");

                // Mode 2 takes the library tab away and blocks the canvas menu.
                f.Client.ClientSetMode(2);
                Assert.DoesNotContain(oLibrary, oTabs.TabPages.Cast<TabPage>());
                Assert.False(RightClickOpensMenu(f), "no tools in view mode");

                // Mode 5 brings both back, with the new-zone item offered and the RV item not.
                f.Client.ClientSetMode(5);
                Assert.Contains(oLibrary, oTabs.TabPages.Cast<TabPage>());
                Assert.True(RightClickOpensMenu(f));
                Assert.True(oZoneItem.Available && !oRVItem.Available);

                // In mode 1 the zone item is withdrawn as well.
                f.Client.ClientSetMode(1);
                Assert.True(!oZoneItem.Available && !oRVItem.Available);

                // Unknown values are the view mode
                f.Client.ClientSetMode(42);
                // Mode 42 must act like mode 2 and remove the library tab again.
                Assert.DoesNotContain(oLibrary, oTabs.TabPages.Cast<TabPage>());
            }
        }

        #endregion

        #region A17 Language, A18 skin

        [Fact]
        public void LanguageSwitchesMenusTabsTreeAndLibraryAndRefusesOthers()
        {
            using (PluginFixture f = new PluginFixture())
            {
                TabPage oLibrary = f.Field<TabPage>("tabPageObjectLibrary");
                ToolStripMenuItem oZoneItem = f.Field<ToolStripMenuItem>("contextMenuAddZoneItem");
                // The second child of the first root node, which by its text is the distribution
                // circuit branch.
                TreeNode oTreeDistribution = f.Field<TreeView>("navigationTree").Nodes[0].Nodes[1];
                NLibraryGroup oGroup = f.Field<NLibraryGroup>("m_oLibGrpDist");
                try
                {
                    // The fixture starts in German, so these texts are checked before any switch.
                    Assert.Equal("Objektbibliothek", oLibrary.Text);
                    Assert.Equal("Verteilkreise", oTreeDistribution.Text);

                    Assert.True(f.Client.ClientSetLanguage("en-US"));
                    Assert.Equal("Object Library", oLibrary.Text);
                    Assert.Equal("New zone", oZoneItem.Text);
                    Assert.Equal("Distribution circuits", oTreeDistribution.Text);
                    // The library group is renamed too, not only the tree and menus.
                    Assert.Equal("Distribution circuits", oGroup.Text);
                    // The two cold filters' labels stand above their own combos.
                    Assert.Equal(BMStaticMethods.GetLanguageString("filterDCCold"), f.Field<Control>("filterDCColdLabel").Text);
                    Assert.Equal(BMStaticMethods.GetLanguageString("filterGUCold"), f.Field<Control>("filterGUColdLabel").Text);

                    // A language the plug-in does not offer returns false and leaves the English
                    // texts in place.
                    Assert.False(f.Client.ClientSetLanguage("fr-FR"));
                    Assert.Equal("Object Library", oLibrary.Text);

                    Assert.True(f.Client.ClientSetLanguage("de-DE"));
                    Assert.Equal("Neue Zone", oZoneItem.Text);
                }
                finally
                {
                    // Restores German even when an assertion fails, so the next test again starts
                    // from the German texts.
                    f.Client.ClientSetLanguage("de-DE");
                }
            }
        }

        [Fact]
        public void SkinRecoloursTheContextMenus()
        {
            using (PluginFixture f = new PluginFixture())
            {
                // Each index gets its own colour: i = 0 gives (10, 100, 200) and i = 28 gives (38,
                // 156, 116). All values stay within 0 to 255, and no two indexes share a colour,
                // so a colour taken from the wrong parameter is caught.
                int[] aColors = new int[29];
                for (int i = 0; i < aColors.Length; i++)
                    aColors[i] = Color.FromArgb(255, 10 + i, 100 + 2 * i, 200 - 3 * i).ToArgb();
                // Image margin gradient begin and end (23rd and 24th) give the middle by averaging
                aColors[22] = Color.FromArgb(255, 0x20, 0x40, 0x60).ToArgb();
                // The expected middle is the channel average: (0x20 + 0x60) / 2 = 0x40, (0x40 +
                // 0x80) / 2 = 0x60 and (0x60 + 0xA0) / 2 = 0x80.
                aColors[23] = Color.FromArgb(255, 0x60, 0x80, 0xA0).ToArgb();

                f.Client.ClientSetUISkin(aColors[0], aColors[1], aColors[2], aColors[3], aColors[4], aColors[5], aColors[6],
                    aColors[7], aColors[8], aColors[9], aColors[10], aColors[11], aColors[12], aColors[13], aColors[14],
                    aColors[15], aColors[16], aColors[17], aColors[18], aColors[19], aColors[20], aColors[21], aColors[22],
                    aColors[23], aColors[24], aColors[25], aColors[26], aColors[27], aColors[28]);

                // All six context menus are checked, so a menu left on its old renderer fails.
                foreach (string strMenu in new[] { "contextMenuGeneral", "contextMenuConnection", "contextMenuElement",
                    "contextMenuMultiSelection", "contextMenuLibrary", "contextMenuTree" })
                {
                    // The renderer is cast to the professional renderer, whose colour table holds
                    // the skin's colours.
                    ProfessionalColorTable oTable = (f.Field<ContextMenuStrip>(strMenu).Renderer as ToolStripProfessionalRenderer).ColorTable;
                    // MenuItemSelected comes from the fourth parameter and the drop-down
                    // background from the twenty-sixth.
                    Assert.Equal(aColors[3], oTable.MenuItemSelected.ToArgb());
                    Assert.Equal(aColors[25], oTable.ToolStripDropDownBackground.ToArgb());
                    Assert.Equal(Color.FromArgb(255, 0x40, 0x60, 0x80).ToArgb(), oTable.ImageMarginGradientMiddle.ToArgb());
                    // Each colour comes from its own parameter, not from a neighbour's.
                    Assert.Equal(aColors[24], oTable.MenuBorder.ToArgb());
                    Assert.Equal(aColors[14], oTable.ButtonPressedGradientBegin.ToArgb());
                }
            }
        }

        #endregion
    }
}
