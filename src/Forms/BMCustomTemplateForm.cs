using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Nevron.Diagram;
using Nevron.Diagram.Extensions;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;

namespace BuildingModeller.Forms
{
	/// <summary>
	/// Modal dialog asking for the name and description of a new custom template. OK raises
	/// customTemplateFormClosed with both texts and a preview picture; Cancel and the title bar
	/// close it without raising anything.
	/// </summary>
	public class BMCustomTemplateForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Raised on OK with the texts as entered and the preview picture.
		/// </summary>
		public delegate void CustomTemplateFormClosed(string strName, string strDescription, System.Drawing.Image oImg);
		public event CustomTemplateFormClosed customTemplateFormClosed;

		/// <summary>
		/// Size of the preview; the longer side matches the largest template picture of the
		/// library (100 px).
		/// </summary>
		private const int m_iPreviewWidth = 100;
		private const int m_iPreviewHeight = 75;

		private System.ComponentModel.IContainer components;
		private PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl lName;
		private DevExpress.XtraEditors.LabelControl lDescription;
		private TextBox tbName;
		private TextBox tbDescription;
		private Button btOK;
		private Button btCancel;

		protected override void Dispose( bool disposing ) 
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			this.panelControl1 = new PanelControl();
			this.lName = new DevExpress.XtraEditors.LabelControl();
			this.lDescription = new DevExpress.XtraEditors.LabelControl();
			this.tbName = new TextBox();
			this.tbDescription = new TextBox();
			this.btOK = new Button();
			this.btCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(254)), ((System.Byte)(254)));
			this.panelControl1.Appearance.Options.UseBackColor = true;
			this.panelControl1.Controls.Add(this.lName);
			this.panelControl1.Controls.Add(this.tbName);
			this.panelControl1.Controls.Add(this.lDescription);
			this.panelControl1.Controls.Add(this.tbDescription);
			this.panelControl1.Controls.Add(this.btOK);
			this.panelControl1.Controls.Add(this.btCancel);
			this.panelControl1.Location = new System.Drawing.Point(3, 3);
			this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(402, 138);
			this.panelControl1.TabIndex = 0;
			// 
			// lName
			// 
			this.lName.Location = new System.Drawing.Point(6, 9);
			this.lName.Name = "lName";
			this.lName.Size = new System.Drawing.Size(80, 13);
			this.lName.TabIndex = 4;
			this.lName.Text = "Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(92, 6);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(302, 20);
			this.tbName.TabIndex = 0;
			// 
			// lDescription
			// 
			this.lDescription.Location = new System.Drawing.Point(6, 35);
			this.lDescription.Name = "lDescription";
			this.lDescription.Size = new System.Drawing.Size(80, 13);
			this.lDescription.TabIndex = 5;
			this.lDescription.Text = "Beschreibung";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(92, 32);
			this.tbDescription.Multiline = true;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbDescription.Size = new System.Drawing.Size(302, 72);
			this.tbDescription.TabIndex = 1;
			// 
			// btOK
			// 
			this.btOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btOK.Location = new System.Drawing.Point(252, 111);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(68, 21);
			this.btOK.TabIndex = 2;
			this.btOK.Text = "OK";
			this.btOK.UseVisualStyleBackColor = true;
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.Location = new System.Drawing.Point(326, 111);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(68, 21);
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = "Abbrechen";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// BMCustomTemplateForm
			// 
			this.AcceptButton = this.btOK;
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(254)), ((System.Byte)(254)));
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(408, 144);
			this.Controls.Add(this.panelControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BMCustomTemplateForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Building Modeller";
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The labels keep their German designer texts, since the language resources have no keys
		/// for them; the buttons are translated.
		/// </summary>
		public BMCustomTemplateForm()
		{
			InitializeComponent();

			this.btOK.Text = BMStaticMethods.GetLanguageString("btOK");
			this.btCancel.Text = BMStaticMethods.GetLanguageString("btCancel");
		}

		/// <summary>
		/// The preview shows the selected elements as they are drawn: copies of them are moved to
		/// the origin of a document of their own and rendered, scaled into the preview size. The
		/// dialog is shown by the plug-in whose drawing holds the selection, so that drawing is
		/// looked up under the owner.
		/// </summary>
		private System.Drawing.Image CreatePreview()
		{
			Bitmap oBmp = new Bitmap(m_iPreviewWidth, m_iPreviewHeight);
			Graphics g = Graphics.FromImage(oBmp);
			g.Clear(Color.White);

			NDrawingView oView = this.Owner == null ? null : FindSelectionView(this.Owner);
			if (oView != null)
			{
				NDrawingDocument oDocument = new NDrawingDocument();
				ArrayList oCopies = new ArrayList();
				float fLeft = float.MaxValue;
				float fTop = float.MaxValue;
				foreach (BMElement oElement in oView.Selection.Nodes.Filter(BMFilters.FilterBMElement))
				{
					oCopies.Add(oElement.Clone());
					fLeft = Math.Min(fLeft, oElement.Location.X);
					fTop = Math.Min(fTop, oElement.Location.Y);
				}
				foreach (BMElement oCopy in oCopies)
				{
					oDocument.ActiveLayer.AddChild(oCopy);
					oCopy.Location = new NPointF(oCopy.Location.X - fLeft, oCopy.Location.Y - fTop);
				}
				Bitmap oShot = new NImageExporter(oDocument).RenderToBitmap();
				// Scaled to fit, keeping the aspect ratio.
				float fScale = Math.Min((float)m_iPreviewWidth / oShot.Width, (float)m_iPreviewHeight / oShot.Height);
				g.DrawImage(oShot, (m_iPreviewWidth - oShot.Width * fScale) / 2, (m_iPreviewHeight - oShot.Height * fScale) / 2, oShot.Width * fScale, oShot.Height * fScale);
				oShot.Dispose();
			}
			g.DrawRectangle(Pens.Gray, 0, 0, m_iPreviewWidth - 1, m_iPreviewHeight - 1);

			g.Dispose();
			return oBmp;
		}

		/// <summary>
		/// Depth first search for a drawing view that has a selection.
		/// </summary>
		private static NDrawingView FindSelectionView(Control oParent)
		{
			NDrawingView oView = oParent as NDrawingView;
			if (oView != null && oView.Selection.NodesCount > 0)
				return oView;
			foreach (Control oChild in oParent.Controls)
			{
				oView = FindSelectionView(oChild);
				if (oView != null)
					return oView;
			}
			return null;
		}

		private void btOK_Click(object sender, System.EventArgs e)
		{
			if (customTemplateFormClosed != null)
			{
				customTemplateFormClosed(this.tbName.Text, this.tbDescription.Text, CreatePreview());
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
	}
}
