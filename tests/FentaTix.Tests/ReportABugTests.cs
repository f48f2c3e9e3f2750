/*
 * Tests ReportABugSqlProvider against the live database through the Database helper. Each test
 * seeds rows with raw SQL, calls one or two provider methods, and checks the result or reads the
 * tables back. The helpers must run in a fixed order: Clear first, then AddIssue, then AddComment,
 * which needs an issue ID. Lists are checked by title or text, so tests assert on order only where
 * the provider is expected to keep insertion order.
 */
using System.Collections.Generic;
using System.Linq;
using FentaTix.ReportABug;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// Report-a-bug (004) through ReportABugSqlProvider. Each test keeps to its own portal (41xx) and
    /// clears it first; the fixed lists and settings are the rows ReportABug.sql ships for portal 1.
    /// </summary>
    public class ReportABugTests
    {
        /// <summary>
        /// Visibility IDs as the shipped rows number them: 1 is "Public" and 2 is "Private".
        /// TheDropDownListsHoldTheShippedEntries checks both the names and the IDs.
        /// </summary>
        private const int Public = 1, Private = 2;
        /// <summary>
        /// xUnit builds a new class instance for each test, so no test reuses another test's
        /// provider.
        /// </summary>
        private readonly ReportABugSqlProvider provider = new ReportABugSqlProvider();

        private static void Clear(int portalId)
        {
            // Deletes only the rows of the given portal, which leaves portal 1's shipped lists and
            // settings untouched. Comments and attachments are removed before the issues they
            // point to by IssueID.
            Database.Query("DELETE FROM RAB_IssueComment WHERE PortalID = " + portalId + "; DELETE FROM RAB_Attachment WHERE PortalID = " + portalId +
                "; DELETE FROM RAB_Issue WHERE PortalID = " + portalId + ";");
        }

        /// <summary>No call of the program adds an issue: tests write it directly (a Bug on Blog and Events, Normal, Major, 1.0, Unresolved, Open).</summary>
        private static int AddIssue(int portalId, string title, string reportedBy, int visibilityId)
        {
            // The IDs map to the names that IssueDetailsNameItsListEntriesAndComponents expects:
            // PriorityID 2 is Normal, SeverityID 3 is Major, and the '1,3' component list reads as
            // "Blog, Events". LAST_INSERT_ID returns the new IssueID to the caller.
            return Database.Int("INSERT INTO RAB_Issue (IssueTypeID, IssueTitle, ComponentAffectedID, Description, PriorityID, SeverityID, " +
                "VersionReportedInID, VisibilityID, ResolutionID, StatusID, PortalID, AddedBy) VALUES (1, '" + title + "', '1,3', 'Steps', 2, 3, 1, " +
                visibilityId + ", 1, 1, " + portalId + ", '" + reportedBy + "'); SELECT LAST_INSERT_ID();");
        }

        private int AddComment(int issueId, int portalId, string text, int visibilityId, string userName)
        {
            // An IssueCommentID of 0 makes the provider insert a new comment, and an empty
            // attachment path means no file.
            provider.InsertAddUpdateComment(0, issueId, text, visibilityId, "", portalId, userName);
            // The provider returns nothing, so the new ID is read back as the highest comment ID
            // on the issue. This assumes nothing else adds comments to that issue at the same
            // time.
            return Database.Int("SELECT MAX(IssueCommentID) FROM RAB_IssueComment WHERE IssueID = " + issueId);
        }

        [Fact]
        public void AUserSeesPublicIssuesAndHisOwnAndMayEditOnlyHisOwn_AnAdminSeesAndMayEditAll()
        {
            Clear(4101);
            AddIssue(4101, "Amy public", "amy", Public);
            AddIssue(4101, "Bob private", "bob", Private);
            AddIssue(4101, "Carl private", "carl", Private);

            // The last argument is the admin flag. As a plain user, bob should see public issues
            // and his own, but not carl's private one.
            List<GetIssuesInfo> user = provider.BindIssues(4101, "bob", false);
            List<GetIssuesInfo> admin = provider.BindIssues(4101, "admin", true);

            // Titles are sorted first, because this test does not assert the provider's order.
            Assert.Equal(new[] { "Amy public", "Bob private" }, user.Select(i => i.IssueTitle).OrderBy(t => t));
            Assert.Equal(new[] { "Bob private" }, user.Where(i => i.IsAllowEditDelete).Select(i => i.IssueTitle));
            Assert.Equal(3, admin.Count);
            // For an admin, every issue, including other users' private ones, is editable.
            Assert.All(admin, i => Assert.True(i.IsAllowEditDelete));
        }

        [Fact]
        public void IssueDetailsNameItsListEntriesAndComponents_OnlyInItsOwnPortal()
        {
            Clear(4102);
            int id = AddIssue(4102, "Detail", "amy", Private);

            GetIssuesInfo issue = provider.GetIssueDetailsByIssueID(id, 4102);

            Assert.Equal("Detail", issue.IssueTitle);
            Assert.Equal("Bug", issue.IssueType);
            Assert.Equal("1,3", issue.ComponentAffectedID);
            Assert.Equal("Blog, Events", issue.ComponentAffected);
            Assert.Equal("Normal|Major|1.0|Private|Unresolved|Open|amy",
                string.Join("|", issue.Priority, issue.Severity, issue.VersionReportedIn, issue.Visibility, issue.Resolution, issue.Status, issue.ReportedBy));
            // The same IssueID looked up under another portal gives null, not the issue.
            Assert.Null(provider.GetIssueDetailsByIssueID(id, 4103));
        }

        [Fact]
        public void AnIssuesAttachmentsAreListedWithItsTitle()
        {
            Clear(4104);
            int id = AddIssue(4104, "With files", "amy", Public);
            int other = AddIssue(4104, "Other", "amy", Public);
            // The third file belongs to a different issue and must not show up in the first
            // issue's list.
            Database.Query("INSERT INTO RAB_Attachment (IssueID, AttachmentPath, PortalID) VALUES (" + id + ", 'a.png', 4104), (" +
                id + ", 'b.log', 4104), (" + other + ", 'c.png', 4104);");

            List<AttachmentInfo> files = provider.BindAttachmentsByIssueID(id, 4104);

            // Expects insertion order, with each attachment joined to its issue's title.
            Assert.Equal(new[] { "a.png", "b.log" }, files.Select(f => f.AttachmentPath));
            Assert.All(files, f => Assert.Equal("With files", f.IssueTitle));
        }

        [Fact]
        public void ADeletedIssueLeavesTheListsAndDetails_WhoDeletedItIsKept()
        {
            Clear(4105);
            int id = AddIssue(4105, "Gone", "amy", Public);
            AddIssue(4105, "Kept", "amy", Public);

            // The delete is soft: the row stays and records who deleted it, as checked below.
            provider.IssuesDeleteByIssueID(id, 4105, "admin");

            Assert.Equal(new[] { "Kept" }, provider.BindIssues(4105, "admin", true).Select(i => i.IssueTitle));
            Assert.Null(provider.GetIssueDetailsByIssueID(id, 4105));
            // Database.Query returns the single value as a string.
            Assert.Equal("admin", Database.Query("SELECT DeletedBy FROM RAB_Issue WHERE IssueID = " + id));
        }

        [Fact]
        public void ACommentIsAddedThenUpdatedInPlace()
        {
            Clear(4106);
            int issue = AddIssue(4106, "Commented", "amy", Public);

            int id = AddComment(issue, 4106, "First", Public, "bob");
            // Passing the existing ID updates that comment rather than adding a second one.
            provider.InsertAddUpdateComment(id, issue, "Second", Private, "shot.png", 4106, "bob");

            // A single tab-separated row shows the update happened in place. AddedBy keeps the
            // first author, and VisibilityID becomes 2 (Private).
            Assert.Equal("Second\t2\tshot.png\tbob\tbob", Database.Query(
                "SELECT Comment, VisibilityID, AttachmentPath, AddedBy, UpdatedBy FROM RAB_IssueComment WHERE IssueID = " + issue));
        }

        [Fact]
        public void OneCommentsDetails()
        {
            Clear(4107);
            int issue = AddIssue(4107, "Commented", "amy", Public);
            int id = AddComment(issue, 4107, "Look here", Private, "bob");

            GetIssuesInfo comment = provider.CommentsDetailsByIssueCommentID(id, 4107);

            // The details include the visibility name and the IssueID of the parent issue.
            Assert.Equal("Look here|Private|bob|" + issue, string.Join("|", comment.Comment, comment.Visibility, comment.AddedBy, comment.IssueID));
        }

        [Fact]
        public void AUserSeesPublicCommentsAndHisOwn_AnAdminSeesAll()
        {
            Clear(4108);
            int issue = AddIssue(4108, "Commented", "amy", Public);
            AddComment(issue, 4108, "Amy public", Public, "amy");
            AddComment(issue, 4108, "Bob private", Private, "bob");
            AddComment(issue, 4108, "Carl private", Private, "carl");

            List<GetIssuesInfo> user = provider.BindCommentsByIssueID(issue, 4108, "bob", false);
            List<GetIssuesInfo> admin = provider.BindCommentsByIssueID(issue, 4108, "admin", true);

            // Comments are expected in insertion order. Carl's private comment is hidden from bob.
            Assert.Equal(new[] { "Amy public", "Bob private" }, user.Select(c => c.Comment));
            Assert.Equal(new[] { "Bob private" }, user.Where(c => c.IsAllowEditDelete).Select(c => c.Comment));
            Assert.Equal(new[] { "Amy public", "Bob private", "Carl private" }, admin.Select(c => c.Comment));
        }

        [Fact]
        public void ADeletedCommentIsNoLongerListedOrFound()
        {
            Clear(4109);
            int issue = AddIssue(4109, "Commented", "amy", Public);
            int id = AddComment(issue, 4109, "Gone", Public, "bob");
            AddComment(issue, 4109, "Kept", Public, "bob");

            // The comment's own author deletes it. The admin listing below then confirms it is
            // gone for everyone.
            provider.CommentsDeleteByIssueCommentID(id, 4109, "bob");

            Assert.Equal(new[] { "Kept" }, provider.BindCommentsByIssueID(issue, 4109, "admin", true).Select(c => c.Comment));
            Assert.Null(provider.CommentsDetailsByIssueCommentID(id, 4109));
        }

        [Fact]
        public void TheDropDownListsHoldTheShippedEntries()
        {
            // Reads portal 1, the portal that holds the shipped rows, which Clear never touches.
            Assert.Equal(new[] { "Bug", "New Feature", "Improvement", "Task" }, provider.GetDropDownForIssueType(1).Select(x => x.IssueType));
            Assert.Equal(new[] { "Blog", "Document Library", "Events", "Report a Bug", "Extensions", "FAQs" },
                provider.GetComponentAffectedList(1).Select(x => x.ComponentAffected));
            Assert.Equal(new[] { "Low", "Normal", "High", "Urgent" }, provider.GetDropDownForPriority(1).Select(x => x.Priority));
            Assert.Equal(new[] { "Trivial", "Minor", "Major", "Critical", "Blocker" }, provider.GetDropDownForSeverity(1).Select(x => x.Severity));
            Assert.Equal(new[] { "1.0", "1.1", "2.0" }, provider.GetDropDownForVersionReported(1).Select(x => x.VersionReportedIn));
            Assert.Equal(new[] { "Public", "Private" }, provider.GetDropDownForVisibility(1).Select(x => x.Visibility));
            // Comment visibility is compared by ID, not by name.
            Assert.Equal(new[] { Public, Private }, provider.GetDropDownForCommentVisibility(1).Select(x => x.VisibilityID));
            Assert.Equal(new[] { "Unresolved", "Fixed", "Won't Fix", "Duplicate", "Cannot Reproduce" },
                provider.GetDropDownForResolution(1).Select(x => x.Resolution));
            Assert.Equal(new[] { "Open", "In Progress", "Resolved", "Closed", "Reopened" }, provider.GetDropDownForStatus(1).Select(x => x.Status));
        }

        [Fact]
        public void ThePortalsSettings()
        {
            RAB_GetAllSettingsInfo settings = provider.GetAllRABSettings(1);

            // The three switches come back as the strings "true". IsAllowEditDelete is a bool, so
            // string.Join formats it as "True".
            Assert.Equal("true|true|true|True|1", string.Join("|", settings.ShowReportedBug, settings.EnableBugReporting,
                settings.AllowBugEditing, settings.IsAllowEditDelete, settings.PortalID));
            // A portal with no settings row yields null.
            Assert.Null(provider.GetAllRABSettings(4110));
        }
    }
}
