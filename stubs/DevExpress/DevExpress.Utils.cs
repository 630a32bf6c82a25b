// Stand-in for DevExpress WinForms (DevExpress.Utils). It holds only what BuildingModeller uses:
// the appearance settings of the editors and forms and the small enums the designers assign.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	/// <summary>Three-state switch: True, False or the control's default.</summary>
	public enum DefaultBoolean
	{
		Default,
		True,
		False
	}

	/// <summary>Horizontal text alignment.</summary>
	public enum HorzAlignment
	{
		Center
	}

	/// <summary>Vertical text alignment.</summary>
	public enum VertAlignment
	{
		Top
	}

	/// <summary>
	/// Colours and font of a control. BackColor, ForeColor and Font go straight to the control
	/// that owns the appearance; Options and TextOptions are kept as set.
	/// </summary>
	public class AppearanceObject
	{
		private readonly Control m_oOwner;
		private readonly AppearanceOptions m_oOptions = new AppearanceOptions();
		private readonly TextOptions m_oTextOptions = new TextOptions();

		internal AppearanceObject(Control oOwner)
		{
			m_oOwner = oOwner;
		}

		public Color BackColor
		{
			get { return m_oOwner.BackColor; }
			set { m_oOwner.BackColor = value; }
		}

		public Color ForeColor
		{
			get { return m_oOwner.ForeColor; }
			set { m_oOwner.ForeColor = value; }
		}

		public Font Font
		{
			get { return m_oOwner.Font; }
			set { m_oOwner.Font = value; }
		}

		public AppearanceOptions Options
		{
			get { return m_oOptions; }
		}

		public TextOptions TextOptions
		{
			get { return m_oTextOptions; }
		}
	}

	/// <summary>Which appearance settings are in use. Kept as set.</summary>
	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseTextOptions { get; set; }
	}

	/// <summary>Text alignment of an appearance. Kept as set.</summary>
	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
	}

	/// <summary>Display or edit format of an editor. Kept as set.</summary>
	public class FormatInfo
	{
		public string FormatString { get; set; }
	}
}
