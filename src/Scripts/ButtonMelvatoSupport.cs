/*
 * Treats a string as a comma-separated list with 1-based positions, and provides static helpers to
 * build, read, search, insert into, remove from, replace in, shuffle, sort and scan such lists.
 * The editing helpers rebuild a new string item by item through GetItemCount, GetItemPos and the
 * two-argument AddItem, then return it. Items are plain substrings between commas, so an item
 * can't itself hold a comma. The numeric helpers parse items with Int32.TryParse, and an item that
 * fails to parse counts as 0.
 */
using UnityEngine;
using System;

public class ButtonMelvatoSupport : MonoBehaviour {

    /// <summary>
    /// Always returns false; it reads no touch input.
    /// </summary>
    public static bool touchKlikBegan()
    {
        return false;
    }

    /// <summary>
    /// Lists every integer from start to finish inclusive, counting up or down as needed, with a
    /// comma after every item but the last. For example, (3, 1) gives "3,2,1" and (2, 2) gives "2".
    /// </summary>
    public static string CreateSequensialNumber(int start, int finish)
    {
        string temp = string.Empty;
        if (start <= finish)
        {
            for (int i = start; i <= finish; i++)
            {
                temp += i.ToString();
                if (i < finish)
                {
                    temp += ",";
                }
            }
        }
        else if (start > finish)
        {
            for (int i = start; i >= finish; i--)
            {
                temp += i.ToString();
                if (i > finish)
                {
                    temp += ",";
                }
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns the item at 1-based position pos by collecting characters up to a comma. At each
    /// comma, if pos items have been counted it returns the collected text; otherwise it clears the
    /// text and moves on. For "a,b,c", pos 2 returns "b", and pos 0 or 1 returns "a". With no comma
    /// left, the last item, "c", is what remains.
    /// </summary>
    public static string GetItemPos(string pstr, int pos)
    {
        string s = string.Empty;
        int count = 1;

        for (int i = 0, n = pstr.Length; i < n; i++)
        {
            if (pstr.Substring(i, 1) == ",")
            {
                if (count >= pos)
                {
                    return s;
                }
                s = string.Empty;
                count++;
            }
            else
            {
                s += pstr.Substring(i, 1);
            }
        }
        // After the loop, count equals the number of items and s holds the last one. Only a pos
        // more than one past the end is cleared: on "a,b", pos 3 still returns "b" while pos 4
        // returns empty. SortItem's comparison at j = count reads position count + 1 this way.
        if (count + 1 < pos)
        {
            s = string.Empty;
        }

        return s;
    }

    /// <summary>
    /// Counts the commas and adds one, so "a,b,c" gives 3, "a,,b" gives 3, and the empty string
    /// gives 1, a list of one empty item.
    /// </summary>
    public static int GetItemCount(string pstr)
    {
        int count = 1;
        if (pstr == string.Empty)
        {
            return count;
        }
        for (int i = 0, n = pstr.Length; i < n; i++)
        {
            if (pstr.Substring(i, 1) == ",")
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Shuffles the items by running several passes. Each pass rebuilds the list from the previous
    /// one, taking each next item at random from either the front or the back of the part not yet
    /// taken.
    /// </summary>
    public static string RandomItemInString(string pstr)
    {
        int ran;

        string tempString = pstr;
        string tempCamp = string.Empty;

        int count = ButtonMelvatoSupport.GetItemCount(pstr);
        // Random.Range with int bounds excludes the upper bound, so repeatStart is 5 to 9 and the
        // outer loop runs 4 to 8 passes.
        int repeatStart = UnityEngine.Random.Range(5, 10);

        int current = 1;
        int last = count;

        for (int i = 1; i < repeatStart; i++)
        {
            // From the second pass on, the previous pass's output becomes this pass's input; on
            // the first pass tempCamp is still empty, so pstr is used.
            if (tempCamp != string.Empty)
            {
                tempString = tempCamp;
                tempCamp = string.Empty;
            }

            current = 1;
            last = count;

            // current moves up from 1 and last moves down from count, and each of the count picks
            // uses up one end, so every item is taken exactly once. For "a,b,c" with picks front,
            // back, front, the pass yields "a,c,b".
            for (int j = 1; j <= count; j++)
            {
                // Range(1, 3) returns 1 or 2, giving an equal chance of front or back.
                ran = UnityEngine.Random.Range(1, 3);
                if (ran == 1)
                {
                    tempCamp += ButtonMelvatoSupport.GetItemPos(tempString, current);
                    current++;
                }
                else
                {
                    tempCamp += ButtonMelvatoSupport.GetItemPos(tempString, last);
                    last--;
                }

                if (j < count)
                {
                    tempCamp += ",";
                }
            }
        }

        return tempCamp;
    }

    /// <summary>
    /// Returns the 1-based position of the first item equal to stringToFind, or -1 if none matches
    /// or sourceString is empty. For "a,b,a" and "a" it returns 1.
    /// </summary>
    public static int CheckItem(string stringToFind, string sourceString)
    {
        if (sourceString == string.Empty)
        {
            return -1;
        }

        int n = ButtonMelvatoSupport.GetItemCount(sourceString);

        for (int idx = 1; idx <= n; idx++)
        {
            if (ButtonMelvatoSupport.GetItemPos(sourceString, idx) == stringToFind)
            {
                return idx;
            }
        }
        return -1;
    }

    /// <summary>
    /// Appends addString as a new last item, adding the comma only when sourceString already has
    /// content. An empty sourceString counts as an empty list here, so adding an empty item to it
    /// leaves it empty, and rebuild loops that start from an empty string drop empty items at the
    /// front: ",b" becomes "b".
    /// </summary>
    public static string AddItem(string sourceString, string addString)
    {
        string temp = sourceString;
        if (temp == string.Empty)
        {
            temp += addString;
        }
        else
        {
            temp += "," + addString;
        }

        return temp;
    }

    /// <summary>
    /// Inserts addString so that it becomes item pos, shifting the old item at pos and every later
    /// item one place right; for "a,b,c", pos 2 and "x" give "a,x,b,c". A pos past the item count,
    /// or an empty source, appends instead. A pos below 1 matches no item, so the list is returned
    /// as a copy.
    /// </summary>
    public static string AddItem(string sourceString, string addString, int pos)
    {
        string temp = string.Empty;
        string tempItem = string.Empty;
        int count = ButtonMelvatoSupport.GetItemCount(sourceString);

        if (pos > count || sourceString == string.Empty)
        {
            temp = ButtonMelvatoSupport.AddItem(sourceString, addString);
            Debug.Log("item Created!");
        }
        else
        {
            for (int i = 1; i < count + 1; i++)
            {
                tempItem = ButtonMelvatoSupport.GetItemPos(sourceString, i);
                // At the target position, the new item goes in first and the old item follows it.
                if (i == pos)
                {
                    temp = ButtonMelvatoSupport.AddItem(temp, addString);
                    temp = ButtonMelvatoSupport.AddItem(temp, tempItem);
                }
                else
                {
                    temp = ButtonMelvatoSupport.AddItem(temp, tempItem);
                }
            }
        }
        return temp;
    }

    /// <summary>
    /// Removes the item at position pos by copying every other item; a pos outside 1..count returns
    /// the list unchanged.
    /// </summary>
    public static string CutText(string sourceString, int pos)
    {
        string temp = string.Empty;
        string tempItem = string.Empty;

        int count = ButtonMelvatoSupport.GetItemCount(sourceString);

        for (int i = 1; i <= count; i++)
        {
            tempItem = ButtonMelvatoSupport.GetItemPos(sourceString, i);

            if (i != pos)
            {
                temp = ButtonMelvatoSupport.AddItem(temp, tempItem);
            }
        }
        return temp;
    }


    /// <summary>
    /// Removes items fromPos through toPos inclusive, so "a,b,c,d" with 2 and 3 gives "a,d". If
    /// fromPos is greater than toPos, every item passes the test and nothing is removed.
    /// </summary>
    public static string CutText(string sourceString, int fromPos, int toPos)
    {
        string temp = string.Empty;
        string tempItem = string.Empty;

        int count = ButtonMelvatoSupport.GetItemCount(sourceString);

        for (int i = 1; i <= count; i++)
        {
            tempItem = ButtonMelvatoSupport.GetItemPos(sourceString, i);

            if (i < fromPos || i > toPos)
            {
                temp = ButtonMelvatoSupport.AddItem(temp, tempItem);
            }
        }
        return temp;
    }

    /// <summary>
    /// Removes every item equal to stringToCut, not only the first.
    /// </summary>
    public static string CutText(string sourceString, string stringToCut)
    {
        string temp = string.Empty;
        string tempItem = string.Empty;

        int count = ButtonMelvatoSupport.GetItemCount(sourceString);

        for (int i = 1; i <= count; i++)
        {
            tempItem = ButtonMelvatoSupport.GetItemPos(sourceString, i);

            if (tempItem != stringToCut)
            {
                temp = ButtonMelvatoSupport.AddItem(temp, tempItem);
            }
        }
        return temp;
    }

    /// <summary>
    /// Replaces only the first item equal to oldString with newString; once the flag is set, later
    /// matches are copied through as oldString. For "a,b,a" with "a" replaced by "z", the result is
    /// "z,b,a". An empty source returns empty at once.
    /// </summary>
    public static string SwapItem(string sourceString, string oldString, string newString)
    {
        if (sourceString == string.Empty)
        {
            return string.Empty;
        }

        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        string tempString = string.Empty;
        bool stringSwaped = false;

        for (int i = 1; i <= count; i++)
        {
            if (ButtonMelvatoSupport.GetItemPos(sourceString, i) == oldString)
            {
                if (!(stringSwaped))
                {
                    tempString = ButtonMelvatoSupport.AddItem(tempString, newString);
                    stringSwaped = true;
                }
                else
                {
                    tempString = ButtonMelvatoSupport.AddItem(tempString, oldString);
                }
            }
            else
            {
                tempString = ButtonMelvatoSupport.AddItem(tempString, ButtonMelvatoSupport.GetItemPos(sourceString, i));
            }
        }
        return tempString;
    }

    /// <summary>
    /// Replaces the item at pos with swapString. Since i equals pos at most once, the flag never
    /// blocks anything, and a pos outside 1..count gives an unchanged copy.
    /// </summary>
    public static string SwapItemByPos(string sourceString, int pos, string swapString)
    {
        if (sourceString == string.Empty)
        {
            return string.Empty;
        }

        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        string tempString = string.Empty;
        bool stringSwaped = false;

        for (int i = 1; i <= count; i++)
        {
            if (i == pos)
            {
                if (!(stringSwaped))
                {
                    tempString = ButtonMelvatoSupport.AddItem(tempString, swapString);
                    stringSwaped = true;
                }
            }
            else
            {
                tempString = ButtonMelvatoSupport.AddItem(tempString, ButtonMelvatoSupport.GetItemPos(sourceString, i));
            }
        }
        return tempString;
    }

    /// <summary>
    /// Bubble-sorts the items into ascending numeric order, comparing parsed values but moving the
    /// original item strings. For "3,1,2" the passes give "1,2,3", and inverse then reverses this
    /// to "3,2,1".
    /// </summary>
    public static string SortItem(string sourceString, bool inverse)
    {
        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        int a;
        int b;

        // Each outer pass walks j up to i and swaps neighbours whose parsed values are out of
        // order, so the largest value in the unsorted part moves to position i. At j = count,
        // position j + 1 reads back the last item, so a equals b and no swap happens.
        for (int i = count; i >= 1; i--)
        {
            for (int j = 1; j <= i; j++)
            {
                // TryParse sets its out value to 0 on failure, so non-numeric items sort as 0.
                Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, j), out a);
                Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, j + 1), out b);
                if (a > b)
                {
                    string first = ButtonMelvatoSupport.GetItemPos(sourceString, j);
                    string second = ButtonMelvatoSupport.GetItemPos(sourceString, j + 1);
                    // Two position-based replacements swap the neighbours, and each one rebuilds
                    // the whole string.
                    sourceString = ButtonMelvatoSupport.SwapItemByPos(sourceString, j + 1, first);
                    sourceString = ButtonMelvatoSupport.SwapItemByPos(sourceString, j, second);
                }
            }
        }

        // inverse reads the sorted list from the last position to the first, giving descending
        // order.
        if (inverse)
        {
            string xString = string.Empty;

            for (int x = count; x >= 1; x--)
            {
                xString = ButtonMelvatoSupport.AddItem(xString, ButtonMelvatoSupport.GetItemPos(sourceString, x));
            }
            sourceString = xString;
        }
        return sourceString;
    }

    /// <summary>
    /// Sorts sourceString like the two-argument overload and applies each swap at the same
    /// positions to sortOtherString, so a parallel list stays matched item for item with its key
    /// list. sortOtherString is written back on both the plain and the inverse path.
    /// </summary>
    public static string SortItem(string sourceString, bool inverse, ref string sortOtherString)
    {
        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        int a;
        int b;
        string string2 = sortOtherString;

        for (int i = count; i >= 1; i--)
        {
            for (int j = 1; j <= i; j++)
            {
                Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, j), out a);
                Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, j + 1), out b);
                if (a > b)
                {
                    string first = ButtonMelvatoSupport.GetItemPos(sourceString, j);
                    string second = ButtonMelvatoSupport.GetItemPos(sourceString, j + 1);
                    sourceString = ButtonMelvatoSupport.SwapItemByPos(sourceString, j + 1, first);
                    sourceString = ButtonMelvatoSupport.SwapItemByPos(sourceString, j, second);
                    // The other list is swapped by position, not by value, so its items follow
                    // their keys whatever their own content.
                    string otherFirst = ButtonMelvatoSupport.GetItemPos(string2, j);
                    string otherSecond = ButtonMelvatoSupport.GetItemPos(string2, j + 1);
                    string2 = ButtonMelvatoSupport.SwapItemByPos(string2, j + 1, otherFirst);
                    string2 = ButtonMelvatoSupport.SwapItemByPos(string2, j, otherSecond);
                }
            }
        }

        if (inverse)
        {
            string xString = string.Empty;
            string xString2 = string.Empty;

            for (int x = count; x >= 1; x--)
            {
                xString = ButtonMelvatoSupport.AddItem(xString, ButtonMelvatoSupport.GetItemPos(sourceString, x));
                xString2 = ButtonMelvatoSupport.AddItem(xString2, ButtonMelvatoSupport.GetItemPos(string2, x));
            }
            sourceString = xString;
            sortOtherString = xString2;

        }
        else
        {
            sortOtherString = string2;
        }
        return sourceString;
    }

    /// <summary>
    /// Returns the largest parsed value, starting from 0. An all-negative list therefore returns 0,
    /// and non-numeric items count as 0.
    /// </summary>
    public static int FindGreatest(string sourceString)
    {
        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        int greatest = 0;
        int compare = 0;

        for (int i = 1; i <= count; i++)
        {
            Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, i), out compare);
            if (compare > greatest)
            {
                greatest = compare;
            }
        }
        return greatest;
    }

    /// <summary>
    /// Finds the largest value as the one-argument overload does, then a second scan sets idx to
    /// the last position holding it: "4,9,9" returns 9 with idx 3. If no item equals the result, as
    /// with "-2,-5" where 0 is returned, idx keeps its incoming value.
    /// </summary>
    public static int FindGreatest(string sourceString, ref int idx)
    {
        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        int greatest = 0;
        int compare = 0;

        for (int i = 1; i <= count; i++)
        {
            Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, i), out compare);
            if (compare > greatest)
            {
                greatest = compare;
            }
        }

        for (int s = 1; s <= count; s++)
        {
            Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, s), out compare);
            if (compare == greatest)
            {
                idx = s;
            }
        }

        return greatest;
    }

    /// <summary>
    /// Returns the smallest parsed value, starting from int.MaxValue. Non-numeric or empty items
    /// parse as 0 and can win, so the empty string returns 0.
    /// </summary>
    public static int FindSmallest(string sourceString)
    {
        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        int smallest = int.MaxValue;
        int compare = 0;

        for (int i = 1; i <= count; i++)
        {
            Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, i), out compare);
            if (compare < smallest)
            {
                smallest = compare;
            }
        }
        return smallest;
    }

    /// <summary>
    /// Finds the minimum as FindSmallest does, then a second scan leaves idx at the last position
    /// whose value equals it; "5,2,2" returns 2 with idx 3.
    /// </summary>
    public static int FindSmallest(string sourceString, ref int idx)
    {
        int count = ButtonMelvatoSupport.GetItemCount(sourceString);
        int smallest = int.MaxValue;
        int compare = 0;

        for (int i = 1; i <= count; i++)
        {
            Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, i), out compare);
            if (compare < smallest)
            {
                smallest = compare;
            }
        }

        for (int s = 1; s <= count; s++)
        {
            Int32.TryParse(ButtonMelvatoSupport.GetItemPos(sourceString, s), out compare);
            if (compare == smallest)
            {
                idx = s;
            }
        }
        return smallest;
    }

}
