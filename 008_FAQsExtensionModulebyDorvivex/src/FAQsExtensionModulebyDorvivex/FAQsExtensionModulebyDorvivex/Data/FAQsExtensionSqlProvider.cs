/*
 * Runs the FAQ extension's stored procedures for module settings and feedback entries through one
 * shared SQLHandler. Each method packs its arguments into a list of named parameters and passes
 * that list, with a procedure name, to the handler. The handler either maps the result to an info
 * object or list, or runs the procedure without reading a result. The methods share no state
 * except that handler, so they can be called in any order. Exceptions are caught and rethrown, so
 * database failures still reach the caller.
 */
namespace FentaTix.FAQsExtension
{
    using System;
    using System.Collections.Generic;
    using FentaTix.Web.Utilities;
    /// <summary>
    /// Using FentaTix SQLHandler
    /// </summary>
    public class FAQsExtensionSqlProvider
    {
        /// <summary>
        /// Created once for each provider instance and reused by every method, so each call goes
        /// through the same handler object.
        /// </summary>
        SQLHandler sqlH = new SQLHandler();

        /// <summary>
        /// Reads a module's settings as a single FAQsExtensionsettingInfo from
        /// usp_FAQsExtension_GetAllSettings. The module ID is taken as a string here, while
        /// SaveSettings takes it as an int.
        /// </summary>
        public FAQsExtensionsettingInfo FAQsExtensionLoadSettings(string userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> spPars = new List<KeyValuePair<string, object>>();                
                // The parameter names, including their @ prefix, are passed to the handler as
                // written, so they must match the names the procedure declares.
                spPars.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                spPars.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                return this.sqlH.ExecuteAsObject<FAQsExtensionsettingInfo>("usp_FAQsExtension_GetAllSettings", spPars);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends every feedback field, the portal and the acting user name to
        /// usp_FAQExtension_SaveUpdateFeedBack. Nothing is returned, so a caller gets no ID back
        /// from this call.
        /// </summary>
        public void SaveUpdateFeedBacks(int feedBackId, string name, string emailAddress,
                                                  string subject, string message, bool isActive, int portalid,string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> spParameters = new List<KeyValuePair<string, object>>();
                spParameters.Add(new KeyValuePair<string, object>("@FeedBacksID", feedBackId));
                spParameters.Add(new KeyValuePair<string, object>("@Name", name));
                spParameters.Add(new KeyValuePair<string, object>("@EmailAddress", emailAddress));
                spParameters.Add(new KeyValuePair<string, object>("@Subject", subject));
                spParameters.Add(new KeyValuePair<string, object>("@Message", message));
                spParameters.Add(new KeyValuePair<string, object>("@IsActive", isActive));
                spParameters.Add(new KeyValuePair<string, object>("@UserName", userName));
                spParameters.Add(new KeyValuePair<string, object>("@PortalID", portalid));
                this.sqlH.ExecuteNonQuery("usp_FAQExtension_SaveUpdateFeedBack", spParameters);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes settings for one module in one call. The keys and the values each travel as a
        /// single string, so a caller saving several settings must pack them into these two strings
        /// in the form the procedure reads.
        /// </summary>
        public void SaveSettings(int UserModuleID, string SettingKeys, string SettingValues, int PortalID, string Username)
        {
            try
            {
                List<KeyValuePair<string, object>> spPars = new List<KeyValuePair<string, object>>();
                spPars.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
                spPars.Add(new KeyValuePair<string, object>("@SettingKey", SettingKeys));
                spPars.Add(new KeyValuePair<string, object>("@SettingValue", SettingValues));
                spPars.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                spPars.Add(new KeyValuePair<string, object>("@UserName", Username));
                this.sqlH.ExecuteNonQuery("usp_FAQsExtension_SettingValueUpdate", spPars);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Returns the rows the procedure yields for this portal and user, each mapped to a
        /// FAQsExtensionFeedBacksInfo in one list.
        /// </summary>
        public List<FAQsExtensionFeedBacksInfo> BindFeedBacks(int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> parameter = new List<KeyValuePair<string, object>>();
                parameter.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parameter.Add(new KeyValuePair<string, object>("@Username", userName));
                return this.sqlH.ExecuteAsList<FAQsExtensionFeedBacksInfo>("usp_FAQsExtension_GetFeedBack", parameter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one feedback entry by its ID, with the portal and user name also sent to the
        /// procedure, and maps the result to a single object.
        /// </summary>
        public FAQsExtensionFeedBacksInfo GetFeedBackDetailsByFeedbacksID(int feedBacksID, int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> spPars = new List<KeyValuePair<string, object>>();
                spPars.Add(new KeyValuePair<string, object>("@FeedBacksID", feedBacksID));
                spPars.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                spPars.Add(new KeyValuePair<string, object>("@Username", userName));

                return this.sqlH.ExecuteAsObject<FAQsExtensionFeedBacksInfo>("usp_FAQsExtension_GetFeedBackDetailsByID", spPars);
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
        }

        public void FeedBacksDeleteByFeedBacksID(int feedBacksID, int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> spPars = new List<KeyValuePair<string, object>>();
                spPars.Add(new KeyValuePair<string, object>("@FeedBacksID", feedBacksID));
                spPars.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                spPars.Add(new KeyValuePair<string, object>("@DeletedBy", userName));
                this.sqlH.ExecuteNonQuery("usp_FAQsExtension_DeleteFeedbacks", spPars);
            }
            catch (Exception Ex)
            {

                throw Ex; ;
            }
        }
    }
}
