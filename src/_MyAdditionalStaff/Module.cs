/*
 * Treats a string as a list of comma-separated items and provides 1-based reads, counts, inserts,
 * removals, swaps, a shuffle, an integer bubble sort and min/max searches over it, plus a
 * resolution helper. Most editing methods rebuild their result item by item: GetItemCount gives
 * the bound, GetItemPos reads each item, and AddItem appends it with a comma. AddItem leaves an
 * empty string empty, so such a rebuild drops empty items at the front of a list. All methods are
 * static, and the only state is the two screen sizes read when the type is initialized.
 */
using UnityEngine; 
using System.Runtime.CompilerServices;

public class Module : MonoBehaviour
{
	/// <summary>
	/// Screen size is captured once at type initialization. setFullScreen's windowed branch goes
	/// back to these values, not to the current ones.
	/// </summary>
	private static int screenWidth = Screen.width;
	private static int screenHeight = Screen.height;
	
	public static bool touchKlikBegan() {
		return false;
	}
	
	/// <summary>
	/// Builds an inclusive comma list counting up or down: (2,5) gives "2,3,4,5", (5,3) gives
	/// "5,4,3", and equal bounds give a single number with no separator.
	/// </summary>
	public static string CreateSequensialNumber(int start, int finish) {
		string stemp = string.Empty;
		
		if(start <= finish) {
			for(int i = start; i <= finish; i++) {
				stemp += i;
				if(i < finish) stemp += ",";
			}
		}
		else if(start > finish) {
			for(int i = start; i >= finish; i--) {
				stemp += i;
				if(i > finish) stemp += ",";
			}
		}
		
		return stemp;
	}
	
	/// <summary>
	/// Returns the item at 1-based position pos. Each comma closes the current item: once Count
	/// reaches pos the scan stops, otherwise the buffer is reset. With NoWhiteSpace, a comma
	/// followed by a space stays inside the item, so "a, b,c" has the items "a, b" and "c".
	/// </summary>
	public static string GetItemPos(string pstr, int pos, bool NoWhiteSpace)
	{
		string RetVal = string.Empty;	
		int Count = 1;	
		
		for(int i = 0, j = pstr.Length; i < j; i++)
		{
			if(pstr.Substring(i, 1) == ",")
			{
				if(NoWhiteSpace == true && pstr.Substring(i + 1, 1) == " ")
				{
					RetVal += pstr.Substring(i, 1);
				}
				else
				{			
					if(Count >= pos)
						break;

					RetVal = string.Empty;	
					Count++;	
				}
			}
			else
			{
				RetVal += pstr.Substring(i, 1);					
			}			
		}		
		
		// After the scan, Count is the number of items. A pos up to Count+1 keeps the buffer,
		// which then holds the last item, so "a,b" with pos 3 returns "b". Only a pos beyond
		// Count+1 gives empty, and a pos of 0 or less returns the first item.
		if((Count+1) < pos) RetVal = string.Empty;
		
		return RetVal;		
	}
	
	/// <summary>
	/// In fullscreen the current height is kept and the default width is scaled by the same factor,
	/// which keeps the default aspect ratio: with a default of 1280x720 and a 1080-pixel-high
	/// screen, nsw is 1.5 and the width is 1920. Otherwise the startup sizes are applied with the
	/// larger one as the width.
	/// </summary>
	public static void setFullScreen(bool fullscreen) {
		if (fullscreen) {
			float nsw = (float)Screen.height / (float)GlobalDefines.Instance.DEFAULT_RES_HEIGHT;
			int clampWidth = Mathf.FloorToInt(GlobalDefines.Instance.DEFAULT_RES_WIDTH * nsw);
			
			Screen.SetResolution(clampWidth, Screen.height, true);
		}
		else {
			if (screenWidth > screenHeight) Screen.SetResolution(screenWidth, screenHeight, true);
			else Screen.SetResolution(screenHeight, screenWidth, true);
		}
	}
	
	/// <summary>
	/// Same scan as above without the space rule, so every comma separates items.
	/// </summary>
	public static string GetItemPos(string pstr, int pos)
	{
		string RetVal = string.Empty;	
		int Count = 1;	
		
		for(int i = 0, j = pstr.Length; i < j; i++)
		{
			if(pstr.Substring(i, 1) == ",")
			{				
				if(Count >= pos)
					break;

				RetVal = string.Empty;	
				Count++;	
			}
			else
			{
				RetVal += pstr.Substring(i, 1);					
			}			
		}		
		
		if((Count+1) < pos) RetVal = string.Empty;
		
		return RetVal;		
	}
	
