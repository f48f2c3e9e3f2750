/*
 * Holds a pair of strings that can be built empty and filled later, or set in one constructor
 * call.
 */
namespace FentaTix.Web
{
    public class FentaTixStringKeyValue
    {
        /// <summary>
        /// Both fields start as empty strings, so the parameterless constructor never yields null;
        /// the setters still accept null.
        /// </summary>
        private string _Key = string.Empty;
        private string _Value = string.Empty;
        public FentaTixStringKeyValue()
        {

        }
        public FentaTixStringKeyValue(string key,string value)
        {
            this.Key = key;
            this.Value = value;
        }
        public string Key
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
}
