/*
 * A browser for the site's pages: one HttpClient shares the public cookie container, so sign-in
 * cookies carry from request to request. Redirects are not followed, so tests can read 302 status
 * codes and Location headers. Post reads the hidden fields out of page text that was fetched
 * before, so a page must be loaded before it is posted back. Every call blocks on .Result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Security.Tests
{
    /// <summary>A user's browser against the site that run-web.sh serves: cookies kept, redirects not followed.</summary>
    public class Browser
    {
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient client;

        public Browser()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
        }

        public HttpResponseMessage Get(string url) => client.GetAsync(url).Result;

        public string Page(string url) => Get(url).Content.ReadAsStringAsync().Result;

        /// <summary>Posts a form back with the page's hidden fields and the given ones.</summary>
        public HttpResponseMessage Post(string url, string page, params string[] fields)
        {
            // The pattern only matches inputs written with type, then name, then value. Values are
            // HTML-decoded before they are re-encoded in the form, and two hidden inputs with the
            // same name make ToDictionary throw.
            Dictionary<string, string> form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\"[^>]*?value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // The fields are name/value pairs, so an odd count throws at fields[i + 1]. A pair
            // overwrites a hidden field with the same name, for example "__EVENTTARGET".
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            return client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        }

        public static string Body(HttpResponseMessage response) => response.Content.ReadAsStringAsync().Result;
    }
}
