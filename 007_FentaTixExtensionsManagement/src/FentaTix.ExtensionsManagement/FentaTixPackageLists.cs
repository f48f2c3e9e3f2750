/*
 * Supplies fixed option sets through static methods. Each one builds and returns a new two-entry
 * list of string pairs on every call, so a caller can change its list without affecting later
 * calls. None of them use instance state from the BaseUserControl base.
 */
namespace FentaTix.ExtensionsManagement
{
    using FentaTix.Web;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Web;

    public class FentaTixPackageLists : BaseUserControl
    {
        public static List<FentaTixStringKeyValue> DevelopmentLanguages()
        {
            var result = new List<FentaTixStringKeyValue>();
            result.Add(new FentaTixStringKeyValue("C#", "C#"));
            result.Add(new FentaTixStringKeyValue("VB", "VB"));
            return result;
        }

        public static List<FentaTixStringKeyValue> EditorType()
        {
            var result = new List<FentaTixStringKeyValue>();
            result.Add(new FentaTixStringKeyValue("Editor", "Editor"));
            // Unlike the other entries, the two strings differ here, TextArea and TextBox, so code
            // that matches on one of them will not find the other.
            result.Add(new FentaTixStringKeyValue("TextArea", "TextBox"));
            return result;
        }

        public static List<FentaTixStringKeyValue> AllowedUser()
        {
            var result = new List<FentaTixStringKeyValue>();
            result.Add(new FentaTixStringKeyValue("All", "All"));
            result.Add(new FentaTixStringKeyValue("Registered", "Registered"));
            return result;
        }

        public static List<FentaTixStringKeyValue> Question()
        {
            var result = new List<FentaTixStringKeyValue>();
            result.Add(new FentaTixStringKeyValue("Yes", "Yes"));
            result.Add(new FentaTixStringKeyValue("No", "No"));
            return result;
        }

        public static List<FentaTixStringKeyValue> FirstDisplay()
        {
            var result = new List<FentaTixStringKeyValue>();
            // The first strings are the sort words DESC and ASC, paired with the labels New Post
            // and Old Post, and DESC comes first in the list.
            result.Add(new FentaTixStringKeyValue("DESC", "New Post"));
            result.Add(new FentaTixStringKeyValue("ASC", "Old Post"));
            return result;
        }
   }
}
