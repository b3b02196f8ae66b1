/*
 * Helpers on strings for building file names, stripping a fixed punctuation set, counting words
 * and splitting search lines. GetSearchCriteria passes the line through JoinQuotedParts before
 * splitting it on commas. JoinQuotedParts finds the first pair of double quotes with
 * FindDelimiter, walks the later quotes and rejoins the pieces with commas. GetDelimitedRanges
 * walks the quotes the same way but returns positions instead of text.
 */
using System;

using System.Collections.Generic;

using System.IO;

using System.Linq;

using System.Text;



namespace Ralralin
{
    public static class StringExtensions
    {
        // ReplaceInvalidFileChars to construct a filename to be saved to disk
        static char[] enocelCharArray = new char[] { ' ', ',', '.', ';', ':', '"' };



        /// <summary>
        /// Each character found in the invalid set becomes one repChar, so the length is kept: with
        /// new[]{' '} and '_', "a b c" becomes "a_b_c". A null set falls back to the platform's
        /// invalid file name characters.
        /// </summary>
        public static string ReplaceInvalidFileChars(this string str, char repChar, char[] invalidPathChars = null)
        {
            string invalidPathsChars = new string(invalidPathChars == null ? Path.GetInvalidFileNameChars() : invalidPathChars);
            StringBuilder filteredStr = new StringBuilder();

            foreach (char c in str)
            {
                if (invalidPathsChars.IndexOf(c) >= 0)
                {
                    filteredStr.Append(repChar);
                    continue;
                }
                filteredStr.Append(c);
            }
            return filteredStr.ToString();
        }

        public static string Concatenate(this string[] strings)
        {
            string fileName = "";
            int i;

            for (i = 0; i < strings.Length; i++)
            {
                fileName = fileName + strings[i];
            }
            return fileName;
        }

        public static string Remove(this string str, char c)
        {
            if (string.IsNullOrEmpty(str))
                return "";

            else

                return (new string(str.Where(ch => ch != c).ToArray()));
        }

        public static string Remove(this string str, char[] chars)
        {
            if (string.IsNullOrEmpty(str))
                return "";

            return new string(str.Where(c => chars.All(key => key != c)).ToArray());
        }

        /// <summary>
        /// Removes every character of enocelCharArray (space, comma, period, semicolon, colon,
        /// double quote), not only spaces.
        /// </summary>
        public static string RemoveSpaces(this string str)
        {
            return str.Remove(enocelCharArray);
        }

        /// <summary>
        /// Trims that same set from both ends only, so "  a, b." becomes "a, b".
        /// </summary>
        public static string TrimStartEnd(this string str)
        {
            str = str.TrimStart(enocelCharArray);
            str = str.TrimEnd(enocelCharArray);

            return str;
        }
        

        /// <summary>
        /// Recup search criteria in a string line
        /// </summary>
        public static List<string> GetSearchCriteria(this string str)
        {
            // A line with no double quotes comes back from JoinQuotedParts unchanged, so "x,y"
            // gives ["x","y"].
            string pat1 = JoinQuotedParts(str);

            return new List<string>(pat1.Split(','));
        }

        /// <summary>
        /// WARNING if first "word" of string starts in 0 then the string is considered as empty and "nothing" (empty) is added to list
        /// </summary>
        private static string JoinQuotedParts(string col)
        {
            List<string> words = new List<string>();
            int idx0 = 0, idx1 = 0;

            idx1 = col.FindDelimiter('"', ref idx0);
            if (idx1 >= 0)
                words.Add(col.Substring(idx0 + 1, idx1 - 1 - idx0));

            // Each pass searches from just after the last quote found. A later quote adds the text
            // before it. The loop ends when there is no further quote or when the next quote sits
            // right at i.
            for (int i = idx1 + 1; ; i = idx1 + 1)
            {
                idx1 = col.IndexOf('"', i);

                if (idx1 > i)
                    words.Add(col.Substring(i, idx1 - i));

                else
                    break;
            }
            // If the loop ended with no quote found, idx1 is -1 and this adds the whole string.
            // Otherwise it adds what follows the adjacent quote.
            words.Add(col.Substring(idx1+1));

            return string.Join(",", words);
        }

        /// <summary>
        /// WARNING if first "word" of string starts in 0 then the string is considered as empty and "nothing" (empty) is added to list
        /// </summary>
        private static List<(int start, int end)> GetDelimitedRanges(this string str, char c)
        {
            if (str == null)
                return new List<(int start, int end)>();

            List<(int start, int end)> ls = new List<(int start, int end)>();
            int idx0 = 0, idx1 = 0;

            idx1 = str.FindDelimiter(c, ref idx0);
            if (idx1 >= 0)
                ls.Add((idx0 + 1, idx1 - idx0 - 1));

            for (int i = idx1 + 1; ; i = idx1 + 1)
            {
                idx1 = str.IndexOf(c, i);

                if (idx1 > i)
                    ls.Add((i, idx1 - i));

                else
                    break;
            }
            ls.Add((idx1, str.Length - idx1 + 1));

            return ls;
        }

        /// <summary>
        /// Returns the index of the second occurrence of c and leaves the first in lastIdx. With
        /// one occurrence or none it returns -1, and lastIdx is -1 only when c is absent.
        /// </summary>
        private static int FindDelimiter(this string str, char c, ref int lastIdx)
        {
            if (str == null)
                return -1;

            int len = str.Length;

            int idx1 = str.IndexOf(c);

            lastIdx = idx1;

            if (idx1 >= 0)
            {
                lastIdx = idx1;

                // The search for the second delimiter starts just after the first one.
                idx1 = str.IndexOf(c, idx1 + 1);
            }

            return idx1;
        }

        /// <summary>
        /// Null or whitespace input comes back as is; otherwise "abc" becomes "●●●" with the
        /// default character.
        /// </summary>
        public static string ToSameCharString(this string src, char uniqueChar = '●')
        {
            if (string.IsNullOrWhiteSpace(src))
                return src;

            return new string(uniqueChar, src.Length);
        }

        /// <summary>
        /// Only spaces separate words and empty pieces are dropped, so "a  b" counts 2, while tabs
        /// do not split.
        /// </summary>
        public static int WordCount(this string str)
        {
            return str.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}
