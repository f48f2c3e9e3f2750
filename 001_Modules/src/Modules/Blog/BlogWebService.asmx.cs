using System;
using System.Web.Script.Services;
using System.Web.Services;
using FentaTix.Web;

namespace FentaTix.Modules.Blog
{
    /// <summary>
    /// The blog's rating service: Rating.js posts star and thumb (like/dislike) ratings here as JSON.
    /// A rating is refused when the rater (by user or by IP, as the rating settings say) rated the post
    /// the same way within the rating tracking time (minutes).
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [ScriptService]
    public class BlogWebService : WebService
    {
        private BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);

        /// <summary>
        /// Stores a star rating; answers whether it was stored, the post's average (as the page shows it) and its vote count.
        /// </summary>
        [WebMethod]
        public object AddBlogRating(int blogPostID, int portalID, int userModuleID, double rating)
        {
            bool added = AddRating(blogPostID, portalID, userModuleID, true, (int)Math.Round(rating, MidpointRounding.AwayFromZero));
            string[] ratingConfig = new BlogClass().GetRatingDetail(userModuleID, portalID);
            double totalStarValue = 0;
            int count = 0;
            foreach (var item in dbBlog.sp_BlogPostGetAllRating(blogPostID, portalID, true))
            {
                totalStarValue += (ratingConfig[1] == "5" && item.Rating.Value > 5) ? item.Rating.Value / 2.0 : item.Rating.Value;
                count++;
            }
            double average = count == 0 ? 0 : totalStarValue / count;
            return new { Added = added, Average = decimal.Round(Convert.ToDecimal(average), 1).ToString(), Count = count };
        }

        /// <summary>
        /// Stores a like (isLike) or a dislike; answers whether it was stored and the post's like and dislike counts.
        /// </summary>
        [WebMethod]
        public object ThumbRating(int blogPostID, int portalID, int userModuleID, bool isLike)
        {
            bool added = AddRating(blogPostID, portalID, userModuleID, false, isLike ? 1 : 0);
            int? likeCount = 0;
            int? dislikeCount = 0;
            dbBlog.sp_BlogPostLikeGetByBlogPostID(blogPostID, portalID, true, ref likeCount, ref dislikeCount);
            return new { Added = added, Like = likeCount, Dislike = dislikeCount };
        }

        private bool AddRating(int blogPostID, int portalID, int userModuleID, bool isStar, int rating)
        {
            string trackBy = "IP";
            int trackingTime = 0;
            BlogClass blogClass = new BlogClass();
            if (blogClass.GetTabStatus(portalID, userModuleID, "RatingController"))
            {
                foreach (var item in dbBlog.sp_BlogGetSettingKeyValueBySettingID(blogClass.PortalID, blogClass.BlogSettingID, userModuleID))
                {
                    switch (item.SettingKey.Trim())
                    {
                        case "RatingTracking":
                            trackBy = item.SettingValue;
                            break;
                        case "RatingTrackingTime":
                            int.TryParse(item.SettingValue, out trackingTime);
                            break;
                    }
                }
            }
            int? isAdded = 0;
            dbBlog.sp_BlogPostRatingAdd(blogPostID, portalID, isStar, rating, blogClass.GetUsername, Context.Request.UserHostAddress,
                trackBy == "USER", trackingTime, ref isAdded);
            return isAdded == 1;
        }
    }
}
