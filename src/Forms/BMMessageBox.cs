/*
 * Shows a modal message with a bold header, a wrapping text and up to three buttons, and returns a
 * DialogResult as MessageBox does. The static Show builds a fresh instance, measures both texts to
 * place the text under the header and size the form to fit, then sets up the buttons for the
 * requested MessageBoxButtons. Each button's click handler copies that button's mapped result into
 * m_enumDr and closes the form. Show returns m_enumDr once ShowDialog ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace BuildingModeller.Forms
{
	public class BMMessageBox : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.IContainer components;
		private PanelControl panelControl1;
		private Button btCancel;
		private Button btNo;
		private Button btYes;
		private DevExpress.XtraEditors.LabelControl lHeader;
		private DevExpress.XtraEditors.LabelControl lText;
		/// <summary>
		/// Result returned by Show; Show first sets it to the value for closing without a button,
		/// and a click handler overwrites it.
		/// </summary>
		private System.Windows.Forms.DialogResult m_enumDr;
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
			this.lText = new DevExpress.XtraEditors.LabelControl();
			this.lHeader = new DevExpress.XtraEditors.LabelControl();
			this.btCancel = new Button();
			this.btNo = new Button();
			this.btYes = new Button();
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
			this.panelControl1.Controls.Add(this.lText);
			this.panelControl1.Controls.Add(this.lHeader);
			this.panelControl1.Controls.Add(this.btCancel);
			this.panelControl1.Controls.Add(this.btNo);
			this.panelControl1.Controls.Add(this.btYes);
			this.panelControl1.Location = new System.Drawing.Point(3, 3);
			this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(502, 78);
			this.panelControl1.TabIndex = 0;
			// 
			// lText
			// 
			this.lText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lText.Location = new System.Drawing.Point(6, 31);
			this.lText.Name = "lText";
			this.lText.Size = new System.Drawing.Size(488, 13);
			this.lText.TabIndex = 4;
			this.lText.Text = "labelControl2";
			// 
			// lHeader
			// 
			this.lHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lHeader.Appearance.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(83)), ((System.Byte)(196)));
			this.lHeader.Appearance.Options.UseFont = true;
			this.lHeader.Appearance.Options.UseForeColor = true;
			this.lHeader.Appearance.Options.UseTextOptions = true;
			this.lHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lHeader.AutoSizeMode = LabelAutoSizeMode.Vertical;
			this.lHeader.Location = new System.Drawing.Point(6, 6);
			this.lHeader.Name = "lHeader";
			this.lHeader.Size = new System.Drawing.Size(488, 18);
			this.lHeader.TabIndex = 3;
			this.lHeader.Text = "Es sind Änderungen";
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.Location = new System.Drawing.Point(428, 51);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(68, 21);
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Abbrechen";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btNo
			// 
			this.btNo.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btNo.Location = new System.Drawing.Point(296, 51);
			this.btNo.Name = "btNo";
			this.btNo.Size = new System.Drawing.Size(60, 21);
			this.btNo.TabIndex = 1;
			this.btNo.Text = "Nein";
			this.btNo.UseVisualStyleBackColor = true;
			this.btNo.Click += new System.EventHandler(this.btNo_Click);
			// 
			// btYes
			// 
			this.btYes.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btYes.Location = new System.Drawing.Point(362, 51);
			this.btYes.Name = "btYes";
			this.btYes.Size = new System.Drawing.Size(60, 21);
			this.btYes.TabIndex = 0;
			this.btYes.Text = "Ja";
			this.btYes.UseVisualStyleBackColor = true;
			this.btYes.Click += new System.EventHandler(this.btYes_Click);
			// 
			// BMMessageBox
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(254)), ((System.Byte)(254)));
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(506, 84);
			this.Controls.Add(this.panelControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(514, 5000);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(514, 0);
			this.Name = "BMMessageBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Building Modeller";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Result each button reports; Show overwrites these per button set, so btYes also serves
		/// as the OK button.
		/// </summary>
		private System.Windows.Forms.DialogResult m_enumDr_btYes = System.Windows.Forms.DialogResult.Yes;
		private System.Windows.Forms.DialogResult m_enumDr_btNo = System.Windows.Forms.DialogResult.No;
		private System.Windows.Forms.DialogResult m_enumDr_btCancel = System.Windows.Forms.DialogResult.Cancel;

		public BMMessageBox()
		{
			InitializeComponent();
		}

		static public System.Windows.Forms.DialogResult Show(string strCaption, string strHeader, string strText,
			                                                 System.Windows.Forms.MessageBoxButtons enumMBButtons)
		{
			BMMessageBox pMessageBox = new BMMessageBox();

			pMessageBox.lHeader.Text = strHeader;
			pMessageBox.lText.Text   = strText;

			System.Drawing.Graphics g;
			g = pMessageBox.CreateGraphics();
			
			SizeF szTextSize;
			// Measuring against the label width makes the height include line wrapping; the text
			// goes 7 pixels below the header's measured height. With the header at Y 6 measuring
			// 18, the text lands at Y 31.
			szTextSize = g.MeasureString(pMessageBox.lHeader.Text, pMessageBox.lHeader.Font, pMessageBox.lHeader.Width);

			pMessageBox.lText.Location = new Point(pMessageBox.lText.Location.X, 
				pMessageBox.lHeader.Location.Y + Convert.ToInt32(szTextSize.Height) + 7);

			szTextSize = g.MeasureString(pMessageBox.lText.Text, pMessageBox.lText.Font, pMessageBox.lText.Width);
			g.Dispose();

			switch(enumMBButtons)
			{
				case System.Windows.Forms.MessageBoxButtons.OK:
				{
					// Each supported case first sets the result for closing without a button: OK
					// here, Cancel for OKCancel, No for YesNo, Cancel for YesNoCancel.
					pMessageBox.m_enumDr = System.Windows.Forms.DialogResult.OK;

					pMessageBox.btCancel.Visible = false;
					pMessageBox.btNo.Visible	 = false;

					pMessageBox.m_enumDr_btYes	 = System.Windows.Forms.DialogResult.OK;
					pMessageBox.btYes.Text		 = BMStaticMethods.GetLanguageString("btOK");
					// Buttons are placed from the panel's right edge; with the 502-pixel panel the
					// lone OK button sits at X 436.
					pMessageBox.btYes.Location   = new Point(pMessageBox.panelControl1.Width - 66,  pMessageBox.btYes.Location.Y);
					break;
				}
				case System.Windows.Forms.MessageBoxButtons.OKCancel:
				{
					pMessageBox.m_enumDr = System.Windows.Forms.DialogResult.Cancel;

					pMessageBox.btNo.Visible	 = false;

					pMessageBox.m_enumDr_btYes	 = System.Windows.Forms.DialogResult.OK;
					pMessageBox.m_enumDr_btCancel	 = System.Windows.Forms.DialogResult.Cancel;
					pMessageBox.btYes.Text		 = BMStaticMethods.GetLanguageString("btOK");
					pMessageBox.btCancel.Text	 = BMStaticMethods.GetLanguageString("btCancel");
					pMessageBox.btYes.Location   = new Point(pMessageBox.panelControl1.Width - 140, pMessageBox.btYes.Location.Y);
					pMessageBox.btCancel.Location= new Point(pMessageBox.panelControl1.Width - 74, pMessageBox.btCancel.Location.Y);

					break;
				}
				// These two button sets, and any value not listed, throw instead of showing the
				// form.
				case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
				{
					throw new System.Exception ( "Not yet implemented!" );
				}
				case System.Windows.Forms.MessageBoxButtons.RetryCancel:
				{ 
					throw new System.Exception ( "Not yet implemented!" );
				}
				case System.Windows.Forms.MessageBoxButtons.YesNo:
				{
					pMessageBox.m_enumDr = System.Windows.Forms.DialogResult.No;

					pMessageBox.btCancel.Visible = false;
					
					pMessageBox.m_enumDr_btYes	 = System.Windows.Forms.DialogResult.Yes;
					pMessageBox.m_enumDr_btNo	 = System.Windows.Forms.DialogResult.No;
					pMessageBox.btYes.Text		 = BMStaticMethods.GetLanguageString("btYes");
					pMessageBox.btNo.Text		 = BMStaticMethods.GetLanguageString("btNo");
					pMessageBox.btYes.Location   = new Point(pMessageBox.panelControl1.Width - 132, pMessageBox.btYes.Location.Y);
					pMessageBox.btNo.Location	 = new Point(pMessageBox.panelControl1.Width - 66, pMessageBox.btNo.Location.Y);

					break;
				}
				case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
				{
					pMessageBox.m_enumDr = System.Windows.Forms.DialogResult.Cancel;
					
					pMessageBox.m_enumDr_btYes	 = System.Windows.Forms.DialogResult.Yes;
					pMessageBox.m_enumDr_btNo	 = System.Windows.Forms.DialogResult.No;
					pMessageBox.m_enumDr_btCancel= System.Windows.Forms.DialogResult.Cancel;
					pMessageBox.btYes.Text		 = BMStaticMethods.GetLanguageString("btYes");
					pMessageBox.btCancel.Text	 = BMStaticMethods.GetLanguageString("btCancel");
					pMessageBox.btNo.Text		 = BMStaticMethods.GetLanguageString("btNo");
					// With the 502-pixel panel, Yes, No and Cancel sit left to right at X 297, 363
					// and 429.
					pMessageBox.btYes.Location   = new Point(pMessageBox.panelControl1.Width - 205, pMessageBox.btYes.Location.Y);
					pMessageBox.btCancel.Location= new Point(pMessageBox.panelControl1.Width - 73, pMessageBox.btCancel.Location.Y);
					pMessageBox.btNo.Location    = new Point(pMessageBox.panelControl1.Width - 139, pMessageBox.btNo.Location.Y);

					break;
				}
				default:
				{
					throw new System.Exception("BMBMMessageBox.Show : Unknown button type!");
				}
			}

			// Height is the text's Y plus its measured height plus 74; equal minimum and maximum
			// sizes then fix the form at that size. Example: text at Y 31 measuring 13 gives 118.
			pMessageBox.Size = new Size(pMessageBox.Width, pMessageBox.lText.Location.Y + Convert.ToInt32(szTextSize.Height) + 74);
			pMessageBox.MaximumSize = new Size(pMessageBox.Size.Width, pMessageBox.Size.Height);
			pMessageBox.MinimumSize = new Size(pMessageBox.Size.Width, pMessageBox.Size.Height);

			pMessageBox.ShowDialog();
			pMessageBox.Dispose();

			// m_enumDr is a plain field, so it can still be read after Dispose.
			return pMessageBox.m_enumDr;
		}

		/// <summary>
		/// All three handlers store their mapped result and then close the form, which ends
		/// ShowDialog in Show.
		/// </summary>
		private void btYes_Click(object sender, System.EventArgs e)
		{
			m_enumDr = m_enumDr_btYes;
			this.Close();
		}

		private void btNo_Click(object sender, System.EventArgs e)
		{
			m_enumDr = m_enumDr_btNo;
			this.Close();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			m_enumDr = m_enumDr_btCancel;
			this.Close();
		}
	}
}
