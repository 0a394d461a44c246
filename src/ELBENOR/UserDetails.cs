/*
 * Holds one user's account details as plain settable properties. LastAccess is nullable, so a user
 * with no recorded access has no date, and Roles holds a list of names.
 */
using System;
using System.Collections.Generic;

namespace ELBENOR
{
    public class UserDetails
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Company { get; set; }
        public string DeptHead { get; set; }
        public string FoxContact { get; set; }
        public string Comment { get; set; }
        public bool Locked { get; set; }
        public bool Approved { get; set; }
        public DateTime? LastAccess { get; set; }
        public List<string> Roles { get; set; }
    }
}
