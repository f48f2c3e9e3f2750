/*
 * Renders a blog post's comment thread and a form for adding a comment, applying this module's
 * blog settings on every request. Page_Load reads the post ID from the 'blogid' query string,
 * loads settings through GetBlogEmail and InitializeCommentControl, and rebuilds the thread with
 * BindComment. Settings that the click handler needs later are kept in ViewState.
 * btnAddComment_Click checks the blacklist, moderates and filters the text, stores it through the
 * data context and mails subscribers. Reply buttons write the parent comment ID to session, so the
 * next submission becomes a nested reply, and a captcha code held in Session is checked by a
 * compare validator.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FentaTix.FentaTixClass.MessageManagement;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class AddComment : BaseUserControl
    {

        #region "Properties"
        bool isCommentDisplay = false;
        /// <summary>
        /// Sort order passed to the root-comment query in BindComment; replaced by the
        /// DisplayCommentsAtTop setting value when that row is present.
        /// </summary>
        string displayOrder = "ASC";
        /// <summary>
        /// Parsed from SageUserModuleID on each load and used to scope every setting, post and
        /// blacklist query to this module instance.
        /// </summary>
        private int UserModuleID = 0;
        /// <summary>
        /// Standard .NET date format string for comment dates: 'd' (short date) unless the
        /// DateFormat setting overrides it in GetBlogEmail, which runs before BindComment.
        /// </summary>
        string dateFormat = "d";

        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Cryptographic generator used only by GenerateRandomCode.
        /// </summary>
        private RandomNumberGenerator random = RandomNumberGenerator.Create();
        /// <summary>
        /// 36 symbols, the letters A to Z and the digits 0 to 9; GenerateRandomCode relies on this
        /// count for its rejection bound.
        /// </summary>
        private string[] captchaCharacters = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        #endregion
        #region "Event Handler"
        protected void Page_Load(object sender, EventArgs e)
        {

            try
            {
                // Parsed first because every settings and blacklist query below filters on it; a
                // non-numeric value throws and is handled by the catch.
                this.UserModuleID = int.Parse(base.SageUserModuleID);
                if (!IsPostBack)
                {
                    // A new code is issued only on the first request, so on postback the code the
                    // visitor saw stays in session and the validator keeps comparing against it.
                    Session["CaptchaImageText"] = GenerateRandomCode();
                    cvCaptchaValue.ValueToCompare = Session["CaptchaImageText"].ToString();
                    CaptchaImage.ImageUrl = "~/CaptchaImageHandler.aspx";
                }
                // Runs before InitializeControls so that dateFormat and ViewState["BlogEmail"] are
                // set before comments are rendered or mail is sent.
                GetBlogEmail();
                int postCount = GetPostCount();
                // When the post ID is missing, cannot be parsed or matches no post, the whole
                // add-comment panel is hidden and no comments are bound.
                if (postCount > 0)
                {
                    InitializeControls();
                    // Dynamic Reply buttons are recreated here on every request, postbacks
                    // included, so their Click events can be raised after load.
                    BindComment();
                }
                else
                {
                    pnlCommentAdd.Visible = false;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Returns the number of rows the post lookup gives for the 'blogid' query value, or 0 when
        /// the parameter is absent. TryParse leaves blogPostID at 0 for a non-numeric value, so the
        /// lookup then runs with ID 0.
        /// </summary>
        private int GetPostCount()
        {
            int count = 0;
            if (Request.QueryString["blogid"] != null)
            {
                int blogPostID = 0;
                int.TryParse(Request.QueryString["blogid"].ToString(), out blogPostID);
                count = dbBlog.sp_BlogPostGetByBlogPostID(blogPostID, GetPortalID, UserModuleID).Count();
            }
            return count;
        }


        /// <summary>
        /// When the 'General' tab is enabled for this portal and module, copies the BlogEmail
        /// setting into ViewState for SendEmailToSubscriber and the DateFormat setting into
        /// dateFormat. Keys are trimmed before matching, and other keys are ignored.
        /// </summary>
        private void GetBlogEmail()
        {
            bool isGeneralEnabled = false;
            BlogClass blogClass = new BlogClass();
            isGeneralEnabled = blogClass.GetTabStatus(GetPortalID, UserModuleID, "General");
            if (isGeneralEnabled)
            {
                // Uses the portal and setting IDs that GetTabStatus left on blogClass.
                var setting = dbBlog.sp_BlogGetSettingKeyValueBySettingID(blogClass.PortalID, blogClass.BlogSettingID, UserModuleID);
                foreach (var setKey in setting)
                {
                    switch (setKey.SettingKey.Trim())
                    {
                        case "BlogEmail":
                            ViewState["BlogEmail"] = setKey.SettingValue;
                            break;
                        case "DateFormat":
                            dateFormat = setKey.SettingValue;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prefills the identity fields for signed-in users, then applies the comment settings.
        /// </summary>
        public void InitializeControls()
        {
            // Any user name other than SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0] is treated as a
            // membership account whose name and email can be read from Membership.
            if (GetUsername != SystemSetting.SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0])
            {
                FillFormAttributes();
            }
            InitializeComment();
        }

        /// <summary>
        /// Checks the 'Comment' tab. When it is enabled, stores the portal and setting IDs in
        /// ViewState, where BlackListing reads them back on postback, and applies each comment
        /// setting; otherwise it hides the form panel.
        /// </summary>
        private void InitializeComment()
        {
            bool isCommentEnabled = false;
            BlogClass blogClass = new BlogClass();
            isCommentEnabled = blogClass.GetTabStatus(GetPortalID, UserModuleID, "Comment");
            if (isCommentEnabled)
            {
                this.ViewState["BlogSettingID"] = blogClass.BlogSettingID;
                this.ViewState["PortalID"] = blogClass.PortalID;
                InitializeCommentControl(blogClass.PortalID, blogClass.BlogSettingID);
                isCommentDisplay = true;
            }
            else
            {
                pnlCommentAdd.Visible = false;
            }
        }

        /// <summary>
        /// Walks the key/value settings rows and applies each one. Some rows toggle form controls
        /// directly; others are stored in ViewState for btnAddComment_Click, BindComment and
        /// GetChildComment to read on later requests. Several cases close the form by hiding every
        /// input block and showing lblAlert instead.
        /// </summary>
        private void InitializeCommentControl(int portalId, int blogSettingId)
        {
            try
            {
                var setting = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                DateTime assignedDate = new DateTime();
                foreach (var setKey in setting)
                {
                    switch (setKey.SettingKey.Trim())
                    {
                        // Closes commenting a set number of days after the post's AddedOn. With
                        // the value 7 and a post added on day D, the form is hidden once the
                        // current time reaches D plus 7 days; '0' leaves commenting open.
                        case "CloseCommentAfter":
                            assignedDate = new DateTime();
                            if (Request.QueryString["blogid"] != null)
                            {
                                if (setKey.SettingValue != "0")
                                {
                                    int blogpostid = int.Parse(Request.QueryString["blogid"].ToString());
                                    var result = dbBlog.sp_BlogPostGetByBlogPostID(blogpostid, GetPortalID, UserModuleID);
                                    // If the lookup yields several rows, the AddedOn of the last
                                    // row wins; if it yields none, assignedDate keeps DateTime's
                                    // default value.
                                    foreach (var post in result)
                                    {
                                        assignedDate = post.AddedOn.Value;

                                    }
                                    int daycount = int.Parse(setKey.SettingValue.ToString());
                                    assignedDate = assignedDate.AddDays(daycount);
                                    if (System.DateTime.Now >= assignedDate)
                                    {
                                        divAlertField.Visible = true;
                                        pSubscribe.Visible = false;
                                        divCommentField.Visible = false;
                                        divNameAddField.Visible = false;
                                        divCommentHeader.Visible = false;
                                        pAddComment.Visible = false;
                                        divCaptcha.Visible = false;
                                        lblAlert.Text = "Post is Closed to Comment.";
                                    }
                                }

                            }
                            break;

                        case "CommentEditor":
                            // 'Editor' shows the rich editor. Any other value shows the plain text
                            // box and records that choice in ViewState["CommentTextBox"] for the
                            // FormatEmotion case.
                            if (setKey.SettingValue == "Editor")
                            {
                                txtComment.Visible = false;
                                edtComment.Visible = true;
                                simpleTextBox.Visible = false;
                            }
                            else
                            {
                                this.ViewState["CommentTextBox"] = "True";
                                txtComment.Visible = true;
                                edtComment.Visible = false;
                            }
                            break;
                        case "CommentorAllowed":
                            // 'Registered' limits commenting to members: a request under the
                            // SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0] name sees a login prompt in
                            // place of the form.
                            if (setKey.SettingValue == "Registered")
                            {
                                if (GetUsername == SystemSetting.SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0])
                                {
                                    divAlertField.Visible = true;
                                    pSubscribe.Visible = false;
                                    divCommentField.Visible = false;
                                    divNameAddField.Visible = false;
                                    divCommentHeader.Visible = false;
                                    pAddComment.Visible = false;
                                    divCaptcha.Visible = false;
                                    lblAlert.Text = "Please! Login to Comment.";
                                }
                            }
                            break;
                        case "DisplayCaptcha":
                            if (setKey.SettingValue == "No")
                            {
                                divCaptcha.Visible = false;
                            }
                            break;
                        case "DisplaySubscribeComment":
                            if (setKey.SettingValue == "No")
                            {
                                chkNotification.Visible = false;
                                lblCommentSubscription.Visible = false;
                            }
                            break;
                        case "DisplayComment":
                            if (setKey.SettingValue == "No")
                            {
                                pnlCommentAdd.Visible = false;
                            }
                            break;
                        // A non-zero limit closes the form once the root-level comment count
                        // reaches it. With a limit of 5 and 5 root comments, 5 < 5 is false and
                        // the form is hidden. A limit of 0 means no limit.
                        case "MaxNumberOfCommentRootLevel":
                            int maxRootComments = int.Parse(setKey.SettingValue.ToString());
                            if (maxRootComments != 0)
                            {
                                int rootCommentCount = 0;
                                rootCommentCount = getCommentRootLevelCount();
                                if (!(rootCommentCount < maxRootComments))
                                {
                                    divAlertField.Visible = true;
                                    pSubscribe.Visible = false;
                                    divCommentField.Visible = false;
                                    divNameAddField.Visible = false;
                                    divCommentHeader.Visible = false;
                                    pAddComment.Visible = false;
                                    divCaptcha.Visible = false;
                                    lblAlert.Text = "Post is Closed to Comment.";
                                }
                            }
                            break;
                        case "MaxNumberOfCommentDeepLevel":
                            // This value and the ones stored below are read back by
                            // btnAddComment_Click, BindComment and GetChildComment, which call
                            // ToString or int.Parse on them directly.
                            this.ViewState["CommentDeepLevel"] = setKey.SettingValue;
                            break;
                        case "IsCommentModerated":
                            this.ViewState["IsCommentModerated"] = setKey.SettingValue;
                            break;
                        case "ModerateCommentIfNumberOfLinks":
                            this.ViewState["NumOfLink"] = setKey.SettingValue;
                            break;
                        case "ModerateIfCommentContains":
                            this.ViewState["ModerateList"] = setKey.SettingValue;
                            break;
                        case "EmailNotificationOnNewComment":
                            this.ViewState["EmailNotifyToBlogger"] = setKey.SettingValue;
                            break;
                        case "RemoveIfCommentContains":
                            this.ViewState["RemoveList"] = setKey.SettingValue;
                            break;
                        case "EnableNestedComment":
                            this.ViewState["EnableNestedComment"] = setKey.SettingValue;
                            break;
                        case "FormatEmotion":
                            this.ViewState["FormatEmotion"] = setKey.SettingValue;
                            // Chooses which rich editor is shown; btnAddComment_Click uses the
                            // same 'Yes' value to decide which editor's Content to read.
                            if (setKey.SettingValue == "No")
                            {
                                edtCommentWithoutEmotion.Visible = true;
                                edtComment.Visible = false;
                            }
                            else
                            {
                                edtCommentWithoutEmotion.Visible = false;
                                edtComment.Visible = true;
                            }
                            // When the plain text box was chosen, both rich editors stay hidden
                            // whatever FormatEmotion says. The flag comes from ViewState, so it
                            // may have been stored by the CommentEditor case earlier in this loop
                            // or on an earlier request.
                            if (this.ViewState["CommentTextBox"] != null)
                            {
                                edtCommentWithoutEmotion.Visible = false;
                                edtComment.Visible = false;
                            }

                            break;
                        case "DisplayCommentsAtTop":
                            // Passed unchanged to the root-comment query in BindComment as its
                            // sort order.
                            displayOrder = setKey.SettingValue;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Fills the name and email fields from the membership record and makes them read-only, so
        /// a signed-in user posts under those values.
        /// </summary>
        private void FillFormAttributes()
        {
            MembershipUser user = Membership.GetUser(GetUsername);
            txtName.Text = user.UserName;
            txtName.ReadOnly = true;
            txtEmail.Text = user.Email;
            txtEmail.ReadOnly = true;
        }

        /// <summary>
        /// Counts the root comments of the current post, always with 'ASC' order because only the
        /// count is used; returns 0 when 'blogid' is absent.
        /// </summary>
        private int getCommentRootLevelCount()
        {
            int rootCommentCount = 0;
            if (Request.QueryString["blogid"] != null)
            {
                rootCommentCount = dbBlog.sp_BlogPostCommentsGetPArentByBlogPostID(int.Parse(Request.QueryString["blogid"].ToString()), "ASC").Count();
            }
            return rootCommentCount;
        }

        /// <summary>
        /// Builds a six-character captcha code from captchaCharacters. Bytes 252 to 255 are
        /// rejected and redrawn because 252 is 7 × 36: each of the 36 characters is then reached by
        /// exactly 7 accepted byte values, so the modulo gives every character the same chance. For
        /// example, byte 40 gives 40 % 36 = 4, the character 'E'.
        /// </summary>
        private string GenerateRandomCode()
        {
            string s = "";
            byte[] buffer = new byte[1];
            for (int i = 0; i < 6; i++)
            {
                do
                {
                    this.random.GetBytes(buffer);
                } while (buffer[0] >= 252);
                s = String.Concat(s, this.captchaCharacters[buffer[0] % this.captchaCharacters.Length]);
            }
            return s;
        }

        /// <summary>
        /// Issues a new captcha code, points the validator at it and refreshes the captcha update
        /// panel, so only that part of the page is redrawn.
        /// </summary>
        protected void Refresh_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                CaptchaPanel.Update();
                Session["CaptchaImageText"] = GenerateRandomCode();
                cvCaptchaValue.ValueToCompare = Session["CaptchaImageText"].ToString();
                CaptchaImage.ImageUrl = "~/CaptchaImageHandler.aspx";
                CaptchaPanel.Update();

            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #endregion
        #region "Click Button Event"

        /// <summary>
        /// Stores a submitted comment. The steps run in this order: validators, the sender
        /// blacklist lookup, the content blacklist check, then the moderation checks, term removal
        /// and the insert. A blacklisted comment is recorded in the blacklist instead of being
        /// posted.
        /// </summary>
        protected void btnAddComment_Click(object sender, EventArgs e)
        {
            // Stops on any failed validator, the captcha comparison included.
            if (!Page.IsValid)
            {
                return;
            }
            // Closes the reply popup that Reply_Click may have opened.
            mpeComment.Hide();
            bool isUserBlackListed = false;//status of user
            bool isNotify = false;
            bool isApproved = true;
            // 0 marks a root comment; it is replaced by the parent ID that Reply_Click stored in
            // session.
            int pPostCommentID = 0;//parentID null
            isUserBlackListed = GetStatusOfUser();

            if (!isUserBlackListed)
            {
                int numOfLink = 0;
                string name = string.Empty;
                string url = string.Empty;
                string emailID = string.Empty;
                string comment = string.Empty;
                // Plain text is HTML-encoded here because BindComment writes comment text into the
                // page unencoded; editor content is kept as the editor's markup.
                if (txtComment.Visible)
                {
                    comment = HttpUtility.HtmlEncode(txtComment.Text);
                }
                else
                {
                    if (this.ViewState["FormatEmotion"].ToString() == "Yes")
                    {
                        comment = this.edtComment.Content;
                    }
                    else
                    {
                        comment = this.edtCommentWithoutEmotion.Content;
                    }
                }

                bool isListed = false;

                // Blacklist terms are checked before any moderation, so a listed comment is never
                // inserted as a comment.
                isListed = BlackListing(comment);
                bool isModerated = false, isLimitedLinkExceed = false, isModeratedContain = false;
                if (!isListed)
                {
                    if (this.ViewState["IsCommentModerated"].ToString() == "Yes")
                    {
                        isModerated = true;
                    }
                    numOfLink = GetLinkFromComment(comment);

                    if ((numOfLink >= int.Parse(this.ViewState["NumOfLink"].ToString())) && int.Parse(this.ViewState["NumOfLink"].ToString()) != 0)
                    {
                        isLimitedLinkExceed = true;
                    }
                    isModeratedContain = ModerateIfConatains(comment);//"Contain string to be moderated"

                    // Removal runs after the link count and the moderation-term check, so those
                    // checks see the original text while the stored comment gets the replaced
                    // text.
                    comment = RemoveIfCommentContains(comment);

                    // Any one of the three conditions stores the comment unapproved and switches
                    // the message shown below.
                    if (isModerated || isLimitedLinkExceed || isModeratedContain)
                    {
                        isApproved = false;
                    }
                    if (chkNotification.Checked) isNotify = true;
                    if (Session["CommentParentID"] != null)
                    {
                        // Parsed from the session string that Reply_Click wrote.
                        pPostCommentID = int.Parse(Session["CommentParentID"].ToString());
                    }
                    // Members post under their membership name and email with an empty URL; other
                    // visitors post with the name, email and URL typed into the form.
                    if (GetUsername != SystemSetting.SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0])
                    {
                        MembershipUser user = Membership.GetUser(GetUsername);
                        if (Request.QueryString["blogid"] != null)
                        {
                            dbBlog.sp_BlogPostCommentAdd(int.Parse(Request.QueryString["blogid"].ToString()), user.UserName, user.Email, "", Request.UserHostAddress, comment, isApproved, pPostCommentID, isNotify, GetPortalID, GetUsername);
                            // Notifies earlier commenters, and the blog address when configured,
                            // with this commenter as the sender.
                            SendEmailToSubscriber(user.Email, user.UserName);
                        }

                    }
                    else
                    {
                        name = txtName.Text.Trim();
                        emailID = txtEmail.Text.Trim();
                        url = txtURL.Text.Trim();

                        if (Request.QueryString["blogid"] != null)
                        {
                            dbBlog.sp_BlogPostCommentAdd(int.Parse(Request.QueryString["blogid"].ToString()), name, emailID, url, Request.UserHostAddress, comment, isApproved, pPostCommentID, isNotify, GetPortalID, GetUsername);
                            SendEmailToSubscriber(emailID, name);
                        }

                    }
                    // Both outcomes show a success-type message; only the localized text key
                    // differs.
                    if (isApproved)
                        ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogCommentAdded"), "", SageMessageType.Success);
                    else
                        ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogCommentModerate"), "", SageMessageType.Success);

                }
                else
                {
                    // Records the IP, email and name together with the comment text, so
                    // GetStatusOfUser can match this sender on a later submission.
                    if (GetUsername != SystemSetting.SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0])
                    {
                        MembershipUser user = Membership.GetUser(GetUsername);
                        dbBlog.sp_BlogBlackListAdd(Request.UserHostAddress, user.Email, user.UserName, comment, UserModuleID, GetPortalID);
                    }
                    else
                    {
                        dbBlog.sp_BlogBlackListAdd(Request.UserHostAddress, txtEmail.Text, GetUsername, comment, UserModuleID, GetPortalID);
                    }
                    ShowMessage(SageMessageTitle.Warning.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogCommentBlackListed"), "", SageMessageType.Alert);

                }

            }
            else
            {

                //The comment/email/ip is blacklisted. Can't post comments from this location!!
                ShowMessage(SageMessageTitle.Warning.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogCommentBlackListed"), "", SageMessageType.Alert);
            }
            // Rebuilds the thread so the page reflects the outcome of this postback.
            BindComment();
        }

        /// <summary>
        /// Returns true when the comment contains any comma-separated term of the
        /// BlackListIfCommentContains setting, ignoring case. The setting is read fresh from the
        /// database using the portal and setting IDs kept in ViewState. Example: the list
        /// 'spam,,ads' yields 'spam', '' and 'ads'; the empty entry is skipped, and 'Buy ADS'
        /// matches 'ads'. On an exception it reports the error and returns false.
        /// </summary>
        private bool BlackListing(string comment)
        {
            bool returnValue = false;
            char[] splitter = { ',' };
            string blackListWord = string.Empty;
            try
            {
                var blogkeyvalueset = dbBlog.sp_BlogGetSettingKeyValueBySettingID(Convert.ToInt32(this.ViewState["PortalID"]), Convert.ToInt32(this.ViewState["BlogSettingID"]), UserModuleID);
                foreach (var setKey in blogkeyvalueset)
                {
                    switch (setKey.SettingKey.Trim())
                    {
                        case "BlackListIfCommentContains":
                            blackListWord = setKey.SettingValue;
                            break;
                    }
                }
                string[] substrings = blackListWord.ToLower().Split(splitter);
                if (substrings.Length > 0)
                {
                    for (int i = 0; i < substrings.Length; i++)
                    {
                        if (substrings[i] != "")
                        {
                            if (comment.ToLower().Contains(substrings[i]))
                            {
                                returnValue = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            return returnValue;
        }

        private int GetLinkFromComment(string comment)
        {
            int countHttp = 0;
            string pattern = "http://";
            string[] substrings = comment.Split(new string[] { pattern }, StringSplitOptions.None);
            countHttp = substrings.Length - 1;
            return countHttp;
        }

        /// <summary>
        /// Returns true when any non-empty comma-separated term of the ModerateIfCommentContains
        /// setting appears in the comment, ignoring case; the comment is then stored unapproved.
        /// </summary>
        private bool ModerateIfConatains(string comment)
        {
            bool returnValue = false;
            string moderateList = this.ViewState["ModerateList"].ToString().ToLower();
            char[] splitter = { ',' };
            string[] substrings = moderateList.Split(splitter);
            if (substrings.Length > 0)
            {
                for (int i = 0; i < substrings.Length; i++)
                {
                    if (substrings[i] != "")
                    {
                        if (comment.ToLower().Contains(substrings[i].ToLower()))
                        {
                            returnValue = true;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Replaces each case-insensitive occurrence of every RemoveIfCommentContains term with a
        /// single '*'. The term is regex-escaped, so characters such as '.' match literally.
        /// Example: the list 'buy' turns 'Buy now, buy!' into '* now, *!'.
        /// </summary>
        private string RemoveIfCommentContains(string comment)
        {
            string removeString = this.ViewState["RemoveList"].ToString().ToLower();
            char[] splitter = { ',' };
            string[] substrings = removeString.Split(splitter);
            if (substrings.Length > 0)
            {
                for (int i = 0; i < substrings.Length; i++)
                {
                    if (substrings[i] != "")
                    {
                        if (comment.ToLower().Contains(substrings[i].ToLower()))
                        {
                            comment = System.Text.RegularExpressions.Regex.Replace(comment, System.Text.RegularExpressions.Regex.Escape(substrings[i]), "*", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                        }
                    }
                }
            }
            return comment;
        }

        /// <summary>
        /// Returns true when the blacklist lookup yields any row for this user name, email and
        /// client IP. Members are checked with their membership email and true as the fourth
        /// argument; other visitors are checked with the typed email and false.
        /// </summary>
        private bool GetStatusOfUser()
        {
            bool returnValue = false;//default good user
            int count = 0;
            if (GetUsername != SystemSetting.SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0])
            {
                MembershipUser user = Membership.GetUser(GetUsername);
                count = dbBlog.sp_BlogBlackListSelect(GetUsername, user.Email, Request.UserHostAddress, true, UserModuleID, GetPortalID).Count();

            }
            else
            {
                count = dbBlog.sp_BlogBlackListSelect(GetUsername, txtEmail.Text, Request.UserHostAddress, false, UserModuleID, GetPortalID).Count();
            }
            if (count > 0) returnValue = true;
            return returnValue;
        }

        /// <summary>
        /// Mails everyone who has commented on the post, plus the blog's own address when
        /// EmailNotifyToBlogger is 'Yes' and BlogEmail is known. Addresses are joined with commas:
        /// two commenters a and b give 'a,b,', and appending the blog address gives 'a,b,blog'.
        /// Nothing is sent when the list is empty, and mail errors are reported rather than thrown.
        /// </summary>
        private void SendEmailToSubscriber(string fromEmailId, string name)
        {
            if (Request.QueryString["blogid"] != null)
            {
                int blogPostId = int.Parse(Request.QueryString["blogid"].ToString());
                string emailBody = string.Empty;
                // The body points to the current request URL, which carries the blogid query
                // string.
                emailBody = "Visit " + Request.RawUrl + " to view detail";
                string subject = name + " had replied to the thread.";
                string toEmailId = "";
                try
                {
                    var blogpostresult = dbBlog.sp_BlogPostCommentGetEmailAddressByBlogPostID(blogPostId, GetPortalID);
                    foreach (var emailID in blogpostresult)
                    {
                        toEmailId = toEmailId + emailID.CommentedByEmail.Trim() + ",";
                    }
                    if (this.ViewState["EmailNotifyToBlogger"] != null)
                    {
                        if (this.ViewState["EmailNotifyToBlogger"].ToString() == "Yes")
                        {
                            if (this.ViewState["BlogEmail"] != null)
                            {

                                toEmailId += this.ViewState["BlogEmail"].ToString().Trim();

                            }
                        }
                    }
                    if (toEmailId != "")
                    {
                        // Sent from the commenter's address that the caller passes in.
                        MailHelper.SendMailNoAttachment(fromEmailId, toEmailId, subject, emailBody, string.Empty, string.Empty);
                    }
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }

        #endregion
        #region "Comment Display Bind to page"

        /// <summary>
        /// Clears and rebuilds the comment thread for the post in 'blogid'. Each root comment
        /// becomes a details block with the encoded author name, the date in dateFormat and an
        /// anchor named by its comment ID. When nested comments are enabled, it also gets a Reply
        /// button, and GetChildComment appends its descendants. The method also sets
        /// lblCommentCount.
        /// </summary>
        private void BindComment()
        {
            try
            {
                divComment.Controls.Clear();
                // int.Parse throws for a missing or non-numeric ID, and the catch below reports
                // it.
                int blogPostID = int.Parse(Request.QueryString["blogid"].ToString());


                var parentComments = dbBlog.sp_BlogPostCommentsGetPArentByBlogPostID(blogPostID, displayOrder);
                foreach (var row in parentComments)
                {



                    HtmlGenericControl DetailComments = new HtmlGenericControl("div");
                    DetailComments.Attributes.Add("class", "cssClassCommentDetails");


                    HtmlGenericControl CommentsHeader = new HtmlGenericControl("div");
                    CommentsHeader.Attributes.Add("class", "cssClassCommentDetailsHeading");



                    Label lblAdded = new Label();
                    DateTime added = new DateTime();
                    added = row.AddedOn.Value;
                    lblAdded.Text = added.ToString(dateFormat);

                    Label lblH3User = new Label();
                    lblH3User.Text = HttpUtility.HtmlEncode(row.CommentedByName) + " on ";
                    CommentsHeader.Controls.Add(lblH3User);
                    CommentsHeader.Controls.Add(lblAdded);
                    DetailComments.Controls.Add(CommentsHeader);

                    HtmlGenericControl Info = new HtmlGenericControl("div");

                    Info.Attributes.Add("class", "cssClassCommentDetailsInfo");

                    HtmlGenericControl curve = new HtmlGenericControl("div");
                    curve.Attributes.Add("class", "cssClassDetailComentsCurve");
                    Info.Controls.Add(curve);
                    HtmlGenericControl comments = new HtmlGenericControl("div");
                    comments.Attributes.Add("class", "firstComment");


                    Label lblPara = new Label();
                    // Comment text is written as stored; plain-text comments were already encoded
                    // on insert in btnAddComment_Click.
                    lblPara.Text = "<p>" + row.BlogPostComment.Trim() + "</p>";
                    // The comment ID becomes the anchor name, so a URL fragment with that ID jumps
                    // to the comment.
                    lblPara.Text = "<a name=" + row.BlogPostCommentID + ">" + lblPara.Text + "</a>";
                    comments.Controls.Add(lblPara);
                    Info.Controls.Add(comments);





                    DetailComments.Controls.Add(Info);

                    divComment.Controls.Add(DetailComments);

                    // When EnableNestedComment was never stored, no Reply button is added and the
                    // count label is not set inside this loop.
                    if (this.ViewState["EnableNestedComment"] != null)
                    {
                        int commentCountChild = 0;
                        if (this.ViewState["EnableNestedComment"].ToString() == "Yes")
                        {
                            HtmlGenericControl divReply = new HtmlGenericControl("div");
                            divReply.Attributes.Add("class", "cssClassBogPostReply");
                            LinkButton linkReply = new LinkButton();
                            linkReply.Text = "<span>Reply</span>";
                            linkReply.EnableViewState = false;
                            // The '_' prefix is what Reply_Click splits on to recover the comment
                            // ID; for example, the ID '_42' yields parent 42.
                            linkReply.ID = "_" + row.BlogPostCommentID.ToString();
                            linkReply.Click += new EventHandler(Reply_Click);
                            divReply.Controls.Add(linkReply);
                            Info.Controls.Add(divReply);
                            // Starts at depth 0; descendants are appended inside this root
                            // comment's block.
                            GetChildComment(row.BlogPostCommentID, blogPostID, ref DetailComments, 0);

                            // With nesting, the label shows all comments of the post; without it,
                            // only the root comments. It is recomputed for each root row and gets
                            // the same value each time.
                            commentCountChild = dbBlog.sp_BlogPostGetCommentsByBlogPostID(blogPostID).Count();
                            lblCommentCount.Text = commentCountChild.ToString() ;
                            if (commentCountChild == 0)
                            {
                                commentCount.Visible = false;
                            }
                        }
                        else
                        {
                            commentCountChild = dbBlog.sp_BlogPostCommentsGetPArentByBlogPostID(blogPostID, "ASC").Count();
                            lblCommentCount.Text = commentCountChild.ToString() ;
                            if (commentCountChild == 0)
                            {
                                commentCount.Visible = false;
                            }
                        }
                    }

                }


                // Covers the case of no root comments, where the loop never ran and the label
                // would otherwise keep its previous text.
                int parentCommentCount = dbBlog.sp_BlogPostCommentsGetPArentByBlogPostID(blogPostID, displayOrder).Count();
                if (parentCommentCount == 0)
                {
                    lblCommentCount.Text = parentCommentCount.ToString();
                }

            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Handles Reply on any comment. It takes the comment ID from the button's ID, stores it in
        /// session as the parent for the next submission, opens the comment popup and clears the
        /// inputs and the captcha answer.
        /// </summary>
        protected void Reply_Click(object sender, EventArgs e)
        {
            var lnk = sender as System.Web.UI.WebControls.LinkButton;
            if (lnk != null)
            {
                char[] splitter = { '_' };
                string[] linkID = lnk.ID.Split(splitter);
                if (linkID.Length > 1)
                {
                    Session["CommentParentID"] = linkID[1];
                    mpeComment.Show();
                    txtComment.Text = "";
                    edtComment.Content = "";
                    CaptchaValue.Text = "";
                }
            }
        }

        /// <summary>
        /// Appends every descendant of parentID to detailComments depth-first. Each child is added,
        /// then its own children at count + 1, so replies follow their parent in a flat list styled
        /// by depth. count is 0 for direct children of a root comment.
        /// </summary>
        private void GetChildComment(int parentID, int blogPostID, ref HtmlGenericControl detailComments, int count)
        {
            var commentChild = dbBlog.sp_BlogPostCommentGetChildByParentID(parentID, blogPostID);
            foreach (var child in commentChild)
            {
                HtmlGenericControl cssClassBlogPostPosting = new HtmlGenericControl("div");
                DateTime added = new DateTime();
                added = child.AddedOn.Value;
                Literal lbluser = new Literal();
                lbluser.Text = "<h3>" + HttpUtility.HtmlEncode(child.CommentedByName) + " on " + added.ToString(dateFormat) + "</h3>";
                cssClassBlogPostPosting.Controls.Add(lbluser);

                Literal lblMessage = new Literal();
                lblMessage.Text = "<p>" + child.BlogPostComment.Trim() + "</p>";
                HtmlGenericControl divsub1 = new HtmlGenericControl("div");
                HtmlGenericControl divsub2 = new HtmlGenericControl("div");
                HtmlGenericControl divsub3 = new HtmlGenericControl("div");
                lblMessage.Text = "<a name=" + child.BlogPostCommentID + "></a>" + lblMessage.Text;
                divsub3.Controls.Add(lblMessage);
                // A CommentDeepLevel of 0 means unlimited. Otherwise a child gets a Reply link
                // only while GetDeepLevelCount for its parent stays under the limit: with a limit
                // of 2, a result of 1 adds the link and a result of 2 does not.
                int deepCommentLevel = int.Parse(this.ViewState["CommentDeepLevel"].ToString());
                int deeplevelcount = GetDeepLevelCount(int.Parse(child.ParentID.ToString()), blogPostID);
                if ((deeplevelcount < deepCommentLevel) || deepCommentLevel == 0)
                {
                    HtmlGenericControl divAns = new HtmlGenericControl("div");
                    HtmlGenericControl divAns1 = new HtmlGenericControl("div");
                    divAns.Attributes.Add("class", "cssClassCommentsBoxMoreDiv");
                    divAns1.Attributes.Add("class", "cssClassBogPostAnswerLink");
                    LinkButton linkAns = new LinkButton();
                    linkAns.EnableViewState = false;
                    linkAns.Text = "Reply";
                    linkAns.ID = "_" + child.BlogPostCommentID.ToString();
                    linkAns.Click += new EventHandler(Reply_Click);
                    divAns1.Controls.Add(linkAns);
                    divAns.Controls.Add(divAns1);
                    divsub3.Controls.Add(divAns);
                }



                // Depth 0 uses the first-level reply classes. Deeper levels alternate between two
                // answer styles by odd and even depth, and all of them also get
                // 'cssClassBlogPostPostingAnswer'; at depth 1 the class ends up as
                // 'cssClassBlogPostingAnswer cssClassBlogPostPostingAnswer'.
                if (count == 0)
                {
                    cssClassBlogPostPosting.Attributes.Add("class", "cssClassBlogPostPosting");
                    cssClassBlogPostPosting.Attributes.Add("class", "cssClassBlogPostingComments");
                    divsub1.Attributes.Add("class", "cssClassPostingInformation");
                    divsub2.Attributes.Add("class", "cssClassPostingInformationLeft");
                    divsub3.Attributes.Add("class", "cssClassPostingInformationRight");


                }
                else
                {
                    if (count % 2 != 0)
                    {
                        cssClassBlogPostPosting.Attributes.Add("class", "cssClassBlogPostingAnswer");

                    }
                    else if (count % 2 == 0)
                    {
                        cssClassBlogPostPosting.Attributes.Add("class", "cssClassBlogPostingAnswer cssClassYourAnswerComments");

                    }


                    cssClassBlogPostPosting.Attributes["class"] += " cssClassBlogPostPostingAnswer";
                    divsub1.Attributes.Add("class", "cssClassPostingInformationAnswer");
                    divsub2.Attributes.Add("class", "cssClassPostingInformationAnswerLeft");
                    divsub3.Attributes.Add("class", "cssClassPostingInformationAnswerRight");
                }
                // The message block (divsub3) is added before the empty left block (divsub2).
                divsub1.Controls.Add(divsub3);
                divsub1.Controls.Add(divsub2);
                cssClassBlogPostPosting.Controls.Add(divsub1);
                detailComments.Controls.Add(cssClassBlogPostPosting);
                // The recursion ends when a comment has no children.
                GetChildComment(child.BlogPostCommentID, blogPostID, ref detailComments, count + 1);
            }
        }

        /// <summary>
        /// Converts line breaks to HTML. CRLF and lone CR are first turned into LF, then each LF
        /// becomes '&lt;br /&gt;', so 'a\r\nb' becomes 'a&lt;br /&gt;b' with a single break. Null
        /// gives an empty string.
        /// </summary>
        private string FormatMultiline(string text)
        {
            if (text == null) return "";

            string retVal = text;

            if (retVal.Length > 0)
            {
                retVal = retVal.Replace("\r\n", "\n");
                retVal = retVal.Replace("\r", "\n");
                retVal = retVal.Replace("\n", "<br />");
                return retVal;
            }
            return text;
        }

        #endregion
        #region "other methods"
        /// <summary>
        /// Counts steps up the parent chain starting at parentID. Each pass that finds rows for the
        /// current ID adds one and moves to the ParentID of the last row, and the walk stops when
        /// that ID is 0.
        /// </summary>
        private int GetDeepLevelCount(int parentID, int blogPostID)
        {
            int returnValue = 0;
            int curparentID = parentID;
            while (curparentID != 0)
            {

                int parCount = dbBlog.sp_BlogPostCommentDeepCount(curparentID, blogPostID).Count();
                if (parCount > 0)
                {
                    returnValue++;
                    var result = dbBlog.sp_BlogPostCommentDeepCount(curparentID, blogPostID);
                    foreach (var r in result)
                    {
                        curparentID = r.ParentID.Value;
                    }
                }

            }
            return returnValue;
        }
        #endregion

    }
}
