// Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Repository). It holds only what
// BuildingModeller uses: the Properties objects of the editors. Each belongs to one editor and
// passes the settings that matter on to it; the rest are kept as set.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>Base of the editor settings. The designers wrap their setup in BeginInit/EndInit.</summary>
	public class RepositoryItem : ISupportInitialize
	{
		private readonly AppearanceObject m_oAppearance;

		internal RepositoryItem(Control oOwner)
		{
			m_oAppearance = new AppearanceObject(oOwner);
		}

		public AppearanceObject Appearance
		{
			get { return m_oAppearance; }
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>Settings of an editor with buttons.</summary>
	public class RepositoryItemButtonEdit : RepositoryItem
	{
		private readonly EditorButtonCollection m_oButtons = new EditorButtonCollection();

		internal RepositoryItemButtonEdit(Control oOwner) : base(oOwner)
		{
		}

		public EditorButtonCollection Buttons
		{
			get { return m_oButtons; }
		}
	}

	/// <summary>Settings of a ComboBoxEdit.</summary>
	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		private readonly ComboBoxEdit m_oOwner;
		private readonly ComboBoxItemCollection m_oItems;
		private TextEditStyles m_eTextEditStyle = TextEditStyles.Standard;

		internal RepositoryItemComboBox(ComboBoxEdit oOwner) : base(oOwner)
		{
			m_oOwner = oOwner;
			m_oItems = new ComboBoxItemCollection(oOwner);
		}

		public ComboBoxItemCollection Items
		{
			get { return m_oItems; }
		}

		/// <summary>DisableTextEditor makes the combo box a drop-down list.</summary>
		public TextEditStyles TextEditStyle
		{
			get { return m_eTextEditStyle; }
			set
			{
				m_eTextEditStyle = value;
				m_oOwner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			}
		}
	}

	/// <summary>Settings of a SpinEdit. MinValue and MaxValue bound the value.</summary>
	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		private readonly SpinEdit m_oOwner;
		private readonly FormatInfo m_oDisplayFormat = new FormatInfo();
		private readonly FormatInfo m_oEditFormat = new FormatInfo();
		private readonly MaskProperties m_oMask;
		private bool m_bIsFloatValue = true;

		internal RepositoryItemSpinEdit(SpinEdit oOwner) : base(oOwner)
		{
			m_oOwner = oOwner;
			m_oMask = new MaskProperties(delegate(int iDecimals) { m_oOwner.DecimalPlaces = iDecimals; });
		}

		public decimal MaxValue
		{
			get { return m_oOwner.Maximum; }
			set { m_oOwner.Maximum = value; }
		}

		public decimal MinValue
		{
			get { return m_oOwner.Minimum; }
			set { m_oOwner.Minimum = value; }
		}

		/// <summary>False allows whole numbers only.</summary>
		public bool IsFloatValue
		{
			get { return m_bIsFloatValue; }
			set
			{
				m_bIsFloatValue = value;
				if (!value)
					m_oOwner.DecimalPlaces = 0;
			}
		}

		public MaskProperties Mask
		{
			get { return m_oMask; }
		}

		public FormatInfo DisplayFormat
		{
			get { return m_oDisplayFormat; }
		}

		public FormatInfo EditFormat
		{
			get { return m_oEditFormat; }
		}

		public DefaultBoolean AllowNullInput { get; set; }

		public bool ValidateOnEnterKey { get; set; }
	}

	/// <summary>Settings of a CheckEdit. Caption is the check box text.</summary>
	public class RepositoryItemCheckEdit : RepositoryItem
	{
		private readonly CheckEdit m_oOwner;

		internal RepositoryItemCheckEdit(CheckEdit oOwner) : base(oOwner)
		{
			m_oOwner = oOwner;
		}

		public string Caption
		{
			get { return m_oOwner.Text; }
			set { m_oOwner.Text = value; }
		}
	}

	/// <summary>Settings of a PopupContainerEdit: which panel it drops down and how the drop-down closes.</summary>
	public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
	{
		internal RepositoryItemPopupContainerEdit(PopupContainerEdit oOwner) : base(oOwner)
		{
			CloseOnLostFocus = true;
			CloseOnOuterMouseClick = true;
		}

		/// <summary>The panel shown in the drop-down.</summary>
		public PopupContainerControl PopupControl { get; set; }

		/// <summary>With either of these false the drop-down stays open until the edit is clicked again.</summary>
		public bool CloseOnLostFocus { get; set; }

		public bool CloseOnOuterMouseClick { get; set; }

		public bool PopupSizeable { get; set; }
	}
}
