/*
 * Wraps stored-procedure calls that read and write extension records, categories, versions,
 * components, tags, images, reviews, ratings and settings, each through a fresh SQLHandler built
 * inside the method. Every method packs its inputs into a list of name/value pairs whose names
 * must match the procedure's parameters exactly. Read methods walk a SqlDataReader row by row,
 * converting each column with ToString and a Parse call into a new object appended to a list.
 * Write methods are single calls, except AddExtension and UpdateExtension, which run a main row, a
 * developer row, then one call per tag and per image, and commit only after the last one. No state
 * is held between calls, so methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Data.SqlClient;
using FentaTix.Web.Utilities;
using HTMLHelper = FentaTix.Common.CommonFunction.HTMLHelper;
namespace FentaTix.Extensions
{
    /// <summary>
    /// Holds no fields; every member is static and builds its own SQLHandler per call, so two calls
    /// share nothing on the .NET side and need no setup order.
    /// </summary>
    public class ExtensionDataProvider
    {

        /// <summary>
        /// Gets the Extension categories.
        /// </summary>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<ExtensionCategory> GetExtensionCategories(int UserModuleID)
        {
            // Starts empty so a procedure returning no rows yields an empty list rather than null.
            List<ExtensionCategory> lstExtensionCategory = new List<ExtensionCategory>();
            string SP = "usp_ExtensionCategoryGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            // The parameter name string must match the procedure's declared parameter exactly; the
            // value is boxed as object, so an int goes in unchanged.
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            try
            {
                // The using block disposes the reader when the loop ends or when a row throws, so
                // the reader is released on both the normal and the failing path.
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    // Read advances one row per pass and returns false after the last, so three
                    // category rows give three loop passes and a three-item list.
                    while (result.Read())
                    {
                        ExtensionCategory objExtensionCategory = new ExtensionCategory();
                        // A NULL ID reads as DBNull, whose ToString is an empty string, and
                        // int.Parse of an empty string throws FormatException, which aborts the
                        // whole list.
                        objExtensionCategory.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensionCategory.CategoryName = result["CategoryName"].ToString();
                        lstExtensionCategory.Add(objExtensionCategory);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from the call or from parsing one row, leaves the method
                // here, so callers get an exception and never a partly filled list.
                throw ex;
            }
            // Rows are kept in the order the reader returned them; no sorting is done here.
            return lstExtensionCategory;
        }
        /// <summary>
        /// Adds the extension category.
        /// </summary>
        /// <param name="CategoryName">Name of the category.</param>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <param name="PortalID">The portal ID.</param>
        /// <param name="AddedBy">The added by.</param>
        public static void AddExtensionCategory(string CategoryName, int UserModuleID, int PortalID, string AddedBy)
        {
            // Four values go to the add procedure; CategoryName is passed as given, so a null
            // string reaches the procedure as a null parameter value as far as this method is
            // concerned.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@CategoryName", CategoryName));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            _params.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
            _params.Add(new KeyValuePair<string, object>("@AddedBy", AddedBy));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                // Returns nothing and reads nothing back, so the caller cannot learn the new
                // category's ID from this method.
                sagesql.ExecuteNonQuery("usp_ExtensionCategoryAdd", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes the extension category.
        /// </summary>
        /// <param name="ExtensionCategoryID">The extension category ID.</param>
        public static void DeleteExtensionCategory(int ExtensionCategoryID)
        {
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            // Deletion is keyed only by the category ID; whether extensions in that category are
            // touched is decided by the procedure, not here.
            _params.Add(new KeyValuePair<string, object>("@ExtensionCategoryID", ExtensionCategoryID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionCategoryDelete", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes the extension tags.
        /// </summary>
        /// <param name="TagID">The tag ID.</param>
        public static void ExtensionTagDelete(int TagID)
        {
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();

            // Removes one tag by its own tag ID, as opposed to the per-extension tag calls made
            // inside AddExtension and UpdateExtension.
            _params.Add(new KeyValuePair<string, object>("@TagID", TagID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionTagDeleteWithID", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Adds the version.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static void AddVersion(VersionInfo obj)
        {
            // Maps VersionInfo.VersionName to the @Name parameter; the other fields go under
            // parameter names equal to their property names.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@Name", obj.VersionName));
            _params.Add(new KeyValuePair<string, object>("@ImagePath", obj.ImagePath));
            // IsActive is passed as the object's value; no default is applied here when the caller
            // leaves it unset.
            _params.Add(new KeyValuePair<string, object>("@IsActive", obj.IsActive));
            _params.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
            _params.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionVersionAdd", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets the versions.
        /// </summary>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<VersionInfo> GetVersions(int UserModuleID)
        {
            // The parameter list is built before the reader is opened; only the module ID filters
            // the rows.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            List<VersionInfo> lstTVersionInfo = new List<VersionInfo>();
            SQLHandler sqLH = new SQLHandler();
            string SP = "usp_ExtensionVersionGet";
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        VersionInfo objVersionInfo = new VersionInfo();
                        // The ID comes from the column spelled VersionId while the property is
                        // VersionID; the string must keep the column's spelling.
                        objVersionInfo.VersionID = int.Parse(result["VersionId"].ToString());
                        objVersionInfo.VersionName = result["Name"].ToString();
                        objVersionInfo.ImagePath = result["ImagePath"].ToString();
                        lstTVersionInfo.Add(objVersionInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstTVersionInfo;
        }
        /// <summary>
        /// Deletes the version.
        /// </summary>
        /// <param name="VersionId">The version id.</param>
        public static void DeleteVersion(int VersionId)
        {
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();

            // One version removed per call by ID, with no check here that it is still referenced.
            _params.Add(new KeyValuePair<string, object>("@VersionId", VersionId));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionVersionDelete", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Adds the extension component.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static void AddExtensionComponent(ExtensionComponents obj)
        {
            // Seven values go to the add procedure; the component's own ID is not sent, so it is
            // assigned on the database side.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@Name", obj.Name));
            _params.Add(new KeyValuePair<string, object>("@Description", obj.Description));
            _params.Add(new KeyValuePair<string, object>("@ImagePath", obj.ImagePath));
            _params.Add(new KeyValuePair<string, object>("@IsActive", obj.IsActive));
            _params.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
            _params.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionComponentAdd", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets the extension components list.
        /// </summary>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<ExtensionComponents> GetExtensionComponentsList(int UserModuleID)
        {
            // Lists components for a module, in contrast to GetExtensionComponents further down,
            // which lists those linked to one extension.
            List<ExtensionComponents> lstExtensionComponent = new List<ExtensionComponents>();
            string SP = "usp_ExtensionComponentGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionComponents objExtensionComponent = new ExtensionComponents();
                        // The component ID is read from the column named ExtensionTypeID, so a
                        // rename of that column breaks this mapping and the one in
                        // GetExtensionComponents together.
                        objExtensionComponent.ExtensionComponentID = int.Parse(result["ExtensionTypeID"].ToString());
                        objExtensionComponent.Name = result["Name"].ToString();
                        objExtensionComponent.Description = result["Description"].ToString();
                        objExtensionComponent.ImagePath = result["ImagePath"].ToString();
                        lstExtensionComponent.Add(objExtensionComponent);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensionComponent;
        }
        /// <summary>
        /// Deletes the extension component.
        /// </summary>
        /// <param name="ExtensionComponentId">The extension component id.</param>
        public static void DeleteExtensionComponent(int ExtensionComponentId)
        {
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();

            // Parameter name uses the Id spelling; it must match the delete procedure's
            // declaration.
            _params.Add(new KeyValuePair<string, object>("@ExtensionComponentId", ExtensionComponentId));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionComponentDelete", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes the extensioncomment.
        /// </summary>
        /// <param name="ReviewID">The review ID.</param>
        public static void DeleteExtensioncomment(int ReviewID)
        {
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();

            // Takes a review ID but calls the comment-delete procedure; DeleteExtensionReview
            // below uses a different procedure and also sends who deleted it.
            _params.Add(new KeyValuePair<string, object>("@ReviewID", ReviewID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionCommentDelete", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes the extension.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        public static void DeleteExtension(int ExtensionID)
        {
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();

            // Only the extension ID is sent; any cleanup of its developer, tag and image rows
            // depends on the procedure.
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionDelete", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes the extension image.
        /// </summary>
        /// <param name="image">The image.</param>
        public static void ExtensionImageDelete(string image)
        {
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            // Deletes by the image string rather than by an image ID, so every row the procedure
            // matches on that value is affected.
            _params.Add(new KeyValuePair<string, object>("@Image", image));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionImageDelete", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Adds the extension.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static void AddExtension(Extensions obj)
        {
            // Main extension row parameters; 25 values are sent, each named after the matching
            // property, so adding a property to the insert means adding both a pair here and a
            // parameter on the procedure.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@Name", obj.Name));
            _params.Add(new KeyValuePair<string, object>("@Description", obj.Description));
            _params.Add(new KeyValuePair<string, object>("@Installation", obj.Installation));
            _params.Add(new KeyValuePair<string, object>("@FAQ", obj.FAQ));
            _params.Add(new KeyValuePair<string, object>("@ChangeLog", obj.ChangeLog));
            _params.Add(new KeyValuePair<string, object>("@Version", obj.Version));
            _params.Add(new KeyValuePair<string, object>("@License", obj.License));
            _params.Add(new KeyValuePair<string, object>("@Type", obj.Type));
            _params.Add(new KeyValuePair<string, object>("@ExtensionName", obj.ExtensionName));
            _params.Add(new KeyValuePair<string, object>("@HomePageUrl", obj.HomePageUrl));
            _params.Add(new KeyValuePair<string, object>("@DownloadUrl", obj.DownloadUrl));
            _params.Add(new KeyValuePair<string, object>("@DemoUrl", obj.DemoUrl));
            _params.Add(new KeyValuePair<string, object>("@DocumentationUrl", obj.DocumentationUrl));
            _params.Add(new KeyValuePair<string, object>("@LicensePageUrl", obj.LicensePageUrl));
            _params.Add(new KeyValuePair<string, object>("@SupportForumUrl", obj.SupportForumUrl));
            _params.Add(new KeyValuePair<string, object>("@ExtensionPath", obj.ExtensionPath));
            _params.Add(new KeyValuePair<string, object>("@ExtensionCompatibility", obj.ExtensionCompatibility));
            _params.Add(new KeyValuePair<string, object>("@ExtensionIncludes", obj.ExtensionIncludes));
            // ExtensionCategoryID links the new extension to a category from
            // GetExtensionCategories; an ID with no category is left for the database to reject.
            _params.Add(new KeyValuePair<string, object>("@ExtensionCategoryID", obj.ExtensionCategoryID));
            _params.Add(new KeyValuePair<string, object>("@IsApproved", obj.IsApproved));
            _params.Add(new KeyValuePair<string, object>("@IsActive", obj.IsActive));
            _params.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
            _params.Add(new KeyValuePair<string, object>("@AllowComment", obj.AllowComment));
            _params.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
            // A single SQLHandler instance is used for the main insert and all child inserts so
            // the transaction obtained from it spans the whole sequence.
            SQLHandler sagesql = new SQLHandler();

            // The transaction is taken before any insert runs, so a failure at any step can roll
            // back the steps before it.
            SqlTransaction transaction = (SqlTransaction)sagesql.GetTransaction();
            // Captured now because SqlTransaction.Connection returns null once Commit or Rollback
            // has run, and the finally block still needs the connection to close it.
            SqlConnection connection = transaction.Connection;
            try
            {

                // Inserts the main row first because its returned ID is needed by every developer,
                // tag and image row that follows; the int read back under the @NewID name becomes
                // ExtensionID.
                int ExtensionID = sagesql.ExecuteNonQueryAsGivenType<int>("usp_ExtensionAdd", _params, "@NewID");

                //Developer details
                List<KeyValuePair<string, object>> _paramss = new List<KeyValuePair<string, object>>();
                _paramss.Add(new KeyValuePair<string, object>("@DeveloperName", obj.DeveloperName));
                _paramss.Add(new KeyValuePair<string, object>("@PrimaryContact", obj.PrimaryContact));
                _paramss.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
                _paramss.Add(new KeyValuePair<string, object>("@SecondaryContact", obj.SecondaryContact));
                _paramss.Add(new KeyValuePair<string, object>("@IsActive", obj.IsActive));
                _paramss.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
                _paramss.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
                _paramss.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));

                // The bracketed procedure name is passed as written; the brackets quote the
                // identifier on the SQL Server side.
                sagesql.ExecuteNonQuery("[usp_ExtensionDeveloperAdd]", _paramss);

                //Tags List
                foreach (ExtensionTags objTag in obj.LISTExtensionTags)
                {
                    // A new list per tag keeps one tag's values from leaking into the next call;
                    // with five tags the add procedure runs five times.
                    List<KeyValuePair<string, object>> _params2 = new List<KeyValuePair<string, object>>();
                    _params2.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
                    _params2.Add(new KeyValuePair<string, object>("@ExtensionTagTitle", objTag.ExtensionTagTitle));
                    _params2.Add(new KeyValuePair<string, object>("@IsActive", objTag.IsActive));
                    _params2.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
                    _params2.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
                    _params2.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
                    // An empty tag list skips this loop, and a null one throws
                    // NullReferenceException here, which lands in the catch and rolls back the
                    // main and developer rows.
                    sagesql.ExecuteNonQuery("usp_ExtensionTagsAdd", _params2);
                }
                //Image List
                foreach (ExtensionImage objImage in obj.LISTExtensionImages)
                {
                    // Each image row carries IsThumbNail from the caller, so which image acts as
                    // thumbnail is decided before this method is called.
                    List<KeyValuePair<string, object>> _params3 = new List<KeyValuePair<string, object>>();
                    _params3.Add(new KeyValuePair<string, object>("@ImageName", objImage.ImageName));
                    _params3.Add(new KeyValuePair<string, object>("@ImagePath", objImage.ImagePath));
                    _params3.Add(new KeyValuePair<string, object>("@IsThumbNail", objImage.IsThumbNail));
                    _params3.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
                    _params3.Add(new KeyValuePair<string, object>("@IsActive", objImage.IsActive));
                    _params3.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
                    _params3.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
                    _params3.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
                    // Images are inserted after tags; a failure on the third of four images rolls
                    // back every earlier insert, including the main row.
                    sagesql.ExecuteNonQuery("usp_ExtensionImageAdd", _params3);
                }
                // Commit runs only once every insert above has returned without throwing.
                transaction.Commit();

            }
            catch (Exception)
            {
                // Rollback undoes the work under this transaction and the original exception is
                // rethrown with throw, so the caller still sees the first failure.
                transaction.Rollback();
                throw;
            }
            finally
            {
                // Runs after commit, after rollback, and when rollback itself throws, so the
                // connection is closed on each path.
                connection.Close();
            }


        }
        /// <summary>
        /// Updates the extension.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static void UpdateExtension(Extensions obj)
        {
            // Same parameter set as AddExtension plus @ExtensionID first; the update is keyed by
            // the object's existing ID instead of a newly returned one.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            // obj.ExtensionID must already hold the stored extension's ID, since the main row,
            // developer row, tags and images are all matched by it.
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", obj.ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@Name", obj.Name));
            _params.Add(new KeyValuePair<string, object>("@ExtensionName", obj.ExtensionName));
            _params.Add(new KeyValuePair<string, object>("@Description", obj.Description));
            _params.Add(new KeyValuePair<string, object>("@Installation", obj.Installation));
            _params.Add(new KeyValuePair<string, object>("@FAQ", obj.FAQ));
            _params.Add(new KeyValuePair<string, object>("@ChangeLog", obj.ChangeLog));
            _params.Add(new KeyValuePair<string, object>("@Version", obj.Version));
            _params.Add(new KeyValuePair<string, object>("@License", obj.License));
            _params.Add(new KeyValuePair<string, object>("@Type", obj.Type));
            _params.Add(new KeyValuePair<string, object>("@HomePageUrl", obj.HomePageUrl));
            _params.Add(new KeyValuePair<string, object>("@DownloadUrl", obj.DownloadUrl));
            _params.Add(new KeyValuePair<string, object>("@DemoUrl", obj.DemoUrl));
            _params.Add(new KeyValuePair<string, object>("@DocumentationUrl", obj.DocumentationUrl));
            _params.Add(new KeyValuePair<string, object>("@LicensePageUrl", obj.LicensePageUrl));
            _params.Add(new KeyValuePair<string, object>("@SupportForumUrl", obj.SupportForumUrl));
            _params.Add(new KeyValuePair<string, object>("@ExtensionPath", obj.ExtensionPath));
            _params.Add(new KeyValuePair<string, object>("@ExtensionCompatibility", obj.ExtensionCompatibility));
            _params.Add(new KeyValuePair<string, object>("@ExtensionIncludes", obj.ExtensionIncludes));
            _params.Add(new KeyValuePair<string, object>("@ExtensionCategoryID", obj.ExtensionCategoryID));
            _params.Add(new KeyValuePair<string, object>("@IsApproved", obj.IsApproved));
            _params.Add(new KeyValuePair<string, object>("@IsActive", obj.IsActive));
            _params.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
            _params.Add(new KeyValuePair<string, object>("@AllowComment", obj.AllowComment));
            _params.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
            SQLHandler sagesql = new SQLHandler();

            // Same transaction pattern as AddExtension: obtained before the first call, committed
            // after the last.
            SqlTransaction transaction = (SqlTransaction)sagesql.GetTransaction();
            SqlConnection connection = transaction.Connection;
            try
            {
                // The main row is updated before child rows, so a later failure rolls this change
                // back as well.
                sagesql.ExecuteNonQuery("usp_ExtensionUpdate", _params);

                //Developer details
                List<KeyValuePair<string, object>> _paramss = new List<KeyValuePair<string, object>>();
                _paramss.Add(new KeyValuePair<string, object>("@DeveloperName", obj.DeveloperName));
                _paramss.Add(new KeyValuePair<string, object>("@PrimaryContact", obj.PrimaryContact));
                _paramss.Add(new KeyValuePair<string, object>("@ExtensionID", obj.ExtensionID));
                _paramss.Add(new KeyValuePair<string, object>("@SecondaryContact", obj.SecondaryContact));
                _paramss.Add(new KeyValuePair<string, object>("@IsActive", obj.IsActive));
                _paramss.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
                _paramss.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
                _paramss.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));

                // Developer data is updated through its own procedure using the same ExtensionID
                // as the main row.
                sagesql.ExecuteNonQuery("[usp_ExtensionDeveloperUpdate]", _paramss);

                //Tags List
                foreach (ExtensionTags objTag in obj.LISTExtensionTags)
                {
                    List<KeyValuePair<string, object>> _params2 = new List<KeyValuePair<string, object>>();
                    // Every tag call carries the parent extension's ID, not a tag ID, so the
                    // update procedure works from ExtensionID and the tag title.
                    _params2.Add(new KeyValuePair<string, object>("@ExtensionID", obj.ExtensionID));
                    _params2.Add(new KeyValuePair<string, object>("@ExtensionTagTitle", objTag.ExtensionTagTitle));
                    _params2.Add(new KeyValuePair<string, object>("@IsActive", objTag.IsActive));
                    _params2.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
                    _params2.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
                    _params2.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
                    // One update call per tag in list order; an empty list makes no tag calls at
                    // all.
                    sagesql.ExecuteNonQuery("usp_ExtensionTagsUpdate", _params2);
                }
                //Image List
                foreach (ExtensionImage objImage in obj.LISTExtensionImages)
                {
                    List<KeyValuePair<string, object>> _params3 = new List<KeyValuePair<string, object>>();
                    _params3.Add(new KeyValuePair<string, object>("@ImageName", objImage.ImageName));
                    _params3.Add(new KeyValuePair<string, object>("@ImagePath", objImage.ImagePath));
                    _params3.Add(new KeyValuePair<string, object>("@IsThumbNail", objImage.IsThumbNail));
                    _params3.Add(new KeyValuePair<string, object>("@ExtensionID", obj.ExtensionID));
                    _params3.Add(new KeyValuePair<string, object>("@IsActive", objImage.IsActive));
                    _params3.Add(new KeyValuePair<string, object>("@AddedBy", obj.AddedBy));
                    _params3.Add(new KeyValuePair<string, object>("@UserModuleID", obj.UserModuleID));
                    _params3.Add(new KeyValuePair<string, object>("@PortalID", obj.PortalID));
                    // One update call per image; image rows are matched by extension ID together
                    // with the values sent, not by an image ID.
                    sagesql.ExecuteNonQuery("usp_ExtensionImageUpdate", _params3);
                }
                // Reached only when every update above succeeded.
                transaction.Commit();
            }
            catch (Exception)
            {
                // Undoes the main, developer, tag and image updates together and rethrows the
                // original error.
                transaction.Rollback();
                throw;
            }
            finally
            {
                // Closes the connection captured before the try, because the transaction no longer
                // exposes it after commit or rollback.
                connection.Close();
            }
        }
        /// <summary>
        /// Gets the extension by category.
        /// </summary>
        /// <param name="CategoryID">The category ID.</param>
        /// <returns></returns>
        public static List<Extensions> GetExtensionByCategory(int CategoryID)
        {
            // Lists extensions in one category; unlike the user-scoped lists it also fills AddedBy
            // but not AddedOn, IsApproved or AllowComment.
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionsGetByCategory";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionCategoryID", CategoryID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    // Counts rows as they are read so each object records its position in the
                    // result.
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        objExtensions.AddedBy = result["AddedBy"].ToString();
                        // Description is passed through HTMLHelper.StripTagsRegex before it is
                        // stored on the object, while FAQ, ChangeLog and Installation here are
                        // copied as returned.
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        // The category ID is parsed, so a row with NULL in this column throws and
                        // no list is returned for the whole call.
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ImageName = result["ImageName"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        // Rating, ReviewCount and DownloadCount go through int.Parse, so each must
                        // be a whole number; a value such as 4.5 throws FormatException.
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        // Index is zero-based and follows reader order: the first row gets 0, the
                        // third gets 2.
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        // Incremented after Add so the next row's Index is one higher than this
                        // one's.
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Gets the extension by user with category.
        /// </summary>
        /// <param name="CategoryID">The category ID.</param>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<Extensions> GetExtensionByUserWithCategory(int CategoryID, int UserModuleID)
        {
            // Filters by both category and module; the category parameter here is named
            // @CategoryID, unlike @ExtensionCategoryID in GetExtensionByCategory.
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionsGetByUserWithCategory";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            // Both IDs are sent together; which rows come back for a zero or unknown ID is up to
            // the procedure.
            _params.Add(new KeyValuePair<string, object>("@CategoryID", CategoryID));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        // AddedOn is rebuilt from its string form in the current culture; the
                        // default ToString keeps whole seconds, so 10:15:30.750 comes back as
                        // 10:15:30.
                        objExtensions.AddedOn = DateTime.Parse(result["AddedOn"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        // bool.Parse accepts the text True or False, which is what a SQL bit read
                        // as a bool prints; a NULL or a text such as 1 throws FormatException.
                        objExtensions.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        objExtensions.AllowComment = bool.Parse(result["AllowComment"].ToString());
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Gets the extension with filter.
        /// </summary>
        /// <param name="FilteredID">The filtered ID.</param>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<Extensions> GetExtensionWithFilter(int FilteredID, int UserModuleID)
        {
            // Same row mapping as GetExtensionByUserWithCategory; only the procedure and the first
            // parameter differ.
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionsGetByFilter";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            // FilteredID is passed through unchanged; how its value selects rows is decided inside
            // the procedure.
            _params.Add(new KeyValuePair<string, object>("@FilteredID", FilteredID));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        objExtensions.AddedOn = DateTime.Parse(result["AddedOn"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        objExtensions.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        objExtensions.AllowComment = bool.Parse(result["AllowComment"].ToString());
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Gets my extensions.
        /// </summary>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <param name="userName">Name of the user.</param>
        /// <returns></returns>
        public static List<Extensions> GetMyExtensions(int UserModuleID, string userName)
        {
            // Lists one user's extensions within a module, filling ImageName and PendingReview,
            // which the category and filter lists do not read.
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionsGetMyList";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            // The parameter name is lowercase-initial @userName; SQL Server parameter names are
            // not case sensitive by default collation rules, but the spelling here follows the
            // procedure.
            _params.Add(new KeyValuePair<string, object>("@userName", userName));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ImageName = result["ImageName"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        // PendingReview is parsed as an int, so the procedure must return a count
                        // for every row, including zero.
                        objExtensions.PendingReview = int.Parse(result["PendingReview"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }

        /// <summary>
        /// Broadest per-user list: beyond GetMyExtensions it also fills DeveloperName, IsApproved,
        /// the approved, pending and total counts, and a display label for approval state.
        /// </summary>
        public static List<Extensions> GetMyAllExtensions(int UserModuleID, string userName)
        {
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionsGetMyAllList";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            _params.Add(new KeyValuePair<string, object>("@userName", userName));

            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        // DeveloperName comes from the same result row, so the procedure must join
                        // the developer data saved by AddExtension.
                        objExtensions.DeveloperName = result["DeveloperName"].ToString();
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ImageName = result["ImageName"].ToString();
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        objExtensions.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        // ExtensionApproved, ExtensionPending and TotalExtension are read on every
                        // row, so each object carries the same summary values if the procedure
                        // repeats them per row.
                        objExtensions.ExtensionApproved = int.Parse(result["ExtensionApproved"].ToString());
                        objExtensions.ExtensionPending = int.Parse(result["ExtensionPending"].ToString());
                        objExtensions.TotalExtension = int.Parse(result["TotalExtension"].ToString());
                        // Derives a display label from the parsed flag: true gives Approved, false
                        // gives Pending..., with the three dots part of the stored text.
                        if (objExtensions.IsApproved == true)
                        {
                            objExtensions.Approved = "Approved";
                        }
                        else
                        {
                            objExtensions.Approved = "Pending...";
                        }
                        // Read after the label is set; the order of assignments here has no effect
                        // on the result.
                        objExtensions.PendingReview = int.Parse(result["PendingReview"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Gets the extension all.
        /// </summary>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<Extensions> GetExtensionAll(int UserModuleID)
        {
            // Lists every extension for a module and is the only list that also fills IsReviewOpen
            // and ExtensionName together with AddedBy.
            List<Extensions> lstExtensions = new List<Extensions>();
            // The procedure name carries the schema and bracket quoting, which SQL Server accepts
            // the same as the bare name.
            string SP = "[dbo].[usp_ExtensionsGetAll]";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        objExtensions.AddedBy = result["AddedBy"].ToString();
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.ExtensionName = result["ExtensionName"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ImageName = result["ImageName"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        // Unlike the other lists, FAQ, ChangeLog and Installation also pass
                        // through StripTagsRegex here, so these objects hold different text for
                        // those fields than ExtensionGetDetails returns.
                        objExtensions.FAQ = HTMLHelper.StripTagsRegex(result["FAQ"].ToString());
                        objExtensions.ChangeLog = HTMLHelper.StripTagsRegex(result["ChangeLog"].ToString());
                        objExtensions.Installation = HTMLHelper.StripTagsRegex(result["Installation"].ToString());
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        objExtensions.AddedOn = DateTime.Parse(result["AddedOn"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        objExtensions.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        // IsReviewOpen is the flag set by OpenCloseExtensionReview; it is parsed
                        // with bool.Parse like the other bit columns.
                        objExtensions.IsReviewOpen = bool.Parse(result["IsReviewOpen"].ToString());
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        index++;

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Gets the search extension.
        /// </summary>
        /// <param name="SearchText">The search text.</param>
        /// <returns></returns>
        public static List<Extensions> GetSearchExtension(string SearchText, int CategoryID)
        {
            // Searches by text within a category; the row mapping matches GetExtensionAll except
            // that FAQ, ChangeLog and Installation keep their text as returned.
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionsGetSearchlist";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@SearchText", SearchText));
            // SearchText is sent as given, so an empty string or null is passed on and its meaning
            // depends on the procedure.
            _params.Add(new KeyValuePair<string, object>("@CategoryID", CategoryID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        objExtensions.AddedBy = result["AddedBy"].ToString();
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ImageName = result["ImageName"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        objExtensions.AddedOn = DateTime.Parse(result["AddedOn"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        objExtensions.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        objExtensions.IsReviewOpen = bool.Parse(result["IsReviewOpen"].ToString());
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Gets the extension images.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static List<ExtensionImage> GetExtensionImages(int ExtensionID)
        {
            // Returns full image records for one extension, whereas GetImageList returns only
            // names.
            List<ExtensionImage> lstImage = new List<ExtensionImage>();
            string SP = "usp_ExtensionImagesGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionImage objImage = new ExtensionImage();
                        objImage.ExtensionImageID = int.Parse(result["ExtensionImageID"].ToString());
                        objImage.ImageName = result["ImageName"].ToString();
                        objImage.ImagePath = result["ImagePath"].ToString();
                        // IsThumbNail is parsed from the stored flag written by AddExtension or
                        // UpdateExtension.
                        objImage.IsThumbNail = bool.Parse(result["IsThumbNail"].ToString());
                        lstImage.Add(objImage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstImage;
        }
        /// <summary>
        /// Gets the existing user.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static List<Extensions> GetExistingUser(int ExtensionID)
        {
            // Builds Extensions objects that carry only AddedBy; every other field keeps the
            // type's default value.
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionExistingUserGet";
            SQLHandler sagesql = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                using (SqlDataReader result = sagesql.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        // One object per returned row, so two rows for the same user produce two
                        // entries; no duplicates are removed here.
                        objExtensions.AddedBy = result["AddedBy"].ToString();
                        lstExtensions.Add(objExtensions);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Gets the extension tags.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static List<ExtensionTags> GetExtensionTags(int ExtensionID)
        {
            // Tags for one extension, read back with their own tag IDs so a single tag can be
            // removed with ExtensionTagDelete.
            List<ExtensionTags> lstTag = new List<ExtensionTags>();
            string SP = "usp_ExtensionTagsGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionTags objTag = new ExtensionTags();
                        // Both the parent extension ID and the tag ID are parsed, so either being
                        // NULL aborts the call.
                        objTag.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objTag.ExtensionTagID = int.Parse(result["ExtensionTagID"].ToString());
                        objTag.ExtensionTagTitle = result["ExtensionTagTitle"].ToString();
                        lstTag.Add(objTag);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstTag;
        }
        /// <summary>
        /// Adds the extension review.
        /// </summary>
        /// <param name="objER">The obj ER.</param>
        public static void AddExtensionReview(ExtensionReview objER)
        {
            // Ten values go to the add procedure; the review's own ID is not sent, so it is
            // assigned on the database side.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", objER.ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@CommentedByName", objER.CommentedByName));
            _params.Add(new KeyValuePair<string, object>("@CommentedByEmail", objER.CommentedByEmail));
            _params.Add(new KeyValuePair<string, object>("@CommentedByWebsite", objER.CommentedByWebsite));
            // The parameter is spelled @CommentByClientIP while the property is
            // CommentedByClientIP; the string must follow the procedure's spelling, and
            // GetExtensionReviews reads the column under that same spelling.
            _params.Add(new KeyValuePair<string, object>("@CommentByClientIP", objER.CommentedByClientIP));
            _params.Add(new KeyValuePair<string, object>("@Comment", objER.Comment));
            _params.Add(new KeyValuePair<string, object>("@Rating", objER.Rating));
            _params.Add(new KeyValuePair<string, object>("@IsApproved", objER.IsApproved));
            _params.Add(new KeyValuePair<string, object>("@AddedBy", objER.AddedBy));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", objER.UserModuleID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionCommentsAdd", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets the extension reviews.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <param name="IsApproved">The is approved.</param>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<ExtensionReview> GetExtensionReviews(int ExtensionID, int IsApproved, int UserModuleID, int NoOfCommnets)
        {
            // Reads reviews for one extension; the IsApproved argument is an int here, not a bool,
            // and is passed through as that int.
            List<ExtensionReview> lstExtensionReview = new List<ExtensionReview>();
            string SP = "usp_ExtensionCommentsGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@IsApproved", IsApproved));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            // The parameter name is spelled @NoOfCommnets and must stay so to match the procedure;
            // how it limits the rows is up to the procedure.
            _params.Add(new KeyValuePair<string, object>("@NoOfCommnets", NoOfCommnets));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionReview objER = new ExtensionReview();
                        objER.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objER.Comment = result["Comment"].ToString();
                        objER.CommentedByName = result["CommentedByName"].ToString();
                        objER.CommentedByEmail = result["CommentedByEmail"].ToString();
                        objER.CommentedByWebsite = result["CommentedByWebsite"].ToString();
                        // Column CommentByClientIP fills property CommentedByClientIP, mirroring
                        // the parameter used when the review was added.
                        objER.CommentedByClientIP = result["CommentByClientIP"].ToString();
                        objER.Rating = int.Parse(result["Rating"].ToString());
                        // AllowComment is read per review row, so the procedure must return the
                        // extension's flag alongside each review.
                        objER.AllowComment = bool.Parse(result["AllowComment"].ToString());
                        objER.AddedBy = result["AddedBy"].ToString();
                        lstExtensionReview.Add(objER);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensionReview;
        }
        /// <summary>
        /// Gets the extension reviews for update.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static List<ExtensionReview> GetExtensionReviewsForUpdate(int ExtensionID)
        {
            // Unlike GetExtensionReviews, this read includes ExtensionReviewID and IsApproved,
            // which the approve, update and delete review calls need.
            List<ExtensionReview> lstExtensionReview = new List<ExtensionReview>();
            string SP = "usp_ExtensionGetReview";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionReview objER = new ExtensionReview();
                        objER.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objER.Comment = result["Comment"].ToString();
                        objER.CommentedByName = result["CommentedByName"].ToString();
                        objER.CommentedByEmail = result["CommentedByEmail"].ToString();
                        objER.CommentedByWebsite = result["CommentedByWebsite"].ToString();
                        // The review ID read here is the key later passed to
                        // ApproveExtensionReview, UpdateExtensionReview or DeleteExtensionReview.
                        objER.ExtensionReviewID = int.Parse(result["ExtensionReviewID"].ToString());
                        objER.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        lstExtensionReview.Add(objER);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensionReview;
        }
        /// <summary>
        /// Gets the extension components.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static List<ExtensionComponents> GetExtensionComponents(int ExtensionID)
        {
            // Components linked to one extension; Description is not read here, unlike
            // GetExtensionComponentsList.
            List<ExtensionComponents> lstExtensionComponents = new List<ExtensionComponents>();
            string SP = "usp_ExtensionComponentsGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionComponents objExtensionComponents = new ExtensionComponents();
                        // Same ExtensionTypeID column as GetExtensionComponentsList, so both
                        // methods produce comparable component IDs.
                        objExtensionComponents.ExtensionComponentID = int.Parse(result["ExtensionTypeID"].ToString());
                        objExtensionComponents.Name = result["Name"].ToString();
                        objExtensionComponents.ImagePath = result["ImagePath"].ToString();
                        lstExtensionComponents.Add(objExtensionComponents);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensionComponents;

        }
        /// <summary>
        /// Gets the extension compatibility.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static List<VersionInfo> GetExtensionCompatibility(int ExtensionID)
        {
            // Returns VersionInfo objects for one extension, filled from the same Name, ImagePath
            // and VersionId columns as GetVersions.
            List<VersionInfo> lstVersionInfo = new List<VersionInfo>();
            string SP = "usp_ExtensionCompatibilityGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        VersionInfo objVersionInfo = new VersionInfo();
                        objVersionInfo.VersionName = result["Name"].ToString();
                        objVersionInfo.ImagePath = result["ImagePath"].ToString();
                        objVersionInfo.VersionID = int.Parse(result["VersionId"].ToString());
                        lstVersionInfo.Add(objVersionInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstVersionInfo;

        }
        /// <summary>
        /// Checks the previous rating.
        /// </summary>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="IP">The IP.</param>
        /// <param name="Time">The time.</param>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <param name="IsIPTracked">if set to <c>true</c> [is IP tracked].</param>
        /// <param name="CurrentTime">The current time.</param>
        /// <returns></returns>
        public static int ExtensionStarRatingCheckPreviousRating(string UserName, string IP, float Time, int ExtensionID, bool IsIPTracked, DateTime CurrentTime)
        {
            // The initial 0 is replaced by the call's result; if the call throws, the exception
            // propagates and 0 is not returned.
            int Count = 0;
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserName", UserName));
            _params.Add(new KeyValuePair<string, object>("@IP", IP));
            // Time is sent as a float; the procedure decides how it combines with CurrentTime when
            // matching earlier ratings.
            _params.Add(new KeyValuePair<string, object>("@Time", Time));
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@IsIPTracked", IsIPTracked));
            _params.Add(new KeyValuePair<string, object>("@CurrentTime", CurrentTime));
            try
            {
                SQLHandler sqLH = new SQLHandler();
                // The returned int is read under the @Count name; the caller decides what a
                // nonzero count means before calling AddRating.
                Count = sqLH.ExecuteNonQueryAsGivenType<int>("usp_ExtensionStarRatingCheckPreviousRating", _params, "@Count");
            }
            catch (Exception)
            {
                throw;
            }
            // Count is returned as read, with no clamping; a negative or large value passes
            // straight through.
            return Count;
        }
        /// <summary>
        /// Adds the rating.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <param name="IPAddress">The IP address.</param>
        /// <param name="IsLiked">if set to <c>true</c> [is liked].</param>
        /// <param name="Rating">The rating.</param>
        /// <param name="AddedBy">The added by.</param>
        /// <param name="IsRating">if set to <c>true</c> [is rating].</param>
        /// <param name="UserModuleID">The user module ID.</param>
        public static void AddRating(int ExtensionID, string IPAddress, bool IsLiked, int Rating, string AddedBy, bool IsRating, int UserModuleID)
        {
            // Seven values go to the rating procedure, including both IsLiked and IsRating flags,
            // so one call carries either kind of input as the caller sets them.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@IP", IPAddress));
            _params.Add(new KeyValuePair<string, object>("@IsLiked", IsLiked));
            _params.Add(new KeyValuePair<string, object>("@Rating", Rating));
            _params.Add(new KeyValuePair<string, object>("@AddedBy", AddedBy));
            _params.Add(new KeyValuePair<string, object>("@IsRating", IsRating));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                // Nothing is read back; a follow-up GetAverageRating call is needed to see the new
                // average.
                sagesql.ExecuteNonQuery("usp_ExtensionRatingAdd", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Gets the average rating.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static int GetAverageRating(int ExtensionID)
        {
            // Starts at 0 and is overwritten by the call; an exception skips the return entirely.
            int AverageRating = 0;
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                SQLHandler sqLH = new SQLHandler();
                // The average comes back as an int under @Count, so any fractional part is settled
                // by the procedure before it reaches here.
                AverageRating = sqLH.ExecuteNonQueryAsGivenType<int>("usp_ExtensionRatingGetAverage", _params, "@Count");
            }
            catch (Exception)
            {
                throw;
            }
            return AverageRating;
        }
        /// <summary>
        /// Updates the download count.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static int UpdateDownloadCount(int ExtensionID)
        {
            // Only the extension ID is sent; the procedure both updates and reports the count in
            // one call.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                // Returns straight from inside the try, so the value read under @CurrentCount is
                // the method's result with no further handling.
                return sagesql.ExecuteNonQueryAsGivenType<int>("[dbo].[usp_ExtensionsUpdateDownloadCount]", _params, "@CurrentCount");
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets all extension review.
        /// </summary>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <param name="PortalID">The portal ID.</param>
        /// <returns></returns>
        public static List<ExtensionReview> GetExtensionReviewAll(int UserModuleID, int PortalID)
        {
            // Lists reviews across a module and portal, including the extension Name each review
            // belongs to, for an overview of all reviews.
            List<ExtensionReview> lstExtensionReview = new List<ExtensionReview>();
            string SP = "usp_ExtensionReviewGetAll";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            _params.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionReview objExtensionReview = new ExtensionReview();
                        objExtensionReview.Comment = result["Comment"].ToString();
                        objExtensionReview.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        // Name is the extension's name from the joined row, stored on the review
                        // so the list can be shown without a second lookup.
                        objExtensionReview.Name = result["Name"].ToString();
                        objExtensionReview.CommentedByName = result["CommentedByName"].ToString();
                        objExtensionReview.CommentedByEmail = result["CommentedByEmail"].ToString();
                        objExtensionReview.ExtensionReviewID = int.Parse(result["ExtensionReviewID"].ToString());
                        objExtensionReview.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        lstExtensionReview.Add(objExtensionReview);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensionReview;
        }
        /// <summary>
        /// Gets the image list.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static List<ExtensionImage> GetImageList(int ExtensionID)
        {
            // Returns lightweight image objects carrying only ImageName; IDs, paths and thumbnail
            // flags keep their defaults.
            List<ExtensionImage> lstExtensionImage = new List<ExtensionImage>();
            string SP = "usp_ExtensionImageGet";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    while (result.Read())
                    {
                        ExtensionImage objExtensionImage = new ExtensionImage();
                        // One object per returned name, in reader order; duplicates are kept.
                        objExtensionImage.ImageName = result["ImageName"].ToString();
                        lstExtensionImage.Add(objExtensionImage);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensionImage;

        }
        /// <summary>
        /// Builds the single-extension detail view, including license, developer and contact fields
        /// that the list methods do not read.
        /// </summary>
        public static Extensions ExtensionGetDetails(int ExtensionID, int UserModuleID)
        {
            // A list is used so that zero rows can be told apart from one row when choosing the
            // return value.
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "usp_ExtensionGetDetails";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            try
            {
                using (SqlDataReader result = sqLH.ExecuteAsDataReader(SP, _params))
                {
                    // Every returned row is built; only the first one is kept by the return below,
                    // so extra rows cost parsing but change nothing.
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        // Description is passed through StripTagsRegex while FAQ, ChangeLog and
                        // Installation here are copied as returned.
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.ExtensionName = result["ExtensionName"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        objExtensions.License = result["License"].ToString();
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ImageName = result["ImageName"].ToString();
                        objExtensions.DeveloperName = result["DeveloperName"].ToString();
                        objExtensions.PrimaryContact = result["PrimaryContact"].ToString();
                        objExtensions.SecondaryContact = result["SecondaryContact"].ToString();
                        objExtensions.AllowComment = bool.Parse(result["AllowComment"].ToString());
                        lstExtensions.Add(objExtensions);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns null when the procedure gives no rows, so callers must check for null before
            // using the result.
            return lstExtensions.Count > 0 ? lstExtensions[0] : null;
        }
        /// <summary>
        /// Updates the extension Settings.
        /// </summary>
        /// <param name="lstSetting">The user profile setting.</param>
        public static void UpdateExtensionSettings(List<ExtensionSettingInfo> lstSetting)
        {
            // A null list throws NullReferenceException at the foreach; an empty list makes no
            // calls and returns.
            foreach (var item in lstSetting)
            {
                List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
                _params.Add(new KeyValuePair<string, object>("@UserModuleID", item.UserModuleID));
                _params.Add(new KeyValuePair<string, object>("@SettingKey", item.SettingKey));
                _params.Add(new KeyValuePair<string, object>("@SettingValue", item.SettingValue));
                _params.Add(new KeyValuePair<string, object>("@IsActive", item.IsActive));
                _params.Add(new KeyValuePair<string, object>("@PortalID", item.PortalID));
                // Both @UpdatedBy and @AddedBy take item.AddedBy, so the same user is recorded for
                // either outcome of the add-or-update procedure.
                _params.Add(new KeyValuePair<string, object>("@UpdatedBy", item.AddedBy));
                _params.Add(new KeyValuePair<string, object>("@AddedBy", item.AddedBy));
                try
                {
                    // Each setting is written by its own call with no transaction, so if the third
                    // of five fails, the first two stay written and the last two are not sent.
                    SQLHandler sagesql = new SQLHandler();
                    sagesql.ExecuteNonQuery("[dbo].[usp_ExtensionSettingAddUpdate]", _params);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets the extension setting.
        /// </summary>
        /// <param name="PortalID">The portal ID.</param>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static ExtensionSettingInfo GetExtensionSetting(int PortalID, int UserModuleID)
        {
            // The new object is a placeholder that is replaced by ExecuteAsObject's result on
            // success.
            ExtensionSettingInfo objSetting = new ExtensionSettingInfo();
            string SP = "[dbo].[usp_ExtensionSettingGetAll]";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            _params.Add(new KeyValuePair<string, object>("@PortalID", PortalID));
            try
            {
                // All settings for the portal and module come back as one ExtensionSettingInfo;
                // the mapping of columns to properties is done by ExecuteAsObject.
                objSetting = sqLH.ExecuteAsObject<ExtensionSettingInfo>(SP, _params);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return objSetting;
        }
        /// <summary>
        /// Approves the extensions.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <param name="IsApproved">if set to <c>true</c> [is approved].</param>
        public static void ApproveExtensions(int ExtensionID, bool IsApproved)
        {

            // Sets the approval flag for one extension to the given value, so the same call
            // approves or withdraws approval.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@IsApproved", IsApproved));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionsApprove", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Approves the extension review.
        /// </summary>
        /// <param name="ExtensionReviewID">The extension review ID.</param>
        /// <param name="IsApproved">if set to <c>true</c> [is approved].</param>
        public static void ApproveExtensionReview(int ExtensionReviewID, bool IsApproved)
        {

            // Sets a review's approval flag by review ID; the ID comes from
            // GetExtensionReviewsForUpdate or GetExtensionReviewAll.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionReviewID", ExtensionReviewID));
            _params.Add(new KeyValuePair<string, object>("@IsApproved", IsApproved));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionReviewApprove", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Opens the close extension review.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <param name="IsReviewOpen">if set to <c>true</c> [is review open].</param>
        public static void OpenCloseExtensionReview(int ExtensionID, bool IsReviewOpen)
        {

            // Writes the flag that GetExtensionAll and GetSearchExtension read back as
            // IsReviewOpen.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            _params.Add(new KeyValuePair<string, object>("@IsReviewOpen", IsReviewOpen));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("usp_ExtensionsOpenCloseReview", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets the extensions by user.
        /// </summary>
        /// <param name="UserModuleID">The user module ID.</param>
        /// <returns></returns>
        public static List<Extensions> GetExtensionsByUser(int UserModuleID)
        {
            // Lists all extensions for a module with the same mapping as
            // GetExtensionByUserWithCategory but no category filter.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@UserModuleID", UserModuleID));
            List<Extensions> lstExtensions = new List<Extensions>();
            string SP = "[dbo].[usp_ExtensionsGetByUser]";
            SQLHandler sagesql = new SQLHandler();
            try
            {
                using (SqlDataReader result = sagesql.ExecuteAsDataReader(SP, _params))
                {
                    // Index restarts at 0 for each call, so positions refer to this result only.
                    int index = 0;
                    while (result.Read())
                    {
                        Extensions objExtensions = new Extensions();
                        objExtensions.ExtensionID = int.Parse(result["ExtensionID"].ToString());
                        objExtensions.Name = result["Name"].ToString();
                        objExtensions.Description = HTMLHelper.StripTagsRegex(result["Description"].ToString());
                        objExtensions.Version = result["Version"].ToString();
                        objExtensions.Type = result["Type"].ToString();
                        objExtensions.HomePageUrl = result["HomePageUrl"].ToString();
                        objExtensions.DownloadUrl = result["DownloadUrl"].ToString();
                        objExtensions.DemoUrl = result["DemoUrl"].ToString();
                        objExtensions.DocumentationUrl = result["DocumentationUrl"].ToString();
                        objExtensions.LicensePageUrl = result["LicensePageUrl"].ToString();
                        objExtensions.SupportForumUrl = result["SupportForumUrl"].ToString();
                        objExtensions.ExtensionPath = result["ExtensionPath"].ToString();
                        objExtensions.ExtensionCategoryID = int.Parse(result["ExtensionCategoryID"].ToString());
                        objExtensions.ExtensionCompatibility = result["ExtensionCompatibility"].ToString();
                        objExtensions.ExtensionIncludes = result["ExtensionIncludes"].ToString();
                        objExtensions.Thumbnail = result["ImagePath"].ToString();
                        objExtensions.ImageName = result["ImageName"].ToString();
                        objExtensions.ExtensionCategory = result["CategoryName"].ToString();
                        objExtensions.FAQ = result["FAQ"].ToString();
                        objExtensions.ChangeLog = result["ChangeLog"].ToString();
                        objExtensions.Installation = result["Installation"].ToString();
                        objExtensions.Rating = int.Parse(result["Rating"].ToString());
                        objExtensions.ReviewCount = int.Parse(result["ReviewCount"].ToString());
                        objExtensions.AddedOn = DateTime.Parse(result["AddedOn"].ToString());
                        objExtensions.DownloadCount = int.Parse(result["DownloadCount"].ToString());
                        objExtensions.IsApproved = bool.Parse(result["IsApproved"].ToString());
                        objExtensions.AllowComment = bool.Parse(result["AllowComment"].ToString());
                        objExtensions.Index = index;
                        lstExtensions.Add(objExtensions);
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstExtensions;
        }
        /// <summary>
        /// Updates the extension review.
        /// </summary>
        /// <param name="ExtensionReviewID">The extension review ID.</param>
        /// <param name="Comment">The comment.</param>
        /// <param name="UpdatedBy">The updated by.</param>
        public static void UpdateExtensionReview(int ExtensionReviewID, string Comment, string UpdatedBy)
        {

            // Replaces a review's comment text by review ID and records who updated it; rating and
            // approval are not sent.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionReviewID", ExtensionReviewID));
            _params.Add(new KeyValuePair<string, object>("@Comment", Comment));
            _params.Add(new KeyValuePair<string, object>("@UpdatedBy", UpdatedBy));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("[dbo].[usp_ExtensionReviewUpdate]", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes the extension review.
        /// </summary>
        /// <param name="ExtensionReviewID">The extension review ID.</param>
        /// <param name="DeletedBy">The deleted by.</param>
        public static void DeleteExtensionReview(int ExtensionReviewID, string DeletedBy)
        {

            // Deletes by review ID and passes DeletedBy; what is done with the name is up to the
            // procedure.
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionReviewID", ExtensionReviewID));
            _params.Add(new KeyValuePair<string, object>("@DeletedBy", DeletedBy));
            try
            {
                SQLHandler sagesql = new SQLHandler();
                sagesql.ExecuteNonQuery("[dbo].[usp_ExtensionReviewDelete]", _params);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets the extension.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static Extensions GetExtension(int ExtensionID)
        {
            // The placeholder is replaced by ExecuteAsObject's result; which properties are filled
            // depends on the columns the procedure returns.
            Extensions objExtension = new Extensions();
            string SP = "[dbo].[usp_ExtensionGetExtension]";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                // Mapping is done by ExecuteAsObject rather than by hand, so only properties whose
                // names match returned columns are filled.
                objExtension = sqLH.ExecuteAsObject<Extensions>(SP, _params);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return objExtension;
        }
        /// <summary>
        /// Gets the user email address.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static DeveloperInfo GetUserEmailAddress(int ExtensionID)
        {
            // Looks up developer contact data for one extension and maps it onto DeveloperInfo
            // through ExecuteAsObject.
            DeveloperInfo objDeveloper = new DeveloperInfo();
            string SP = "[dbo].[usp_ExtensionGetUserEmail]";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                objDeveloper = sqLH.ExecuteAsObject<DeveloperInfo>(SP, _params);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return objDeveloper;
        }
        /// <summary>
        /// Gets the extension owner.
        /// </summary>
        /// <param name="ExtensionID">The extension ID.</param>
        /// <returns></returns>
        public static Extensions GetExtensionOwner(int ExtensionID)
        {
            // Returns the owner data as an Extensions object, so only the properties whose names
            // match the procedure's columns carry values.
            Extensions objDeveloper = new Extensions();
            string SP = "[dbo].[usp_ExtensionGetOwner]";
            SQLHandler sqLH = new SQLHandler();
            List<KeyValuePair<string, object>> _params = new List<KeyValuePair<string, object>>();
            _params.Add(new KeyValuePair<string, object>("@ExtensionID", ExtensionID));
            try
            {
                objDeveloper = sqLH.ExecuteAsObject<Extensions>(SP, _params);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return objDeveloper;
        }

    }
}
