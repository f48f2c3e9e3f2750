/*
 * Gives the document library's stored procedures one method each, always scoped to a user module
 * and a portal. Every method packs its arguments into a list of parameter-name and value pairs,
 * creates a fresh SQLHandler and runs one stored procedure. Depending on the method, the rows come
 * back as a single typed object, a typed list, an int scalar or a raw data reader; write methods
 * return nothing. The class has no fields, so instances share no state and the methods can be
 * called in any order. Every exception raised while building parameters or running the procedure
 * is caught and thrown again to the caller.
 */
using System;
using System.Collections.Generic;
using FentaTix.Web.Utilities;
using System.Data.SqlClient;

namespace FentaTix.DocumentLibrary
{
    /// <summary>
    /// Has no fields, so one shared instance and one instance per request behave the same; each
    /// call gets everything it needs from its arguments.
    /// </summary>
    public class DocumentLibraryController
    {
        /// <summary>
        /// Empty because there is nothing to set up; each method creates its own handler.
        /// </summary>
        public DocumentLibraryController() { }

        /// <summary>
        /// Loads one category by ID within one module instance and portal. ExecuteAsObject maps the
        /// result into a single CategoryInfo; what comes back when no row matches is decided inside
        /// SQLHandler, not here.
        /// </summary>
        public CategoryInfo GetCategoryInfoById(int ID, int userModuleID, int portalID)
        {
            try
            {
                // Each pair is a procedure parameter name with its value; the three keys together
                // narrow the lookup to one category in one module and portal.
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                // A new handler is made on every call, so this controller keeps no handler between
                // calls.
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsObject<CategoryInfo>("[usp_GetCategoryInfoById]", parmCollection);
            }
            catch (Exception ex)
            {
                // Passes the exception on to the caller; the controller does no handling, logging
                // or wrapping of its own.
                throw ex;
            }
        }

