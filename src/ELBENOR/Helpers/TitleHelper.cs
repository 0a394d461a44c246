/*
 * Suffixes a title with the group: "Reports" becomes "Reports - " plus App.GroupName.
 */
namespace ELBENOR.Helpers
{
	public class TitleHelper
	{

		public static string setTitle(string currentTitle){

			return currentTitle + " - " + App.GroupName;
        }
       
	}
}
