/*
 * Supplies fixed option lists for blog settings, each as key/caption pairs. Every call builds a
 * fresh list, so callers may modify what they get without affecting later calls. Most lists use
 * string keys through FentaTixStringKeyValue. YESNO and WeekDays use integer keys through
 * FentaTixIntKeyValue, which is defined at the end of this file with a plain key and value.
 */
using System;
using System.Collections.Generic;
using FentaTix.Web;

namespace FentaTix.Modules.Blog
{
    public static class BlogList
    {
        /// <summary>
        /// Integer yes/no pair in which 1 means "Yes" and 0 means "No". The order puts Yes first.
        /// </summary>
        public static List<FentaTixIntKeyValue> YESNO()
        {
            List<FentaTixIntKeyValue> list = new List<FentaTixIntKeyValue>();
            list.Add(new FentaTixIntKeyValue(1, "Yes"));
            list.Add(new FentaTixIntKeyValue(0, "No"));
            return list;
        }
        /// <summary>
        /// Days are numbered 1 to 7 starting at Sunday, so Saturday is 7 and Monday is 2.
        /// </summary>
        public static List<FentaTixIntKeyValue> WeekDays()
        {
            List<FentaTixIntKeyValue> list = new List<FentaTixIntKeyValue>();
            list.Add(new FentaTixIntKeyValue(1, "Sunday"));
            list.Add(new FentaTixIntKeyValue(2, "Monday"));
            list.Add(new FentaTixIntKeyValue(3, "Tuesday"));
            list.Add(new FentaTixIntKeyValue(4, "Wednesday"));
            list.Add(new FentaTixIntKeyValue(5, "Thursday"));
            list.Add(new FentaTixIntKeyValue(6, "Friday"));
            list.Add(new FentaTixIntKeyValue(7, "Saturday"));
            return list;
        }
        /// <summary>
        /// The key and caption are identical, so the stored value equals the displayed text.
        /// </summary>
        public static List<FentaTixStringKeyValue> Question()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("Yes", "Yes"));
            list.Add(new FentaTixStringKeyValue("No", "No"));
            return list;
        }
        /// <summary>
        /// The key "TextArea" is captioned "TextBox". The key, not the caption, is what identifies
        /// the choice.
        /// </summary>
        public static List<FentaTixStringKeyValue> EditorType()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("Editor", "Editor"));
            list.Add(new FentaTixStringKeyValue("TextArea", "TextBox"));
            return list;
        }
        /// <summary>
        /// Uses the same keys as EditorType with different captions, so either list yields the same
        /// stored values.
        /// </summary>
        public static List<FentaTixStringKeyValue> PostEditorType()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("Editor", "Advance Editor"));
            list.Add(new FentaTixStringKeyValue("TextArea", "Simple Editor"));
            return list;
        }
        /// <summary>
        /// The key "Yes" selects the short description and "No" the long one.
        /// </summary>
        public static List<FentaTixStringKeyValue> Description()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("Yes", "Short Description"));
            list.Add(new FentaTixStringKeyValue("No", "Long Description"));
            return list;
        }
        public static List<FentaTixStringKeyValue> AllowedUser()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("All", "All"));
            list.Add(new FentaTixStringKeyValue("Registered", "Registered"));
            return list;
        }
        /// <summary>
        /// Keys are sort directions: "DESC" lists the newest post first and "ASC" the oldest.
        /// </summary>
        public static List<FentaTixStringKeyValue> FirstDisplay()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("DESC", "New Post"));
            list.Add(new FentaTixStringKeyValue("ASC", "Old Post"));
            return list;
        }
        /// <summary>
        /// Keys look like column names ("BlogTagTitle", "AddedOn") used as the tag ordering field,
        /// paired with TagOrder for the direction.
        /// </summary>
        public static List<FentaTixStringKeyValue> TagDisplay()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("BlogTagTitle", "Tag Title"));
            list.Add(new FentaTixStringKeyValue("AddedOn", "Added Date"));
            return list;
        }
        /// <summary>
        /// Keys use the same "ASC"/"DESC" spelling as FirstDisplay and the blog-roll grid query.
        /// </summary>
        public static List<FentaTixStringKeyValue> TagOrder()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("ASC", "Ascending"));
            list.Add(new FentaTixStringKeyValue("DESC", "Descending"));
            return list;
        }
        public static List<FentaTixStringKeyValue> TrackBy()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("IP", "IP"));
            list.Add(new FentaTixStringKeyValue("USER", "User"));
            return list;
        }

        public static List<FentaTixStringKeyValue> StarType()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("Full", "Full"));
            list.Add(new FentaTixStringKeyValue("Half", "Half"));
            return list;
        }
        /// <summary>
        /// The star counts are strings, so a caller needing a number must parse the key, for
        /// example "10" into 10.
        /// </summary>
        public static List<FentaTixStringKeyValue> StarNumber()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("5", "5"));
            list.Add(new FentaTixStringKeyValue("10", "10"));
            return list;
        }
        public static List<FentaTixStringKeyValue> ArchiveDisplay()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("Tree", "Tree"));
            list.Add(new FentaTixStringKeyValue("DropDown", "DropDown"));
            return list;
        }
        /// <summary>
        /// The single-letter keys are standard .NET date format specifiers, and the rest are custom
        /// patterns. For example, "yyyy-MM-dd" renders the 5th of March as year-03-05, and "MMMM
        /// dd, yyyy (dddd)" adds the month and weekday names.
        /// </summary>
        public static List<FentaTixStringKeyValue> DateFormat()
        {
            List<FentaTixStringKeyValue> list = new List<FentaTixStringKeyValue>();
            list.Add(new FentaTixStringKeyValue("d", "Short date pattern"));
            list.Add(new FentaTixStringKeyValue("D", "Long date pattern"));
            list.Add(new FentaTixStringKeyValue("f", "Full date/time pattern (short time)"));
            list.Add(new FentaTixStringKeyValue("F", "Full date/time pattern (long time)"));
            list.Add(new FentaTixStringKeyValue("g", "General date/time pattern (short time)"));
            list.Add(new FentaTixStringKeyValue("G", "General date/time pattern (long time)"));
            list.Add(new FentaTixStringKeyValue("M", "Month/day pattern"));
            list.Add(new FentaTixStringKeyValue("t", "Short time pattern"));
            list.Add(new FentaTixStringKeyValue("T", "Long time pattern"));
            list.Add(new FentaTixStringKeyValue("U", "Universal full date/time pattern"));
            list.Add(new FentaTixStringKeyValue("Y", "Year month pattern"));
            list.Add(new FentaTixStringKeyValue("yyyy-MM-dd", "Year-Month-Day"));
            list.Add(new FentaTixStringKeyValue("dd-MM-yyyy", "Day-Month-Year"));
            list.Add(new FentaTixStringKeyValue("MMMM dd, yyyy (dddd)", "Month Name Day, Year(Day Name)"));
            return list;
        }
    }
#region "SageValueType"
        /// <summary>
        /// Mutable integer key/caption pair. The parameterless constructor leaves Key at 0 and
        /// Value as an empty string, not null.
        /// </summary>
        public class FentaTixIntKeyValue
        {
            private int _Key = 0;
            private string _Value = string.Empty;
            public FentaTixIntKeyValue()
            {

            }
            /// <summary>
            /// Assigns through the properties, so the backing fields are set exactly as the setters
            /// would set them.
            /// </summary>
            public FentaTixIntKeyValue(int key, string value)
            {
                this.Key = key;
                this.Value = value;
            }
            public int Key
            {
                get { return _Key; }
                set { _Key = value; }
            }
            public string Value
            {
                get { return _Value; }
                set { _Value = value; }
            }

        }
        #endregion

}