	/// <summary>
	/// Counts items as one more than the separating commas, and an empty string has zero items.
	/// With NoWhiteSpace, a comma followed by a space is not counted, which matches the
	/// three-argument GetItemPos.
	/// </summary>
	public static int GetItemCount(string pstr, bool NoWhiteSpace)
	{
		int RetVal = 1;		
		
		if(pstr == string.Empty)
			return 0;
		
		for(int i = 0, j = pstr.Length; i < j; i++)
		{
			if(NoWhiteSpace == true)
			{
				if(pstr.Substring(i, 1) == ",")
				{
					if(pstr.Substring(i + 1, 1) == " ")
						continue;
					
					RetVal++;				
				}
			}
			else
			{
				if(pstr.Substring(i, 1) == ",")
					RetVal++;				
			}
		}
		
		return RetVal;		
	}
	
	/// <summary>
	/// "a,b,c" gives 3, "" gives 0, and "a," gives 2 because the trailing empty item counts.
	/// </summary>
	public static int GetItemCount(string pstr)
	{
		int RetVal = 1;		
		
		if(pstr == string.Empty)
			return 0;
		
		for(int i = 0, j = pstr.Length; i < j; i++)
		{
			if(pstr.Substring(i, 1) == ",")
				RetVal++;					
		}
		
		return RetVal;		
	}
	
    /// <summary>
    /// Shuffles the items. Each pass builds a new list, filling every slot with the next unused
    /// item from either the front or the back at random. firstIdx and lastIdx close in from both
    /// ends, so each item is used exactly once. Random.Range(5,10) yields 5..9, which gives 4 to 8
    /// passes, each starting from the previous result. An empty input returns empty.
    /// </summary>
    public static string RandomItemInString(string pstr) 
	{
		string nstr = pstr;
		string ntemp = string.Empty;
		int maxidx = GetItemCount(pstr);
		int randIdx = 0;
		int iLoop = Random.Range(5,10);
		int firstIdx = 1;
		int lastIdx = maxidx;
		for(int x = 1; x < iLoop;x++) {
			if(ntemp != string.Empty) {
				nstr = ntemp;
				ntemp = string.Empty;
			}
			firstIdx = 1;
			lastIdx = maxidx;
			for(int i=1; i<=maxidx;i++) {
				// Integer Random.Range excludes its upper bound, so this is 1 or 2.
				randIdx = Random.Range(1,3);
				if(randIdx == 1) {
					ntemp += GetItemPos(nstr,firstIdx);
					firstIdx++;
				}
				else {
					ntemp += GetItemPos(nstr,lastIdx);
					lastIdx--;
				}
				if(i<maxidx) ntemp += ",";
			}
		}
		
		return ntemp;
	}
	
	/// <summary>
	/// Returns the 1-based index of the first item exactly equal to stringToFind, or -1 when the
	/// list is empty or has no match.
	/// </summary>
	public static int CheckItem(string stringToFind, string sourceString)
	{		
		if(sourceString == string.Empty)
			return -1;
		
		int max = GetItemCount(sourceString);
		   
		for(int i = 1; i <= max; i++)
		{
			if(GetItemPos(sourceString, i) == stringToFind)
			{	
				return i;		
			}
		}
			
		return -1;
	}
	
	/// <summary>
	/// Writes the comma only when the list already has content, so appending an empty string to an
	/// empty list leaves it empty.
	/// </summary>
	public static string AddItem(string sourceString, string addString)
	{
		string tempString = sourceString;
		
		if(tempString == string.Empty)
		{
			tempString += addString;
		}
		else
		{
			tempString += "," + addString;	
		}
		
		return tempString;
	}
	
	/// <summary>
	/// Inserts addString before the item at pos by rebuilding the list. A pos past the end, or an
	/// empty source, appends instead. A pos below 1 matches no index, so the list is rebuilt
	/// without the new item.
	/// </summary>
	public static string AddItem(string sourceString, string addString, int pos)
	{
		string newString = string.Empty;
		string tempString = string.Empty;
		int max = GetItemCount(sourceString);
		
		if(pos > max || sourceString == string.Empty)
		{
			newString = AddItem(sourceString, addString);
			UnityEngine.Debug.Log("item Created!");
		}
		else
		{
			for(int i = 1; i < max + 1; i++)
			{
				tempString = GetItemPos(sourceString, i);
				if(i == pos)
				{
					newString = AddItem(newString, addString);
					newString = AddItem(newString, tempString);
				}
				else
				{
					newString = AddItem(newString, tempString);
				}
			}
		}
				
		return newString;
	}
	
