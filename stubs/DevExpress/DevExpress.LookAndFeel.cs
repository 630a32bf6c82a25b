// Stand-in for DevExpress WinForms (DevExpress.LookAndFeel). It holds only what BuildingModeller
// uses: the look-and-feel settings of a panel, kept as set (they are cosmetic).

namespace DevExpress.LookAndFeel
{
	/// <summary>Paint style of a control.</summary>
	public enum LookAndFeelStyle
	{
		Flat
	}

	/// <summary>Look-and-feel settings of one control. Kept as set.</summary>
	public class UserLookAndFeel
	{
		public LookAndFeelStyle Style { get; set; }
		public bool UseDefaultLookAndFeel { get; set; }
	}
}
