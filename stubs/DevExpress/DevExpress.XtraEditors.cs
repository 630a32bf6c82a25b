// Stand-in for DevExpress WinForms (DevExpress.XtraEditors). It holds only what BuildingModeller
// uses. Every editor and container is a thin subclass of the matching WinForms control: XtraForm
// is a Form, ComboBoxEdit a ComboBox, SpinEdit a NumericUpDown, CheckEdit a CheckBox, and so on.
// PopupContainerEdit draws a text field with a drop-down button and shows its PopupControl below
// itself.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>How a LabelControl sizes itself.</summary>
	public enum LabelAutoSizeMode
	{
		/// <summary>The label grows to fit its text on one line.</summary>
		Default,
		/// <summary>The label keeps its size.</summary>
		None,
		/// <summary>The label keeps its width and wraps its text, growing in height.</summary>
		Vertical
	}

	/// <summary>A Form with an Appearance.</summary>
	public class XtraForm : Form
	{
		private readonly AppearanceObject m_oAppearance;

		public XtraForm()
		{
			m_oAppearance = new AppearanceObject(this);
		}

		public AppearanceObject Appearance
		{
			get { return m_oAppearance; }
		}
	}

	/// <summary>A Label with an Appearance and an AutoSizeMode.</summary>
	public class LabelControl : Label
	{
		private readonly AppearanceObject m_oAppearance;
		private LabelAutoSizeMode m_eAutoSizeMode;

		public LabelControl()
		{
			m_oAppearance = new AppearanceObject(this);
			AutoSizeMode = LabelAutoSizeMode.Default;
		}

		public AppearanceObject Appearance
		{
			get { return m_oAppearance; }
		}

		public LabelAutoSizeMode AutoSizeMode
		{
			get { return m_eAutoSizeMode; }
			set
			{
				m_eAutoSizeMode = value;
				AutoSize = value == LabelAutoSizeMode.Default;
				FitHeight();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			FitHeight();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			FitHeight();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			FitHeight();
		}

		// The text is drawn from the top left and wrapped, also where the label is lower than a
		// line; a plain Label leaves such a line out under Mono.
		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush oBrush = new SolidBrush(ForeColor))
				e.Graphics.DrawString(Text, Font, oBrush, ClientRectangle);
		}

		// With AutoSizeMode Vertical the height follows the wrapped text at the current width.
		private void FitHeight()
		{
			if (m_eAutoSizeMode != LabelAutoSizeMode.Vertical)
				return;
			int iHeight = TextRenderer.MeasureText(Text, Font, new Size(Width, 0), TextFormatFlags.WordBreak).Height;
			if (Height != iHeight)
				Height = iHeight;
		}
	}

	/// <summary>A Button.</summary>
	public class SimpleButton : Button
	{
	}

	/// <summary>A Panel with an Appearance and a LookAndFeel.</summary>
	public class PanelControl : Panel, ISupportInitialize
	{
		private readonly AppearanceObject m_oAppearance;
		private readonly UserLookAndFeel m_oLookAndFeel = new UserLookAndFeel();

		public PanelControl()
		{
			m_oAppearance = new AppearanceObject(this);
			BorderStyle = BorderStyle.FixedSingle;
		}

		public AppearanceObject Appearance
		{
			get { return m_oAppearance; }
		}

		public UserLookAndFeel LookAndFeel
		{
			get { return m_oLookAndFeel; }
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>A GroupBox; Text is the caption.</summary>
	public class GroupControl : GroupBox, ISupportInitialize
	{
		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>A CheckBox; Properties.Caption is its text.</summary>
	public class CheckEdit : CheckBox
	{
		private readonly RepositoryItemCheckEdit m_oProperties;

		public CheckEdit()
		{
			m_oProperties = new RepositoryItemCheckEdit(this);
		}

		public RepositoryItemCheckEdit Properties
		{
			get { return m_oProperties; }
		}
	}

	/// <summary>
	/// A ComboBox whose items are Properties.Items. Setting SelectedIndex raises
	/// SelectedIndexChanged. An EditValue set before the items exist is selected once they are
	/// added.
	/// </summary>
	public class ComboBoxEdit : ComboBox
	{
		private readonly RepositoryItemComboBox m_oProperties;
		private object m_oEditValue;

		public ComboBoxEdit()
		{
			m_oProperties = new RepositoryItemComboBox(this);
		}

		public RepositoryItemComboBox Properties
		{
			get { return m_oProperties; }
		}

		public object EditValue
		{
			get { return SelectedIndex >= 0 ? SelectedItem : m_oEditValue; }
			set
			{
				m_oEditValue = value;
				SelectEditValue();
			}
		}

		internal void SelectEditValue()
		{
			if (SelectedIndex < 0 && m_oEditValue != null)
			{
				int iIndex = Items.IndexOf(m_oEditValue);
				if (iIndex >= 0)
					SelectedIndex = iIndex;
			}
		}
	}

	/// <summary>
	/// A NumericUpDown with a decimal Value. It has no limits until Properties.MinValue or
	/// MaxValue are set. EditValueChanged follows ValueChanged.
	/// </summary>
	public class SpinEdit : NumericUpDown
	{
		private readonly RepositoryItemSpinEdit m_oProperties;

		public SpinEdit()
		{
			Minimum = decimal.MinValue;
			Maximum = decimal.MaxValue;
			m_oProperties = new RepositoryItemSpinEdit(this);
		}

		public RepositoryItemSpinEdit Properties
		{
			get { return m_oProperties; }
		}

		public object EditValue
		{
			get { return Value; }
			set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value))); }
		}

		public event EventHandler EditValueChanged;

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (EditValueChanged != null)
				EditValueChanged(this, e);
		}
	}

	/// <summary>A Panel that stays hidden until a PopupContainerEdit drops it down.</summary>
	public class PopupContainerControl : Panel, ISupportInitialize
	{
		public PopupContainerControl()
		{
			BorderStyle = BorderStyle.FixedSingle;
			Visible = false;
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>
	/// A text field with a drop-down button. A click opens Properties.PopupControl below the
	/// field, and another click closes it. Text (or EditValue) is the text shown.
	/// </summary>
	public class PopupContainerEdit : Control
	{
		private readonly RepositoryItemPopupContainerEdit m_oProperties;
		private ToolStripDropDown m_oDropDown;

		public PopupContainerEdit()
		{
			m_oProperties = new RepositoryItemPopupContainerEdit(this);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = SystemColors.Window;
		}

		public RepositoryItemPopupContainerEdit Properties
		{
			get { return m_oProperties; }
		}

		public object EditValue
		{
			get { return Text; }
			set { Text = value == null ? "" : value.ToString(); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle oButton = ButtonRectangle;
			Rectangle oText = new Rectangle(3, 0, oButton.Left - 4, Height);
			TextRenderer.DrawText(e.Graphics, Text, Font, oText, ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			ControlPaint.DrawComboButton(e.Graphics, oButton, IsOpen ? ButtonState.Pushed : ButtonState.Normal);
			ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			if (IsOpen)
				m_oDropDown.Close();
			else
				ShowPopup();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!Visible && IsOpen)
				m_oDropDown.Close();
		}

		private Rectangle ButtonRectangle
		{
			get
			{
				int iWidth = SystemInformation.VerticalScrollBarWidth;
				return new Rectangle(Width - iWidth - 1, 1, iWidth, Height - 2);
			}
		}

		private bool IsOpen
		{
			get { return m_oDropDown != null && m_oDropDown.Visible; }
		}

		// The popup panel is moved into a drop-down the first time it is shown and stays there.
		private void ShowPopup()
		{
			PopupContainerControl oPopup = m_oProperties.PopupControl;
			if (oPopup == null)
				return;
			if (m_oDropDown == null)
			{
				oPopup.Visible = true;
				ToolStripControlHost oHost = new ToolStripControlHost(oPopup);
				oHost.AutoSize = false;
				oHost.Margin = Padding.Empty;
				oHost.Padding = Padding.Empty;
				oHost.Size = oPopup.Size;
				// keep the font the panel had on the form rather than the drop-down's menu font
				oHost.Font = Font;
				m_oDropDown = new ToolStripDropDown();
				m_oDropDown.Padding = Padding.Empty;
				m_oDropDown.Items.Add(oHost);
				m_oDropDown.Closed += delegate { Invalidate(); };
			}
			m_oDropDown.AutoClose = m_oProperties.CloseOnLostFocus && m_oProperties.CloseOnOuterMouseClick;
			m_oDropDown.Show(this, new Point(0, Height));
			Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_oDropDown != null)
				m_oDropDown.Dispose();
			base.Dispose(disposing);
		}
	}
}
