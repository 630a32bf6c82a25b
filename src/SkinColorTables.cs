/*
 * Declares four static string-to-int dictionaries; each stays null until something assigns it.
 */
using System.Collections.Generic;

internal class SkinColorTables
{
	internal static Dictionary<string, int> First;
	internal static Dictionary<string, int> Second;
	internal static Dictionary<string, int> Third;
	internal static Dictionary<string, int> Fourth;
}
