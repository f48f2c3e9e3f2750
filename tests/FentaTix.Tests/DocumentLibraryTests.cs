/*
 * Tests DocumentLibraryController against the database. Categories and documents are created,
 * updated, listed by permission, searched, counted and deleted, and settings and the user search
 * are read back. Each instance draws a random user module id, and xUnit creates a new instance per
 * test, so tests use separate modules without clearing rows. AddCategory and AddDocument go
 * through the controller, then find the new id by title or as the module's highest DocumentID.
 * Permissions flattens role and user grants into sorted strings, so assertions do not depend on
 * row order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using FentaTix.DocumentLibrary;
using Xunit;

namespace FentaTix.Tests
{
    public class DocumentLibraryTests
    {
        /// <summary>
        /// Every controller call here uses portal 1; only the user search also checks portal 2.
        /// </summary>
        private const int Portal = 1;
        private static readonly Random random = new Random();

        private readonly DocumentLibraryController controller = new DocumentLibraryController();
        /// <summary>
        /// Drawn from 100000 up to 999999999, since Next's upper bound is exclusive.
        /// </summary>
        private readonly int um = random.Next(100000, 1000000000);

        private int AddCategory(string title, string roles, string users)
        {
            CategoryInfo info = new CategoryInfo();
            info.Title = title;
            info.SupportedExtension = "pdf,doc";
            controller.GetCategoryAddUpdate(info, um, Portal, "admin", roles, users);
            // The new id is found by title, and Single throws if the module has two categories
            // with that title.
            return controller.GetCategoryNameList(um, Portal).Single(c => c.Title == title).CategoryID;
        }

        private int AddDocument(string name, string categoryNames, string roles, string users)
        {
            DocumentInfo info = new DocumentInfo();
            info.Name = name;
            info.Version = "1";
            controller.GetDocumentAddUpdate(info, um, Portal, "admin", categoryNames, roles, users);
            // The new document is the module's highest DocumentID, because this module's documents
            // are added only here, one at a time.
            return Database.Int("SELECT MAX(DocumentID) FROM DocumentLibraryDocument WHERE UserModuleID = " + um);
        }

        private static string[] Permissions(List<DocumentLibraryRoleInfo> rows)
        {
            // A row with a RoleName is a role grant, otherwise a user grant; sorting removes any
            // dependence on row order.
            return rows.Select(r => r.RoleName != null ? "role:" + r.RoleName : "user:" + r.UserName).OrderBy(p => p).ToArray();
        }

        [Fact]
        public void ACategoryIsAddedUpdatedReadListedAndDeleted()
        {
            int id = AddCategory("Reports", "Registered User", "admin");
            Assert.Equal(new[] { "role:Registered User", "user:admin" }, Permissions(controller.GetCategoryRoleList(id, um, Portal)));

            CategoryInfo update = controller.GetCategoryInfoById(id, um, Portal);
            update.Title = "Annual reports";
            update.AllowedDocumentSize = "2048";
            // An update replaces the permission lists, leaving only Administrator.
            controller.GetCategoryAddUpdate(update, um, Portal, "john", "Administrator", "");

            CategoryInfo read = controller.GetCategoryInfoById(id, um, Portal);
            Assert.Equal("Annual reports", read.Title);
            Assert.Equal("pdf,doc", read.SupportedExtension);
            Assert.Equal("2048", read.AllowedDocumentSize);
            // AddedBy keeps the first user while UpdatedBy becomes john, and the extensions that
            // were left untouched stay as they were.
            Assert.Equal("admin", read.AddedBy);
            Assert.Equal("john", read.UpdatedBy);
            Assert.Equal(new[] { "role:Administrator" }, Permissions(controller.GetCategoryRoleList(id, um, Portal)));
            Assert.Equal("Annual reports", controller.GetCategoryList(um, Portal).Single().Title);

            controller.DeleteCategoryById(id, um, Portal, "admin");
            // After deletion the lookup gives null and every list is empty.
            Assert.Null(controller.GetCategoryInfoById(id, um, Portal));
            Assert.Empty(controller.GetCategoryList(um, Portal));
            Assert.Empty(controller.GetCategoryNameList(um, Portal));
        }

        [Fact]
        public void ADocumentIsAddedInCategoriesUpdatedReadListedAndDeleted()
        {
            int first = AddCategory("Manuals", "", "");
            int second = AddCategory("Guides", "", "");
            int id = AddDocument("Setup guide", "Manuals,Guides", "", "john");
            // Category names are passed comma-separated, and the links come back in the order
            // given.
            Assert.Equal(new[] { first, second }, controller.GetCategoryDocumentList(id, um, Portal).Select(l => l.CategoryID).ToArray());
            Assert.Equal(new[] { "user:john" }, Permissions(controller.GetDocumentRoleList(id, um, Portal)));
            Assert.Equal(id, controller.GetDocumentListByCategory(first, um, Portal).Single().DocumentID);

            DocumentInfo update = controller.GetDocumentInfoById(id, um, Portal);
            update.Name = "Setup guide v2";
            update.Version = "2";
            update.IsTrackUserInfo = true;
            // Updating with Guides alone removes the Manuals link, and the permissions become
            // Administrator only.
            controller.GetDocumentAddUpdate(update, um, Portal, "admin", "Guides", "Administrator", "");

            DocumentInfo read = controller.GetDocumentInfoById(id, um, Portal);
            Assert.Equal("Setup guide v2", read.Name);
            Assert.Equal("2", read.Version);
            Assert.True(read.IsTrackUserInfo);
            Assert.Equal(new[] { second }, controller.GetCategoryDocumentList(id, um, Portal).Select(l => l.CategoryID).ToArray());
            Assert.Equal(new[] { "role:Administrator" }, Permissions(controller.GetDocumentRoleList(id, um, Portal)));
            Assert.Empty(controller.GetDocumentListByCategory(first, um, Portal));
            // admin reaches the document through the Administrator role, and the search matches v2
            // in its name.
            Assert.Equal(id, controller.GetDocumentListByPermission(second, um, Portal, "admin").Single().DocumentID);
            Assert.Equal(id, controller.GetAllDocumentListBySearch("v2", second, um, Portal, "admin").Single().DocumentID);

            controller.DeleteDocumentByID(id, um, Portal, "admin");
            Assert.Null(controller.GetDocumentInfoById(id, um, Portal));
            Assert.Empty(controller.GetDocumentListByCategory(second, um, Portal));
        }

        [Fact]
        public void PermissionListsHoldWhatTheUserIsAllowedByNameOrByRoleOnly()
        {
            int shared = AddCategory("Shared", "Registered User", "");
            AddCategory("Board", "", "admin");
            // Price list is granted by role; Board minutes is granted to admin by name.
            int priceList = AddDocument("Price list", "Shared", "Registered User", "");
            int minutes = AddDocument("Board minutes", "Shared", "", "admin");

            // john gets Shared through his role and admin gets only Board, which is granted to him
            // by name; mary has neither.
            Assert.Equal(new[] { "Shared" }, controller.GetCategoryListByPermission(um, Portal, "john").Select(c => c.Title).ToArray());
            Assert.Equal(new[] { "Board" }, controller.GetCategoryListByPermission(um, Portal, "admin").Select(c => c.Title).ToArray());
            Assert.Empty(controller.GetCategoryListByPermission(um, Portal, "mary"));

            Assert.Equal(priceList, controller.GetDocumentListByPermission(shared, um, Portal, "john").Single().DocumentID);
            Assert.Equal(minutes, controller.GetDocumentListByPermission(shared, um, Portal, "admin").Single().DocumentID);
            Assert.Empty(controller.GetDocumentListByPermission(shared, um, Portal, "mary"));

            Assert.Equal(priceList, controller.GetAllDocumentListBySearch("price", shared, um, Portal, "john").Single().DocumentID);
            // john's search cannot reach Board minutes, which is granted only to admin.
            Assert.Empty(controller.GetAllDocumentListBySearch("minutes", shared, um, Portal, "john"));
        }

        [Fact]
        public void AccessesCountOneViewPerUserAndAddressAndOneDownloadEach()
        {
            AddCategory("Forms", "", "");
            int id = AddDocument("Leave form", "Forms", "", "");

            controller.GetDocumentUserInfo(id, um, Portal, "john", "10.0.0.1");
            controller.GetDocumentUserInfo(id, um, Portal, "john", "10.0.0.1");
            controller.GetDocumentUserInfo(id, um, Portal, "john", "10.0.0.2");

            // Views count distinct user and address pairs, giving 2; downloads count every call,
            // giving 3.
            Assert.Equal(2, controller.GetViewCount(id, um, Portal));
            Assert.Equal(3, controller.GetDownloadCount(id, um, Portal));
        }

        [Fact]
        public void SettingsAreReadAndUpdatedOneValuePerKey()
        {
            controller.GetDocumentSettingUpdate("PageSize", "10", um, Portal);
            controller.GetDocumentSettingUpdate("ShowIcon", "true", um, Portal);
            // Saving PageSize again replaces 10 with 20 instead of adding a second row.
            controller.GetDocumentSettingUpdate("PageSize", "20", um, Portal);

            List<DocumentLibrarySettingInfo> settings = controller.GetAllDocumentSetting(um, Portal);
            Assert.Equal(new[] { "PageSize=20", "ShowIcon=true" }, settings.Select(s => s.SettingKey + "=" + s.SettingValue).ToArray());
        }

        [Fact]
        public void TheUserSearchFindsThePortalsUsersByNameAndRole()
        {
            // oh matches john only, the Administrator role holds admin, and portal 2 has no users.
            Assert.Equal(new[] { "john" }, SearchUsers("", "oh", Portal));
            Assert.Equal(new[] { "admin" }, SearchUsers("Administrator", "", Portal));
            Assert.Empty(SearchUsers("", "", 2));
        }

        private string[] SearchUsers(string role, string searchText, int portalID)
        {
            List<string> names = new List<string>();
            // The reader is disposed by using once every row's UserName has been read.
            using (SqlDataReader reader = controller.GetAllUsersByPortalID(role, searchText, portalID, "admin"))
            {
                while (reader.Read())
                {
                    names.Add((string)reader["UserName"]);
                }
            }
            return names.ToArray();
        }
    }
}
