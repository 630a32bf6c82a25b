/*
 * Shows a print preview of the diagrams of a BMVariant and lets the user change how they are laid
 * out on paper before printing. The constructor gets a Nevron print manager, asks it for a print
 * document and gives that document to a WinForms PrintPreviewControl. Each time the preview
 * renders, the document's print events count the pages into iPages, and that count caps the
 * starting-page spinner and sizes the "all pages" grid. Layout options change the print manager
 * and then call InvalidatePreview, which renders again and so counts the pages again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

using BuildingModeller.Forms;

using Nevron.Diagram;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.Extensions;

namespace BuildingModeller
{
	/// <summary>
	/// The form owns one print manager and the document it created, and reads the page count back
	/// from that document's print events.
	/// </summary>
	public class PrintPreview : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Page count of the last render, kept by the three document event handlers; it stays 0
		/// until the first render has ended.
		/// </summary>
		int iPages;
		#region >> classmembers

		// Private Data Members
		private System.Windows.Forms.PrintPreviewControl printPreviewControl;
		/// <summary>
		/// Document created by m_oPrintManager; the preview control renders it, and its events keep
		/// iPages up to date.
		/// </summary>
		private Nevron.Diagram.Extensions.NPrintDocument m_oDoc;
		private DevExpress.XtraEditors.GroupControl previewGroupControl;
		private DevExpress.XtraEditors.ComboBoxEdit displayComboBox;
		private DevExpress.XtraEditors.LabelControl zoomLabel;
		private DevExpress.XtraEditors.LabelControl startingPageLabel;
		private DevExpress.XtraEditors.LabelControl displayLabel;
		private DevExpress.XtraEditors.GroupControl layoutGroupControl;
		private DevExpress.XtraEditors.SimpleButton setupPageButton;
		private DevExpress.XtraEditors.SimpleButton setupGraphicsButton;
		private DevExpress.XtraEditors.SimpleButton printButton;
		private DevExpress.XtraEditors.ComboBoxEdit zoomComboBox;
		private DevExpress.XtraEditors.SimpleButton closeButton;
		private DevExpress.XtraEditors.SpinEdit startingPageSpinEdit;
		private DevExpress.XtraEditors.CheckEdit printOnOnePageCheckEdit;
		private DevExpress.XtraEditors.ComboBoxEdit singlePageLayoutComboBox;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		/// <summary>
		/// Holds the variant and the layout settings that the document reads each time it renders.
		/// </summary>
		private Nevron.Diagram.Extensions.NPrintManager m_oPrintManager;

		// Component Designer Container
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region >> Constructors

		public PrintPreview(BMVariant oVariant)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Create a print manager
			m_oPrintManager = new Nevron.Diagram.Extensions.NPrintManager(oVariant);

            // Specify in all diagrams should be layout in one page
			m_oPrintManager.SinglePageLayout = Nevron.Diagram.CanvasLayout.Zoom;

			// Now create print document
			m_oDoc = m_oPrintManager.CreatePrintDocument();

            // The handlers are attached before the document is given to the preview control, so
            // they are in place for the first render.
            m_oDoc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.Document_BeginPrint);
			m_oDoc.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.Document_EndPrint);
			m_oDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.Document_PrintPage);

			//
			// Show the print preview
			//
			printPreviewControl.Document = m_oDoc;
		}

		private void Document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Raised once per page rendered, so after a run the count equals the number of pages.
			iPages = iPages + 1;
		}

		private void Document_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// The spinner's designer maximum is 1, so pages past the first can only be chosen once
			// a render has ended.
			this.startingPageSpinEdit.Properties.MaxValue = iPages;
		}

		private void Document_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Resets the count so pages from earlier renders are not added again.
			iPages = 0;
		}

		public NPrintDocument Document
		{
			get
			{
				// With "as", this returns null if the control holds a document of any other type.
				return printPreviewControl.Document as NPrintDocument;
			}
		}


        #endregion

		#region >> eventhandling

		/// <summary>
		/// Sets the preview grid; indexes 0 to 4 give 1, 2, 3, 4 and 6 pages, and index 5 fits the
		/// grid to iPages from the last render.
		/// </summary>
		private void displayComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (displayComboBox.SelectedIndex)
			{
				case 0:
					printPreviewControl.Columns = 1;
					printPreviewControl.Rows    = 1;
					break;
				case 1:
					printPreviewControl.Columns = 2;
					printPreviewControl.Rows    = 1;
					break;
				case 2:
					printPreviewControl.Columns = 3;
					printPreviewControl.Rows    = 1;
					break;
				case 3:
					printPreviewControl.Columns = 2;
					printPreviewControl.Rows    = 2;
					break;
				case 4:
					printPreviewControl.Columns = 3;
					printPreviewControl.Rows    = 2;
					break;
				case 5:
					//
					// Choose the page arrangement from the number of printed pages
					//
					switch (iPages)
					{
						// Before any render has ended, iPages is 0 and the grid is one page.
						case 0:
						case 1:
							printPreviewControl.Columns = 1;
							printPreviewControl.Rows    = 1;
							break;
						case 2:
							printPreviewControl.Columns = 2;
							printPreviewControl.Rows    = 1;
							break;
						case 3:
							printPreviewControl.Columns = 3;
							printPreviewControl.Rows    = 1;
							break;
						case 4:
							printPreviewControl.Columns = 2;
							printPreviewControl.Rows    = 2;
							break;
						case 5:
							printPreviewControl.Columns = 3;
							printPreviewControl.Rows    = 2;
							break;
						// Six pages fit the same 3 by 2 grid as five.
						case 6:
							printPreviewControl.Columns = 3;
							printPreviewControl.Rows    = 2;
							break;
						// Above six pages, four columns are used and the rows are rounded up; 9
						// pages give 9 / 4 = 2 rows with remainder 1, so 3 rows.
						default:
							printPreviewControl.Columns = 4;
							int rows = iPages / 4;
							if (iPages % 4 > 0)
							{
								rows ++;
							}
							printPreviewControl.Rows = rows;
							break;
					}
					break;
			}
		}

		private void startingPageSpinEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			// The spinner counts from 1 while StartPage counts from 0, so a value of 3 shows page
			// index 2 first.
			this.printPreviewControl.StartPage = (int)this.startingPageSpinEdit.Value - 1;
		}

		private void zoomComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(this.zoomComboBox.SelectedIndex)
			{
				case 0:
					// Index 0 lets the control fit the pages to its size; setting Zoom in the
					// other cases turns AutoZoom off again.
					this.printPreviewControl.AutoZoom = true;
					break;
				case 1:
					// Zoom is a factor, so index 1 ("25") gives 0.25, that is 25 percent.
					this.printPreviewControl.Zoom = 0.25;
					break;
				case 2:
					this.printPreviewControl.Zoom = 0.50;
					break;
				case 3:
					this.printPreviewControl.Zoom = 0.75;
					break;
				case 4:
					this.printPreviewControl.Zoom = 1.00;
					break;
				case 5:
					this.printPreviewControl.Zoom = 1.50;
					break;
				case 6:
					this.printPreviewControl.Zoom = 2.00;
					break;
				case 7:
					this.printPreviewControl.Zoom = 5.00;
					break;
			}
		}

		/// <summary>
		/// Checking the box also forces the Zoom layout, replacing whatever the layout combo had
		/// set; unchecking leaves the layout unchanged.
		/// </summary>
		private void printOnOnePageCheckEdit_CheckedChanged(object sender, System.EventArgs e)
		{
			if (printOnOnePageCheckEdit.Checked)
			{
				// Print all diagrams on a single page
				m_oPrintManager.PrintOnSinglePage = true;
                // Specify in all diagrams should be layout in one page
                m_oPrintManager.SinglePageLayout = Nevron.Diagram.CanvasLayout.Zoom;
			}
			else
			{
                // Print diagrams on single pages
                m_oPrintManager.PrintOnSinglePage = false;
			}
            // Renders the preview again so the new setting is shown, which also recounts iPages.
            this.printPreviewControl.InvalidatePreview();
		}

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void singlePageLayoutComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The indexes follow the order of the combo's items, mapping each to one CanvasLayout
			// value.
			switch (this.singlePageLayoutComboBox.SelectedIndex)
			{
				case 0:
					//Normal
					m_oPrintManager.SinglePageLayout = Nevron.Diagram.CanvasLayout.Normal;
					break;
				case 1:
					//Zoom
					m_oPrintManager.SinglePageLayout = Nevron.Diagram.CanvasLayout.Zoom;
					break;
				case 2:
					//Stretch
					m_oPrintManager.SinglePageLayout = Nevron.Diagram.CanvasLayout.Stretch;
					break;
				case 3:
					//Stretch Wide
					m_oPrintManager.SinglePageLayout = Nevron.Diagram.CanvasLayout.StretchWide;
					break;
				case 4:
					//Stretch Tall
					m_oPrintManager.SinglePageLayout = Nevron.Diagram.CanvasLayout.StretchTall;
					break;
			}
			// Without this the preview would keep showing pages laid out with the old setting.
			printPreviewControl.InvalidatePreview();
		}

		private void setupPageButton_Click(object sender, System.EventArgs e)
		{
			m_oPrintManager.ShowPageSetup();
		}

		private void setupGraphicsButton_Click(object sender, System.EventArgs e)
		{
			BMMessageBox.Show("Building Modeller", "Error!", "Not yet implemented!", MessageBoxButtons.OK);
		}

		private void printButton_Click(object sender, System.EventArgs e)
		{
			m_oPrintManager.Print();
		}
		#endregion

		#region >> Dispose

		/// <summary>
		/// Disposes the designer's component container when disposing is true, then lets the base
		/// form release its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.previewGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.startingPageSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.zoomComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.displayComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.zoomLabel = new DevExpress.XtraEditors.LabelControl();
            this.startingPageLabel = new DevExpress.XtraEditors.LabelControl();
            this.displayLabel = new DevExpress.XtraEditors.LabelControl();
            this.layoutGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.singlePageLayoutComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.printOnOnePageCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.setupPageButton = new DevExpress.XtraEditors.SimpleButton();
            this.setupGraphicsButton = new DevExpress.XtraEditors.SimpleButton();
            this.printButton = new DevExpress.XtraEditors.SimpleButton();
            this.closeButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.previewGroupControl)).BeginInit();
            this.previewGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startingPageSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.displayComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupControl)).BeginInit();
            this.layoutGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.singlePageLayoutComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printOnOnePageCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.printPreviewControl.Location = new System.Drawing.Point(190, 2);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new System.Drawing.Size(500, 433);
            this.printPreviewControl.TabIndex = 0;
            // 
            // previewGroupControl
            // 
            this.previewGroupControl.Controls.Add(this.startingPageSpinEdit);
            this.previewGroupControl.Controls.Add(this.zoomComboBox);
            this.previewGroupControl.Controls.Add(this.displayComboBox);
            this.previewGroupControl.Controls.Add(this.zoomLabel);
            this.previewGroupControl.Controls.Add(this.startingPageLabel);
            this.previewGroupControl.Controls.Add(this.displayLabel);
            this.previewGroupControl.Location = new System.Drawing.Point(3, 2);
            this.previewGroupControl.Name = "previewGroupControl";
            this.previewGroupControl.Size = new System.Drawing.Size(181, 100);
            this.previewGroupControl.TabIndex = 7;
            this.previewGroupControl.Text = "Vorschau";
            // 
            // startingPageSpinEdit
            // 
            this.startingPageSpinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.startingPageSpinEdit.Location = new System.Drawing.Point(62, 49);
            this.startingPageSpinEdit.Name = "startingPageSpinEdit";
            this.startingPageSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.startingPageSpinEdit.Properties.IsFloatValue = false;
            this.startingPageSpinEdit.Properties.Mask.EditMask = "N00";
            this.startingPageSpinEdit.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.startingPageSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.startingPageSpinEdit.Properties.ValidateOnEnterKey = true;
            this.startingPageSpinEdit.Size = new System.Drawing.Size(114, 20);
            this.startingPageSpinEdit.TabIndex = 1;
            this.startingPageSpinEdit.EditValueChanged += new System.EventHandler(this.startingPageSpinEdit_EditValueChanged);
            // 
            // zoomComboBox
            // 
            this.zoomComboBox.EditValue = "Automatisch";
            this.zoomComboBox.Location = new System.Drawing.Point(62, 75);
            this.zoomComboBox.Name = "zoomComboBox";
            this.zoomComboBox.Properties.Appearance.Options.UseTextOptions = true;
            this.zoomComboBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.zoomComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.zoomComboBox.Properties.Items.AddRange(new object[] {
            "Automatisch",
            "25",
            "50",
            "75",
            "100",
            "150",
            "200",
            "500"});
            this.zoomComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.zoomComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.zoomComboBox.Size = new System.Drawing.Size(114, 20);
            this.zoomComboBox.TabIndex = 2;
            this.zoomComboBox.SelectedIndexChanged += new System.EventHandler(this.zoomComboBox_SelectedIndexChanged);
            // 
            // displayComboBox
            // 
            this.displayComboBox.EditValue = "1 Seite";
            this.displayComboBox.Location = new System.Drawing.Point(62, 23);
            this.displayComboBox.Name = "displayComboBox";
            this.displayComboBox.Properties.Appearance.Options.UseTextOptions = true;
            this.displayComboBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.displayComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.displayComboBox.Properties.Items.AddRange(new object[] {
            "1 Seite",
            "2 Seiten",
            "3 Seiten",
            "4 Seiten",
            "6 Seiten",
            "Alle Seiten"});
            this.displayComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.displayComboBox.Size = new System.Drawing.Size(114, 20);
            this.displayComboBox.TabIndex = 0;
            this.displayComboBox.SelectedIndexChanged += new System.EventHandler(this.displayComboBox_SelectedIndexChanged);
            // 
            // zoomLabel
            // 
            this.zoomLabel.Location = new System.Drawing.Point(9, 78);
            this.zoomLabel.Name = "zoomLabel";
            this.zoomLabel.Size = new System.Drawing.Size(26, 13);
            this.zoomLabel.TabIndex = 2;
            this.zoomLabel.Text = "Zoom";
            // 
            // startingPageLabel
            // 
            this.startingPageLabel.Location = new System.Drawing.Point(9, 52);
            this.startingPageLabel.Name = "startingPageLabel";
            this.startingPageLabel.Size = new System.Drawing.Size(47, 13);
            this.startingPageLabel.TabIndex = 1;
            this.startingPageLabel.Text = "Startseite";
            // 
            // displayLabel
            // 
            this.displayLabel.Location = new System.Drawing.Point(9, 26);
            this.displayLabel.Name = "displayLabel";
            this.displayLabel.Size = new System.Drawing.Size(38, 13);
            this.displayLabel.TabIndex = 0;
            this.displayLabel.Text = "Anzeige";
            // 
            // layoutGroupControl
            // 
            this.layoutGroupControl.Controls.Add(this.singlePageLayoutComboBox);
            this.layoutGroupControl.Controls.Add(this.labelControl1);
            this.layoutGroupControl.Controls.Add(this.printOnOnePageCheckEdit);
            this.layoutGroupControl.Location = new System.Drawing.Point(3, 108);
            this.layoutGroupControl.Name = "layoutGroupControl";
            this.layoutGroupControl.Size = new System.Drawing.Size(181, 93);
            this.layoutGroupControl.TabIndex = 8;
            this.layoutGroupControl.Text = "Layout";
            // 
            // singlePageLayoutComboBox
            // 
            this.singlePageLayoutComboBox.EditValue = "Normal";
            this.singlePageLayoutComboBox.Location = new System.Drawing.Point(62, 68);
            this.singlePageLayoutComboBox.Name = "singlePageLayoutComboBox";
            this.singlePageLayoutComboBox.Properties.Appearance.Options.UseTextOptions = true;
            this.singlePageLayoutComboBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.singlePageLayoutComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.singlePageLayoutComboBox.Properties.Items.AddRange(new object[] {
            "Normal",
            "Größe anpassen",
            "Strecken",
            "Strecken (Breite)",
            "Strecken (Höhe)"});
            this.singlePageLayoutComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.singlePageLayoutComboBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.singlePageLayoutComboBox.Size = new System.Drawing.Size(114, 20);
            this.singlePageLayoutComboBox.TabIndex = 4;
            this.singlePageLayoutComboBox.SelectedIndexChanged += new System.EventHandler(this.singlePageLayoutComboBox_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 49);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(97, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Einzelseiten-Layout:";
            // 
            // printOnOnePageCheckEdit
            // 
            this.printOnOnePageCheckEdit.Location = new System.Drawing.Point(6, 24);
            this.printOnOnePageCheckEdit.Name = "printOnOnePageCheckEdit";
            this.printOnOnePageCheckEdit.Properties.Caption = "Alles auf eine Seite drucken";
            this.printOnOnePageCheckEdit.Size = new System.Drawing.Size(170, 19);
            this.printOnOnePageCheckEdit.TabIndex = 3;
            this.printOnOnePageCheckEdit.CheckedChanged += new System.EventHandler(this.printOnOnePageCheckEdit_CheckedChanged);
            // 
            // setupPageButton
            // 
            this.setupPageButton.Location = new System.Drawing.Point(3, 207);
            this.setupPageButton.Name = "setupPageButton";
            this.setupPageButton.Size = new System.Drawing.Size(181, 23);
            this.setupPageButton.TabIndex = 5;
            this.setupPageButton.Text = "Seite einrichten";
            this.setupPageButton.Click += new System.EventHandler(this.setupPageButton_Click);
            // 
            // setupGraphicsButton
            // 
            this.setupGraphicsButton.Location = new System.Drawing.Point(3, 265);
            this.setupGraphicsButton.Name = "setupGraphicsButton";
            this.setupGraphicsButton.Size = new System.Drawing.Size(181, 23);
            this.setupGraphicsButton.TabIndex = 6;
            this.setupGraphicsButton.Text = "Grafik-Einstellungen";
            this.setupGraphicsButton.Visible = false;
            this.setupGraphicsButton.Click += new System.EventHandler(this.setupGraphicsButton_Click);
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(3, 236);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(181, 23);
            this.printButton.TabIndex = 7;
            this.printButton.Text = "Drucken";
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(509, 441);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(181, 23);
            this.closeButton.TabIndex = 8;
            this.closeButton.Text = "Schliessen";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // PrintPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(692, 466);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.setupGraphicsButton);
            this.Controls.Add(this.setupPageButton);
            this.Controls.Add(this.layoutGroupControl);
            this.Controls.Add(this.previewGroupControl);
            this.Controls.Add(this.printPreviewControl);
            this.MinimumSize = new System.Drawing.Size(700, 324);
            this.Name = "PrintPreview";
            this.Text = "Druckvorschau";
            ((System.ComponentModel.ISupportInitialize)(this.previewGroupControl)).EndInit();
            this.previewGroupControl.ResumeLayout(false);
            this.previewGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.startingPageSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.displayComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupControl)).EndInit();
            this.layoutGroupControl.ResumeLayout(false);
            this.layoutGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.singlePageLayoutComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printOnOnePageCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


    }
}