	/// <summary>
	/// Removes the item at pos. A pos outside 1..count returns the list rebuilt unchanged.
	/// </summary>
	public static string CutText(string sourceString, int pos)
	{
		string newString = string.Empty;
		string tempString = string.Empty;
		int max = GetItemCount(sourceString);
		
		for(int i = 1; i <= max; i++)
		{
			tempString = GetItemPos(sourceString, i);
			if(i != pos)
			{
				newString = AddItem(newString, tempString);
			}
		}
		
		return newString;
	}
	
	/// <summary>
	/// Removes the inclusive range fromPos..toPos: for "a,b,c,d" with 2 and 3 the result is "a,d".
	/// </summary>
	public static string CutText(string sourceString, int fromPos, int toPos)
	{
		string newString = string.Empty;
		string tempString = string.Empty;
		int max = GetItemCount(sourceString);
		
		for(int i = 1; i <= max; i++)
		{
			tempString = GetItemPos(sourceString, i);
			if(i < fromPos || i > toPos)
			{
				newString = AddItem(newString, tempString);
			}
		}
		
		return newString;
	}
	
	/// <summary>
	/// Removes every item equal to stringToCut, not just the first.
	/// </summary>
	public static string CutText(string sourceString, string stringToCut)
	{
		string newString = string.Empty;
		string tempString = string.Empty;
		int max = GetItemCount(sourceString);
		
		for(int i = 1; i <= max; i++)
		{
			tempString = GetItemPos(sourceString, i);
			if(tempString != stringToCut)
			{
				newString = AddItem(newString, tempString);
			}
		}
		
		return newString;
	}
	
	/// <summary>
	/// Replaces only the first item equal to oldString and copies later equal items as they are.
	/// </summary>
	public static string SwapItem(string sourceString, string oldString, string newString) {
		if (sourceString == string.Empty) return string.Empty;
		
		int max = GetItemCount(sourceString);
		string result = string.Empty;
		bool isFound = false;
		for(int i = 1; i <= max; i++)
		{
			if (GetItemPos(sourceString, i) == oldString) {
				if (!isFound) {
					result = AddItem(result, newString);
					isFound = true;
				}
				else {
					result = AddItem(result, oldString);
				}
			}
			else {
				result = AddItem(result, GetItemPos(sourceString, i));
			}
		}
		
		return result;		
	}

	/// <summary>
	/// Replaces the item at pos with swapString. If pos is outside the list, nothing is replaced.
	/// </summary>
	public static string SwapItemByPos(string sourceString, int pos, string swapString) {
		if (sourceString == string.Empty) return string.Empty;
		
		int max = GetItemCount(sourceString);
		string result = string.Empty;
		bool isFound = false;
		for(int i = 1; i <= max; i++)
		{
			if (i == pos) {
				if (!isFound) {
					result = AddItem(result, swapString);
					isFound = true;
				}
			}
			else {
				result = AddItem(result, GetItemPos(sourceString, i));
			}
		}
		
		return result;		
	}
	/// <summary>
	/// Bubble sort by integer value in ascending order. Items that fail to parse compare as 0 but
	/// keep their text. A swap needs a &gt; b, so equal values keep their order. When j reaches
	/// max, j+1 is one past the end and GetItemPos returns the last item again, so the pair
	/// compares equal and nothing moves. inverse then reverses the list to give descending order.
	/// </summary>
	public static string SortItem(string sourceString, bool inverse) 
	{
		int max = GetItemCount(sourceString);
		int a, b;
		for (int i = max; i >= 1; i--) {
			for (int j = 1; j <= i; j++) {
				int.TryParse(GetItemPos(sourceString, j), out a);
				int.TryParse(GetItemPos(sourceString, j+1), out b);	
				if (a > b) {
					string itemA = GetItemPos(sourceString, j);
					string itemB = GetItemPos(sourceString, j+1);
					// Each exchange takes two position replacements: A goes into j+1, then B goes
					// into j.
					sourceString = SwapItemByPos(sourceString, j+1, itemA);
					sourceString = SwapItemByPos(sourceString, j, itemB);
				}
			}
		}
		if (inverse) {
			string newString = string.Empty;
			for (int i = max; i >= 1; i--) {
				newString = AddItem(newString, GetItemPos(sourceString, i));
			}
			sourceString = newString;
		}
		return sourceString;
	}
	
