/*
 * Site wraps one HttpClient with its own cookie container, so each instance is a separate browser
 * session whose login cookie carries across calls. Every call blocks on Result, and redirects are
 * not followed so callers can assert on the Location header. Post takes alternating names and
 * values, and PostFromPage first scrapes the anti-forgery token from a page so guarded posts are
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace CylaTec.Tests
{
    /// <summary>
    /// One browser session against the site that test.sh starts (CYLATEC_SITE); redirects are not
    /// followed, so tests can read where they point.
    /// </summary>
    public class Site
    {
        public const string AdminEmail = "admin@example.com";
        public const string AdminPassword = "admin123";
        /// <summary>
        /// The environment variable, when set, replaces the local default address.
        /// </summary>
        private static readonly string Address = Environment.GetEnvironmentVariable("CYLATEC_SITE") ?? "http://127.0.0.1:8417";
        private readonly HttpClient client;

        public Site()
        {
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
            client.BaseAddress = new Uri(Address);
            // Three minutes lets slow requests finish before the client gives up.
            client.Timeout = TimeSpan.FromMinutes(3);
        }

        public static Site LoggedIn()
        {
            Site site = new Site();
            // The login response is not checked; a failed login shows up later as a redirect to
            // the home page.
            site.Post("Home/Index", "email", AdminEmail, "password", AdminPassword);
            return site;
        }

        public HttpResponseMessage Get(string path)
        {
            return client.GetAsync(path).Result;
        }

        public string Page(string path)
        {
            HttpResponseMessage response = Get(path);
            // Any status other than 200, including a redirect to the login page, fails the test.
            Xunit.Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts a form given as name, value, name, value ...</summary>
        public HttpResponseMessage Post(string path, params string[] fields)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            // An odd number of fields leaves the last name without a value, and fields[i + 1] then
            // throws IndexOutOfRangeException.
            for (int i = 0; i < fields.Length; i += 2)
            {
                pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            return client.PostAsync(path, new FormUrlEncodedContent(pairs)).Result;
        }

        /// <summary>Posts a form with the anti-forgery token of formPage, as that page's button does.</summary>
        public HttpResponseMessage PostFromPage(string formPage, string path, params string[] fields)
        {
            // When the hidden field is absent the match fails, the group value is empty, and the
            // next assertion stops the test.
            string token = Regex.Match(Page(formPage), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            Xunit.Assert.NotEqual(string.Empty, token);
            // The token is appended after the caller's fields, under the name the server reads.
            return Post(path, fields.Concat(new[] { "__RequestVerificationToken", token }).ToArray());
        }

        public HttpResponseMessage Post(string path, HttpContent content)
        {
            return client.PostAsync(path, content).Result;
        }

        public static string Location(HttpResponseMessage response)
        {
            // OriginalString keeps a relative Location such as /Course exactly as sent; null means
            // the response carried no Location header.
            return response.Headers.Location == null ? null : response.Headers.Location.OriginalString;
        }
    }
}
