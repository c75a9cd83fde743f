/*
 * Converts between semicolon-separated strings and lists of strings or integers, the form in which
 * GeneralConfig keeps list settings in its configuration section.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

namespace BELTARIA.Agent.Common.Utilities
{
    /// <summary>
    /// Provides string utitlity methods that is appreciated by BELTARIA
    /// </summary>
    public static class StringUtility
    {
        private static char DelimiterChar = ';';

        public static IList<string> ParseStringList(string value)
        {
            List<string> list = new List<string>();

            if (value == null)
            {
                return list;
            }

            // Entries are trimmed and blank ones dropped, so " a ; ;b;" gives a, b, and a trailing
            // separator adds nothing.
            string[] splitedValues = value.Split(DelimiterChar);

            if (splitedValues == null)
            {
                return list;
            }

            foreach (string splitedValue in splitedValues)
            {
                if (string.IsNullOrEmpty(splitedValue) || splitedValue.Trim() == string.Empty)
                {
                    continue;
                }

                list.Add(splitedValue.Trim());
            }

            return list;
        }

        public static IList<int> ParseIntList(string value)
        {
            List<int> list = new List<int>();

            if (value == null)
            {
                return list;
            }

            IList<string> splitedValues = ParseStringList(value);

            foreach (string splitedValue in splitedValues)
            {
                // Int32.Parse throws FormatException on a non-numeric entry, so one bad entry
                // fails the whole parse.
                list.Add(Int32.Parse(splitedValue));
            }

            return list;
        }

        public static string MergeStringList(IList<string> list)
        {
            if (list == null)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();

            foreach (string s in list)
            {
                // Each item gets a separator after it, so a, b becomes "a;b;", which
                // ParseStringList reads back as a, b; an item containing ';' would come back split
                // in two.
                builder.Append(s).Append(DelimiterChar);
            }

            return builder.ToString();
        }

        public static string MergeIntList(IList<int> list)
        {
            // A null list and an empty list both give an empty string.
            if (list == null)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();

            foreach (int i in list)
            {
                builder.Append(i).Append(DelimiterChar);
            }

            return builder.ToString();
        }
    }
}
