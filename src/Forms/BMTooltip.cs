using System;
using System.Drawing;
using System.Windows.Forms;

namespace BuildingModeller.Forms
{
	/// <summary>
	/// Borderless, top-most window that shows a template's preview image below and to the right of
	/// the mouse pointer. It never takes the focus and has no taskbar entry, so the library keeps
	/// getting the mouse events that close it again.
	/// </summary>
	public class BMTooltip : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Drawing.Image m_oImg;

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
			this.SuspendLayout();
			// 
			// BMTooltip
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(100, 100);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "BMTooltip";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The image is only shown, not owned; it stays with the master it came from.
		/// </summary>
		public BMTooltip(System.Drawing.Image oImg)
		{
			InitializeComponent();

			m_oImg = oImg;
			// One pixel of frame on each side.
			this.ClientSize = new Size(m_oImg.Width + 2, m_oImg.Height + 2);
			// Offset from the pointer, so the window does not cover the hovered master.
			this.Location = new Point(Control.MousePosition.X + 16, Control.MousePosition.Y + 16);
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams oParams = base.CreateParams;
				// WS_EX_TOPMOST | WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE. Setting TopMost instead would
				// activate the window when it is shown.
				oParams.ExStyle |= 0x00000008 | 0x00000080 | 0x08000000;
				return oParams;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawImage(m_oImg, 1, 1, m_oImg.Width, m_oImg.Height);
			e.Graphics.DrawRectangle(Pens.Gray, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
		}
	}
}
