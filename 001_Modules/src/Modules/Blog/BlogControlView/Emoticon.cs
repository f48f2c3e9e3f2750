/*
 * Describes emoticons as immutable triples of shortcut, title and app-relative image path.
 */
namespace FentaTix.Modules.Blog.BlogControlView
{
    /// <summary>
    /// An emoticon that a comment may hold: its shortcut, its title and its image.
    /// </summary>
    public class Emoticon
    {
        /// <summary>
        /// The six emoticons known here, in this order; every caller shares this one static array.
        /// </summary>
        public static readonly Emoticon[] All =
        {
            new Emoticon(":)", "Smile", "smile.gif"),
            new Emoticon(":(", "Sad", "sad.gif"),
            new Emoticon(":D", "Laugh", "laugh.gif"),
            new Emoticon(";)", "Wink", "wink.gif"),
            new Emoticon(":P", "Tongue", "tongue.gif"),
            new Emoticon(":O", "Surprised", "surprised.gif")
        };

        private readonly string shortcut;
        private readonly string title;
        private readonly string virtualPath;

        public Emoticon(string shortcut, string title, string imageFile)
        {
            this.shortcut = shortcut;
            this.title = title;
            // "smile.gif" becomes "~/Modules/Blog/images/emoticons/smile.gif", which still has to
            // be resolved to a URL.
            this.virtualPath = "~/Modules/Blog/images/emoticons/" + imageFile;
        }

        /// <summary>
        /// Copies all three fields, including the path that already has its prefix, so the prefix
        /// is not added twice.
        /// </summary>
        public Emoticon(Emoticon emoticon)
        {
            this.shortcut = emoticon.shortcut;
            this.title = emoticon.title;
            this.virtualPath = emoticon.virtualPath;
        }

        public string Shortcut
        {
            get { return shortcut; }
        }

        public string Title
        {
            get { return title; }
        }

        public string VirtualPath
        {
            get { return virtualPath; }
        }
    }
}
