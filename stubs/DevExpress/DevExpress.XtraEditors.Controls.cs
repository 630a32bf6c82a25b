// Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Controls). It holds only what
// BuildingModeller uses: editor buttons, the text-edit style and the combo box item list.
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
	/// <summary>Kind of a predefined editor button.</summary>
	public enum ButtonPredefines
	{
		Combo
	}

	/// <summary>How the text of an editor may be edited.</summary>
	public enum TextEditStyles
	{
		/// <summary>The text can be typed.</summary>
		Standard,
		/// <summary>The text can only be chosen from the list.</summary>
		DisableTextEditor
	}

	/// <summary>A button shown inside an editor. The editors draw their own buttons, so it is kept as set.</summary>
	public class EditorButton
	{
		private readonly ButtonPredefines m_eKind;

		public EditorButton()
		{
		}

		public EditorButton(ButtonPredefines eKind)
		{
			m_eKind = eKind;
		}
	}

	/// <summary>The buttons of an editor. Kept as added.</summary>
	public class EditorButtonCollection
	{
		private readonly ArrayList m_oButtons = new ArrayList();

		public void AddRange(EditorButton[] oButtons)
		{
			m_oButtons.AddRange(oButtons);
		}
	}

	/// <summary>The items of a ComboBoxEdit: the combo box's own item list.</summary>
	public class ComboBoxItemCollection
	{
		private readonly ComboBoxEdit m_oOwner;

		internal ComboBoxItemCollection(ComboBoxEdit oOwner)
		{
			m_oOwner = oOwner;
		}

		public void Clear()
		{
			m_oOwner.Items.Clear();
		}

		public void AddRange(object[] oItems)
		{
			m_oOwner.Items.AddRange(oItems);
			m_oOwner.SelectEditValue();
		}
	}
}
