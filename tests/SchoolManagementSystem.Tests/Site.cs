/*
 * Starts one copy of the web program for the Site collection and gives the tests ways to drive it
 * and see what it did. The constructor copies bin, Views, Content, the schema, Global.asax and
 * Web.config into a temporary folder, pointing the config's SMS address at a free port. It then
 * launches start.sh with PORT and FCGI_PORT and polls the sign-in page until it answers. Tests act
 * as users through Client, seed rows with Sql and Insert through the sqlite3 tool, and read sent
 * mail and SMS from App_Data. Dispose ends the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    /// <summary>
    /// The program started the README's way (start.sh) on a copy of the site with a fresh database,
    /// on free ports; one for all the tests of the "Site" collection.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// A random name under the temp folder, so each fixture gets its own copy and its own
        /// database.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "school-site-" + Path.GetRandomFileName());
        public readonly string BaseUrl;
        readonly Process server;

        public Site()
        {
            string src = Path.Combine(TestDatabase.Root, "src");
            foreach (string dir in new[] { "bin", "Views", "Content" })
                Copy(Path.Combine(src, dir), Path.Combine(Folder, dir));
            Directory.CreateDirectory(Path.Combine(Folder, "App_Data"));
            File.Copy(Path.Combine(src, "App_Data/Schema.sql"), Path.Combine(Folder, "App_Data/Schema.sql"));
            File.Copy(Path.Combine(src, "Global.asax"), Path.Combine(Folder, "Global.asax"));
            string config = File.ReadAllText(Path.Combine(src, "Web.config"));
            File.WriteAllText(Path.Combine(Folder, "Web.config"), Regex.Replace(config, @"127\.0\.0\.1:\d+/sms", "127.0.0.1:" + FreePort() + "/sms"));

            int port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port;
            var start = new ProcessStartInfo("bash", Path.Combine(TestDatabase.Root, "start.sh") + " " + Folder) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["PORT"] = port.ToString();
            // start.sh receives the HTTP port and this second free port through environment
            // variables.
            start.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
            server = Process.Start(start);
            // Polls once a second for up to 120 tries. Connection errors and failed asserts are
            // swallowed and retried; success means the sign-in form with its UserName field came
            // back.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (new Client(this).Get("/Home/SignIn").Contains("UserName")) return;
                }
                catch (Exception) { }
                Thread.Sleep(1000);
            }
            // Failing here fails the fixture, and with it every test of the collection.
            throw new Exception("the site did not start");
        }

        /// <summary>
        /// Recursive copy into the new folder; File.Copy throws if a target file already exists.
        /// </summary>
        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        static int FreePort()
        {
            // Port 0 lets the system choose an unused port; it is released at once so the site can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The mails the program wrote (App_Data/Mail), and the SMS gateway's record.</summary>
        public string[] Mails()
        {
            string dir = Path.Combine(Folder, "App_Data/Mail");
            // One string per mail file, or an empty array when nothing has been sent yet.
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(File.ReadAllText).ToArray() : new string[0];
        }

        public string[] Sms()
        {
            string file = Path.Combine(Folder, "App_Data/Sms.txt");
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        /// <summary>Runs SQL on the site's database, for a test's own setup; returns what sqlite3 prints.</summary>
        public string Sql(string sql)
        {
            // Runs in Folder so the relative database path names this site's copy. The SQL goes in
            // on standard input, which is then closed so sqlite3 ends after running it.
            var sqlite = Process.Start(new ProcessStartInfo("sqlite3", "App_Data/School.db") { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            sqlite.StandardInput.WriteLine(sql);
            sqlite.StandardInput.Close();
            // Output is read fully before waiting for exit, so a large result cannot stall on a
            // full pipe.
            string output = sqlite.StandardOutput.ReadToEnd();
            sqlite.WaitForExit();
            // Trimmed so a single value can be used directly as an id; several values stay one per
            // line.
            return output.Trim();
        }

        /// <summary>Runs an INSERT on the site's database and returns the new row's id.</summary>
        public string Insert(string sql)
        {
            // Both statements run in one sqlite3 session, so last_insert_rowid sees the INSERT
            // just made.
            return Sql(sql + " SELECT last_insert_rowid();");
        }

        /// <summary>A client signed in as the seeded Admin.</summary>
        public Client Admin()
        {
            var client = new Client(this);
            // Signs in through the form; the resulting cookies stay in this client for later
            // requests.
            client.Post("/Home/SignIn", "UserName", "admin", "Password", "admin");
            return client;
        }

        public void Dispose()
        {
            // Sends SIGTERM through kill, then waits up to 20 seconds for start.sh to end.
            Process.Start("kill", "-TERM " + server.Id).WaitForExit();
            server.WaitForExit(20000);
        }
    }

    /// <summary>
    /// Binds the "Site" collection name to the fixture, so one Site is built for every test class
    /// marked with it and disposed after them.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>A browser of one user: keeps its cookies and follows redirects.</summary>
    public class Client
    {
        readonly Site site;
        readonly HttpClient http;
        readonly CookieContainer cookies = new CookieContainer();
        public string Url;

        public Client(Site site)
        {
            this.site = site;
            // All requests of this client share the cookie container; each may run up to three
            // minutes before failing.
            http = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>Drops the session cookie and keeps the sign-in cookie, as when the session expires.</summary>
        public void ForgetSession()
        {
            // Adding an expired cookie of the same name drops the stored one, while other cookies
            // stay.
            cookies.Add(new Uri(site.BaseUrl), new Cookie("ASP.NET_SessionId", "") { Expired = true });
        }

        public string Get(string path)
        {
            return Read(http.GetAsync(site.BaseUrl + path).Result);
        }

        /// <summary>Posts the form given as name, value, name, value ...</summary>
        public string Post(string path, params string[] form)
        {
            var fields = new List<KeyValuePair<string, string>>();
            // Names and values alternate, and a repeated name posts several values for one field.
            // An odd count throws when the missing value is read.
            for (int i = 0; i < form.Length; i += 2) fields.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            return Read(http.PostAsync(site.BaseUrl + path, new FormUrlEncodedContent(fields)).Result);
        }

        public string Upload(string path, string field, string fileName, string content)
        {
            var form = new MultipartFormDataContent();
            // The content is sent as a file part under the given field and file name.
            form.Add(new StringContent(content), field, fileName);
            return Read(http.PostAsync(site.BaseUrl + path, form).Result);
        }

        string Read(HttpResponseMessage response)
        {
            // Taken from the request after redirects, so Url shows where the client ended up.
            Url = response.RequestMessage.RequestUri.PathAndQuery;
            string body = response.Content.ReadAsStringAsync().Result;
            // Any non-success status fails the test with the path, status code and body.
            Assert.True(response.IsSuccessStatusCode, Url + " answered " + (int)response.StatusCode + ": " + body);
            return body;
        }
    }
}
