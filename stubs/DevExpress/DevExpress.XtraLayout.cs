// Stand-in for DevExpress WinForms (DevExpress.XtraLayout). BuildingModeller imports this namespace
// but uses nothing from it, so it holds one placeholder type only.

namespace DevExpress.XtraLayout
{
	/// <summary>Placeholder: the namespace is imported but nothing in it is used.</summary>
	public static class XtraLayoutPlaceholder
	{
	}
}
