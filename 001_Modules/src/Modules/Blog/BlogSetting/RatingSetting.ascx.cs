/*
 * Admin form for the rating settings of one blog user module. It loads stored key/value settings
 * into controls, shows the star-label rows that fit the chosen star count and type, and writes
 * twelve values back on save. On the first request, BindControl fills the lists before
 * InitializeControl selects stored values in them. Each loaded setting's key is also kept in a
 * hidden field, and save writes under that key. The star labels travel as one comma-separated
 * string of colon pairs, split into hdfStar/txtStar controls on load and rebuilt from all 20 pairs
 * on save. Save updates rows when values already exist for the module and inserts them otherwise.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;
using FentaTix.Core;
using FentaTix.Common;
using System.Resources;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RatingSetting : BaseAdministrationUserControl
    {
        #region Variable Declarations

        /// <summary>
        /// Data context used for the settings read and for every insert or update.
        /// </summary>
        private BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Parsed on every load; all reads and writes of setting values are scoped by it.
        /// </summary>
        private int UserModuleID = 0;

        #endregion

        #region Page_Load Event

        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws if SageUserModuleID is not numeric; nothing here catches it.
            UserModuleID = int.Parse(SageUserModuleID);           
            // Lists are bound only on the first request, and this happens before GetTabStatus
            // selects stored values in them.
            if (!IsPostBack)
            {
                BindControl();
            }
            // Runs on every request but reads stored settings only on the first. Posted-back edits
            // are therefore not replaced by stored values.
            GetTabStatus(UserModuleID);
            // Row visibility is reapplied on every request from the current dropdown selections.
            initializeRatingText();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Hides the whole panel when the RatingController tab is inactive. When it is active,
        /// PortalID and BlogSettingID are read from the same BlogClass object that checked the
        /// status.
        /// </summary>
        public void GetTabStatus(int userModuleID)
        {
            bool IsActive = false;
            BlogClass objBlog = new BlogClass();
            IsActive = objBlog.GetTabStatus(GetPortalID, userModuleID, "RatingController");
            if (IsActive)
            {
                if (!IsPostBack)
                {
                    InitializeControl(objBlog.PortalID, objBlog.BlogSettingID);
                }
               
            }
            else
            {
                pnlRatingSetting.Visible = false;
            }
        }
        private void  InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                // For each matching key, the stored value goes into its control and the key into
                // the paired hidden field. An exception stops the loop and goes to
                // ProcessException, leaving later settings unloaded. Setting SelectedValue to a
                // value that is not in the list throws, for example.
                ISingleResult<FentaTix.Modules.Blog.sp_BlogGetSettingKeyValueBySettingIDResult> results = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);

                foreach (sp_BlogGetSettingKeyValueBySettingIDResult r in results)
                {
                    switch (r.SettingKey.Trim())
                    {
                        case "DisplayRatingOnListing":
                            rdoShowRating.Text = r.SettingValue;
                            hdfShowRating.Value = r.SettingKey;
                            break;
                        case "DisplayStarRatingWhileListing":
                            rdoDisplayStarRating.SelectedValue = r.SettingValue;
                            hdfDisplayStarRating.Value = r.SettingKey;
                            break;
                        case "DisplayThumbRatingWhileListing":
                            rdoDisplayThumbRating.SelectedValue = r.SettingValue;
                            hdfDisplayThumbRating.Value = r.SettingKey;
                            break;
                        case "NumberOfStars":
                            ddlNumberOfStars.SelectedValue = r.SettingValue;
                            hdfNumberOfStars.Value = r.SettingKey;
                            break;
                        case "RateDownText":
                            txtRateDown.Text = r.SettingValue;
                            hdfRateDown.Value = r.SettingKey;
                            break;
                        case "RateUpText":
                            txtRateUp.Text = r.SettingValue;
                            hdfRateUp.Value = r.SettingKey;
                            break;
                        case "RatingTracking":
                            ddlTrackBy.SelectedValue = r.SettingValue;
                            hdfTrackBy.Value = r.SettingKey;
                            break;
                        case "RatingTrackingTime":
                            txtRatingTrackTime.Text = r.SettingValue;
                            hdfRatingTrackTime.Value = r.SettingKey;
                            break;
                        case "RatingViewDetail":
                            rdoRatingViewDetail.SelectedValue = r.SettingValue;
                            hdfRatingViewDetail.Value = r.SettingKey;
                            break;
                        case "StarRatingType":
                            ddlStarType.SelectedValue = r.SettingValue;
                            hdfStarType.Value = r.SettingKey;
                            break;
                        case "VoteText":
                            txtVoteText.Text = r.SettingValue;
                            hdfVoteText.Value = r.SettingKey;
                            break;
                        case "StarLabel":
                            // The StarLabel value is split across the star label controls rather
                            // than placed in a single control.
                            InitializeValueForRatingText(r.SettingValue);
                            hdfStarLabel.Value = r.SettingKey;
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
        /// Set value from setting value
        /// </summary>
        /// <param name="value"></param>
        private void InitializeValueForRatingText(string value)
        {
            // Splits "k1:Label one,k2:Label two" on commas, one entry per star row, then splits
            // each entry on colons. With count 1 for the first entry, k1 goes to hdfStar1 and
            // "Label one" to txtStar1. count then moves to 2 for the next entry.
            char[] splitter = { ',' };
            string[] output = value.Split(splitter);
            int count = 1;
            foreach (string label in output)
            {
                char[] splitSubstring = { ':' };
                string[] subOutput = label.Split(splitSubstring);
                for (int i = 0; i < subOutput.Length; i++)
                {
                    // Positions 0, 2 and so on go to the hidden field; positions 1, 3 and so on go
                    // to the text box. An entry with no colon sets only the hidden field. An entry
                    // with extra colons overwrites the pair with its later parts.
                    if ((i + 1) % 2 == 0)
                    {
                        // The n-th entry is written to the controls named txtStar n and hdfStar n
                        // inside pnlRatingSetting.
                        TextBox txtLabel = (TextBox)pnlRatingSetting.FindControl("txtStar" + count);
                        txtLabel.Text = subOutput[i];
                    }
                    else
                    {
                        HiddenField hdfStar = (HiddenField)pnlRatingSetting.FindControl("hdfStar" + count);
                        hdfStar.Value = subOutput[i];
                    }
                }
                count++;
            }



        }

        /// <summary>
        /// Binds a radio list to BlogList.Question(), using each item's Key as the value and its
        /// Value as the text.
        /// </summary>
        private void BindRadioButton(RadioButtonList rdo)
        {
            rdo.DataValueField = "Key";
            rdo.DataTextField = "Value";
            rdo.DataSource = BlogList.Question();
            rdo.DataBind();

        }

        private void BindControl()
        {
            BindRadioButton(rdoShowRating);
            BindRadioButton(rdoRatingViewDetail);
            BindRadioButton(rdoDisplayThumbRating);
            BindRadioButton(rdoDisplayStarRating);
            imbSaveRatingSetting.ImageUrl = GetTemplateImageUrl("imgsave.png",true);

            // The three dropdowns use the same Key/Value binding with their own BlogList sources.
            ddlStarType.DataValueField = "Key";
            ddlStarType.DataTextField = "Value";
            ddlStarType.DataSource = BlogList.StarType();
            ddlStarType.DataBind();

            ddlTrackBy.DataValueField = "Key";
            ddlTrackBy.DataTextField = "Value";
            ddlTrackBy.DataSource = BlogList.TrackBy();
            ddlTrackBy.DataBind();

            ddlNumberOfStars.DataValueField = "Key";
            ddlNumberOfStars.DataTextField = "Value";
            ddlNumberOfStars.DataSource = BlogList.StarNumber();
            ddlNumberOfStars.DataBind();
        }

        /// <summary>
        /// Actions when Star Type is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlStarType_SelectedIndexChanged(object sender, EventArgs e)
        {
           // Reapplies row visibility for the newly chosen star type.
           initializeRatingText();
        }
        /// <summary>
        /// Count the control based on star type
        /// </summary>
        private void initializeRatingText()
        {
            // Rows trRating1 to trRating20 hold the star labels; which rows show depends on the
            // star count and type. Other combinations of count and type leave visibility as it
            // was.
            if (ddlNumberOfStars.SelectedValue == "5")
            {
                if (ddlStarType.SelectedValue == "Full")
                {
                    // Five full stars show every fourth row: 4, 8, 12, 16 and 20.
                    for (int i = 1; i <= 20; i++)
                    {
                        System.Web.UI.HtmlControls.HtmlTableRow tr = (System.Web.UI.HtmlControls.HtmlTableRow)pnlRatingSetting.FindControl("trRating" + i);
                        if (i % 4 == 0)
                        {
                            tr.Visible = true;
                        }
                        else
                        {
                            tr.Visible = false;
                        }
                    }
                }
                else if (ddlStarType.SelectedValue == "Half")
                {
                    // Five half stars show the ten even rows.
                    for (int i = 1; i <= 20; i++)
                    {
                        System.Web.UI.HtmlControls.HtmlTableRow tr = (System.Web.UI.HtmlControls.HtmlTableRow)pnlRatingSetting.FindControl("trRating" + i);
                        if (i % 2 == 0)
                        {
                            tr.Visible = true;
                        }
                        else
                        {
                            tr.Visible = false;
                        }
                    }
                }
            }
            else if (ddlNumberOfStars.SelectedValue == "10")
            {
                if (ddlStarType.SelectedValue == "Full")
                {
                    // Ten full stars also show the ten even rows.
                    for (int i = 1; i <= 20; i++)
                    {
                        System.Web.UI.HtmlControls.HtmlTableRow tr = (System.Web.UI.HtmlControls.HtmlTableRow)pnlRatingSetting.FindControl("trRating" + i);
                        if (i % 2 == 0)
                        {
                            tr.Visible = true;
                        }
                        else
                        {
                            tr.Visible = false;
                        }
                    }
                }
                else
                {
                    // Ten stars of any type other than Full show all 20 rows.
                    for (int i = 1; i <= 20; i++)
                    {
                        System.Web.UI.HtmlControls.HtmlTableRow tr = (System.Web.UI.HtmlControls.HtmlTableRow)pnlRatingSetting.FindControl("trRating" + i);
                        tr.Visible = true;
                    }
                }
            }
        }
        /// <summary>
        /// Actions when Number Of Star is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlNumberOfStars_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.initializeRatingText();
        }
        protected void imbSaveRatingSetting_Click(object sender, ImageClickEventArgs e)
        {
            // Saves only when all validators on the page pass. Any exception from saving goes to
            // ProcessException.
            if (Page.IsValid)
            {
                try
                {
                    SaveRatingSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }
        /// <summary>
        /// retrun value from control
        /// </summary>
        /// <returns></returns>
        private string GetStarLabelValue()
        {
            // Rebuilds the StarLabel string in the format InitializeValueForRatingText reads. All
            // 20 pairs are included whether their rows are visible or not, each as hdfStar:txtStar
            // joined by commas, giving "k1:A,k2:B,…".
            string res = string.Empty;
            string[] subRes = new string[20];
            for (int i = 0; i < 20; i++)
            {
                HiddenField hdf = (HiddenField)pnlRatingSetting.FindControl("hdfStar" + (i + 1));
                TextBox txt = (TextBox)pnlRatingSetting.FindControl("txtStar" + (i + 1));
                subRes[i] = hdf.Value + ":" + txt.Text;
                res += subRes[i] + ",";
            }
            // Removes the comma after the 20th pair. The loop always runs, so the string is never
            // empty at this point.
            res = res.Substring(0, res.Length - 1);
            return res;
        }
        /// <summary>
        /// Save rating seting
        /// </summary>
        private void SaveRatingSetting()
        {
            BlogClass objBlogSetting = new BlogClass();
            int BlogSettingID = 0;
            // Nothing is saved and no message is shown unless this lookup returns an ID above 0.
            BlogSettingID = objBlogSetting.GetBlogSettingIDbyName(GetPortalID, "RatingController");
            if (BlogSettingID > 0)
            {
                string ratingStarValue = GetStarLabelValue();
                int count = 0;
                // A positive count of stored values for this module means the rows exist, so all
                // twelve are updated; otherwise all twelve are inserted.
                count = objBlogSetting.GetBlogSettingValuesByID(GetPortalID, BlogSettingID, UserModuleID);
                if (count > 0)
                {
                    // Setting names come from the hidden fields filled when the settings were
                    // loaded, paired with the current control values.
                    UpdateSetting(hdfDisplayStarRating.Value, rdoDisplayStarRating.SelectedValue, BlogSettingID);
                    UpdateSetting(hdfDisplayThumbRating.Value, rdoDisplayThumbRating.SelectedValue, BlogSettingID);
                    UpdateSetting(hdfNumberOfStars.Value, ddlNumberOfStars.SelectedValue, BlogSettingID);
                    UpdateSetting(hdfRateDown.Value, txtRateDown.Text, BlogSettingID);
                    UpdateSetting(hdfRateUp.Value, txtRateUp.Text, BlogSettingID);
                    UpdateSetting(hdfRatingTrackTime.Value, txtRatingTrackTime.Text, BlogSettingID);
                    UpdateSetting(hdfRatingViewDetail.Value, rdoRatingViewDetail.SelectedValue, BlogSettingID);
                    UpdateSetting(hdfShowRating.Value, rdoShowRating.SelectedValue, BlogSettingID);
                    UpdateSetting(hdfStarType.Value, ddlStarType.SelectedValue, BlogSettingID);
                    UpdateSetting(hdfTrackBy.Value, ddlTrackBy.SelectedValue, BlogSettingID);
                    UpdateSetting(hdfVoteText.Value, txtVoteText.Text, BlogSettingID);
                    // The star labels are saved as one combined value.
                    UpdateSetting(hdfStarLabel.Value, ratingStarValue, BlogSettingID);
                }
                else
                {
                    InsertSetting(hdfDisplayStarRating.Value, rdoDisplayStarRating.SelectedValue, BlogSettingID);
                    InsertSetting(hdfDisplayThumbRating.Value, rdoDisplayThumbRating.SelectedValue, BlogSettingID);
                    InsertSetting(hdfNumberOfStars.Value, ddlNumberOfStars.SelectedValue, BlogSettingID);
                    InsertSetting(hdfRateDown.Value, txtRateDown.Text, BlogSettingID);
                    InsertSetting(hdfRateUp.Value, txtRateUp.Text, BlogSettingID);
                    InsertSetting(hdfRatingTrackTime.Value, txtRatingTrackTime.Text, BlogSettingID);
                    InsertSetting(hdfRatingViewDetail.Value, rdoRatingViewDetail.SelectedValue, BlogSettingID);
                    InsertSetting(hdfShowRating.Value, rdoShowRating.SelectedValue, BlogSettingID);
                    InsertSetting(hdfStarType.Value, ddlStarType.SelectedValue, BlogSettingID);
                    InsertSetting(hdfTrackBy.Value, ddlTrackBy.SelectedValue, BlogSettingID);
                    InsertSetting(hdfVoteText.Value, txtVoteText.Text, BlogSettingID);
                    InsertSetting(hdfStarLabel.Value, ratingStarValue, BlogSettingID);
                }
                // Shown only after all twelve calls have returned without an exception.
                ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText","RatingSetting") , "", SageMessageType.Success);
            }
        }

        /// <summary>
        /// Insert setting value
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="settingValue"></param>
        /// <param name="blogSettingid"></param>
        private void InsertSetting(string settingName, string settingValue, int blogSettingid)
        {
            try
            {
                // Passes the current user name and portal with the value. A rethrown exception
                // stops the remaining inserts and reaches the click handler's catch.
                dbBlog.sp_BlogSettingValueInsert(blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Update setting Value
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="settingValue"></param>
        /// <param name="blogSettingid"></param>
        private void UpdateSetting(string settingName, string settingValue, int blogSettingid)
        {
            try
            {
                // Works the same way as InsertSetting, but calls the update procedure; an
                // exception here likewise stops the remaining updates.
                dbBlog.sp_BlogSettingValueUpdate(blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
