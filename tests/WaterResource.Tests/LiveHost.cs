/*
 * Helpers for tests that talk to the running program over HTTP instead of calling controllers in
 * process. Client roots an HttpClient at the AppUrl setting. When a signed-in client is asked for,
 * it first gets a token through PostToken with the AppUser and AppPassword settings. Json and
 * Upload build request bodies, and each call blocks on Result.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Script.Serialization;

namespace WaterResource.Tests
{
    // The program as scripts/start.sh runs it (fastcgi-mono-server4 behind nginx), with its seeded user.
    public static class LiveHost
    {
        public static HttpResponseMessage PostToken(HttpClient http, string userName, string password)
        {
            // Sends the password grant as form fields to the token route, resolved against the
            // client's BaseAddress; callers check the status or read the token from the body.
            return http.PostAsync("token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" }, { "username", userName }, { "password", password }
            })).Result;
        }

        public static HttpClient Client(bool signedIn)
        {
            var http = new HttpClient { BaseAddress = new Uri(ConfigurationManager.AppSettings["AppUrl"]) };
            if (signedIn)
            {
                var answer = PostToken(http, ConfigurationManager.AppSettings["AppUser"], ConfigurationManager.AppSettings["AppPassword"]);
                var token = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(answer.Content.ReadAsStringAsync().Result);
                // Set as a default header, so every later request on this client carries the
                // token.
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)token["access_token"]);
            }
            return http;
        }

        public static HttpResponseMessage Upload(HttpClient http, string route, string field, string fileName, string text)
        {
            var form = new MultipartFormDataContent();
            // The file part carries the UTF-8 bytes of the text under the given form field and
            // file name.
            form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(text)), field, fileName);
            return http.PostAsync(route, form).Result;
        }

        public static HttpContent Json(string json)
        {
            return new StringContent(json, Encoding.UTF8, "application/json");
        }
    }
}
