/*
 * Tests FAQsExtensionSqlProvider's settings and feedback storage for the FAQs module. Each test
 * clears both tables for its own portal, 801 to 806. Feedbacks are added through
 * SaveUpdateFeedBacks with ID 0, and the new ID is read back from the table. They are then checked
 * through the list, detail and delete calls.
 */
using System.Linq;
using FentaTix.FAQsExtension;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>FAQs feedback (008) through FAQsExtensionSqlProvider. Each test keeps to its own portal (801-806).</summary>
    public class FAQsExtensionTests
    {
        private readonly FAQsExtensionSqlProvider provider = new FAQsExtensionSqlProvider();

        /// <summary>
        /// Clears both feedbacks and settings for a single portal, so tests on other portals are
        /// not affected.
        /// </summary>
        private static void Clear(int portalID)
        {
            Database.Query("DELETE FROM FAQsExtension_FeedBacks WHERE PortalID = " + portalID +
                           "; DELETE FROM FAQsExtension_Settings WHERE PortalID = " + portalID);
        }

        private int AddFeedBack(int portalID, string name)
        {
            // An ID of 0 makes SaveUpdateFeedBacks insert. The highest ID in the portal is taken
            // as the new row's ID, which holds only while one test at a time adds to that portal.
            provider.SaveUpdateFeedBacks(0, name, name + "@example.com", "About " + name, "Message of " + name, true, portalID, "admin");
            return Database.Int("SELECT MAX(FeedBacksID) FROM FAQsExtension_FeedBacks WHERE PortalID = " + portalID);
        }

        [Fact]
        public void SavedSettingsLoadBackOneKeyAtATime()
        {
            Clear(801);
            provider.SaveSettings(8, "EmailAddress", "faq@example.com", 801, "admin");
            provider.SaveSettings(8, "UseSiteEmailAddress", "false", 801, "admin");
            provider.SaveSettings(8, "FeedBackMode", "Mail", 801, "admin");
            provider.SaveSettings(8, "Subject", "Feedback", 801, "admin");
            provider.SaveSettings(8, "AllowSubject", "true", 801, "admin");
            // Subject is saved twice. The load below must give the later value, so saving an
            // existing key replaces it.
            provider.SaveSettings(8, "Subject", "Your feedback", 801, "admin");

            // The user module is passed as the string "8", and settings load per module and
            // portal. Module 9 has none, so it gives null at 624.
            FAQsExtensionsettingInfo settings = provider.FAQsExtensionLoadSettings("8", 801);
            Assert.Equal("faq@example.com", settings.EmailAddress);
            Assert.Equal("false", settings.UseSiteEmailAddress);
            Assert.Equal("Mail", settings.FeedBackMode);
            Assert.Equal("Your feedback", settings.Subject);
            Assert.Equal("true", settings.AllowSubject);
            Assert.Equal(8, settings.UserModuleID);
            Assert.Null(provider.FAQsExtensionLoadSettings("9", 801));
        }

        [Fact]
        public void SaveUpdateFeedBacksAddsAFeedbackAndWithItsIDUpdatesIt()
        {
            Clear(802);
            int id = AddFeedBack(802, "Ann");

            // Passing the existing ID makes this call an update of every field, and Single() at
            // 635 checks that no second row was added.
            provider.SaveUpdateFeedBacks(id, "Ann B", "annb@example.com", "Changed", "New message", false, 802, "admin");

            FAQsExtensionFeedBacksInfo stored = provider.BindFeedBacks(802, "admin").Single();
            Assert.Equal(id, stored.FeedBacksID);
            Assert.Equal("Ann B", stored.Name);
            Assert.Equal("annb@example.com", stored.EmailAddress);
            Assert.Equal("Changed", stored.Subject);
            Assert.Equal("New message", stored.Message);
            Assert.False(stored.IsActive);
        }

        [Fact]
        public void BindFeedBacksListsThePortalsFeedbacksNewestFirst()
        {
            Clear(803);
            Clear(804);
            AddFeedBack(803, "Old");
            AddFeedBack(803, "New");
            AddFeedBack(804, "Elsewhere");

            // Newest first: New was added after Old. Portal 804's feedback is not included.
            Assert.Equal(new[] { "New", "Old" }, provider.BindFeedBacks(803, "admin").Select(f => f.Name));
        }

        [Fact]
        public void GetFeedBackDetailsByFeedbacksIDGivesTheFeedbackOfThePortal()
        {
            Clear(805);
            int id = AddFeedBack(805, "Bob");

            FAQsExtensionFeedBacksInfo info = provider.GetFeedBackDetailsByFeedbacksID(id, 805, "admin");
            Assert.Equal("Bob", info.Name);
            Assert.Equal("Bob@example.com", info.EmailAddress);
            Assert.Equal("About Bob", info.Subject);
            Assert.Equal("Message of Bob", info.Message);
            Assert.True(info.IsActive);
            // The same ID asked for under another portal gives null.
            Assert.Null(provider.GetFeedBackDetailsByFeedbacksID(id, 801, "admin"));
        }

        [Fact]
        public void FeedBacksDeleteByFeedBacksIDRemovesItFromListAndDetails()
        {
            Clear(806);
            int gone = AddFeedBack(806, "Gone");
            AddFeedBack(806, "Kept");

            // Deletion needs the ID together with its portal. Afterwards the list keeps only Kept,
            // and the details lookup for the deleted ID gives null.
            provider.FeedBacksDeleteByFeedBacksID(gone, 806, "admin");

            Assert.Equal("Kept", provider.BindFeedBacks(806, "admin").Single().Name);
            Assert.Null(provider.GetFeedBackDetailsByFeedbacksID(gone, 806, "admin"));
        }
    }
}
