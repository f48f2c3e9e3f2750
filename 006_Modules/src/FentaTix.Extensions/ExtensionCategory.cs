/*
 * Holds an extension category's numeric id and name as a plain data object, with get/set
 * properties and no checks.
 */
namespace FentaTix.Extensions
{
    public class ExtensionCategory
    {
        int _ExtensionCategoryID;
        public int ExtensionCategoryID
        {
            get { return _ExtensionCategoryID; }
            set { _ExtensionCategoryID = value; }
        }
        string _CategoryName;
        public string CategoryName
        {
            get { return _CategoryName; }
            set { _CategoryName = value; }
        }
    }
}
