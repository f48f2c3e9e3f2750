/*
 * Pairs a category ID with a subcategory name as two settable properties, with no validation.
 */
namespace FentaTix.Extensions
{
    public class ExtensionSubCategory
    {
        /// <summary>
        /// Reads as 0 until it is assigned.
        /// </summary>
        int _ExtensionCategoryID;
        public int ExtensionCategoryID
        {
            get { return _ExtensionCategoryID; }
            set { _ExtensionCategoryID = value; }
        }
        string _SubCategoryName;
        public string SubCategoryName
        {
            get { return _SubCategoryName; }
            set { _SubCategoryName = value; }
        }
    }
}
