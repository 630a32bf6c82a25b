using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BuildingModeller.Forms;


namespace BuildingModeller
{
	/// <summary>
	/// Simple popup when the name is changed via the navigation tree.
	/// </summary>
	public class BMEnterNamePopup : System.Windows.Forms.Form
	{
		/// <summary>
		/// delegate which fires when the name changed property changes
		/// </summary>
		/// <param name="iType">Element Type to identify</param>
		/// <param name="strBMId">BM Identifier for the Element</param>
		/// <param name="strName">New Name to display</param>
		public delegate void ElementNameChanged(int iType, string strBMId, string strName);
		/// <summary>
		/// delegate which fires when the PopUp closes
		/// </summary>
		public delegate void PopUpClosed();


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// The backing delegates are invoked directly; an event with no subscribers leaves them
		/// null, so they are tested before each call.
		/// </summary>
		private ElementNameChanged m_oElementNameChanged;
		private PopUpClosed m_oPopUpClosed;
		private string                    m_strBMId;           // BM Id of the element
		/// <summary>
		/// Set by any key other than Enter and Escape, so on close the user is asked whether to
		/// keep an edit made without pressing Enter.
		/// </summary>
		private bool m_bChanged = false;
		private int m_iType;
		private string m_strOriginalName;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(194, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// BMEnterNamePopup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(194, 21);
			this.Controls.Add(this.textBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(200, 45);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(200, 45);
			this.Name = "BMEnterNamePopup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Enter new name";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BMEnterNamePopup_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		/// <summary>
		/// delegate which fires when the name changed property changes
		/// </summary>
		public event ElementNameChanged elementNameChanged
		{
			add { m_oElementNameChanged += value; }
			remove { m_oElementNameChanged -= value; }
		}

		/// <summary>
		/// delegate which fires when the PopUp closes
		/// </summary>
		public event PopUpClosed popUpClosed
		{
			add { m_oPopUpClosed += value; }
			remove { m_oPopUpClosed -= value; }
		}
		
		/// <summary>
		/// Creates Popup for Name Changing
		/// </summary>
		public BMEnterNamePopup(BMElement oElement)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = BMStaticMethods.GetLanguageString("EnterNamePopupHeader");
			if(oElement.GetType() == typeof(BMElementZone))
				m_iType = BMConstants.cZONE;
			else if (oElement.GetType() == typeof(BMElementGeneration))
				m_iType = BMConstants.cGENERATION;
			else if (oElement.GetType() == typeof(BMElementDistribution))
				m_iType = BMConstants.cDISTRIBUTION;
			else if (oElement.GetType() == typeof(BMElementTechnic))
				m_iType = BMConstants.cTECHNIC;
			else if (oElement.GetType() == typeof(BMSubElement)) // bmid is empty from master in library
				m_iType = BMConstants.cDHWGenerator + ((oElement as BMSubElement).Type << 16);
			else
				throw new Exception("BMEnterNamePopup.BMEnterNamePopup(BMElement pElement)");

			textBox1.Text = m_strOriginalName = oElement.ElementName;
			m_strBMId = oElement.BMId;
		}

		protected override void OnCreateControl() 
		{
			base.OnCreateControl();
			
			int iX, iY;
			
			// The popup opens at the mouse position in screen coordinates, which is where the user
			// clicked in the tree.
			iX = System.Windows.Forms.Control.MousePosition.X;
			iY = System.Windows.Forms.Control.MousePosition.Y;;
			
			Location = new Point(iX, iY);
		}
		

		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// ESCAPE KEYPRESSED!!!
			if(e.KeyChar == 27)
			{
				this.Close();
				return;
			}
			// ENTER KEYPRESSED
			else if(e.KeyChar == '\r')
			{
				// The old name is stored in the history under the BMId before the new name is
				// applied, so undo can restore it.
				BMHistory.StartTransaction("Change_Name");
				BMHistory.AddToTransaction(m_strBMId, m_strOriginalName);
				BMHistory.CommitTransaction();
				if(m_oElementNameChanged != null)
					m_oElementNameChanged(m_iType, m_strBMId, textBox1.Text);
				
				// Cleared before Close, so the closing handler does not ask again to save the name
				// that was just applied.
				m_bChanged = false;
				this.Close();
				return;
			}
			else
			// ANY CHARACTER KEYPRESSED (CHANGING NAME)
				m_bChanged = true;
		}
			

		/// <summary>
		/// Total new implementation which assumes that someone clicked on the top window
		/// Shows the message box only on changes are made
		/// </summary>
		/// <remarks>
		/// No Windows Form events when focus is lost on other window (just the window itself).
		/// As we don't have MouseDown events we assume someone clicked on a toplevel window
		/// (no BringToFront).
		/// </remarks>
		private void BMEnterNamePopup_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Runs on every close, including Escape. Escape after typing still brings up the save
			// question.
			ShowBMMessageBox();
			if(m_oPopUpClosed != null)
				m_oPopUpClosed();
		}
		
		/// <summary>
		/// Shows Message Box on field loses
		/// </summary>
		private void ShowBMMessageBox()
		{
			if(m_bChanged)
			{
				DialogResult msgRes = BMMessageBox.Show("Building Modeller", BMStaticMethods.GetLanguageString("MBEnterNameHeader"), BMStaticMethods.GetLanguageString("MBEnterNameText"), MessageBoxButtons.YesNo);
				if(msgRes == DialogResult.Yes)
				{
					BMHistory.StartTransaction("Change_Name");
					BMHistory.AddToTransaction(m_strBMId, m_strOriginalName);
					BMHistory.CommitTransaction();
					if(m_oElementNameChanged != null)
						m_oElementNameChanged(m_iType, m_strBMId, textBox1.Text);
				}
			}
		}
	}
}