	/// <summary>
	/// Same sort, but every swap is repeated at the same positions on sortOtherString, so a
	/// parallel list stays aligned. The inverse step reverses both lists, and the reordered
	/// parallel list is written back through the ref parameter.
	/// </summary>
	public static string SortItem(string sourceString, bool inverse, ref string sortOtherString) 
	{
		int max = GetItemCount(sourceString);
		string tempString = sortOtherString;
		int a, b;
		for (int i = max; i >= 1; i--) {
			for (int j = 1; j <= i; j++) {
				int.TryParse(GetItemPos(sourceString, j), out a);
				int.TryParse(GetItemPos(sourceString, j+1), out b);	
				if (a > b) {
					string itemA = GetItemPos(sourceString, j);
					string itemB = GetItemPos(sourceString, j+1);
					sourceString = SwapItemByPos(sourceString, j+1, itemA);
					sourceString = SwapItemByPos(sourceString, j, itemB);
					string otherA = GetItemPos(tempString, j);
					string otherB = GetItemPos(tempString, j+1);
					tempString = SwapItemByPos(tempString, j+1, otherA);
					tempString = SwapItemByPos(tempString, j, otherB);
				}
			}
		}
		if (inverse) {
			string newString = string.Empty;
			string tempInverse = string.Empty;
			for (int i = max; i >= 1; i--) {
				newString = AddItem(newString, GetItemPos(sourceString, i));
				tempInverse = AddItem(tempInverse, GetItemPos(tempString, i));
			}
			sourceString = newString;
			tempString = tempInverse;
		}
		sortOtherString = tempString;
		return sourceString;
	}
	
	/// <summary>
	/// Starts from 0, so an empty list or one with only negative values returns 0. Non-numeric
	/// items count as 0.
	/// </summary>
	public static int FindGreatest(string sourceString) 
	{
		int max = GetItemCount(sourceString);	
		int iGreatest = 0;
		int iTemp = 0;
		for (int i = 1; i <= max; i++) {
			int.TryParse(GetItemPos(sourceString, i), out iTemp);
			if (iTemp > iGreatest) {
				iGreatest = iTemp;
			}
		}
		return iGreatest;
	}
	// Chec Greatest by indexnya
	public static int FindGreatest(string sourceString, ref int idx) 
	{
		// idx receives the 1-based position of the last item equal to the maximum. If no item
		// equals it, for example when all values are negative, idx is left unchanged.
		int max = GetItemCount(sourceString);	
		int iGreatest = 0;
		int iTemp = 0;
		for (int i = 1; i <= max; i++) {
			int.TryParse(GetItemPos(sourceString, i), out iTemp);
			if (iTemp > iGreatest) {
				iGreatest = iTemp;
			}
		}
		
		for (int i = 1; i <= max; i++) {
			int.TryParse(GetItemPos(sourceString, i), out iTemp);
			if (iTemp == iGreatest) {
				idx = i;
			}
		}
		return iGreatest;
	}
	
	/// <summary>
	/// Seeded with the first item so that negative minimums are found. An empty list returns 0.
	/// </summary>
	public static int FindSmallest(string sourceString) 
	{
		int max = GetItemCount(sourceString);	
		int iGreatest = 0;
		int iTemp = 0;
		if (max > 0) int.TryParse(GetItemPos(sourceString, 1), out iGreatest);
		for (int i = 1; i <= max; i++) {
			int.TryParse(GetItemPos(sourceString, i), out iTemp);
			if (iTemp < iGreatest) {
				iGreatest = iTemp;
			}
		}
		return iGreatest;
	}
	
	/// <summary>
	/// idx gets the last position holding the minimum, so "4,1,1" sets idx to 3.
	/// </summary>
	public static int FindSmallest(string sourceString, ref int idx) 
	{
		int max = GetItemCount(sourceString);	
		int iGreatest = 0;
		int iTemp = 0;
		if (max > 0) int.TryParse(GetItemPos(sourceString, 1), out iGreatest);
		for (int i = 1; i <= max; i++) {
			int.TryParse(GetItemPos(sourceString, i), out iTemp);
			if (iTemp < iGreatest) {
				iGreatest = iTemp;
			}
		}
		
		for (int i = 1; i <= max; i++) {
			int.TryParse(GetItemPos(sourceString, i), out iTemp);
			if (iTemp == iGreatest) {
				idx = i;
			}
		}
		return iGreatest;
	}
}
