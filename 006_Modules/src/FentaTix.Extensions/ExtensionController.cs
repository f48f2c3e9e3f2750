/*
 * Exposes extension catalogue operations (categories, extensions, versions, components, tags,
 * images, reviews, ratings and settings) as static methods, each passing its arguments unchanged
 * to the static ExtensionDataProvider method of the same name and returning that method's result.
 * The controller holds no state, so calls need no set-up and no order is imposed here. Every
 * forwarding call sits in a try block whose catch only rethrows, so exceptions from the data layer
 * reach callers exactly as raised. The file also defines ExtensionReview, ExtensionTags and
 * VersionInfo, property bags whose accessors read and write a private backing field, plus an empty
 * Person class.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace FentaTix.Extensions
{
    /// <summary>
    /// Stateless static facade with no fields, so nothing is cached between calls. It does no
    /// checking of ids, names or lists itself; every value goes straight through as the caller
    /// passed it.
    /// </summary>
    public class ExtensionController
    {
        /// <summary>
        /// Categories are requested per module instance. The provider's list is returned as is,
        /// with no copy, filtering or null check added here.
        /// </summary>
        public static List<ExtensionCategory> GetExtensionCategories(int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionCategories(UserModuleID);
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace, unlike
                // throw ex, so this handler changes nothing a caller can observe. The same pattern
                // repeats in every method below.
                throw;
            }
        }

        /// <summary>
        /// Forwards the name, UserModuleID, PortalID and AddedBy user in that order. The void
        /// return means callers get no new category id back from this call.
        /// </summary>
        public static void AddExtensionCategory(string CategoryName, int UserModuleID, int PortalID, string AddedBy)
        {
            try
            {
                ExtensionDataProvider.AddExtensionCategory(CategoryName, UserModuleID, PortalID, AddedBy);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all extensions of any user
        /// </summary>
        /// <param name="UserModuleID">Extension module instance id</param>
        /// <returns>List of extensions</returns>
        public static List<Extensions> GetExtensionAll(int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionAll(UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Search is scoped by CategoryID only, not by module instance as GetExtensionAll is.
        /// SearchText is forwarded as given, including null or empty.
        /// </summary>
        public static List<Extensions> GetSearchExtension(string SearchText, int CategoryID)
        {
            try
            {
                return ExtensionDataProvider.GetSearchExtension(SearchText, CategoryID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void DeleteExtensionCategory(int ExtensionCategoryID)
        {
            try
            {
                ExtensionDataProvider.DeleteExtensionCategory(ExtensionCategoryID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void ExtensionTagDelete(int TagID)
        {
            try
            {
                ExtensionDataProvider.ExtensionTagDelete(TagID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Versions, components and extensions are added as whole objects: the caller fills a
        /// VersionInfo, ExtensionComponents or Extensions instance and the reference is passed
        /// straight through.
        /// </summary>
        public static void AddVersion(VersionInfo obj)
        {
            try
            {
                ExtensionDataProvider.AddVersion(obj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each returned item is a VersionInfo, whose IsActive is a string, unlike the int IsActive
        /// on ExtensionTags.
        /// </summary>
        public static List<VersionInfo> GetVersions(int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetVersions(UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void DeleteVersion(int VersionId)
        {
            try
            {
                ExtensionDataProvider.DeleteVersion(VersionId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void AddExtensionComponent(ExtensionComponents obj)
        {
            try
            {
                ExtensionDataProvider.AddExtensionComponent(obj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Two component lookups take a single int: this one by UserModuleID, and
        /// GetExtensionComponents further down by ExtensionID. Calling the wrong one compiles but
        /// queries by the wrong key.
        /// </summary>
        public static List<ExtensionComponents> GetExtensionComponentsList(int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionComponentsList(UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void DeleteExtensionComponent(int ExtensionComponentId)
        {
            try
            {
                ExtensionDataProvider.DeleteExtensionComponent(ExtensionComponentId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void AddExtension(Extensions obj)
        {
            try
            {
                ExtensionDataProvider.AddExtension(obj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes only a review id with no acting user, unlike DeleteExtensionReview further down,
        /// which also takes DeletedBy. The two reach different provider methods.
        /// </summary>
        public static void DeleteExtensioncomment(int ReviewID)
        {
            try
            {
                ExtensionDataProvider.DeleteExtensioncomment(ReviewID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void DeleteExtension(int ExtensionID)
        {
            try
            {
                ExtensionDataProvider.DeleteExtension(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void UpdateExtension(Extensions obj)
        {
            try
            {
                ExtensionDataProvider.UpdateExtension(obj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Image deletion is keyed by a string rather than a numeric id, and the value is forwarded
        /// verbatim.
        /// </summary>
        public static void ExtensionImageDelete(string Image)
        {
            try
            {
                ExtensionDataProvider.ExtensionImageDelete(Image);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes CategoryID first and UserModuleID second, while GetMyExtensions and most
        /// module-scoped lookups put UserModuleID first. Swapped int arguments compile silently and
        /// query the wrong rows.
        /// </summary>
        public static List<Extensions> GetExtensionByUserWithCategory(int CategoryID, int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionByUserWithCategory(CategoryID, UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<Extensions> GetExtensionWithFilter(int FilteredID, int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionWithFilter(FilteredID, UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<Extensions> GetExtensionByCategory(int CategoryID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionByCategory(CategoryID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<Extensions> GetExistingUser(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExistingUser(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetMyExtensions and GetMyAllExtensions share the same signature and both narrow by
        /// module instance and user name. They reach separate provider methods, so swapping one for
        /// the other changes which data comes back.
        /// </summary>
        public static List<Extensions> GetMyExtensions(int UserModuleID, string userName)
        {
            try
            {
                return ExtensionDataProvider.GetMyExtensions(UserModuleID, userName);
            }
            catch (Exception)
            {

                throw;
            }
        }

        public static List<Extensions> GetMyAllExtensions(int UserModuleID, string userName)
        {
            try
            {
                return ExtensionDataProvider.GetMyAllExtensions(UserModuleID, userName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<ExtensionImage> GetExtensionImages(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionImages(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<ExtensionTags> GetExtensionTags(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionTags(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void AddExtensionReview(ExtensionReview objER)
        {
            try
            {
                ExtensionDataProvider.AddExtensionReview(objER);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// IsApproved is an int here, not a bool as in ApproveExtensionReview, and NoOfCommnets is
        /// an int passed as given. Both reach the provider unchanged, so any meaning of particular
        /// values is decided there.
        /// </summary>
        public static List<ExtensionReview> GetExtensionReviews(int ExtensionID, int IsApproved, int UserModuleID, int NoOfCommnets)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionReviews(ExtensionID, IsApproved, UserModuleID, NoOfCommnets);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<ExtensionReview> GetExtensionReviewsForUpdate(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionReviewsForUpdate(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<ExtensionComponents> GetExtensionComponents(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionComponents(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<VersionInfo> GetExtensionCompatibility(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionCompatibility(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Time is a float, and CurrentTime is a DateTime supplied by the caller rather than read
        /// here, so the check works against whatever clock value the caller passes. The int result
        /// is returned untouched.
        /// </summary>
        public static int ExtensionStarRatingCheckPreviousRating(string UserName, string IP, float Time, int ExtensionID, bool IsIPTracked, DateTime CurrentTime)
        {
            try
            {
                return ExtensionDataProvider.ExtensionStarRatingCheckPreviousRating(UserName, IP, Time, ExtensionID, IsIPTracked, CurrentTime);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// All seven arguments are forwarded in declared order: ExtensionID, IPAddress, IsLiked,
        /// Rating, AddedBy, IsRating, UserModuleID. The adjacent bools and ints must not be
        /// transposed, because the compiler cannot catch that.
        /// </summary>
        public static void AddRating(int ExtensionID, string IPAddress, bool IsLiked, int Rating, string AddedBy, bool IsRating, int UserModuleID)
        {
            try
            {
                ExtensionDataProvider.AddRating(ExtensionID, IPAddress, IsLiked, Rating, AddedBy, IsRating, UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an int, so any average arrives here already as a whole number; this class does
        /// no rounding.
        /// </summary>
        public static int GetAverageRating(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetAverageRating(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the other update-style methods here, this one returns an int from the provider
        /// and passes it back unchanged.
        /// </summary>
        public static int UpdateDownloadCount(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.UpdateDownloadCount(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<ExtensionReview> GetExtensionReviewAll(int UserModuleID, int PortalID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionReviewAll(UserModuleID, PortalID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<ExtensionImage> GetImageList(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetImageList(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static Extensions ExtensionGetDetails(int ExtensionID, int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.ExtensionGetDetails(ExtensionID,UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends a whole list of settings in one call, while GetExtensionSetting below returns a
        /// single entry for one PortalID and UserModuleID pair.
        /// </summary>
        public static void UpdateExtensionSettings(List<ExtensionSettingInfo> lstSetting)
        {
            try
            {
                ExtensionDataProvider.UpdateExtensionSettings(lstSetting);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Parameter order is PortalID then UserModuleID, the reverse of GetExtensionReviewAll,
        /// which takes UserModuleID then PortalID.
        /// </summary>
        public static ExtensionSettingInfo GetExtensionSetting(int PortalID, int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionSetting(PortalID,UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One method both approves and unapproves, and OpenCloseExtensionReview below works the
        /// same way for reviews. The flag is forwarded as given, so false travels the same path as
        /// true.
        /// </summary>
        public static void ApproveExtensions(int ExtensionID, bool IsApproved)
        {
            try
            {
                ExtensionDataProvider.ApproveExtensions(ExtensionID, IsApproved);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void OpenCloseExtensionReview(int ExtensionID, bool IsReviewOpen)
        {
            try
            {
                ExtensionDataProvider.OpenCloseExtensionReview(ExtensionID, IsReviewOpen);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<Extensions> GetExtensionsByUser(int UserModuleID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionsByUser(UserModuleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void ApproveExtensionReview(int ExtensionReviewID, bool IsApproved)
        {
            try
            {
                ExtensionDataProvider.ApproveExtensionReview(ExtensionReviewID, IsApproved);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Updating and deleting a review both carry the acting user's name, UpdatedBy or
        /// DeletedBy, alongside the review id.
        /// </summary>
        public static void UpdateExtensionReview(int ExtensionReviewID, string Comment, string UpdatedBy)
        {
            try
            {
                ExtensionDataProvider.UpdateExtensionReview(ExtensionReviewID, Comment, UpdatedBy);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void DeleteExtensionReview(int ExtensionReviewID, string DeletedBy)
        {
            try
            {
                ExtensionDataProvider.DeleteExtensionReview(ExtensionReviewID, DeletedBy);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetExtension, ExtensionGetDetails and GetExtensionOwner all return an Extensions object
        /// for an ExtensionID. They reach different provider methods, and only ExtensionGetDetails
        /// also takes a UserModuleID.
        /// </summary>
        public static Extensions GetExtension(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExtension(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a DeveloperInfo rather than an Extensions object, even though the lookup key is
        /// an ExtensionID.
        /// </summary>
        public static DeveloperInfo GetUserEmailAddress(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetUserEmailAddress(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static Extensions GetExtensionOwner(int ExtensionID)
        {
            try
            {
                return ExtensionDataProvider.GetExtensionOwner(ExtensionID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Review record that inherits from Extensions, so it carries every Extensions member besides
    /// its own fields. Each property only reads and writes its private backing field, with no
    /// checks.
    /// </summary>
    public class ExtensionReview : Extensions
    {
        int extensionReviewID;
        public int ExtensionReviewID
        {
            get { return extensionReviewID; }
            set { extensionReviewID = value; }
        }

        string commentedByName;

        public string CommentedByName
        {
            get { return commentedByName; }
            set { commentedByName = value; }
        }
        string commentedByEmail;

        public string CommentedByEmail
        {
            get { return commentedByEmail; }
            set { commentedByEmail = value; }
        }
        string commentedByWebsite;

        public string CommentedByWebsite
        {
            get { return commentedByWebsite; }
            set { commentedByWebsite = value; }
        }
        string commentedByClientIP;

        public string CommentedByClientIP
        {
            get { return commentedByClientIP; }
            set { commentedByClientIP = value; }
        }
        string comment;

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        /// <summary>
        /// The setter does no range check, so any int, negative or large, is stored as is.
        /// </summary>
        int rating;

        public int Rating
        {
            get { return rating; }
            set { rating = value; }
        }
        bool isApproved;

        public bool IsApproved
        {
            get { return isApproved; }
            set { isApproved = value; }
        }
        int portalID;

        public int PortalID
        {
            get { return portalID; }
            set { portalID = value; }
        }
        int userModuleID;

        public int UserModuleID
        {
            get { return userModuleID; }
            set { userModuleID = value; }
        }
    }

    /// <summary>
    /// Empty class with no members. With no access modifier it is internal, so it is visible only
    /// inside this assembly.
    /// </summary>
    class Person
    {
    }

    /// <summary>
    /// Tag record linking a tag title and tag id to an ExtensionID, scoped by PortalID and
    /// UserModuleID; the accessors do no validation.
    /// </summary>
    public class ExtensionTags
    {
        int extensionID;

        public int ExtensionID
        {
            get { return extensionID; }
            set { extensionID = value; }
        }
        string extensionTagTitle;

        public string ExtensionTagTitle
        {
            get { return extensionTagTitle; }
            set { extensionTagTitle = value; }
        }
        int extensionTagID;

        public int ExtensionTagID
        {
            get { return extensionTagID; }
            set { extensionTagID = value; }
        }
        /// <summary>
        /// IsActive is held as an int rather than a bool, so any integer is accepted and an unset
        /// instance reads 0.
        /// </summary>
        int isActive;

        public int IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
        string addedBy;

        public string AddedBy
        {
            get { return addedBy; }
            set { addedBy = value; }
        }
        int portalID;

        public int PortalID
        {
            get { return portalID; }
            set { portalID = value; }
        }
        int userModuleID;

        public int UserModuleID
        {
            get { return userModuleID; }
            set { userModuleID = value; }
        }

    }

    /// <summary>
    /// Version record with a name and image path, scoped by PortalID and UserModuleID like the
    /// other records; the accessors do no validation.
    /// </summary>
    public class VersionInfo
    {
        int versionID;

        public int VersionID
        {
            get { return versionID; }
            set { versionID = value; }
        }
        string versionName;

        public string VersionName
        {
            get { return versionName; }
            set { versionName = value; }
        }
        string imagePath;

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }
        /// <summary>
        /// IsActive is a string in this class, so an unset instance returns null rather than false
        /// or zero.
        /// </summary>
        string isActive;

        public string IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
        string addedBy;

        public string AddedBy
        {
            get { return addedBy; }
            set { addedBy = value; }
        }
        int portalID;

        public int PortalID
        {
            get { return portalID; }
            set { portalID = value; }
        }
        int userModuleID;

        public int UserModuleID
        {
            get { return userModuleID; }
            set { userModuleID = value; }
        }
    }
}
