/*
 * Tests EventController against the test database. Each test first deletes its own rows, adds
 * events through the Add helper or directly, and then reads them back through the grid, calendar,
 * list view, latest list or ID lookup. Most tests use portal 303, each with its own user module
 * ID, so their rows never overlap. The latest-list test uses portal 304 instead and spans two
 * modules.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using FentaTix.Event;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>Events (003) through EventController. Each test keeps to its own portal 303 user module.</summary>
    public class EventTests
    {
        private const int Portal = 303;
        private readonly EventController controller = new EventController();

        /// <summary>
        /// Deletes only the rows for portal 303 and this module, so a test leaves the other tests'
        /// events alone.
        /// </summary>
        private static void Clear(int userModuleID)
        {
            Database.Query("DELETE FROM Events WHERE PortalID = " + Portal + " AND UserModuleID = " + userModuleID);
        }

        /// <summary>
        /// Sets every field, with Address, Details and EndDate (one day later) taken from the
        /// inputs so later asserts can predict them. EventID is left unset, so AddEvent inserts a
        /// new row.
        /// </summary>
        private EventInfo Add(int userModuleID, string title, DateTime start, bool isActive = true, string culture = "en-US")
        {
            EventInfo info = new EventInfo();
            info.Title = title;
            info.Address = "Hall " + title;
            info.Details = "About " + title;
            info.StartDate = start;
            info.EndDate = start.AddDays(1);
            info.StartTime = "10:00";
            info.EndTime = "12:00";
            info.CultureCode = culture;
            info.AddedBy = "admin";
            info.IsActive = isActive;
            info.PortalID = Portal;
            info.UserModuleID = userModuleID;
            controller.AddEvent(info);
            return info;
        }

        [Fact]
        public void AddEventAddsAnEventAndWithItsEventIDUpdatesIt()
        {
            Clear(1);
            EventInfo info = Add(1, "Concert", new DateTime(2031, 5, 1));
            // AddEvent also does updates. Given the stored EventID, the second call at 72 is
            // expected to change that row rather than add one, and Single() at 74 checks this.
            info.EventID = controller.GetEventListOnGrid(Portal, 1, "en-US").Single().EventID;
            info.Title = "Concert moved";
            info.StartDate = new DateTime(2031, 6, 1);
            info.IsActive = false;
            controller.AddEvent(info);

            EventInfo stored = controller.GetEventListOnGrid(Portal, 1, "en-US").Single();
            Assert.Equal(info.EventID, stored.EventID);
            Assert.Equal("Concert moved", stored.Title);
            Assert.Equal(new DateTime(2031, 6, 1), stored.StartDate);
            Assert.False(stored.IsActive);
        }

        [Fact]
        public void GetEventByIDGivesTheEventOrNull()
        {
            Clear(2);
            Add(2, "Fair", new DateTime(2031, 7, 2));
            int id = Database.Int("SELECT EventID FROM Events WHERE PortalID = " + Portal + " AND UserModuleID = 2");

            EventInfo info = controller.GetEventByID(id);
            Assert.Equal("Fair", info.Title);
            Assert.Equal("Hall Fair", info.Address);
            Assert.Equal("About Fair", info.Details);
            // EndDate comes from Add as StartDate plus one day: 2031-07-02 gives 2031-07-03.
            Assert.Equal(new DateTime(2031, 7, 3), info.EndDate);
            Assert.Equal("12:00", info.EndTime);
            Assert.True(info.IsActive);
            // An ID that matches no row is expected to give null, not an exception.
            Assert.Null(controller.GetEventByID(-1));
        }

        [Fact]
        public void TheGridListsAllTheModulesEventsOfTheCultureAndTheCalendarOnlyTheActiveOnes()
        {
            Clear(3);
            Clear(4);
            Add(3, "Later", new DateTime(2031, 9, 1));
            Add(3, "Hidden", new DateTime(2031, 8, 1), false);
            Add(3, "Nepali", new DateTime(2031, 8, 1), true, "ne-NP");
            Add(4, "Other module", new DateTime(2031, 8, 1));

            // The grid holds both active and inactive events of module 3 in en-US, in date order:
            // Hidden (Aug 1) comes before Later (Sep 1). The ne-NP event and module 4's event are
            // left out.
            Assert.Equal(new[] { "Hidden", "Later" }, controller.GetEventListOnGrid(Portal, 3, "en-US").Select(e => e.Title));
            EventInfo shown = controller.GetListOnCalender(Portal, 3, "en-US").Single();
            Assert.Equal("Later", shown.Title);
            // Start and End join date and time as yyyy-MM-dd HH:mm. The end uses EndDate, the day
            // after the start, with EndTime 12:00.
            Assert.Equal("2031-09-01 10:00", shown.Start);
            Assert.Equal("2031-09-02 12:00", shown.End);
        }

        [Fact]
        public void TheListViewGivesOnePageAndTheTotalInRowTotal()
        {
            Clear(5);
            Add(5, "First", new DateTime(2031, 1, 1));
            Add(5, "Third", new DateTime(2031, 3, 1));
            Add(5, "Second", new DateTime(2031, 2, 1));
            Add(5, "Inactive", new DateTime(2031, 2, 15), false);

            // The last two arguments work as an offset and a count over the active events in date
            // order. With First, Second and Third, skipping 1 and taking 1 gives Second, and
            // skipping 2 and taking 5 gives only Third. RowTotal is 3 because Inactive is not
            // counted.
            List<EventInfo> page = controller.GetEventListView(Portal, 5, "en-US", 1, 1);
            Assert.Equal("Second", page.Single().Title);
            Assert.Equal(3, page.Single().RowTotal);
            Assert.Equal(new[] { "Third" }, controller.GetEventListView(Portal, 5, "en-US", 2, 5).Select(e => e.Title));
        }

        [Fact]
        public void TheLatestListGivesThePortalsActiveEventsNotYetEndedSoonestFirst()
        {
            const int portal = 304;
            // The latest list is read per portal and culture, not per module, so the whole of
            // portal 304 is cleared.
            Database.Query("DELETE FROM Events WHERE PortalID = " + portal);
            // Each row is title, days from today, IsActive and user module. Past ended ten days
            // ago and Off is inactive, so only Tomorrow (1) and Next year (400) remain, soonest
            // first, even though they belong to different modules.
            foreach (object[] e in new[] { new object[] { "Next year", 400, true, 1 }, new object[] { "Tomorrow", 1, true, 2 },
                new object[] { "Past", -10, true, 1 }, new object[] { "Off", 2, false, 1 } })
            {
                EventInfo info = new EventInfo();
                info.Title = (string)e[0];
                info.StartDate = DateTime.Today.AddDays((int)e[1]);
                info.EndDate = info.StartDate;
                info.IsActive = (bool)e[2];
                info.CultureCode = "en-US";
                info.PortalID = portal;
                info.UserModuleID = (int)e[3];
                controller.AddEvent(info);
            }

            Assert.Equal(new[] { "Tomorrow", "Next year" }, controller.GetEventLatestList("en-US", portal).Select(e => e.Title));
        }

        [Fact]
        public void DeleteEventRemovesIt()
        {
            Clear(6);
            Add(6, "Gone", new DateTime(2031, 4, 1));
            Add(6, "Kept", new DateTime(2031, 4, 2));
            // The grid is in date order, so First() is Gone (Apr 1).
            int id = controller.GetEventListOnGrid(Portal, 6, "en-US").First().EventID;

            controller.DeleteEvent(id);

            Assert.Null(controller.GetEventByID(id));
            Assert.Equal("Kept", controller.GetEventListOnGrid(Portal, 6, "en-US").Single().Title);
        }

        [Fact]
        public void AFailingProcedureReachesTheCallerAsAnException()
        {
            Clear(7);
            EventInfo info = new EventInfo();
            // Title, Address, Details and times are left unset here. The insert is expected to
            // fail in the stored procedure, with the SqlException passed to the caller and no row
            // left behind.
            info.StartDate = info.EndDate = new DateTime(2031, 1, 1);
            info.CultureCode = "en-US";
            info.PortalID = Portal;
            info.UserModuleID = 7;

            Assert.Throws<SqlException>(() => controller.AddEvent(info));
            Assert.Empty(controller.GetEventListOnGrid(Portal, 7, "en-US"));
        }
    }
}
