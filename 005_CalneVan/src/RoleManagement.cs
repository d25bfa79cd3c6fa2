using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CalneVan
{
    /// <summary>
    /// Admin roles of a scope (RoleMgmt.dat): the users (object GUIDs on disk, DNs towards the console) allowed to log in
    /// to the admin console besides the domain admins. The class was missing; only Users is used.
    /// </summary>
    public class RoleManagement
    {
        public List<string> Users;

        public RoleManagement()
        {
            Users = new List<string>();
        }

        public static RoleManagement GetInstanceFromXml(string xml)
        {
            RoleManagement roleManagement = new RoleManagement();
            if (!string.IsNullOrEmpty(xml))
            {
                roleManagement.Users = XElement.Parse(xml).Elements("User").Select(user => user.Value).ToList();
            }
            return roleManagement;
        }

        public string GetXmlFromInstance()
        {
            return new XElement("RoleManagement", Users.Select(user => new XElement("User", user))).ToString();
        }
    }
}
