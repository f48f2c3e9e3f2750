/*
 * Tests the static ExtensionController against the test database, one user module per test in
 * portal 606. Each test clears all ten extension tables for its module and builds extensions with
 * NewExtension. It inserts them through AddExtension and then checks what the controller's list,
 * detail, review, rating and settings methods return. Some checks read the tables directly through
 * Database, which also gives back the IDs the controller calls need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FentaTix.Extensions;
using Xunit;
using Extension = FentaTix.Extensions.Extensions;

namespace FentaTix.Tests
{
    /// <summary>Extensions (006) through ExtensionController. Each test keeps to its own user module 601..611 of portal 606.</summary>
    public class ExtensionTests
    {
        private const int Portal = 606;

        /// <summary>
        /// Builds one batch of DELETE statements, one per table and all filtered by user module,
        /// and sends it in a single Query call. The child tables come before Extensions in the
        /// batch.
        /// </summary>
        private static void Clear(int userModuleID)
        {
            string sql = "";
            foreach (string table in new[] { "ExtensionReviews", "ExtensionRatings", "ExtensionImages", "ExtensionTags",
                "ExtensionDevelopers", "Extensions", "ExtensionCategories", "ExtensionVersions", "ExtensionComponents", "ExtensionSettings" })
            {
                sql += "DELETE FROM " + table + " WHERE UserModuleID = " + userModuleID + ";";
            }
            Database.Query(sql);
        }

        /// <summary>
        /// Fills in an extension with predictable text derived from its name. Null tags or images
        /// become empty lists, so AddExtension always gets lists. Each tag is active, with IsActive
        /// as the int 1.
        /// </summary>
        private static Extension NewExtension(int userModuleID, string name, string addedBy = "dev", int categoryID = 0, bool approved = true,
            string compatibility = "", string includes = "", string[] tags = null, ExtensionImage[] images = null)
        {
            Extension e = new Extension();
            e.Name = name;
            e.ExtensionName = name + ".zip";
            e.Description = "<p>About " + name + "</p>";
            e.Version = "1.0";
            e.Type = "Module";
            e.ExtensionCategoryID = categoryID;
            e.ExtensionCompatibility = compatibility;
            e.ExtensionIncludes = includes;
            e.IsApproved = approved;
            e.IsActive = true;
            e.AllowComment = true;
            e.AddedBy = addedBy;
            e.DeveloperName = "Dev of " + name;
            e.PrimaryContact = name + "@dev.example";
            e.PortalID = Portal;
            e.UserModuleID = userModuleID;
            e.LISTExtensionTags = (tags ?? new string[0]).Select(t => new ExtensionTags { ExtensionTagTitle = t, IsActive = 1 }).ToList();
            e.LISTExtensionImages = (images ?? new ExtensionImage[0]).ToList();
            return e;
        }

        private static ExtensionImage Image(string name, bool thumbnail)
        {
            return new ExtensionImage { ImageName = name, ImagePath = "Images/" + name, IsThumbNail = thumbnail, IsActive = true };
        }

        /// <summary>
        /// Finds the new ID by module and name, so names must be unique within a test's module.
        /// </summary>
        private static int Add(Extension e)
        {
            ExtensionController.AddExtension(e);
            return Database.Int("SELECT ExtensionID FROM Extensions WHERE UserModuleID = " + e.UserModuleID + " AND Name = '" + e.Name + "'");
        }

        private static ExtensionReview Review(int userModuleID, int extensionID, string by, string comment, bool approved)
        {
            return new ExtensionReview { UserModuleID = userModuleID, ExtensionID = extensionID, CommentedByName = by, CommentedByEmail = by + "@mail.example",
                CommentedByClientIP = "127.0.0.9", Comment = comment, Rating = 4, IsApproved = approved, AddedBy = by };
        }

        [Fact]
        public void CategoriesVersionsAndComponentsAreAddedListedAndDeleted()
        {
            Clear(601);
            ExtensionController.AddExtensionCategory("Tools", 601, Portal, "admin");
            ExtensionController.AddExtensionCategory("Games", 601, Portal, "admin");
            // IsActive on VersionInfo is the string "True", not a bool.
            ExtensionController.AddVersion(new VersionInfo { VersionName = "2.0", ImagePath = "v2.png", IsActive = "True", PortalID = Portal, UserModuleID = 601 });
            ExtensionController.AddExtensionComponent(new ExtensionComponents { Name = "Widget", Description = "A widget", ImagePath = "w.png",
                IsActive = true, PortalID = Portal, UserModuleID = 601 });

            // The category list must still come back whole and correct after 500 reads in a row.
            for (int i = 0; i < 500; i++)
            {
                ExtensionController.GetExtensionCategories(601);
            }
            List<ExtensionCategory> categories = ExtensionController.GetExtensionCategories(601);
            // Categories come back sorted by name: Games before Tools, although Tools was added
            // first.
            Assert.Equal(new[] { "Games", "Tools" }, categories.Select(c => c.CategoryName));
            VersionInfo version = ExtensionController.GetVersions(601).Single();
            Assert.Equal("2.0", version.VersionName);
            Assert.Equal("v2.png", version.ImagePath);
            ExtensionComponents component = ExtensionController.GetExtensionComponentsList(601).Single();
            Assert.Equal("A widget", component.Description);

            // categories[0] is Games, so only Tools should remain.
            ExtensionController.DeleteExtensionCategory(categories[0].ExtensionCategoryID);
            ExtensionController.DeleteVersion(version.VersionID);
            ExtensionController.DeleteExtensionComponent(component.ExtensionComponentID);
            Assert.Equal("Tools", ExtensionController.GetExtensionCategories(601).Single().CategoryName);
            Assert.Empty(ExtensionController.GetVersions(601));
            Assert.Empty(ExtensionController.GetExtensionComponentsList(601));
        }

        [Fact]
        public void AddExtensionStoresItWithItsDeveloperTagsAndImagesOrNothingWhenAPartFails()
        {
            Clear(602);
            int id = Add(NewExtension(602, "Kit", tags: new[] { "a", "b" }, images: new[] { Image("k1.png", true), Image("k2.png", false) }));

            // Database.Query gives a row's columns joined by a tab.
            Assert.Equal("Dev of Kit\tKit@dev.example", Database.Query("SELECT DeveloperName, PrimaryContact FROM ExtensionDevelopers WHERE ExtensionID = " + id));
            Assert.Equal(2, Database.Int("SELECT COUNT(*) FROM ExtensionTags WHERE ExtensionID = " + id));
            Assert.Equal(2, Database.Int("SELECT COUNT(*) FROM ExtensionImages WHERE ExtensionID = " + id));

            // After 300 more inserts, a broken insert with a null tag title must throw and leave
            // nothing behind. It leaves no Extensions row and no developer row, so the developer
            // count stays at 301 (Kit plus Many0..Many299).
            for (int i = 0; i < 300; i++)
            {
                ExtensionController.AddExtension(NewExtension(602, "Many" + i));
            }
            Extension broken = NewExtension(602, "Broken", tags: new string[] { null });
            Assert.ThrowsAny<Exception>(() => ExtensionController.AddExtension(broken));
            Assert.Equal(0, Database.Int("SELECT COUNT(*) FROM Extensions WHERE UserModuleID = 602 AND Name = 'Broken'"));
            Assert.Equal(301, Database.Int("SELECT COUNT(*) FROM ExtensionDevelopers WHERE UserModuleID = 602"));
        }

        [Fact]
        public void UpdateExtensionChangesItsDeveloperAndAddsOnlyNewTagsAndImages()
        {
            Clear(603);
            // The ID from Add is put back on the same object so that UpdateExtension targets the
            // stored row.
            Extension e = NewExtension(603, "Old", tags: new[] { "a" }, images: new[] { Image("o1.png", true) });
            e.ExtensionID = Add(e);
            e.Name = "New";
            e.DeveloperName = "New Dev";
            e.LISTExtensionTags = new[] { "a", "b" }.Select(t => new ExtensionTags { ExtensionTagTitle = t, IsActive = 1 }).ToList();
            // o1.png already exists. The update is expected to change its thumbnail flag to False
            // rather than add a second o1, and to add o2 as the thumbnail.
            e.LISTExtensionImages = new List<ExtensionImage> { Image("o1.png", false), Image("o2.png", true) };

            ExtensionController.UpdateExtension(e);

            Extension stored = ExtensionController.ExtensionGetDetails(e.ExtensionID, 603);
            Assert.Equal("New", stored.Name);
            Assert.Equal("New Dev", stored.DeveloperName);
            // Tag a already exists and only b is new, so the result is exactly a, b with no
            // duplicate.
            Assert.Equal(new[] { "a", "b" }, ExtensionController.GetExtensionTags(e.ExtensionID).Select(t => t.ExtensionTagTitle));
            Assert.Equal(new[] { "o1.png:False", "o2.png:True" },
                ExtensionController.GetExtensionImages(e.ExtensionID).Select(i => i.ImageName + ":" + i.IsThumbNail));

            e.Name = "Newer";
            // A null tag title makes the update fail. Name must still be New afterwards, so the
            // earlier rename to Newer is not kept.
            e.LISTExtensionTags = new List<ExtensionTags> { new ExtensionTags { ExtensionTagTitle = null, IsActive = 1 } };
            Assert.ThrowsAny<Exception>(() => ExtensionController.UpdateExtension(e));
            Assert.Equal("New", ExtensionController.ExtensionGetDetails(e.ExtensionID, 603).Name);
        }

        [Fact]
        public void DeletesRemoveATagAnImageOrTheWholeExtension()
        {
            Clear(604);
            int id = Add(NewExtension(604, "Del", tags: new[] { "a", "b" }, images: new[] { Image("d1.png", true), Image("d2.png", false) }));
            ExtensionController.AddExtensionReview(Review(604, id, "john", "Fine", true));
            ExtensionController.AddRating(id, "127.0.0.9", false, 3, "john", true, 604);

            ExtensionController.ExtensionTagDelete(ExtensionController.GetExtensionTags(id)[0].ExtensionTagID);
            // Images are deleted by file name, not by ID.
            ExtensionController.ExtensionImageDelete("d1.png");
            Assert.Equal("b", ExtensionController.GetExtensionTags(id).Single().ExtensionTagTitle);
            Assert.Equal("d2.png", ExtensionController.GetImageList(id).Single().ImageName);

            ExtensionController.DeleteExtension(id);
            // Adds the row counts for this ID from Extensions and five child tables into one
            // number. A total of 0 means DeleteExtension also removed its developer, tags, images,
            // reviews and ratings.
            Assert.Equal("0", Database.Query("SELECT (SELECT COUNT(*) FROM Extensions WHERE ExtensionID = " + id + ") + " +
                string.Join(" + ", new[] { "ExtensionDevelopers", "ExtensionTags", "ExtensionImages", "ExtensionReviews", "ExtensionRatings" }
                    .Select(t => "(SELECT COUNT(*) FROM " + t + " WHERE ExtensionID = " + id + ")"))));
        }

        [Fact]
        public void TheAdminListHoldsEveryExtensionAndTheOtherListsTheApprovedOnesTheyAskFor()
        {
            Clear(605);
            ExtensionController.AddExtensionCategory("C1", 605, Portal, "admin");
            ExtensionController.AddExtensionCategory("C2", 605, Portal, "admin");
            // Indexes 0 and 1 depend on the name order C1, C2.
            int c1 = ExtensionController.GetExtensionCategories(605)[0].ExtensionCategoryID;
            int c2 = ExtensionController.GetExtensionCategories(605)[1].ExtensionCategoryID;
            ExtensionController.AddVersion(new VersionInfo { VersionName = "3.0", IsActive = "True", PortalID = Portal, UserModuleID = 605 });
            int v = ExtensionController.GetVersions(605).Single().VersionID;
            // Compatibility holds the version ID as text. Alpha and Pending carry it, Beta does
            // not.
            Add(NewExtension(605, "Zebu605 Alpha", "dev1", c1, true, v.ToString()));
            Add(NewExtension(605, "Beta", "dev2", c2, true));
            Add(NewExtension(605, "Zebu605 Pending", "dev1", c1, false, v.ToString()));

            // Names are sorted so that list order does not affect the comparisons.
            Func<List<Extension>, string[]> names = list => list.Select(x => x.Name).OrderBy(n => n).ToArray();
            // Only the admin list includes the unapproved Pending. Every other list below holds
            // approved extensions only.
            Assert.Equal(new[] { "Beta", "Zebu605 Alpha", "Zebu605 Pending" }, names(ExtensionController.GetExtensionAll(605)));
            Assert.Equal(new[] { "Beta", "Zebu605 Alpha" }, names(ExtensionController.GetExtensionsByUser(605)));
            Assert.Equal(new[] { "Zebu605 Alpha" }, names(ExtensionController.GetExtensionByCategory(c1)));
            Assert.Equal(new[] { "Zebu605 Alpha" }, names(ExtensionController.GetExtensionByUserWithCategory(c1, 605)));
            Assert.Equal(new[] { "Zebu605 Alpha" }, names(ExtensionController.GetExtensionWithFilter(v, 605)));
            // Category 0 still finds Alpha, which is in C1, so 0 does not act as a category filter
            // here. Searching the same text in C2 finds nothing.
            Assert.Equal(new[] { "Zebu605 Alpha" }, names(ExtensionController.GetSearchExtension("Zebu605", 0)));
            Assert.Empty(ExtensionController.GetSearchExtension("Zebu605", c2));
            Assert.Equal("C1", ExtensionController.GetExtensionByCategory(c1).Single().ExtensionCategory);
        }

        [Fact]
        public void MyListsGiveTheUsersExtensionsWithTheirCounts()
        {
            Clear(606);
            int mine = Add(NewExtension(606, "Mine", "dev1"));
            Add(NewExtension(606, "Mine pending", "dev1", approved: false));
            Add(NewExtension(606, "Theirs", "dev2"));
            ExtensionController.AddExtensionReview(Review(606, mine, "john", "Good", true));
            ExtensionController.AddExtensionReview(Review(606, mine, "jane", "Hm", false));

            // GetMyExtensions gives dev1's approved extension only. Of its two reviews,
            // ReviewCount counts the approved one and PendingReview the unapproved one.
            Extension approved = ExtensionController.GetMyExtensions(606, "dev1").Single();
            Assert.Equal("Mine", approved.Name);
            Assert.Equal(1, approved.ReviewCount);
            Assert.Equal(1, approved.PendingReview);
            List<Extension> all = ExtensionController.GetMyAllExtensions(606, "dev1").OrderBy(x => x.Name).ToList();
            Assert.Equal(new[] { "Approved", "Pending..." }, all.Select(x => x.Approved));
            // Each row repeats the per-user totals: one approved, one pending, two in all.
            Assert.All(all, x => Assert.Equal("1 1 2", x.ExtensionApproved + " " + x.ExtensionPending + " " + x.TotalExtension));
        }

        [Fact]
        public void OneExtensionIsReadWithItsOwnerDeveloperReviewersImagesTagsComponentsAndVersions()
        {
            Clear(607);
            ExtensionController.AddExtensionComponent(new ExtensionComponents { Name = "K1", IsActive = true, PortalID = Portal, UserModuleID = 607 });
            ExtensionController.AddExtensionComponent(new ExtensionComponents { Name = "K2", IsActive = true, PortalID = Portal, UserModuleID = 607 });
            ExtensionController.AddVersion(new VersionInfo { VersionName = "V1", IsActive = "True", PortalID = Portal, UserModuleID = 607 });
            ExtensionController.AddVersion(new VersionInfo { VersionName = "V2", IsActive = "True", PortalID = Portal, UserModuleID = 607 });
            int k1 = ExtensionController.GetExtensionComponentsList(607)[0].ExtensionComponentID;
            // Compatibility is a comma-joined list of both version IDs, and includes holds only
            // K1's ID.
            string versions = string.Join(",", ExtensionController.GetVersions(607).Select(x => x.VersionID));
            ExtensionController.AddExtensionCategory("Cat One", 607, Portal, "admin");
            int id = Add(NewExtension(607, "One", "admin", ExtensionController.GetExtensionCategories(607)[0].ExtensionCategoryID, compatibility: versions, includes: k1.ToString(),
                tags: new[] { "t1" }, images: new[] { Image("one2.png", false), Image("one1.png", true) }));
            ExtensionController.AddExtensionReview(Review(607, id, "john", "Nice", false));

            Extension details = ExtensionController.ExtensionGetDetails(id, 607);
            // The same ID under another module gives null.
            Assert.Null(ExtensionController.ExtensionGetDetails(id, 608));
            Assert.Equal("Dev of One", details.DeveloperName);
            // The stored description was "<p>About One</p>", so the details come back with the
            // markup removed.
            Assert.Equal("About One", details.Description);
            // Thumbnail is the ImagePath of the image flagged as thumbnail, one1, even though it
            // was added second.
            Assert.Equal("Images/one1.png", details.Thumbnail);
            Extension one = ExtensionController.GetExtension(id);
            Assert.Equal("admin Cat One Images/one1.png", one.AddedBy + " " + one.ExtensionCategory + " " + one.Thumbnail);
            Assert.Equal("admin", ExtensionController.GetExtensionOwner(id).AddedBy);
            Assert.Equal("admin@fentatix.local", ExtensionController.GetUserEmailAddress(id).UserEmailAddress);
            // john's review is unapproved but he is still listed as an existing user.
            Assert.Equal("john", ExtensionController.GetExistingUser(id).Single().AddedBy);
            // The first image is one2, the first one added, so this list follows insertion order
            // and not the thumbnail flag.
            ExtensionImage image = ExtensionController.GetExtensionImages(id)[0];
            Assert.Equal(Database.Int("SELECT ExtensionImageID FROM ExtensionImages WHERE ImageName = 'one2.png' AND ExtensionID = " + id), image.ExtensionImageID);
            Assert.Equal("t1", ExtensionController.GetExtensionTags(id).Single().ExtensionTagTitle);
            Assert.Equal("K1", ExtensionController.GetExtensionComponents(id).Single().Name);
            // The comma-joined IDs in the compatibility field are resolved to version names.
            Assert.Equal(new[] { "V1", "V2" }, ExtensionController.GetExtensionCompatibility(id).Select(x => x.VersionName));
        }

        [Fact]
        public void ReviewsAreAddedListedApprovedUpdatedAndDeleted()
        {
            Clear(608);
            int id = Add(NewExtension(608, "Reviewed"));
            ExtensionController.AddExtensionReview(Review(608, id, "r1", "First", true));
            ExtensionController.AddExtensionReview(Review(608, id, "r2", "Second", false));
            ExtensionController.AddExtensionReview(Review(608, id, "r3", "Third", true));

            // With the approved flag 1, only approved reviews come back, newest first (Third,
            // First). The last argument caps the count, so 1 gives only Third. Flag 0 gives the
            // unapproved Second.
            Assert.Equal(new[] { "Third", "First" }, ExtensionController.GetExtensionReviews(id, 1, 608, 10).Select(r => r.Comment));
            Assert.Equal(new[] { "Third" }, ExtensionController.GetExtensionReviews(id, 1, 608, 1).Select(r => r.Comment));
            Assert.Equal("Second", ExtensionController.GetExtensionReviews(id, 0, 608, 10).Single().Comment);
            // The update list holds every review in insertion order, so all[0..2] are First,
            // Second and Third.
            List<ExtensionReview> all = ExtensionController.GetExtensionReviewsForUpdate(id);
            Assert.Equal(new[] { true, false, true }, all.Select(r => r.IsApproved));
            Assert.All(ExtensionController.GetExtensionReviewAll(608, Portal), r => Assert.Equal("Reviewed", r.Name));

            ExtensionController.ApproveExtensionReview(all[1].ExtensionReviewID, true);
            ExtensionController.UpdateExtensionReview(all[0].ExtensionReviewID, "First, edited", "admin");
            ExtensionController.DeleteExtensionReview(all[2].ExtensionReviewID, "admin");
            // Approving Second, editing First and deleting Third leaves Second then First, edited,
            // newest first.
            Assert.Equal(new[] { "Second", "First, edited" }, ExtensionController.GetExtensionReviews(id, 1, 608, 10).Select(r => r.Comment));
            // DeleteExtensioncomment takes Second out of the review list as well, leaving only
            // First, edited.
            ExtensionController.DeleteExtensioncomment(all[1].ExtensionReviewID);
            Assert.Equal("First, edited", ExtensionController.GetExtensionReviewAll(608, Portal).Single().Comment);
        }

        [Fact]
        public void ApprovingAnExtensionAndClosingItsReviewsShowInTheAdminList()
        {
            Clear(609);
            int id = Add(NewExtension(609, "Waiting", approved: false));

            // Approving the extension makes it show up in the approved-only user list at 456.
            ExtensionController.ApproveExtensions(id, true);
            ExtensionController.OpenCloseExtensionReview(id, false);

            Extension stored = ExtensionController.GetExtensionAll(609).Single();
            Assert.True(stored.IsApproved);
            Assert.False(stored.IsReviewOpen);
            Assert.Equal("Waiting", ExtensionController.GetExtensionsByUser(609).Single().Name);
        }

        [Fact]
        public void RatingsAreCheckedByUserOrIPWithinTheTimeAndAveragedAndDownloadsCounted()
        {
            Clear(610);
            int id = Add(NewExtension(610, "Rated"));
            ExtensionController.AddRating(id, "127.0.0.7", false, 2, "rater", true, 610);
            ExtensionController.AddRating(id, "127.0.0.8", false, 4, "other", true, 610);
            ExtensionController.AddRating(id, "127.0.0.8", true, 0, "other", false, 610);

            DateTime now = DateTime.Now;
            // With false, the check matches on user: rater is found even with an IP he never used.
            // With true at 470, it matches on IP: .7 is found for an unknown user.
            Assert.Equal(1, ExtensionController.ExtensionStarRatingCheckPreviousRating("rater", "127.0.0.1", 1, id, false, now));
            Assert.Equal(1, ExtensionController.ExtensionStarRatingCheckPreviousRating("nobody", "127.0.0.7", 1, id, true, now));
            // The same rater checked an hour later with 0.5 finds no earlier rating in that time,
            // so it returns 0.
            Assert.Equal(0, ExtensionController.ExtensionStarRatingCheckPreviousRating("rater", "127.0.0.7", 0.5f, id, false, now.AddHours(1)));
            // The average 3 comes from the ratings 2 and 4. The third AddRating call, with 0, is
            // expected not to count toward it.
            Assert.Equal(3, ExtensionController.GetAverageRating(id));
            // Each call returns the new download count: 1 and then 2.
            Assert.Equal(1, ExtensionController.UpdateDownloadCount(id));
            Assert.Equal(2, ExtensionController.UpdateDownloadCount(id));
        }

        [Fact]
        public void SettingsAreSavedAddedOrUpdatedByKeyAndReadBack()
        {
            Clear(611);
            Func<string, string, ExtensionSettingInfo> setting = (key, value) => new ExtensionSettingInfo
                { SettingKey = key, SettingValue = value, IsActive = true, PortalID = Portal, UserModuleID = 611, AddedBy = "admin" };
            // The second save uses an existing key, so NoOfReviews is updated to 10 rather than
            // added again, and ShowRating stays as it was.
            ExtensionController.UpdateExtensionSettings(new List<ExtensionSettingInfo> { setting("NoOfReviews", "5"), setting("ShowRating", "True") });
            ExtensionController.UpdateExtensionSettings(new List<ExtensionSettingInfo> { setting("NoOfReviews", "10") });

            ExtensionSettingInfo read = ExtensionController.GetExtensionSetting(Portal, 611);
            Assert.Equal("NoOfReviews=10", read.SettingKey + "=" + read.SettingValue);
            Assert.Equal("ShowRating\tTrue", Database.Query("SELECT SettingKey, SettingValue FROM ExtensionSettings WHERE UserModuleID = 611 AND SettingKey <> 'NoOfReviews'"));
        }
    }
}
