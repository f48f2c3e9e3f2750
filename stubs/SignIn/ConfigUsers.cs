// Stand-in for the program's sign-in service: the users are written in web.config, as the
// membership provider's "users" attribute: name:password:e-mail:role,role;name:...
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FentaTix.SignIn
{
    public class ConfigUser
    {
        public string Name;
        public string Password;
        public string Email;
        public string[] Roles;
    }

    public static class ConfigUsers
    {
        public static Dictionary<string, ConfigUser> Read(NameValueCollection config)
        {
            Dictionary<string, ConfigUser> users = new Dictionary<string, ConfigUser>(StringComparer.OrdinalIgnoreCase);
            foreach (string entry in (config["users"] ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Trim().Split(':');
                ConfigUser user = new ConfigUser();
                user.Name = fields[0];
                user.Password = fields[1];
                user.Email = fields[2];
                user.Roles = fields[3].Split(',');
                users[user.Name] = user;
            }
            return users;
        }
    }
}
