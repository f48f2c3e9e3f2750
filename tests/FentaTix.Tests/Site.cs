using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace FentaTix.Tests
{
    /// <summary>
    /// A visitor of the running site: requests the start page and posts its form back with the
    /// hidden fields the page gave, keeping cookies between requests.
    /// </summary>
    public class Site
    {
        public static readonly string Address = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("FT_PORT") ?? "8080") + "/";

        private readonly HttpClient client;
        private string lastUrl;

        public string Html { get; private set; }

        /// <summary>A visitor; with a browser's user agent the pages render their client scripts (e.g. validators).</summary>
        public Site(string userAgent = null)
        {
            HttpClientHandler handler = new HttpClientHandler();
            // The container keeps the sign-in cookie for every later request of this visitor.
            handler.CookieContainer = new CookieContainer();
            client = new HttpClient(handler);
            client.Timeout = TimeSpan.FromMinutes(3);
            if (userAgent != null)
            {
                client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
            }
        }

        /// <summary>Gets a page below the site's root, e.g. "Default.aspx?ctl=...".</summary>
        public string Get(string path)
        {
            lastUrl = Address + path;
            Html = Read(client.GetAsync(lastUrl).Result);
            return Html;
        }

        /// <summary>Posts the last page's form back with its hidden and given fields.</summary>
        public string Post(IDictionary<string, string> fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Only hidden inputs whose type is written in double quotes are collected; a hidden
            // input without a value is sent as "".
            foreach (Match input in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>"))
            {
                Match name = Regex.Match(input.Value, "name=\"([^\"]*)\"");
                Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                if (name.Success)
                {
                    form[WebUtility.HtmlDecode(name.Groups[1].Value)] = value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : "";
                }
            }
            // Given fields are applied after the hidden ones, so a given field replaces a hidden
            // field of the same name.
            foreach (KeyValuePair<string, string> field in fields)
            {
                form[field.Key] = field.Value;
            }
            Match action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"");
            // A relative action is resolved against the requested page's address, e.g.
            // "Default.aspx" after ".../Login.aspx" gives ".../Default.aspx".
            Uri target = new Uri(new Uri(lastUrl), WebUtility.HtmlDecode(action.Groups[1].Value));
            // Kept so that the next Post resolves a relative action against the page that answered
            // this one.
            lastUrl = target.ToString();
            Html = Read(client.PostAsync(target, new FormUrlEncodedContent(form)).Result);
            return Html;
        }

        /// <summary>Signs in through Login.aspx; the cookie is kept for the next requests.</summary>
        public void SignIn(string user, string password)
        {
            Get("Login.aspx");
            Post(new Dictionary<string, string> { { "txtUserName", user }, { "txtPassword", password }, { "btnSignIn", "Sign in" } });
        }

        /// <summary>Posts JSON to a web service method below the site's root, as the pages' scripts do; returns the answer.</summary>
        public string PostJson(string path, string json)
        {
            // Html and lastUrl are left as they were, so a later Post still sends the last page's
            // form.
            return Read(client.PostAsync(Address + path, new StringContent(json, Encoding.UTF8, "application/json")).Result);
        }

        private static string Read(HttpResponseMessage response)
        {
            // The body is read first so a failed request reports the server's answer with its
            // status code.
            string html = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException((int)response.StatusCode + ": " + html);
            }
            return html;
        }
    }
}
