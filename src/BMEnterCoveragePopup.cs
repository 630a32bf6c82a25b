/*
 * Opens a small fixed-size window at the mouse with one spin editor per coverage of a connection,
 * and reports each changed value through coverageChanged. The constructor works out the circuit id
 * and the emission and technic flags from which end of the line is a distribution or technic
 * element. It then builds one label and editor row per Coverage. Enter applies the edits at once
 * and closes; Escape or any other close asks whether to apply, if anything changed. Applying wraps
 * the changes in one BMHistory transaction, recording each old value before raising the event, and
 * closing always raises popUpClosed.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Nevron.Diagram;
using BuildingModeller.Forms;


namespace BuildingModeller
{
	public class BMEnterCoveragePopup : Form
	{
		private System.ComponentModel.IContainer components;
		
		#region Public Delegates
        
		public delegate void CoverageChanged(string strCircuitId, bool bIsTechnicCircuit, bool bIsEmission, string strBMId, string strName, float fCoverage);

        public delegate void PopUpClosed();

        #endregion

        #region Member Variables
	 
        /// <summary>
        /// Set by any edit or by a key press other than Enter, cleared after Enter applies, and
        /// read on closing to decide whether to ask.
        /// </summary>
        bool m_bChanged;

		NDrawingDocument m_oVariant;
	 	
		bool m_bIsEmission; 
		bool m_bIsTechnicCircuit;
		
		string m_strCircuitId;
		
		Coverage[] m_oCoverages;
		private SpinEdit[] m_oSpinEdits;
		

        #endregion

        # region Events
		
        public event CoverageChanged coverageChanged;
        public event PopUpClosed popUpClosed;

        #endregion
		

        #region Constructor & Destructor
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(194, 21);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximumSize = new System.Drawing.Size(200, 200);
			this.MinimumSize = new System.Drawing.Size(200, 45);
			this.Name = "BMEnterCoveragePopup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Edit Coverage(s)";
			this.TopMost = true;
			this.FormClosing += new FormClosingEventHandler(this.BMEnterCoveragePopup_FormClosing);		
			this.ResumeLayout(false);
		}
		#endregion
		
		public BMEnterCoveragePopup(BMConnection oLine, NDrawingDocument oVariant)
		{
			InitializeComponent();
			this.Text = BMStaticMethods.GetLanguageString("EnterCoverageHeader"); 
            
		 	// The checks run in order, so a distribution at the from end wins even if the to end
		 	// is also a distribution or technic element. The last branch covers every other pair
		 	// and takes the circuit id from the from shape.
		 	if( oLine.FromShape is BMElementDistribution ) //Emission  Direction:Source -> Technic
		 	{
		 		m_bIsEmission = true;
		 		m_bIsTechnicCircuit = false;
		 		m_strCircuitId =  (oLine.FromShape as BMElement).BMId;
		 	}
		 	else if( oLine.ToShape is BMElementDistribution)   // Emission Direction: Technic -> Source
		 	{
		 		m_bIsEmission = false;
		 		m_bIsTechnicCircuit = false;
		 		m_strCircuitId = (oLine.ToShape as BMElement).BMId;
		 	}
		 	else if( oLine.ToShape is BMElementTechnic)  //Power Direction: Source -> Technic
		 	{
		 		m_bIsEmission = false;
		 		m_bIsTechnicCircuit = true;
		 		m_strCircuitId = (oLine.ToShape as BMElement).BMId;
		 	}
		 	else //Power Direction: Technic -> Source
		 	{
		 		m_bIsEmission = true;
		 		m_bIsTechnicCircuit = true;
		 		m_strCircuitId = (oLine.FromShape as BMElement).BMId;
		 	}
		 	   
            m_oVariant = oVariant;

		 	m_oCoverages = oLine.Coverages;
		 	int iTabIndex = 0;
		 	
		 	m_oSpinEdits = new SpinEdit[m_oCoverages.Length];
		 	
		 	// Each coverage gets one row 25 pixels tall: the editor at x 116, y 25*i and the label
		 	// at x 3, y 3+25*i. Tab indexes alternate between editor and label.
		 	for(int i = 0; i < m_oCoverages.Length; i++)
		 	{
		 		
		 		SpinEdit oSpinEdit = new SpinEdit();
		 		LabelControl oLabelControl = new LabelControl();
		 		
		 		oSpinEdit.EditValue = new decimal(m_oCoverages[i].fCoverage);
		 		
		 		
		 		m_oSpinEdits[i] = oSpinEdit;
		 		
		 		// spinEdit
		 		// 
		 		
		 		m_oSpinEdits[i].Location = new System.Drawing.Point(116, 25 * i);
		 		m_oSpinEdits[i].Name = "spinEdit" + i.ToString();
		 		m_oSpinEdits[i].Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
		 		// Values are shown and edited with one decimal place.
		 		m_oSpinEdits[i].Properties.DisplayFormat.FormatString = "f1";
		 		m_oSpinEdits[i].Properties.EditFormat.FormatString = "f1";
		 		m_oSpinEdits[i].Properties.Mask.EditMask = "f1";
		 		// This decimal constructor takes raw bits, a low word of 100 and a scale of 0, so
		 		// the maximum is 100.
		 		m_oSpinEdits[i].Properties.MaxValue = new decimal(new int[] {
		 		                            100,
		 		                            0,
		 		                            0,
		 		                            0});
		 		m_oSpinEdits[i].Properties.ValidateOnEnterKey = true;
		 		
		 		m_oSpinEdits[i].Size = new System.Drawing.Size(78, 20);
		 		m_oSpinEdits[i].TabIndex = iTabIndex++;
		 		m_oSpinEdits[i].KeyPress += new KeyPressEventHandler(this.spinEdit1_KeyPress);
		 		// Spin buttons, arrow keys and the mouse wheel change the value without a key press.
		 		m_oSpinEdits[i].EditValueChanged += new System.EventHandler(this.spinEdit1_EditValueChanged);
		 		
		 		
		 		// labelControl
		 		// 
		 		oLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
		 		oLabelControl.Location = new System.Drawing.Point(3, 3 + (25*i) );
		 		oLabelControl.Name = "labelControl" + i.ToString();
		 		oLabelControl.Size = new System.Drawing.Size(107, 13);
		 		oLabelControl.TabIndex = iTabIndex++;
		 		oLabelControl.Text = m_oCoverages[i].strName;
		 		
		 		
		 		Controls.Add(m_oSpinEdits[i]);
		 		Controls.Add(oLabelControl);
		 	}
		 	// Setting Size, MinimumSize and MaximumSize to one value stops resizing; for three
		 	// coverages the window is 200 by 95.
		 	this.Size = this.MinimumSize = this.MaximumSize = new Size(200, 20 + (25*m_oCoverages.Length));
		}

		#region Private Methods
        /// <summary>
        /// Places the popup window at the current mouse position. 
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            int iX, iY;
            Point oMousePosition;
            oMousePosition = Control.MousePosition;
            iX = oMousePosition.X;
            iY = oMousePosition.Y;
            
            this.Location = new System.Drawing.Point(iX, iY);

        }

   
        
        // The message box is only shown if a coverage has been changed.
        // It asks whether the changed coverages should be applied.
        private void BMEnterCoveragePopup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ShowBMMessageBox runs before popUpClosed, so listeners hear about the close after
            // any changes have been applied.
            ShowBMMessageBox();
            if (popUpClosed != null)
            {
                popUpClosed();
            }
        }
   
        private void ShowBMMessageBox()
        {
            if (m_bChanged)
            {
                DialogResult oRes = BMMessageBox.Show("Building Modeller",
                    BMStaticMethods.GetLanguageString("MBEnterCoveragePopupHeader"),
                    BMStaticMethods.GetLanguageString("MBEnterCoveragePopupText"),
                    MessageBoxButtons.YesNo);
                if (oRes == DialogResult.Yes)
                {
                	BMHistory.StartTransaction("Change_Coverage");
                	
                	for(int i=0; i < m_oCoverages.Length; i++)
                	{
						// The editor's Value is a decimal, cast to float to compare with the
						// stored coverage. Only rows whose value differs are recorded and
						// reported: a stored 50 shown as 75.0 gives an entry holding 50 and an
						// event carrying 75.
						if(m_oCoverages[i].fCoverage != (float)(decimal)m_oSpinEdits[i].Value)
						{
							// The history entry keeps the coverage name and its value before the
							// edit, keyed by the coverage's BMId.
							BMHistory.AddToTransaction(m_oCoverages[i].strBMId, new BMDeletedConnectionData(m_oCoverages[i].strName, m_oCoverages[i].fCoverage));
							
							if(coverageChanged != null)
							{
								coverageChanged(m_strCircuitId, m_bIsTechnicCircuit, m_bIsEmission, m_oCoverages[i].strBMId, m_oCoverages[i].strName, (float)(decimal)m_oSpinEdits[i].Value);
							}
						}
                	}
                	
                	BMHistory.CommitTransaction();
                	
                }
            }
        }

        #endregion

        #region Events
   
        private void spinEdit1_KeyPress(object sender, KeyPressEventArgs e)
        {
			// 27 is the Escape character; Close triggers FormClosing, which asks only if
			// m_bChanged is already set.
			if (27 == e.KeyChar)
            {
                    Close();
                    return;
            }

            
            if ('\r' == e.KeyChar)
            {
            	BMHistory.StartTransaction("Change_Coverage");
            	
            	for(int i=0; i < m_oCoverages.Length; i++)
            	{
					if(m_oCoverages[i].fCoverage != (float)(decimal)m_oSpinEdits[i].Value)
					{
						BMHistory.AddToTransaction(m_oCoverages[i].strBMId, new BMDeletedConnectionData(m_oCoverages[i].strName, m_oCoverages[i].fCoverage));
						
						if(coverageChanged != null)
						{
							coverageChanged(m_strCircuitId, m_bIsTechnicCircuit, m_bIsEmission, m_oCoverages[i].strBMId, m_oCoverages[i].strName, (float)(decimal)m_oSpinEdits[i].Value);
						}
					}
            	}
            	
            	BMHistory.CommitTransaction();
            	
            	// Clearing the flag before Close stops FormClosing from asking again about changes
            	// already applied.
            	m_bChanged = false;
            	Close();
            	return;
            	
            }
            
            // Any other key counts as an edit, even one that leaves the value unchanged.
            m_bChanged = true;
            
        }

        private void spinEdit1_EditValueChanged(object sender, System.EventArgs e)
        {
            m_bChanged = true;
        }
        #endregion

	}
}
