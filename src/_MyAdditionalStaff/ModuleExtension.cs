// Module's comma-list helpers, called on the list itself.
public static class ModuleExtension
{
	/// <summary>
	/// Returns a new string and leaves the receiver unchanged, so keep the result: list =
	/// list.AddItem(x).
	/// </summary>
	public static string AddItem(this string sourceString, string addString) { return Module.AddItem(sourceString, addString); }
	public static string GetItemPos(this string pstr, int pos) { return Module.GetItemPos(pstr, pos); }
	public static int GetItemCount(this string pstr) { return Module.GetItemCount(pstr); }
	/// <summary>
	/// Here the receiver is the item to find and the argument is the list, unlike the other
	/// helpers, which are called on the list.
	/// </summary>
	public static int CheckItem(this string stringToFind, string sourceString) { return Module.CheckItem(stringToFind, sourceString); }
	public static string CutText(this string sourceString, string stringToCut) { return Module.CutText(sourceString, stringToCut); }
	public static string SwapItemByPos(this string sourceString, int pos, string swapString) { return Module.SwapItemByPos(sourceString, pos, swapString); }
}
