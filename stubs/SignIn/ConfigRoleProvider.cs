// Stand-in for the program's sign-in service: the roles of the users written in web.config, read
// from the membership provider's user list.
using System;
using System.Linq;
using System.Web.Security;

namespace FentaTix.SignIn
{
    public class ConfigRoleProvider : RoleProvider
    {
        private static ConfigUser Find(string username)
        {
            ConfigUser user;
            ((ConfigMembershipProvider)Membership.Provider).Users.TryGetValue(username ?? "", out user);
            return user;
        }

        public override string[] GetRolesForUser(string username)
        {
            ConfigUser user = Find(username);
            return user == null ? new string[0] : user.Roles;
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return GetRolesForUser(username).Contains(roleName, StringComparer.OrdinalIgnoreCase);
        }

        public override string ApplicationName { get; set; }
        /// <summary>
        /// Every role change or role listing throws NotSupportedException here.
        /// </summary>
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override void CreateRole(string roleName) { throw new NotSupportedException(); }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) { throw new NotSupportedException(); }
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }
        public override string[] GetAllRoles() { throw new NotSupportedException(); }
        public override string[] GetUsersInRole(string roleName) { throw new NotSupportedException(); }
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override bool RoleExists(string roleName) { throw new NotSupportedException(); }
    }
}
