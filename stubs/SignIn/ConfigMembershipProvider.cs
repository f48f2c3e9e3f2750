// Stand-in for the program's sign-in service: a membership provider that knows the users written in
// web.config (see ConfigUsers) and nothing else.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Security;

namespace FentaTix.SignIn
{
    public class ConfigMembershipProvider : MembershipProvider
    {
        internal Dictionary<string, ConfigUser> Users = new Dictionary<string, ConfigUser>();

        public override void Initialize(string name, NameValueCollection config)
        {
            Users = ConfigUsers.Read(config);
            config.Remove("users");
            base.Initialize(name, config);
        }

        /// <summary>
        /// Unlike SqlMembershipProvider, the clear password is compared as stored, and failed
        /// attempts are neither counted nor lead to lockout.
        /// </summary>
        public override bool ValidateUser(string username, string password)
        {
            ConfigUser user;
            return username != null && Users.TryGetValue(username, out user) && user.Password == password;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            ConfigUser user;
            if (username == null || !Users.TryGetValue(username, out user))
            {
                return null;
            }
            // The user name doubles as the provider key, where SqlMembershipProvider uses a Guid.
            // userIsOnline is ignored, and every date is DateTime.MinValue.
            return new MembershipUser(Name, user.Name, user.Name, user.Email, "", "", true, false,
                DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
        }

        /// <summary>
        /// Returns the first match without the duplicate check SqlMembershipProvider makes when
        /// RequiresUniqueEmail is true.
        /// </summary>
        public override string GetUserNameByEmail(string email)
        {
            foreach (ConfigUser user in Users.Values)
            {
                if (string.Equals(user.Email, email, StringComparison.OrdinalIgnoreCase))
                {
                    return user.Name;
                }
            }
            return null;
        }

        public override string ApplicationName { get; set; }
        public override bool EnablePasswordReset { get { return false; } }
        public override bool EnablePasswordRetrieval { get { return false; } }
        public override int MaxInvalidPasswordAttempts { get { return 0; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override int MinRequiredPasswordLength { get { return 0; } }
        public override int PasswordAttemptWindow { get { return 0; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Clear; } }
        public override string PasswordStrengthRegularExpression { get { return ""; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override bool RequiresUniqueEmail { get { return true; } }

        /// <summary>
        /// Creating, changing or listing users throws NotSupportedException here.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword) { throw new NotSupportedException(); }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { return GetUser(providerUserKey as string, userIsOnline); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
    }
}
