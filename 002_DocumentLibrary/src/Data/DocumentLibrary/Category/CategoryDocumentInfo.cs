/*
 * Holds a category ID and a document ID as a plain mutable pair; neither constructor nor any
 * setter checks the values, so zero or negative IDs are stored as given.
 */
namespace FentaTix.DocumentLibrary
{
    public class CategoryDocumentInfo
    {
         #region Private Declarations
        private int _categoryID;
        private int _documentID;
        #endregion

        #region GetterSetter
        /// <summary>
        /// Leaves both IDs at 0 until the setters run.
        /// </summary>
        public CategoryDocumentInfo() { }

        public CategoryDocumentInfo(int categoryID, int documentID)
        {
            CategoryID = categoryID;
            DocumentID = documentID;
        }

        public int CategoryID
        {
            get { return _categoryID; }
            set { _categoryID = value; }
        }

        public int DocumentID
        {
            get { return _documentID; }
            set { _documentID = value; }
        }
        #endregion
    }
}
