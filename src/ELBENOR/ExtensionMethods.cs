/*
 * Extension helpers that empty an observable collection and take the rightmost characters of a
 * string.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;


namespace ELBENOR
{
    public static class ExtensionMethods
    {
        public static bool RemoveAll<T>(this ObservableCollection<T> coll)
        {
            if (coll.Count>0)
            {
                coll.Clear();
            }

            return true;
        }

        public static string Right(this string value, int length)
        {
            // For example, "report".Right(3) gives "ort". A length that is negative or larger than
            // the string throws.
            return value.Substring(value.Length - length);
        }
    }
}
