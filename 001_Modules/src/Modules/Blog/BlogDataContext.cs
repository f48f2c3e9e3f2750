/*
 * Maps the blog's stored procedures onto C# methods for LINQ to SQL, and defines the row classes
 * their result sets fill. Each wrapper hands its own MethodInfo and its arguments to
 * ExecuteMethodCall, which reads the Function and Parameter attributes to build the command.
 * Procedures that yield rows return an ISingleResult of the matching class; the others return the
 * procedure's int RETURN status. Parameters marked ref are sent in and read back by their position
 * in the parameter list. Row classes are matched to result columns by property name and filled
 * through the fields named in Storage.
 */
namespace FentaTix.Modules.Blog
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Reflection;

    /// <summary>
    /// LINQ to SQL data context of the blog: one method a stored procedure.
    /// </summary>
    [Database(Name = "fentatix")]
    public partial class BlogDataContext : DataContext
    {
        /// <summary>
        /// One mapping source shared by every instance. It reads the attributes below, so their
        /// procedure, parameter and column names must match the database as written.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Accepts whatever DataContext accepts, a connection string or a database file, and every
        /// procedure runs against that database.
        /// </summary>
        public BlogDataContext(string connection) :
            base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Sends portalID, blogSettingID and userModuleID in that order, and a null Nullable goes
        /// as a database NULL. The rows are key/value pairs; an ISingleResult can be enumerated
        /// only once, so copy it, for example with ToList, to read it twice.
        /// </summary>
        [Function(Name = "dbo.sp_BlogGetSettingKeyValueBySettingID")]
        public ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> sp_BlogGetSettingKeyValueBySettingID([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> blogSettingID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID)
        {
            // GetCurrentMethod hands this method to LINQ to SQL, which takes the procedure name
            // from Function. Parameter names come from the C# parameter names because no Name is
            // given, so renaming a parameter changes what is sent. Arguments are paired with
            // parameters by position.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, blogSettingID, userModuleID);
            return ((ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// count is a ref parameter: its value is sent and then replaced by what the procedure
        /// leaves in it. The int returned is the RETURN status, not the count.
        /// </summary>
        [Function(Name = "dbo.sp_GetBlogSettingCountbyPortalID")]
        public int sp_GetBlogSettingCountbyPortalID([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] ref System.Nullable<int> count, [Parameter(DbType = "NVarChar(100)")] string settingName)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, count, settingName);
            // Index 1 is count's place in the list (portalID 0, count 1, settingName 2); adding or
            // moving a parameter shifts it and this number must follow.
            count = ((System.Nullable<int>)(result.GetParameterValue(1)));
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// settingName is declared NVarChar(100). Each row carries the setting's id and its active
        /// flag, and the flag may be null.
        /// </summary>
        [Function(Name = "dbo.sp_BlogSettingGetByKey")]
        public ISingleResult<sp_BlogSettingGetByKeyResult> sp_BlogSettingGetByKey([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "NVarChar(100)")] string settingName)
        {
            // Two inputs in the order portalID, settingName, with no ref parameters to read back.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, settingName);
            return ((ISingleResult<sp_BlogSettingGetByKeyResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Two ref parameters at the end, count and returnSettingID, both overwritten after the
        /// call; the three ids before them are plain inputs.
        /// </summary>
        [Function(Name = "dbo.sp_GetBlogSettingValueCountbyPortalID")]
        public int sp_GetBlogSettingValueCountbyPortalID([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> blogSettingID, [Parameter(DbType = "Int")] ref System.Nullable<int> count, [Parameter(DbType = "Int")] ref System.Nullable<int> returnSettingID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, blogSettingID, count, returnSettingID);
            // Positions follow the parameter list: portalID 0, userModuleID 1, blogSettingID 2,
            // count 3 and returnSettingID 4.
            count = ((System.Nullable<int>)(result.GetParameterValue(3)));
            returnSettingID = ((System.Nullable<int>)(result.GetParameterValue(4)));
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// Only portalID is passed. Each row carries SettingName, IsActive and PortalID, and the
        /// last two may be null.
        /// </summary>
        [Function(Name = "dbo.sp_BlogSettingGetAllByPortalID")]
        public ISingleResult<sp_BlogSettingGetAllByPortalIDResult> sp_BlogSettingGetAllByPortalID([Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID);
            return ((ISingleResult<sp_BlogSettingGetAllByPortalIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Each row of this result holds only BlogSettingID; the caller works with the rows it gets
        /// back.
        /// </summary>
        [Function(Name = "dbo.sp_BlogSettingCount")]
        public ISingleResult<sp_BlogSettingCountResult> sp_BlogSettingCount([Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID);
            return ((ISingleResult<sp_BlogSettingCountResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Five inputs with no ref parameters; addedBy and isInsert go out under exactly those
        /// names, and the int is the procedure's RETURN status.
        /// </summary>
        [Function(Name = "dbo.sp_BlogSettingAdd")]
        public int sp_BlogSettingAdd([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "NVarChar(100)")] string settingName, [Parameter(DbType = "Bit")] System.Nullable<bool> isActive, [Parameter(DbType = "NVarChar(256)")] string addedBy, [Parameter(DbType = "Bit")] System.Nullable<bool> isInsert)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, settingName, isActive, addedBy, isInsert);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// Same six parameters, in the same order, as the update below. settingKey is NVarChar(256)
        /// while settingValue is NVarChar(MAX), so long values fit only in the value.
        /// </summary>
        [Function(Name = "dbo.sp_BlogSettingValueInsert")]
        public int sp_BlogSettingValueInsert([Parameter(DbType = "Int")] System.Nullable<int> blogSettingID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "NVarChar(256)")] string settingKey, [Parameter(DbType = "NVarChar(MAX)")] string settingValue, [Parameter(DbType = "NVarChar(256)")] string addedBy, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogSettingID, userModuleID, settingKey, settingValue, addedBy, portalID);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// Identical signature to the insert above, with only the procedure name differing; a call
        /// to the wrong one compiles without complaint.
        /// </summary>
        [Function(Name = "dbo.sp_BlogSettingValueUpdate")]
        public int sp_BlogSettingValueUpdate([Parameter(DbType = "Int")] System.Nullable<int> blogSettingID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "NVarChar(256)")] string settingKey, [Parameter(DbType = "NVarChar(MAX)")] string settingValue, [Parameter(DbType = "NVarChar(256)")] string addedBy, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogSettingID, userModuleID, settingKey, settingValue, addedBy, portalID);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// isActive is passed as a Bit, and null is sent as NULL. Rows use the six-column post
        /// shape that several other post queries repeat in their own classes.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetAll")]
        public ISingleResult<sp_BlogPostGetAllResult> sp_BlogPostGetAll([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Bit")] System.Nullable<bool> isActive)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, isActive);
            return ((ISingleResult<sp_BlogPostGetAllResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Argument order is blogPostID, portalID, userModuleID; rows share the six-column post
        /// shape.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetByBlogPostID")]
        public ISingleResult<sp_BlogPostGetByBlogPostIDResult> sp_BlogPostGetByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID, portalID, userModuleID);
            return ((ISingleResult<sp_BlogPostGetByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// categoryID comes first, then portalID and userModuleID, matching the by-ID query above.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetByCategory")]
        public ISingleResult<sp_BlogPostGetByCategoryResult> sp_BlogPostGetByCategory([Parameter(DbType = "Int")] System.Nullable<int> categoryID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), categoryID, portalID, userModuleID);
            return ((ISingleResult<sp_BlogPostGetByCategoryResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Here userModuleID comes before portalID, unlike the category query above. Both are int?,
        /// so swapping them compiles silently.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetByTags")]
        public ISingleResult<sp_BlogPostGetByTagsResult> sp_BlogPostGetByTags([Parameter(DbType = "Int")] System.Nullable<int> blogTagID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogTagID, userModuleID, portalID);
            return ((ISingleResult<sp_BlogPostGetByTagsResult>)(result.ReturnValue));
        }

        /// <summary>
        /// userModuleID leads here. byYear and byMonth are Bit flags, and archiveMonth is passed
        /// before archiveYear.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetByDate")]
        public ISingleResult<sp_BlogPostGetByDateResult> sp_BlogPostGetByDate([Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Bit")] System.Nullable<bool> byYear, [Parameter(DbType = "Bit")] System.Nullable<bool> byMonth, [Parameter(DbType = "Int")] System.Nullable<int> archiveMonth, [Parameter(DbType = "Int")] System.Nullable<int> archiveYear)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), userModuleID, portalID, byYear, byMonth, archiveMonth, archiveYear);
            return ((ISingleResult<sp_BlogPostGetByDateResult>)(result.ReturnValue));
        }

        /// <summary>
        /// blogger is a string of up to 256 characters passed ahead of portalID and userModuleID,
        /// not an id.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetByBloggers")]
        public ISingleResult<sp_BlogPostGetByBloggersResult> sp_BlogPostGetByBloggers([Parameter(DbType = "NVarChar(256)")] string blogger, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogger, portalID, userModuleID);
            return ((ISingleResult<sp_BlogPostGetByBloggersResult>)(result.ReturnValue));
        }

        /// <summary>
        /// numberOfFeed is passed as an int. Rows carry id, title, long description and date, with
        /// no short description or AddedBy.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetForRSS")]
        public ISingleResult<sp_BlogPostGetForRSSResult> sp_BlogPostGetForRSS([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> numberOfFeed)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, numberOfFeed);
            return ((ISingleResult<sp_BlogPostGetForRSSResult>)(result.ReturnValue));
        }

        /// <summary>
        /// categoryIDS travels as one NVarChar(MAX) string rather than as a list. numberOfPost and
        /// blogPostID follow it as ints.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetByCategoryIDS")]
        public ISingleResult<sp_BlogPostGetByCategoryIDSResult> sp_BlogPostGetByCategoryIDS([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "NVarChar(MAX)")] string categoryIDS, [Parameter(DbType = "Int")] System.Nullable<int> numberOfPost, [Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, categoryIDS, numberOfPost, blogPostID);
            return ((ISingleResult<sp_BlogPostGetByCategoryIDSResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Takes only blogPostID; each row pairs a tag id with its title.
        /// </summary>
        [Function(Name = "dbo.sp_BlogTagsGetByBlogPostID")]
        public ISingleResult<sp_BlogTagsGetByBlogPostIDResult> sp_BlogTagsGetByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID);
            return ((ISingleResult<sp_BlogTagsGetByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Takes only blogPostID; each row pairs a PostCategoryTypeID with its title.
        /// </summary>
        [Function(Name = "dbo.sp_BlogCategoryGetByBlogPostID")]
        public ISingleResult<sp_BlogCategoryGetByBlogPostIDResult> sp_BlogCategoryGetByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID);
            return ((ISingleResult<sp_BlogCategoryGetByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Takes only blogPostID. Rows have the same three columns as the photo query below but use
        /// their own class.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetSingleImage")]
        public ISingleResult<sp_BlogPostGetSingleImageResult> sp_BlogPostGetSingleImage([Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID);
            return ((ISingleResult<sp_BlogPostGetSingleImageResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Takes only blogPostID; each row gives a document path and an extension of up to 10
        /// characters.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetDocumentByBlogPostID")]
        public ISingleResult<sp_BlogPostGetDocumentByBlogPostIDResult> sp_BlogPostGetDocumentByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID);
            return ((ISingleResult<sp_BlogPostGetDocumentByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Takes only blogPostID and returns small path, large path and extension, the same shape
        /// as the single-image query.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetPhotoByBlogPostID")]
        public ISingleResult<sp_BlogPostGetPhotoByBlogPostIDResult> sp_BlogPostGetPhotoByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID);
            return ((ISingleResult<sp_BlogPostGetPhotoByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Takes only blogPostID; each row gives a video path and its extension.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetVideoByBlogPostID")]
        public ISingleResult<sp_BlogPostGetVideoByBlogPostIDResult> sp_BlogPostGetVideoByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID);
            return ((ISingleResult<sp_BlogPostGetVideoByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// isThumb is a Bit input. likeCount and dislikeCount are ref parameters whose values are
        /// replaced after the call.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostLikeGetByBlogPostID")]
        public int sp_BlogPostLikeGetByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Bit")] System.Nullable<bool> isThumb, [Parameter(DbType = "Int")] ref System.Nullable<int> likeCount, [Parameter(DbType = "Int")] ref System.Nullable<int> dislikeCount)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID, portalID, isThumb, likeCount, dislikeCount);
            // blogPostID is position 0, portalID 1 and isThumb 2, so likeCount is 3 and
            // dislikeCount is 4.
            likeCount = ((System.Nullable<int>)(result.GetParameterValue(3)));
            dislikeCount = ((System.Nullable<int>)(result.GetParameterValue(4)));
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// isStar is a Bit input. Each row carries a rating, who added it and when, and all three
        /// may be null.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetAllRating")]
        public ISingleResult<sp_BlogPostGetAllRatingResult> sp_BlogPostGetAllRating([Parameter(DbType = "Int")] System.Nullable<int> blogPostID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Bit")] System.Nullable<bool> isStar)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID, portalID, isStar);
            return ((ISingleResult<sp_BlogPostGetAllRatingResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Takes only blogPostID. Rows include ParentID, which may be null, alongside the comment
        /// fields.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetCommentsByBlogPostID")]
        public ISingleResult<sp_BlogPostGetCommentsByBlogPostIDResult> sp_BlogPostGetCommentsByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID);
            return ((ISingleResult<sp_BlogPostGetCommentsByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// displayOrder is declared NVarChar(4), four characters at most. The procedure name keeps
        /// its odd capitals because it must match the database, and rows have no ParentID column.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostCommentsGetPArentByBlogPostID")]
        public ISingleResult<sp_BlogPostCommentsGetPArentByBlogPostIDResult> sp_BlogPostCommentsGetPArentByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID, [Parameter(DbType = "NVarChar(4)")] string displayOrder)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID, displayOrder);
            return ((ISingleResult<sp_BlogPostCommentsGetPArentByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// parentID comes before blogPostID; rows carry ParentID like the flat comment query.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostCommentGetChildByParentID")]
        public ISingleResult<sp_BlogPostCommentGetChildByParentIDResult> sp_BlogPostCommentGetChildByParentID([Parameter(DbType = "Int")] System.Nullable<int> parentID, [Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), parentID, blogPostID);
            return ((ISingleResult<sp_BlogPostCommentGetChildByParentIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Same two inputs, in the same order, as the child query; each row holds only a nullable
        /// ParentID.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostCommentDeepCount")]
        public ISingleResult<sp_BlogPostCommentDeepCountResult> sp_BlogPostCommentDeepCount([Parameter(DbType = "Int")] System.Nullable<int> parentID, [Parameter(DbType = "Int")] System.Nullable<int> blogPostID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), parentID, blogPostID);
            return ((ISingleResult<sp_BlogPostCommentDeepCountResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Eleven inputs with no ref parameters. The names, email and addedBy are NVarChar(256),
        /// the URL 500 and the IP 50; isApproved and isNotify are Bits and parentID may be null.
        /// Because arguments pair with parameters by position, this order must match the signature.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostCommentAdd")]
        public int sp_BlogPostCommentAdd([Parameter(DbType = "Int")] System.Nullable<int> blogPostID, [Parameter(DbType = "NVarChar(256)")] string commentedByName, [Parameter(DbType = "NVarChar(256)")] string commentedByEmail, [Parameter(DbType = "NVarChar(500)")] string commentedByURL, [Parameter(DbType = "NVarChar(50)")] string commentedByIP, [Parameter(DbType = "NVarChar(MAX)")] string blogPostComment, [Parameter(DbType = "Bit")] System.Nullable<bool> isApproved, [Parameter(DbType = "Int")] System.Nullable<int> parentID, [Parameter(DbType = "Bit")] System.Nullable<bool> isNotify, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "NVarChar(256)")] string addedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID, commentedByName, commentedByEmail, commentedByURL, commentedByIP, blogPostComment, isApproved, parentID, isNotify, portalID, addedBy);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// blogPostID, then portalID; each row holds only a CommentedByEmail string.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostCommentGetEmailAddressByBlogPostID")]
        public ISingleResult<sp_BlogPostCommentGetEmailAddressByBlogPostIDResult> sp_BlogPostCommentGetEmailAddressByBlogPostID([Parameter(DbType = "Int")] System.Nullable<int> blogPostID, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID, portalID);
            return ((ISingleResult<sp_BlogPostCommentGetEmailAddressByBlogPostIDResult>)(result.ReturnValue));
        }

        /// <summary>
        /// since is a nullable DateTime sent as NULL when empty; numberOfComment is passed as an
        /// int.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetRecentComments")]
        public ISingleResult<sp_BlogPostGetRecentCommentsResult> sp_BlogPostGetRecentComments([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> numberOfComment, [Parameter(DbType = "DateTime")] System.Nullable<System.DateTime> since)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, numberOfComment, since);
            return ((ISingleResult<sp_BlogPostGetRecentCommentsResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Argument order here is ipAddress, email, userName, then the comment, userModuleID and
        /// portalID.
        /// </summary>
        [Function(Name = "dbo.sp_BlogBlackListAdd")]
        public int sp_BlogBlackListAdd([Parameter(DbType = "NVarChar(50)")] string ipAddress, [Parameter(DbType = "NVarChar(256)")] string email, [Parameter(DbType = "NVarChar(256)")] string userName, [Parameter(DbType = "NVarChar(MAX)")] string blogComment, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), ipAddress, email, userName, blogComment, userModuleID, portalID);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// This query takes userName, email and ipAddress in the reverse of the add order, plus an
        /// isRegistered Bit. Rows hold only BlogBlackListID.
        /// </summary>
        [Function(Name = "dbo.sp_BlogBlackListSelect")]
        public ISingleResult<sp_BlogBlackListSelectResult> sp_BlogBlackListSelect([Parameter(DbType = "NVarChar(256)")] string userName, [Parameter(DbType = "NVarChar(256)")] string email, [Parameter(DbType = "NVarChar(50)")] string ipAddress, [Parameter(DbType = "Bit")] System.Nullable<bool> isRegistered, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), userName, email, ipAddress, isRegistered, userModuleID, portalID);
            return ((ISingleResult<sp_BlogBlackListSelectResult>)(result.ReturnValue));
        }

        /// <summary>
        /// yearOrder is declared NVarChar(4); rows hold a nullable year each.
        /// </summary>
        [Function(Name = "dbo.sp_BlogArchiveGetYear")]
        public ISingleResult<sp_BlogArchiveGetYearResult> sp_BlogArchiveGetYear([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "NVarChar(4)")] string yearOrder)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, yearOrder);
            return ((ISingleResult<sp_BlogArchiveGetYearResult>)(result.ReturnValue));
        }

        /// <summary>
        /// archiveYear is an int and monthOrder NVarChar(4). Rows give the month both as a number
        /// and as a string of up to 20 characters.
        /// </summary>
        [Function(Name = "dbo.sp_BlogArchiveGetMonth")]
        public ISingleResult<sp_BlogArchiveGetMonthResult> sp_BlogArchiveGetMonth([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> archiveYear, [Parameter(DbType = "NVarChar(4)")] string monthOrder)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, archiveYear, monthOrder);
            return ((ISingleResult<sp_BlogArchiveGetMonthResult>)(result.ReturnValue));
        }

        /// <summary>
        /// userModuleID leads. tagOrderBy is NVarChar(50) and tagOrder NVarChar(4); rows carry tag
        /// counts.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostGetAllTags")]
        public ISingleResult<sp_BlogPostGetAllTagsResult> sp_BlogPostGetAllTags([Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "NVarChar(50)")] string tagOrderBy, [Parameter(DbType = "NVarChar(4)")] string tagOrder)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), userModuleID, portalID, tagOrderBy, tagOrder);
            return ((ISingleResult<sp_BlogPostGetAllTagsResult>)(result.ReturnValue));
        }

        /// <summary>
        /// portalID comes before userModuleID here, the reverse of the tag-count query above.
        /// </summary>
        [Function(Name = "dbo.sp_BlogTagsGetAll")]
        public ISingleResult<sp_BlogTagsGetAllResult> sp_BlogTagsGetAll([Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Bit")] System.Nullable<bool> isActive)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, userModuleID, isActive);
            return ((ISingleResult<sp_BlogTagsGetAllResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Six inputs, then status as a ref parameter filled by the procedure; the int returned is
        /// separate, the RETURN status.
        /// </summary>
        [Function(Name = "dbo.sp_BlogTagUpdate")]
        public int sp_BlogTagUpdate([Parameter(DbType = "NVarChar(256)")] string blogTagTitle, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "NVarChar(256)")] string updatedBy, [Parameter(DbType = "Bit")] System.Nullable<bool> isActive, [Parameter(DbType = "Int")] System.Nullable<int> blogTagID, [Parameter(DbType = "Int")] ref System.Nullable<int> status)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogTagTitle, userModuleID, portalID, updatedBy, isActive, blogTagID, status);
            // Positions run blogTagTitle 0, userModuleID 1, portalID 2, updatedBy 3, isActive 4,
            // blogTagID 5, status 6.
            status = ((System.Nullable<int>)(result.GetParameterValue(6)));
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// Four inputs: blogTagID, userModuleID, portalID and deletedBy, with no ref parameters.
        /// </summary>
        [Function(Name = "dbo.sp_BlogTagDeleteByBlogTagID")]
        public int sp_BlogTagDeleteByBlogTagID([Parameter(DbType = "Int")] System.Nullable<int> blogTagID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "NVarChar(256)")] string deletedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogTagID, userModuleID, portalID, deletedBy);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// userModuleID leads; isActive is a Bit and sortOrder is declared NVarChar(4).
        /// </summary>
        [Function(Name = "dbo.sp_BlogRollGetAll")]
        public ISingleResult<sp_BlogRollGetAllResult> sp_BlogRollGetAll([Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Bit")] System.Nullable<bool> isActive, [Parameter(DbType = "NVarChar(4)")] string sortOrder)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), userModuleID, portalID, isActive, sortOrder);
            return ((ISingleResult<sp_BlogRollGetAllResult>)(result.ReturnValue));
        }

        /// <summary>
        /// count is the first parameter, so it is position 0 when read back, and blogRollTitle
        /// follows it.
        /// </summary>
        [Function(Name = "dbo.sp_BlogRollCheckTitle")]
        public int sp_BlogRollCheckTitle([Parameter(DbType = "Int")] ref System.Nullable<int> count, [Parameter(DbType = "NVarChar(256)")] string blogRollTitle, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), count, blogRollTitle, portalID, userModuleID);
            count = ((System.Nullable<int>)(result.GetParameterValue(0)));
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// blogRollDescrtion and blogRoleWebsite go out under exactly these spellings, so they must
        /// stay as written to match the procedure.
        /// </summary>
        [Function(Name = "dbo.sp_BlogRollAdd")]
        public int sp_BlogRollAdd([Parameter(DbType = "NVarChar(256)")] string blogRollTitle, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "NVarChar(MAX)")] string blogRollDescrtion, [Parameter(DbType = "NVarChar(500)")] string blogRoleWebsite, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Bit")] System.Nullable<bool> isActive, [Parameter(DbType = "NVarChar(256)")] string addedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogRollTitle, userModuleID, blogRollDescrtion, blogRoleWebsite, portalID, isActive, addedBy);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// Both newBlogRollTitle and oldBlogRollTitle are sent and no id parameter appears; the
        /// other six inputs follow them in this order.
        /// </summary>
        [Function(Name = "dbo.sp_BlogRollUpdate")]
        public int sp_BlogRollUpdate([Parameter(DbType = "NVarChar(256)")] string newBlogRollTitle, [Parameter(DbType = "NVarChar(256)")] string oldBlogRollTitle, [Parameter(DbType = "NVarChar(MAX)")] string blogRollDescrtion, [Parameter(DbType = "Bit")] System.Nullable<bool> isActive, [Parameter(DbType = "NVarChar(500)")] string blogRoleWebsite, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "NVarChar(256)")] string updatedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), newBlogRollTitle, oldBlogRollTitle, blogRollDescrtion, isActive, blogRoleWebsite, userModuleID, portalID, updatedBy);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// Identified by blogRollTitle with no id; deletedBy comes second, before the two ids.
        /// </summary>
        [Function(Name = "dbo.sp_BlogRollDelete")]
        public int sp_BlogRollDelete([Parameter(DbType = "NVarChar(256)")] string blogRollTitle, [Parameter(DbType = "NVarChar(256)")] string deletedBy, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogRollTitle, deletedBy, userModuleID, portalID);
            return ((int)(result.ReturnValue));
        }

        /// <summary>
        /// Title first, then userModuleID and portalID; rows use the same four columns as the blog
        /// roll list.
        /// </summary>
        [Function(Name = "dbo.sp_BlogRollGetByBlogRollTitle")]
        public ISingleResult<sp_BlogRollGetByBlogRollTitleResult> sp_BlogRollGetByBlogRollTitle([Parameter(DbType = "NVarChar(256)")] string blogRollTitle, [Parameter(DbType = "Int")] System.Nullable<int> userModuleID, [Parameter(DbType = "Int")] System.Nullable<int> portalID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogRollTitle, userModuleID, portalID);
            return ((ISingleResult<sp_BlogRollGetByBlogRollTitleResult>)(result.ReturnValue));
        }

        /// <summary>
        /// Eight inputs, then isAdded as a ref parameter. isStar and trackByUser are Bits; rating
        /// and trackingTime are ints.
        /// </summary>
        [Function(Name = "dbo.sp_BlogPostRatingAdd")]
        public int sp_BlogPostRatingAdd([Parameter(DbType = "Int")] System.Nullable<int> blogPostID, [Parameter(DbType = "Int")] System.Nullable<int> portalID, [Parameter(DbType = "Bit")] System.Nullable<bool> isStar, [Parameter(DbType = "Int")] System.Nullable<int> rating, [Parameter(DbType = "NVarChar(256)")] string addedBy, [Parameter(DbType = "NVarChar(50)")] string ipAddress, [Parameter(DbType = "Bit")] System.Nullable<bool> trackByUser, [Parameter(DbType = "Int")] System.Nullable<int> trackingTime, [Parameter(DbType = "Int")] ref System.Nullable<int> isAdded)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), blogPostID, portalID, isStar, rating, addedBy, ipAddress, trackByUser, trackingTime, isAdded);
            // Counting from blogPostID at 0, isAdded is the ninth parameter, index 8.
            isAdded = ((System.Nullable<int>)(result.GetParameterValue(8)));
            return ((int)(result.ReturnValue));
        }
    }

    public partial class sp_BlogGetSettingKeyValueBySettingIDResult
    {
        /// <summary>
        /// Row of the setting key/value query. LINQ to SQL creates it with the parameterless
        /// constructor and fills the fields named in Storage.
        /// </summary>
        private string _SettingKey;

        private string _SettingValue;

        /// <summary>
        /// With no Name, the result column must be called SettingKey. Storage makes LINQ to SQL
        /// write _SettingKey directly instead of calling the setter.
        /// </summary>
        [Column(Storage = "_SettingKey", DbType = "NVarChar(256)")]
        public string SettingKey
        {
            get { return this._SettingKey; }
            set { this._SettingKey = value; }
        }

        /// <summary>
        /// Declared NVarChar(MAX), so values are not bounded by the 256 characters used for the
        /// key.
        /// </summary>
        [Column(Storage = "_SettingValue", DbType = "NVarChar(MAX)")]
        public string SettingValue
        {
            get { return this._SettingValue; }
            set { this._SettingValue = value; }
        }
    }

    public partial class sp_BlogSettingGetByKeyResult
    {
        /// <summary>
        /// BlogSettingID is Int NOT NULL and maps to a plain int; IsActive allows NULL and stays
        /// bool?.
        /// </summary>
        private int _BlogSettingID;

        private System.Nullable<bool> _IsActive;

        [Column(Storage = "_BlogSettingID", DbType = "Int NOT NULL")]
        public int BlogSettingID
        {
            get { return this._BlogSettingID; }
            set { this._BlogSettingID = value; }
        }

        [Column(Storage = "_IsActive", DbType = "Bit")]
        public System.Nullable<bool> IsActive
        {
            get { return this._IsActive; }
            set { this._IsActive = value; }
        }
    }

    public partial class sp_BlogSettingGetAllByPortalIDResult
    {
        /// <summary>
        /// Row of the per-portal settings list; every column here allows NULL.
        /// </summary>
        private string _SettingName;

        private System.Nullable<bool> _IsActive;

        private System.Nullable<int> _PortalID;

        [Column(Storage = "_SettingName", DbType = "NVarChar(100)")]
        public string SettingName
        {
            get { return this._SettingName; }
            set { this._SettingName = value; }
        }

        [Column(Storage = "_IsActive", DbType = "Bit")]
        public System.Nullable<bool> IsActive
        {
            get { return this._IsActive; }
            set { this._IsActive = value; }
        }

        /// <summary>
        /// PortalID is nullable, so a NULL in the database reads as null rather than 0.
        /// </summary>
        [Column(Storage = "_PortalID", DbType = "Int")]
        public System.Nullable<int> PortalID
        {
            get { return this._PortalID; }
            set { this._PortalID = value; }
        }
    }

    public partial class sp_BlogSettingCountResult
    {
        /// <summary>
        /// A one-column row; callers read only its BlogSettingID.
        /// </summary>
        private int _BlogSettingID;

        [Column(Storage = "_BlogSettingID", DbType = "Int NOT NULL")]
        public int BlogSettingID
        {
            get { return this._BlogSettingID; }
            set { this._BlogSettingID = value; }
        }
    }

    public partial class sp_BlogPostGetAllResult
    {
        /// <summary>
        /// Six-column post row. The same shape repeats in the by-ID, category, tag, date and
        /// blogger classes, each a separate type, so changing one procedure's columns touches only
        /// its own class.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostShortDescription;

        private string _BlogPostLongDescription;

        private string _AddedBy;

        /// <summary>
        /// AddedOn is a nullable DateTime, so a NULL date reads as null and not as
        /// DateTime.MinValue.
        /// </summary>
        private System.Nullable<System.DateTime> _AddedOn;

        /// <summary>
        /// The only non-null column in this row; the titles and descriptions may all be null.
        /// </summary>
        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostShortDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostShortDescription
        {
            get { return this._BlogPostShortDescription; }
            set { this._BlogPostShortDescription = value; }
        }

        [Column(Storage = "_BlogPostLongDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostLongDescription
        {
            get { return this._BlogPostLongDescription; }
            set { this._BlogPostLongDescription = value; }
        }

        [Column(Storage = "_AddedBy", DbType = "NVarChar(256)")]
        public string AddedBy
        {
            get { return this._AddedBy; }
            set { this._AddedBy = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetByBlogPostIDResult
    {
        /// <summary>
        /// Same six columns as sp_BlogPostGetAllResult, kept as its own type for the by-ID query.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostShortDescription;

        private string _BlogPostLongDescription;

        private string _AddedBy;

        private System.Nullable<System.DateTime> _AddedOn;

        /// <summary>
        /// Property names are the column names, so renaming one breaks the mapping for this query
        /// only.
        /// </summary>
        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostShortDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostShortDescription
        {
            get { return this._BlogPostShortDescription; }
            set { this._BlogPostShortDescription = value; }
        }

        [Column(Storage = "_BlogPostLongDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostLongDescription
        {
            get { return this._BlogPostLongDescription; }
            set { this._BlogPostLongDescription = value; }
        }

        [Column(Storage = "_AddedBy", DbType = "NVarChar(256)")]
        public string AddedBy
        {
            get { return this._AddedBy; }
            set { this._AddedBy = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetByCategoryResult
    {
        /// <summary>
        /// Same six-column shape, bound to the by-category query.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostShortDescription;

        private string _BlogPostLongDescription;

        private string _AddedBy;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostShortDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostShortDescription
        {
            get { return this._BlogPostShortDescription; }
            set { this._BlogPostShortDescription = value; }
        }

        [Column(Storage = "_BlogPostLongDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostLongDescription
        {
            get { return this._BlogPostLongDescription; }
            set { this._BlogPostLongDescription = value; }
        }

        [Column(Storage = "_AddedBy", DbType = "NVarChar(256)")]
        public string AddedBy
        {
            get { return this._AddedBy; }
            set { this._AddedBy = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetByTagsResult
    {
        /// <summary>
        /// Same six-column shape, bound to the by-tag query.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostShortDescription;

        private string _BlogPostLongDescription;

        private string _AddedBy;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostShortDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostShortDescription
        {
            get { return this._BlogPostShortDescription; }
            set { this._BlogPostShortDescription = value; }
        }

        [Column(Storage = "_BlogPostLongDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostLongDescription
        {
            get { return this._BlogPostLongDescription; }
            set { this._BlogPostLongDescription = value; }
        }

        [Column(Storage = "_AddedBy", DbType = "NVarChar(256)")]
        public string AddedBy
        {
            get { return this._AddedBy; }
            set { this._AddedBy = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetByDateResult
    {
        /// <summary>
        /// Same six-column shape, bound to the by-date query.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostShortDescription;

        private string _BlogPostLongDescription;

        private string _AddedBy;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostShortDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostShortDescription
        {
            get { return this._BlogPostShortDescription; }
            set { this._BlogPostShortDescription = value; }
        }

        [Column(Storage = "_BlogPostLongDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostLongDescription
        {
            get { return this._BlogPostLongDescription; }
            set { this._BlogPostLongDescription = value; }
        }

        [Column(Storage = "_AddedBy", DbType = "NVarChar(256)")]
        public string AddedBy
        {
            get { return this._AddedBy; }
            set { this._AddedBy = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetByBloggersResult
    {
        /// <summary>
        /// Same six-column shape, bound to the by-blogger query; AddedBy is a string of up to 256
        /// characters.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostShortDescription;

        private string _BlogPostLongDescription;

        private string _AddedBy;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostShortDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostShortDescription
        {
            get { return this._BlogPostShortDescription; }
            set { this._BlogPostShortDescription = value; }
        }

        [Column(Storage = "_BlogPostLongDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostLongDescription
        {
            get { return this._BlogPostLongDescription; }
            set { this._BlogPostLongDescription = value; }
        }

        [Column(Storage = "_AddedBy", DbType = "NVarChar(256)")]
        public string AddedBy
        {
            get { return this._AddedBy; }
            set { this._AddedBy = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetForRSSResult
    {
        /// <summary>
        /// Four columns: id, title, long description and date, without the short description and
        /// author.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostLongDescription;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostLongDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostLongDescription
        {
            get { return this._BlogPostLongDescription; }
            set { this._BlogPostLongDescription = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetByCategoryIDSResult
    {
        /// <summary>
        /// Three columns: id, title and short description.
        /// </summary>
        private int _BlogPostID;

        private string _BlogPostTitle;

        private string _BlogPostShortDescription;

        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostTitle", DbType = "NVarChar(500)")]
        public string BlogPostTitle
        {
            get { return this._BlogPostTitle; }
            set { this._BlogPostTitle = value; }
        }

        [Column(Storage = "_BlogPostShortDescription", DbType = "NVarChar(MAX)")]
        public string BlogPostShortDescription
        {
            get { return this._BlogPostShortDescription; }
            set { this._BlogPostShortDescription = value; }
        }
    }

    public partial class sp_BlogTagsGetByBlogPostIDResult
    {
        /// <summary>
        /// Tag row: a non-null id and a title of up to 256 characters.
        /// </summary>
        private int _BlogTagID;

        private string _BlogTagTitle;

        [Column(Storage = "_BlogTagID", DbType = "Int NOT NULL")]
        public int BlogTagID
        {
            get { return this._BlogTagID; }
            set { this._BlogTagID = value; }
        }

        [Column(Storage = "_BlogTagTitle", DbType = "NVarChar(256)")]
        public string BlogTagTitle
        {
            get { return this._BlogTagTitle; }
            set { this._BlogTagTitle = value; }
        }
    }

    public partial class sp_BlogCategoryGetByBlogPostIDResult
    {
        /// <summary>
        /// Category row keyed by PostCategoryTypeID; the column names must match the procedure's
        /// output.
        /// </summary>
        private int _PostCategoryTypeID;

        private string _PostCategoryTypeTitle;

        [Column(Storage = "_PostCategoryTypeID", DbType = "Int NOT NULL")]
        public int PostCategoryTypeID
        {
            get { return this._PostCategoryTypeID; }
            set { this._PostCategoryTypeID = value; }
        }

        [Column(Storage = "_PostCategoryTypeTitle", DbType = "NVarChar(256)")]
        public string PostCategoryTypeTitle
        {
            get { return this._PostCategoryTypeTitle; }
            set { this._PostCategoryTypeTitle = value; }
        }
    }

    public partial class sp_BlogPostGetSingleImageResult
    {
        /// <summary>
        /// Image row: small and large paths of up to 500 characters and an extension of up to 10;
        /// the photo row below has the same columns.
        /// </summary>
        private string _SmallImagePath;

        private string _LargeImagePath;

        private string _ImageExtension;

        [Column(Storage = "_SmallImagePath", DbType = "NVarChar(500)")]
        public string SmallImagePath
        {
            get { return this._SmallImagePath; }
            set { this._SmallImagePath = value; }
        }

        [Column(Storage = "_LargeImagePath", DbType = "NVarChar(500)")]
        public string LargeImagePath
        {
            get { return this._LargeImagePath; }
            set { this._LargeImagePath = value; }
        }

        [Column(Storage = "_ImageExtension", DbType = "NVarChar(10)")]
        public string ImageExtension
        {
            get { return this._ImageExtension; }
            set { this._ImageExtension = value; }
        }
    }

    public partial class sp_BlogPostGetDocumentByBlogPostIDResult
    {
        /// <summary>
        /// Document row: a path and an extension, both nullable strings.
        /// </summary>
        private string _DocumentPath;

        private string _DocumentExtension;

        [Column(Storage = "_DocumentPath", DbType = "NVarChar(500)")]
        public string DocumentPath
        {
            get { return this._DocumentPath; }
            set { this._DocumentPath = value; }
        }

        [Column(Storage = "_DocumentExtension", DbType = "NVarChar(10)")]
        public string DocumentExtension
        {
            get { return this._DocumentExtension; }
            set { this._DocumentExtension = value; }
        }
    }

    public partial class sp_BlogPostGetPhotoByBlogPostIDResult
    {
        /// <summary>
        /// Same three columns as the single-image row, as a separate type for the photo query.
        /// </summary>
        private string _SmallImagePath;

        private string _LargeImagePath;

        private string _ImageExtension;

        [Column(Storage = "_SmallImagePath", DbType = "NVarChar(500)")]
        public string SmallImagePath
        {
            get { return this._SmallImagePath; }
            set { this._SmallImagePath = value; }
        }

        [Column(Storage = "_LargeImagePath", DbType = "NVarChar(500)")]
        public string LargeImagePath
        {
            get { return this._LargeImagePath; }
            set { this._LargeImagePath = value; }
        }

        [Column(Storage = "_ImageExtension", DbType = "NVarChar(10)")]
        public string ImageExtension
        {
            get { return this._ImageExtension; }
            set { this._ImageExtension = value; }
        }
    }

    public partial class sp_BlogPostGetVideoByBlogPostIDResult
    {
        /// <summary>
        /// Video row: a path and an extension.
        /// </summary>
        private string _VideoPath;

        private string _VideoExtension;

        [Column(Storage = "_VideoPath", DbType = "NVarChar(500)")]
        public string VideoPath
        {
            get { return this._VideoPath; }
            set { this._VideoPath = value; }
        }

        [Column(Storage = "_VideoExtension", DbType = "NVarChar(10)")]
        public string VideoExtension
        {
            get { return this._VideoExtension; }
            set { this._VideoExtension = value; }
        }
    }

    public partial class sp_BlogPostGetAllRatingResult
    {
        /// <summary>
        /// Rating row. The rating is a nullable int, and every column may be null.
        /// </summary>
        private System.Nullable<int> _Rating;

        private string _AddedBy;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_Rating", DbType = "Int")]
        public System.Nullable<int> Rating
        {
            get { return this._Rating; }
            set { this._Rating = value; }
        }

        [Column(Storage = "_AddedBy", DbType = "NVarChar(256)")]
        public string AddedBy
        {
            get { return this._AddedBy; }
            set { this._AddedBy = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostGetCommentsByBlogPostIDResult
    {
        /// <summary>
        /// Flat comment row with a nullable ParentID; BlogPostCommentID is the only non-null
        /// column.
        /// </summary>
        private int _BlogPostCommentID;

        private string _CommentedByName;

        private string _BlogPostComment;

        private System.Nullable<System.DateTime> _AddedOn;

        private System.Nullable<int> _ParentID;

        [Column(Storage = "_BlogPostCommentID", DbType = "Int NOT NULL")]
        public int BlogPostCommentID
        {
            get { return this._BlogPostCommentID; }
            set { this._BlogPostCommentID = value; }
        }

        [Column(Storage = "_CommentedByName", DbType = "NVarChar(256)")]
        public string CommentedByName
        {
            get { return this._CommentedByName; }
            set { this._CommentedByName = value; }
        }

        [Column(Storage = "_BlogPostComment", DbType = "NVarChar(MAX)")]
        public string BlogPostComment
        {
            get { return this._BlogPostComment; }
            set { this._BlogPostComment = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }

        [Column(Storage = "_ParentID", DbType = "Int")]
        public System.Nullable<int> ParentID
        {
            get { return this._ParentID; }
            set { this._ParentID = value; }
        }
    }

    public partial class sp_BlogPostCommentsGetPArentByBlogPostIDResult
    {
        /// <summary>
        /// Like the flat comment row but without ParentID.
        /// </summary>
        private int _BlogPostCommentID;

        private string _CommentedByName;

        private string _BlogPostComment;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_BlogPostCommentID", DbType = "Int NOT NULL")]
        public int BlogPostCommentID
        {
            get { return this._BlogPostCommentID; }
            set { this._BlogPostCommentID = value; }
        }

        [Column(Storage = "_CommentedByName", DbType = "NVarChar(256)")]
        public string CommentedByName
        {
            get { return this._CommentedByName; }
            set { this._CommentedByName = value; }
        }

        [Column(Storage = "_BlogPostComment", DbType = "NVarChar(MAX)")]
        public string BlogPostComment
        {
            get { return this._BlogPostComment; }
            set { this._BlogPostComment = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogPostCommentGetChildByParentIDResult
    {
        /// <summary>
        /// Child comment row; same five columns as the flat comment row.
        /// </summary>
        private int _BlogPostCommentID;

        private string _CommentedByName;

        private string _BlogPostComment;

        private System.Nullable<System.DateTime> _AddedOn;

        private System.Nullable<int> _ParentID;

        [Column(Storage = "_BlogPostCommentID", DbType = "Int NOT NULL")]
        public int BlogPostCommentID
        {
            get { return this._BlogPostCommentID; }
            set { this._BlogPostCommentID = value; }
        }

        [Column(Storage = "_CommentedByName", DbType = "NVarChar(256)")]
        public string CommentedByName
        {
            get { return this._CommentedByName; }
            set { this._CommentedByName = value; }
        }

        [Column(Storage = "_BlogPostComment", DbType = "NVarChar(MAX)")]
        public string BlogPostComment
        {
            get { return this._BlogPostComment; }
            set { this._BlogPostComment = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }

        [Column(Storage = "_ParentID", DbType = "Int")]
        public System.Nullable<int> ParentID
        {
            get { return this._ParentID; }
            set { this._ParentID = value; }
        }
    }

    public partial class sp_BlogPostCommentDeepCountResult
    {
        /// <summary>
        /// A single nullable ParentID per row.
        /// </summary>
        private System.Nullable<int> _ParentID;

        [Column(Storage = "_ParentID", DbType = "Int")]
        public System.Nullable<int> ParentID
        {
            get { return this._ParentID; }
            set { this._ParentID = value; }
        }
    }

    public partial class sp_BlogPostCommentGetEmailAddressByBlogPostIDResult
    {
        /// <summary>
        /// A single email string per row, which may be null.
        /// </summary>
        private string _CommentedByEmail;

        [Column(Storage = "_CommentedByEmail", DbType = "NVarChar(256)")]
        public string CommentedByEmail
        {
            get { return this._CommentedByEmail; }
            set { this._CommentedByEmail = value; }
        }
    }

    public partial class sp_BlogPostGetRecentCommentsResult
    {
        /// <summary>
        /// Recent-comment row carrying both the post id and the comment id, neither of which may be
        /// null.
        /// </summary>
        private int _BlogPostID;

        private int _BlogPostCommentID;

        private string _CommentedByName;

        private string _BlogPostComment;

        private System.Nullable<System.DateTime> _AddedOn;

        [Column(Storage = "_BlogPostID", DbType = "Int NOT NULL")]
        public int BlogPostID
        {
            get { return this._BlogPostID; }
            set { this._BlogPostID = value; }
        }

        [Column(Storage = "_BlogPostCommentID", DbType = "Int NOT NULL")]
        public int BlogPostCommentID
        {
            get { return this._BlogPostCommentID; }
            set { this._BlogPostCommentID = value; }
        }

        [Column(Storage = "_CommentedByName", DbType = "NVarChar(256)")]
        public string CommentedByName
        {
            get { return this._CommentedByName; }
            set { this._CommentedByName = value; }
        }

        [Column(Storage = "_BlogPostComment", DbType = "NVarChar(MAX)")]
        public string BlogPostComment
        {
            get { return this._BlogPostComment; }
            set { this._BlogPostComment = value; }
        }

        [Column(Storage = "_AddedOn", DbType = "DateTime")]
        public System.Nullable<System.DateTime> AddedOn
        {
            get { return this._AddedOn; }
            set { this._AddedOn = value; }
        }
    }

    public partial class sp_BlogBlackListSelectResult
    {
        /// <summary>
        /// A single non-null id per row.
        /// </summary>
        private int _BlogBlackListID;

        [Column(Storage = "_BlogBlackListID", DbType = "Int NOT NULL")]
        public int BlogBlackListID
        {
            get { return this._BlogBlackListID; }
            set { this._BlogBlackListID = value; }
        }
    }

    public partial class sp_BlogArchiveGetYearResult
    {
        /// <summary>
        /// A nullable year per row.
        /// </summary>
        private System.Nullable<int> _ArchiveYear;

        [Column(Storage = "_ArchiveYear", DbType = "Int")]
        public System.Nullable<int> ArchiveYear
        {
            get { return this._ArchiveYear; }
            set { this._ArchiveYear = value; }
        }
    }

    public partial class sp_BlogArchiveGetMonthResult
    {
        /// <summary>
        /// A month as both a nullable number and a name of up to 20 characters.
        /// </summary>
        private System.Nullable<int> _ArchiveMonthValue;

        private string _ArchiveMonth;

        [Column(Storage = "_ArchiveMonthValue", DbType = "Int")]
        public System.Nullable<int> ArchiveMonthValue
        {
            get { return this._ArchiveMonthValue; }
            set { this._ArchiveMonthValue = value; }
        }

        [Column(Storage = "_ArchiveMonth", DbType = "NVarChar(20)")]
        public string ArchiveMonth
        {
            get { return this._ArchiveMonth; }
            set { this._ArchiveMonth = value; }
        }
    }

    public partial class sp_BlogPostGetAllTagsResult
    {
        /// <summary>
        /// Tag row with two nullable counters beside the tag's id and title.
        /// </summary>
        private int _BlogTagID;

        private string _BlogTagTitle;

        private System.Nullable<int> _Counter;

        private System.Nullable<int> _MaxCounter;

        [Column(Storage = "_BlogTagID", DbType = "Int NOT NULL")]
        public int BlogTagID
        {
            get { return this._BlogTagID; }
            set { this._BlogTagID = value; }
        }

        [Column(Storage = "_BlogTagTitle", DbType = "NVarChar(256)")]
        public string BlogTagTitle
        {
            get { return this._BlogTagTitle; }
            set { this._BlogTagTitle = value; }
        }

        [Column(Storage = "_Counter", DbType = "Int")]
        public System.Nullable<int> Counter
        {
            get { return this._Counter; }
            set { this._Counter = value; }
        }

        [Column(Storage = "_MaxCounter", DbType = "Int")]
        public System.Nullable<int> MaxCounter
        {
            get { return this._MaxCounter; }
            set { this._MaxCounter = value; }
        }
    }

    public partial class sp_BlogTagsGetAllResult
    {
        /// <summary>
        /// Tag row with a nullable active flag.
        /// </summary>
        private int _BlogTagID;

        private string _BlogTagTitle;

        private System.Nullable<bool> _IsActive;

        [Column(Storage = "_BlogTagID", DbType = "Int NOT NULL")]
        public int BlogTagID
        {
            get { return this._BlogTagID; }
            set { this._BlogTagID = value; }
        }

        [Column(Storage = "_BlogTagTitle", DbType = "NVarChar(256)")]
        public string BlogTagTitle
        {
            get { return this._BlogTagTitle; }
            set { this._BlogTagTitle = value; }
        }

        [Column(Storage = "_IsActive", DbType = "Bit")]
        public System.Nullable<bool> IsActive
        {
            get { return this._IsActive; }
            set { this._IsActive = value; }
        }
    }

    public partial class sp_BlogRollGetAllResult
    {
        /// <summary>
        /// Blog roll row. BlogRoleWebsite and BlogRollDescrtion must keep these spellings because
        /// column mapping is by name.
        /// </summary>
        private string _BlogRollTitle;

        private string _BlogRoleWebsite;

        private string _BlogRollDescrtion;

        private System.Nullable<bool> _IsActive;

        [Column(Storage = "_BlogRollTitle", DbType = "NVarChar(256)")]
        public string BlogRollTitle
        {
            get { return this._BlogRollTitle; }
            set { this._BlogRollTitle = value; }
        }

        [Column(Storage = "_BlogRoleWebsite", DbType = "NVarChar(500)")]
        public string BlogRoleWebsite
        {
            get { return this._BlogRoleWebsite; }
            set { this._BlogRoleWebsite = value; }
        }

        [Column(Storage = "_BlogRollDescrtion", DbType = "NVarChar(MAX)")]
        public string BlogRollDescrtion
        {
            get { return this._BlogRollDescrtion; }
            set { this._BlogRollDescrtion = value; }
        }

        [Column(Storage = "_IsActive", DbType = "Bit")]
        public System.Nullable<bool> IsActive
        {
            get { return this._IsActive; }
            set { this._IsActive = value; }
        }
    }

    public partial class sp_BlogRollGetByBlogRollTitleResult
    {
        /// <summary>
        /// Same four columns and spellings as the blog roll list row, bound to the by-title query.
        /// </summary>
        private string _BlogRollTitle;

        private string _BlogRoleWebsite;

        private string _BlogRollDescrtion;

        private System.Nullable<bool> _IsActive;

        [Column(Storage = "_BlogRollTitle", DbType = "NVarChar(256)")]
        public string BlogRollTitle
        {
            get { return this._BlogRollTitle; }
            set { this._BlogRollTitle = value; }
        }

        [Column(Storage = "_BlogRoleWebsite", DbType = "NVarChar(500)")]
        public string BlogRoleWebsite
        {
            get { return this._BlogRoleWebsite; }
            set { this._BlogRoleWebsite = value; }
        }

        [Column(Storage = "_BlogRollDescrtion", DbType = "NVarChar(MAX)")]
        public string BlogRollDescrtion
        {
            get { return this._BlogRollDescrtion; }
            set { this._BlogRollDescrtion = value; }
        }

        [Column(Storage = "_IsActive", DbType = "Bit")]
        public System.Nullable<bool> IsActive
        {
            get { return this._IsActive; }
            set { this._IsActive = value; }
        }
    }
}
