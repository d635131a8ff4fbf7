using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravelin.Tests
{
    /// <summary>A browser's view of the running site: keeps its cookies, posts forms, reads JSON answers.</summary>
    public class Site
    {
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri("http://localhost:8080/")
        };

        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>Logs in as the test user; on an empty user table this first login makes it the Admin.</summary>
        public static Site LoggedIn()
        {
            var site = new Site();
            site.Post("Home/ValidLogin", out var landed, "Username", "tester", "Password", "secret");
            Assert.Equal("/User/Users", landed);
            return site;
        }

        public string Get(string path) => client.GetStringAsync(path).Result;

        public string Post(string path, params string[] fields) => Post(path, out _, fields);

        /// <summary>Posts form fields given as name, value pairs; landed is the path after redirects.</summary>
        public string Post(string path, out string landed, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            var response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            landed = response.RequestMessage.RequestUri.AbsolutePath;
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>A JSON action's answer; a JSON string holding JSON is read twice, as the pages do.</summary>
        public JsonElement Json(string path, params string[] fields)
        {
            var answer = JsonDocument.Parse(Post(path, fields)).RootElement;
            if (answer.ValueKind == JsonValueKind.String && Regex.IsMatch(answer.GetString(), @"^[\[{]|^null$"))
                answer = JsonDocument.Parse(answer.GetString()).RootElement;
            return answer;
        }

        /// <summary>The ids that a screen's delete buttons carry.</summary>
        public static List<string> DeleteIds(string page) =>
            Regex.Matches(page, @"remove\('[^']+', (\d+)\)").Select(m => m.Groups[1].Value).ToList();

        /// <summary>The id in the first cell of the table row whose second cell is name.</summary>
        public static string IdOf(string page, string name) =>
            Regex.Match(page, @"<td>(\d+)</td><td>" + Regex.Escape(name) + "</td>").Groups[1].Value;
    }
}
