// Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Mask). It holds only what
// BuildingModeller uses: the edit mask of a spin edit.
using System;

namespace DevExpress.XtraEditors.Mask
{
	/// <summary>
	/// Edit mask of an editor. Masks such as "f1" or "N00" end in the number of decimal places,
	/// which is passed on to the editor.
	/// </summary>
	public class MaskProperties
	{
		private readonly Action<int> m_oSetDecimals;
		private string m_strEditMask;

		internal MaskProperties(Action<int> oSetDecimals)
		{
			m_oSetDecimals = oSetDecimals;
		}

		public string EditMask
		{
			get { return m_strEditMask; }
			set
			{
				m_strEditMask = value;
				int iDecimals;
				if (value != null && value.Length > 1 && int.TryParse(value.Substring(1), out iDecimals))
					m_oSetDecimals(iDecimals);
			}
		}
	}
}
