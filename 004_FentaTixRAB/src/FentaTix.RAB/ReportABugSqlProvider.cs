/*
 * Wraps the module's stored procedures: each public method builds a list of name/value parameters,
 * hands it with a procedure name to SQLHandler, and returns the rows as the data classes from
 * ReportABugInfo.cs (or nothing, for deletes and comment saves). The read methods split into issue
 * and comment loads, attachment loads, settings, and one drop-down list per lookup table. Every
 * method wraps its call in a try/catch that rethrows, so database errors reach the caller
 * unhandled. IssuePriorityInfo, the priority row type, is declared at the end of this file.
 */
using System;
using System.Collections.Generic;
using FentaTix.Web.Utilities;
namespace FentaTix.ReportABug
{
   /// <summary>
   /// Methods share one SQLHandler held per provider instance, except GetAllRABSettings, which
   /// creates its own.
   /// </summary>
   public class ReportABugSqlProvider
    {
       /// <summary>
       /// Created once when the provider is constructed and reused by every method that refers to
       /// it.
       /// </summary>
       private SQLHandler sqlObj = new SQLHandler();
       /// <summary>
       /// Lists issues for a portal as GetIssuesInfo rows; the user name and admin flag are passed
       /// through to the procedure, and no filtering happens in C#, so which rows are returned
       /// depends entirely on usp_RAB_GetIssues.
       /// </summary>
       public List<GetIssuesInfo> BindIssues(int PortalID, string userName, bool isAdmin)
       {
           try
           {
               List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
               paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
              
               paramColl.Add(new KeyValuePair<string, object>("@Username", userName));
               paramColl.Add(new KeyValuePair<string, object>("@IsAdmin", isAdmin));
               return sqlObj.ExecuteAsList<GetIssuesInfo>("usp_RAB_GetIssues", paramColl);

           }
           catch (Exception ex)
           {
               throw ex;
           }
       }
        /// <summary>
        /// Loads one issue as a single GetIssuesInfo via ExecuteAsObject; both issue ID and portal
        /// ID are sent, so an issue ID from another portal is looked up under the portal given
        /// here.
        /// </summary>
        public GetIssuesInfo GetIssueDetailsByIssueID(int issueID,int portalID)
        {
            try 
	        {	        
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@IssueID", issueID));
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                return sqlObj.ExecuteAsObject<GetIssuesInfo>("usp_RAB_GetRABInfoByID", paramColl);
	        }
	        catch(Exception ex)
	        {
	            throw ex;
	        }
        }
        /// <summary>
        /// For Attachments
        /// </summary>
        public List<AttachmentInfo> BindAttachmentsByIssueID(int IssueID,int PortalID)
        {
           
            // Returns all attachment rows for one issue in a portal; each row also carries the
            // issue title.
            try
            {
               List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
               paramColl.Add(new KeyValuePair<string, object>("@IssueID", IssueID));
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<AttachmentInfo>("usp_RAB_AttachmentPath", paramColl); 
             }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// For Comments
        /// </summary>
        public List<GetIssuesInfo> BindCommentsByIssueID(int IssueID, int PortalID, string userName, bool isAdmin)
        {
            
            // Loads the comments of one issue as GetIssuesInfo rows, using the comment fields
            // (Comment, AddedBy, AddedOn, IssueCommentID) of that class. Like BindIssues, user
            // name and admin flag go to the procedure unchanged.
            try 
	        {
                 List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
               paramColl.Add(new KeyValuePair<string, object>("@IssueID", IssueID));
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                paramColl.Add(new KeyValuePair<string, object>("@Username", userName));
                paramColl.Add(new KeyValuePair<string, object>("@IsAdmin", isAdmin));
                return sqlObj.ExecuteAsList<GetIssuesInfo>("usp_RAB_BindComments", paramColl); 
	        }
	        catch(Exception ex)
	        {
	            throw ex;
	        }
        }
        /// <summary>
        /// To get Comments by IssueCommentID
        /// </summary>
        public GetIssuesInfo CommentsDetailsByIssueCommentID(int IssueCommentID, int PortalID) 
        {
            // Loads one comment by its own ID as a single GetIssuesInfo object, e.g. to fill an
            // edit form.
            try 
	        {
               List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
               paramColl.Add(new KeyValuePair<string, object>("@IssueCommentID", IssueCommentID));
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsObject<GetIssuesInfo>("usp_RAB_GetEditComment", paramColl); 
	        }
	        catch(Exception ex)
	        {
	            throw ex;
	        }
        }
        /// <summary>
        /// To delete comments
        /// </summary>
        public void CommentsDeleteByIssueCommentID(int IssueCommentID, int PortalID, string userName) 
        {
            // Deletes through ExecuteNonQuery and returns nothing, so the caller cannot tell from
            // this method whether any row was affected.
            try 
	        {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@IssueCommentID", IssueCommentID));
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                // The acting user is sent as @DeletedBy, while the read and save methods send the
                // user as @Username.
                paramColl.Add(new KeyValuePair<string, object>("@DeletedBy", userName));
                sqlObj.ExecuteNonQuery("usp_RAB_DeleteComments", paramColl); 
	        }
	        catch(Exception ex)
	        {
	            throw ex;
	        }
        }
        /// <summary>
        /// To delete issues
        /// </summary>
        public void IssuesDeleteByIssueID(int IssueID, int PortalID, string userName)
        {
            // Same pattern as the comment delete, keyed by issue ID; no result is returned.
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@IssueID", IssueID));
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                paramColl.Add(new KeyValuePair<string, object>("@DeletedBy", userName));
                sqlObj.ExecuteNonQuery("usp_RAB_DeletingIssues", paramColl); 

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// To get RAB Settings Info
        /// </summary>
        public RAB_GetAllSettingsInfo GetAllRABSettings(int PortalID)
        {
            try 
	        {	        
		        // Uses a fresh SQLHandler rather than the shared sqlObj field; the settings come
		        // back as one RAB_GetAllSettingsInfo object.
		        SQLHandler sqlsp = new SQLHandler();
                List<KeyValuePair<string, object>> paramCol = new List<KeyValuePair<string, object>>();
                
                paramCol.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlsp.ExecuteAsObject<RAB_GetAllSettingsInfo>("usp_RAB_GetAllSettings", paramCol);
	        }
	        catch(Exception ex)
	        {
	            throw ex;
	        }
        }
        /// <summary>
        /// The drop-down methods from here on each send only the portal ID and return a list of one
        /// lookup type from their own procedure.
        /// </summary>
        public  List<IssueTypeInfo> GetDropDownForIssueType(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<IssueTypeInfo>("usp_RAB_IssueType", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public List<ComponentAffectedInfo> GetComponentAffectedList(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<ComponentAffectedInfo>("usp_RAB_ComponentAffected", paramColl);
            }
            catch (Exception ex)
            { 
                throw ex;
            }
        }
        //get dropdown for Priority
       
        public List<IssuePriorityInfo> GetDropDownForPriority(int PortalID)
        {
            // Returns IssuePriorityInfo rows, the type declared after this class.
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<IssuePriorityInfo>("usp_RAB_GettingPriorityIssue", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //get dropdown for severity 

        public List<IssueSeverityInfo> GetDropDownForSeverity(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<IssueSeverityInfo>("usp_RAB_GettingSeverity", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
      

        public List<VersionReportedInfo> GetDropDownForVersionReported(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<VersionReportedInfo>("usp_RAB_VersionReportedIn", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public  List<IssueVisibilityInfo> GetDropDownForVisibility(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<IssueVisibilityInfo>("usp_RAB_Visibility", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public List<ResolutionIssueInfo> GetDropDownForResolution(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<ResolutionIssueInfo>("usp_RAB_ResolutionIssue", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends a portal ID, but StatusIssueInfo has no PortalID property to hold a portal value
        /// from the result.
        /// </summary>
        public List<StatusIssueInfo> GetDropDownForStatus(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
                return sqlObj.ExecuteAsList<StatusIssueInfo>("usp_RAB_IssueStatus", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Calls the same usp_RAB_Visibility procedure as GetDropDownForVisibility and returns the
        /// same IssueVisibilityInfo type, so comment and issue visibility choices come from one
        /// list.
        /// </summary>
        public List<IssueVisibilityInfo> GetDropDownForCommentVisibility(int PortalID)
        {
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                // The key here is written "PortalID", whereas the other methods use "@PortalID";
                // how SQLHandler treats the two spellings decides whether this call matches the
                // others.
                paramColl.Add(new KeyValuePair<string, object>("PortalID", PortalID));
                return sqlObj.ExecuteAsList<IssueVisibilityInfo>("usp_RAB_Visibility", paramColl);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends all seven values to usp_RAB_InsertUpdateComment in one call; there is no branching
        /// in C#, so what happens for a given issueCommentID is decided by the procedure.
        /// </summary>
        public void InsertAddUpdateComment(int issueCommentID, int issueID, string bodyComment, int visibility, string commentAttachImage, int portalID, string userName)
      { 
            try
            {
                List<KeyValuePair<string, object>> paramColl = new List<KeyValuePair<string, object>>();
                paramColl.Add(new KeyValuePair<string, object>("@IssueCommentID", issueCommentID));
                paramColl.Add(new KeyValuePair<string, object>("@IssueID", issueID));
                paramColl.Add(new KeyValuePair<string, object>("@Comment", bodyComment));
                // The visibility argument is a numeric ID, sent as @VisibilityID, not the
                // visibility text.
                paramColl.Add(new KeyValuePair<string, object>("@VisibilityID", visibility));
                // commentAttachImage is sent as @AttachmentPath; a null or empty value is passed
                // through as given.
                paramColl.Add(new KeyValuePair<string, object>("@AttachmentPath", commentAttachImage));
                paramColl.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                paramColl.Add(new KeyValuePair<string, object>("@Username", userName));
                sqlObj.ExecuteNonQuery("usp_RAB_InsertUpdateComment", paramColl); 
            }
            catch (Exception ex)
            {
                throw ex;
            }
         }
    }
        /// <summary>
        /// Priority lookup row: numeric ID, display text and owning portal, returned by
        /// GetDropDownForPriority. It sits outside ReportABugSqlProvider but in the same namespace,
        /// so it is used like the types in ReportABugInfo.cs.
        /// </summary>
        public class IssuePriorityInfo
        {
            int _PriorityID;
            string _Priority;
            int _portalID;
            public IssuePriorityInfo()
            { }
            /// <summary>
            /// Arguments in the order ID, display text, portal ID; the parameterless constructor
            /// leaves both ints at 0 and the text null.
            /// </summary>
            public IssuePriorityInfo(int priorityID, string priority, int portalID)
            {
                this.PriorityID = priorityID;
                this.Priority = priority;
                this.PortalID=portalID;
            }
            
            public int PriorityID
            {
                get { return _PriorityID; }
                set { _PriorityID = value; }
            }
            public string Priority
            {
                get { return _Priority; }
                set { _Priority = value; }
            }
            public int PortalID
            {
                get { return _portalID; }
                set { _portalID = value; }
            }
        }
}
