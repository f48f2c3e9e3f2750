/*
 * Wraps one event type name in a property whose setter stores any value, null included.
 */
namespace FentaTix.Core
{
    public class SystemEventTypeInfo
    {
        private string _EventTypeName;
        public string EventTypeName
        {
            get { return _EventTypeName; }
            set { _EventTypeName = value; }
        }
    }
}
