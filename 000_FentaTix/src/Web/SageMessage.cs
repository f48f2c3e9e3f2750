using System.Web;
using System.Web.Hosting;
using System.Xml;

namespace FentaTix.Web
{
    public enum SageMessageTitle { Success, Information, Warning, Notification, Exception }

    public enum SageMessageType { Success, Alert, Error }

    public static class SageMessage
    {
        /// <summary>
        /// Reads a message from a module's local text file (~/virtualPath.resx): its data element named by the key.
        /// </summary>
        public static string GetSageModuleLocalMessageByVertualPath(string virtualPath, string key)
        {
            XmlDocument text = new XmlDocument();
            text.Load(HostingEnvironment.MapPath("~/" + virtualPath + ".resx"));
            XmlNode value = text.SelectSingleNode("/root/data[@name='" + key + "']/value");
            return value == null ? key : value.InnerText;
        }
    }
}
