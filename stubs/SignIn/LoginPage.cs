// Stand-in for the program's sign-in page (Login.aspx): forms authentication of the users written in web.config.
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FentaTix.SignIn
{
    public class LoginPage : Page
    {
        protected TextBox txtUserName;
        protected TextBox txtPassword;
        protected Label lblFailure;

        protected void btnSignIn_Click(object sender, EventArgs e)
        {
            if (Membership.ValidateUser(txtUserName.Text, txtPassword.Text))
            {
                FormsAuthentication.RedirectFromLoginPage(txtUserName.Text, false);
            }
            else
            {
                lblFailure.Visible = true;
            }
        }
    }
}
