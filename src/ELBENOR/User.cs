/*
 * Shapes that Newtonsoft.Json fills from server responses. A User carries its default group and a
 * list of Groups, each with role, name, order and schedule flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Plugin.DeviceInfo;

namespace ELBENOR
{
	public class User
	{
		public User ()
		{
		}
		public string UserName{ get; set; }
        public string Password { get; set; }
        public string EmailAddress { get; set; }
		public string DefaultGroup { get; set; }
		public List<ELBENOR.Group> Groups { get; set; }
	}
	public class Group
	{
		public string GroupRole { get; set; }
		public string GroupName { get; set; }
		public int GroupOrder { get; set; }
		public object ReportSections { get; set; }
		public bool ViewSchedule { get; set; }
	}
}
