/*
 * Returns the string with only its first character made upper case.
 */
using System;

namespace ELBENOR
{
    public static class StringExtension
    {
        public static string ToTitleCase(string stringToConvert)
        {
            // An empty string comes back unchanged, and "report" becomes "Report".
            if (stringToConvert.Length > 0)
            {
                string NewString = stringToConvert[0].ToString();

                return NewString.ToUpper() + stringToConvert.Substring(1);
            }
            else
            {
                return stringToConvert;
            }
        }
    }
}