        /// <summary>
        /// Searches documents in one category, module and portal, and also passes the requesting
        /// user's name. How the search text is matched and what the user name changes are left to
        /// the procedure.
        /// </summary>
        public List<DocumentInfo> GetAllDocumentListBySearch(string documentName, int categoryID, int userModuleID, int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                // documentName is sent as @SearchText without any check here, so an empty or null
                // value reaches the procedure as given.
                parmCollection.Add(new KeyValuePair<string, object>("@SearchText", documentName));
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryID", categoryID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<DocumentInfo>("usp_GetAllDocumentListBySearch", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads every setting row for one module and portal, one DocumentLibrarySettingInfo per
        /// row. GetDocumentSettingUpdate writes these values back.
        /// </summary>
        public List<DocumentLibrarySettingInfo> GetAllDocumentSetting(int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<DocumentLibrarySettingInfo>("[usp_GetAllDocumentSetting]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Writes a setting key and value for one module and portal through ExecuteNonQuery, so no
        /// rows or count reach the caller. To see the stored result, call GetAllDocumentSetting
        /// afterwards.
        /// </summary>
        public void GetDocumentSettingUpdate(string settingKey, string settingValue, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                // The key and value strings go in as @SettingKeys and @SettingValues; neither is
                // checked or changed on the way.
                parmCollection.Add(new KeyValuePair<string, object>("@SettingKeys", settingKey));
                parmCollection.Add(new KeyValuePair<string, object>("@SettingValues", settingValue));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("[usp_GetDocumentSettingUpdate]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists the role entries attached to one category, one DocumentLibraryRoleInfo per row. It
        /// mirrors GetDocumentRoleList, which does the same for a document.
        /// </summary>
        public List<DocumentLibraryRoleInfo> GetCategoryRoleList(int categoryID, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryID", categoryID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<DocumentLibraryRoleInfo>("usp_GetCategoryRoleList", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public List<DocumentLibraryRoleInfo> GetDocumentRoleList(int documentID, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentID", documentID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<DocumentLibraryRoleInfo>("usp_GetDocumentRoleList", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads a single value as an int through ExecuteAsScalar and returns it as the view count;
        /// for example, a procedure that yields 12 for document 5 makes GetViewCount(5, m, p)
        /// return 12.
        /// </summary>
        public int GetViewCount(int ID, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsScalar<int>("[usp_GetViewCount]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same as GetViewCount but runs the download-count procedure. Both take the same three
        /// keys, so one document ID gives both figures from two separate calls.
        /// </summary>
        public int GetDownloadCount(int ID, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsScalar<int>("[usp_GetDownloadCount]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a category by ID and passes the user name to the procedure as well. It runs
        /// through ExecuteAsObject but throws away the mapped CategoryInfo, so the caller gets no
        /// value back to confirm the delete.
        /// </summary>
        public void DeleteCategoryById(int ID, int userModuleID, int portalID,string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteAsObject<CategoryInfo>("[usp_DeleteCategoryById]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends the document ID, module, portal, user name and IP address to a procedure run with
        /// ExecuteNonQuery; nothing is read back.
        /// </summary>
        public void GetDocumentUserInfo(int ID, int userModuleID, int portalID, string userName, string iPAddress)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                // iPAddress is passed as given; any format or empty value is left to the procedure
                // to handle.
                parmCollection.Add(new KeyValuePair<string, object>("@IPAddress", iPAddress));
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("[usp_GetDocumentUserInfo]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes one document by ID for the given module, portal and user. Like
        /// DeleteCategoryById, it discards the object that ExecuteAsObject maps, so nothing comes
        /// back to the caller.
        /// </summary>
        public void DeleteDocumentByID(int ID, int userModuleID, int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("UserName", userName));
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteAsObject<DocumentInfo>("[usp_DeleteDocumentByID]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the category list for one module and portal, mapped into CategoryInfo, with no
        /// user filter.
        /// </summary>
        public List<CategoryInfo> GetCategoryNameList(int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<CategoryInfo>("[usp_GetCategoryNameList]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists the documents of one category within a module and portal; unlike
        /// GetDocumentListByPermission, no user name is sent.
        /// </summary>
        public List<DocumentInfo> GetDocumentListByCategory(int ID, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<DocumentInfo>("usp_GetDocumentListByCategory", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns CategoryDocumentInfo rows for one document within a module and portal.
        /// </summary>
        public List<CategoryDocumentInfo> GetCategoryDocumentList(int documentID, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("DocumentID", documentID));
                parmCollection.Add(new KeyValuePair<string, object>("UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<CategoryDocumentInfo>("[usp_GetCategoryDocumentList]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the categories for one module and portal and also sends the user name.
        /// GetCategoryList makes the same kind of request without the user name.
        /// </summary>
        public List<CategoryInfo> GetCategoryListByPermission(int userModuleID, int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<CategoryInfo>("[usp_GetCategoryListByPermssion]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists the documents of one category and sends the user name along with the category,
        /// module and portal.
        /// </summary>
        public List<DocumentInfo> GetDocumentListByPermission(int categoryID, int userModuleID, int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryID", categoryID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<DocumentInfo>("[usp_GetDocumentListByPermission]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Searches portal users by role and text and returns the raw SqlDataReader rather than
        /// mapped objects. A SqlDataReader keeps its result stream open until it is closed or
        /// disposed, so the caller has to read it through and then dispose it.
        /// </summary>
        public SqlDataReader GetAllUsersByPortalID(string role, string searchText, int portalID, string userName)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                // The role argument is a string, yet it is sent under the name @RoleID; whatever
                // the caller passes reaches the procedure unchanged.
                parmCollection.Add(new KeyValuePair<string, object>("@RoleID", role));
                parmCollection.Add(new KeyValuePair<string, object>("@SearchText", searchText));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsDataReader("[dbo].[sp_FentaTixUserListSearch]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads one document by ID within a module and portal into a DocumentInfo through
        /// ExecuteAsObject; what an unmatched ID returns is decided inside SQLHandler.
        /// </summary>
        public DocumentInfo GetDocumentInfoById(int ID, int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentID", ID));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsObject<DocumentInfo>("[usp_GetDocumentInfoById]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one document's fields plus its category, role and user assignments to a single
        /// procedure in one call. If objInfo is null, reading objInfo.DocumentID throws a
        /// NullReferenceException before any database call, and the catch passes it on.
        /// </summary>
        public void GetDocumentAddUpdate(DocumentInfo objInfo, int userModuleID, int portalID,string userName, string categoryNames, string roles, string users)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentID", objInfo.DocumentID));
                parmCollection.Add(new KeyValuePair<string, object>("@Name", objInfo.Name));
                parmCollection.Add(new KeyValuePair<string, object>("@Description", objInfo.Description));
                // DocumentPath, Extension and Size are passed exactly as set on objInfo; this
                // method does not check them against a category's supported extensions or allowed
                // size.
                parmCollection.Add(new KeyValuePair<string, object>("@DocumentPath", objInfo.DocumentPath));
                parmCollection.Add(new KeyValuePair<string, object>("@Extension", objInfo.Extension));
                parmCollection.Add(new KeyValuePair<string, object>("@Size", objInfo.Size));
                parmCollection.Add(new KeyValuePair<string, object>("@Version", objInfo.Version));
                parmCollection.Add(new KeyValuePair<string, object>("@DisplayOrder", objInfo.DisplayOrder));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                // categoryNames, roles and users are each a single string, so any list they carry
                // must already be joined by the caller into the form the procedure expects.
                parmCollection.Add(new KeyValuePair<string, object>("CategoryNames", categoryNames));
                parmCollection.Add(new KeyValuePair<string, object>("@Roles", roles));
                parmCollection.Add(new KeyValuePair<string, object>("@Users", users));
                // Both flags come straight from objInfo and are stored together with the document
                // fields in the same procedure call.
                parmCollection.Add(new KeyValuePair<string, object>("@IsTrackUserInfo", objInfo.IsTrackUserInfo));
                parmCollection.Add(new KeyValuePair<string, object>("@IsOpenInNewWindow", objInfo.IsOpenInNewWindow));
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("[usp_GetDocumentAddUpdate]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one category's fields with its role and user assignments to a single procedure. As
        /// in GetDocumentAddUpdate, a null objInfo fails on its first property read and the
        /// exception is passed on.
        /// </summary>
        public void GetCategoryAddUpdate(CategoryInfo objInfo, int userModuleID, int portalID, string userName, string roles, string users)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryID", objInfo.CategoryID));
                parmCollection.Add(new KeyValuePair<string, object>("@Title", objInfo.Title));
                parmCollection.Add(new KeyValuePair<string, object>("@Description", objInfo.Description));
                parmCollection.Add(new KeyValuePair<string, object>("@SupportedExtension", objInfo.SupportedExtension));
                parmCollection.Add(new KeyValuePair<string, object>("@CategoryIcon", objInfo.CategoryIcon));
                parmCollection.Add(new KeyValuePair<string, object>("@IconAlternateText", objInfo.IconAlternateText));
                // AllowedDocumentSize and SupportedExtension are stored as given; no range or
                // format is enforced here.
                parmCollection.Add(new KeyValuePair<string, object>("@AllowedDocumentSize", objInfo.AllowedDocumentSize));
                parmCollection.Add(new KeyValuePair<string, object>("@UserName", userName));
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                parmCollection.Add(new KeyValuePair<string, object>("@Roles", roles));
                parmCollection.Add(new KeyValuePair<string, object>("@Users", users));
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("[usp_GetCategoryAddUpdate]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns all categories for a module and portal without any user filter;
        /// GetCategoryListByPermission is the call that also sends a user name.
        /// </summary>
        public List<CategoryInfo> GetCategoryList(int userModuleID, int portalID)
        {
            try
            {
                List<KeyValuePair<string, object>> parmCollection = new List<KeyValuePair<string, object>>();
                parmCollection.Add(new KeyValuePair<string, object>("@UserModuleID", userModuleID));
                parmCollection.Add(new KeyValuePair<string, object>("@PortalID", portalID));
                SQLHandler sagesql = new SQLHandler();
                return sagesql.ExecuteAsList<CategoryInfo>("[usp_GetCategoryList]", parmCollection);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
