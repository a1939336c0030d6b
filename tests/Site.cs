/*
 * Drives a running copy of the example site over HTTP and reads what it leaves on disk, so tests
 * can act as a browser would. PostBack fetches a page, collects its hidden form fields and posts
 * them back with the given fields and event target. Call and Upload post JSON and multipart bodies
 * to the module's script services and upload handler. PdfText, FilePath and Mails read the PDF
 * text, the saved files and the mail files the site produced. One static HttpClient and serializer
 * are shared by every call, and each call blocks on its result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

namespace AlteLor.Modules.RalbeVik.Tests
{
    /// <summary>Talks to the started example site as a browser would: pages, postbacks, services, uploads.</summary>
    public class Site
    {
        /// <summary>
        /// The RALBEVIK_URL environment variable wins when set; paths are appended directly, so
        /// each must begin with "/".
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("RALBEVIK_URL") ?? "http://127.0.0.1:8080";
        /// <summary>
        /// The site's root on the local disk, which FilePath and Mails read from; it comes from
        /// SITE_DIR when set.
        /// </summary>
        public static readonly string Folder = Environment.GetEnvironmentVariable("SITE_DIR") ?? "/tmp/ralbevik-site-8080";
        /// <summary>
        /// Prefixed to every field name and event target in PostBack, so "txtPhone" is posted as
        /// "ctr61$txtPhone".
        /// </summary>
        public const string Module = "ctr61$";
        /// <summary>
        /// A single client serves all requests; a call slower than two minutes fails.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        public static string Get(string path)
        {
            // GetStringAsync throws on a non-success status, and .Result surfaces that as an
            // AggregateException.
            return Client.GetStringAsync(Url + path).Result;
        }

        public static HttpResponseMessage Send(string path, HttpContent content = null)
        {
            // No content means GET and otherwise POST; unlike Get, a failing status does not
            // throw, so callers check it.
            return content == null ? Client.GetAsync(Url + path).Result : Client.PostAsync(Url + path, content).Result;
        }

        /// <summary>Posts the page's form back: its hidden fields, the given fields (names without the module prefix) and the event target.</summary>
        public static HttpResponseMessage PostBack(string path, string eventTarget, Dictionary<string, string> fields, string module = Module)
        {
            var page = Get(path);
            // Only hidden inputs whose attributes appear in the order type, name, id, value are
            // matched. Values are HTML-decoded so "&amp;" is posted as "&". A repeated name makes
            // ToDictionary throw.
            var form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => System.Web.HttpUtility.HtmlDecode(m.Groups[2].Value));
            foreach (var field in fields)
            {
                // Given fields overwrite hidden ones with the same prefixed name.
                form[module + field.Key] = field.Value;
            }
            // ASP.NET reads __EVENTTARGET to pick the control that raised the postback, so
            // "btnSubmit" becomes "ctr61$btnSubmit".
            form["__EVENTTARGET"] = module + eventTarget;
            return Send(path, new FormUrlEncodedContent(form));
        }

        /// <summary>Calls a script service method with a JSON body and gives the answer's d.</summary>
        public static dynamic Call(string service, string method, object data)
        {
            var content = new StringContent(Json.Serialize(data), Encoding.UTF8, "application/json");
            var answer = Send("/DesktopModules/RalbeVik/Ajax/" + service + ".asmx/" + method, content);
            Assert.True(answer.IsSuccessStatusCode, service + "." + method + ": " + answer.Content.ReadAsStringAsync().Result);
            // Script services wrap their result in "d". It may come back as a dictionary, a list
            // or a plain value.
            return ((Dictionary<string, object>)Json.DeserializeObject(answer.Content.ReadAsStringAsync().Result))["d"];
        }

        /// <summary>Posts a file as Filedata to the upload handler; gives its answer {FileId, FileName}.</summary>
        public static Dictionary<string, object> Upload(string fileName, string text)
        {
            var content = new MultipartFormDataContent { { new ByteArrayContent(Encoding.UTF8.GetBytes(text)), "Filedata", fileName } };
            var answer = Text(Send("/DesktopModules/RalbeVik/Ajax/UploadHandler.ashx", content));
            // A non-JSON answer fails here with its text shown, before parsing could throw a less
            // useful error.
            Assert.StartsWith("{", answer);
            return (Dictionary<string, object>)Json.DeserializeObject(answer);
        }

        public static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The text of a PDF, by pdftotext (poppler-utils).</summary>
        public static string PdfText(byte[] pdf)
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, pdf);
            // The "-" argument makes pdftotext write to standard output.
            var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", path + " -") { RedirectStandardOutput = true, UseShellExecute = false });
            // All output is read before WaitForExit, so a full output pipe cannot stall the child
            // process.
            var text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            File.Delete(path);
            return text;
        }

        public static string FilePath(string name)
        {
            return Path.Combine(Folder, "Portals", "0", "hflJobListing", name);
        }

        public static string[] Mails()
        {
            var folder = Path.Combine(Folder, "App_Data", "mail");
            // A missing mail folder gives an empty array; otherwise each file is decoded in the
            // order GetFiles returns them.
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(File.ReadAllText).Select(Decoded).ToArray() : new string[0];
        }

        /// <summary>The mail's text with each base64 part (body, attachments) decoded after it.</summary>
        private static string Decoded(string mail)
        {
            // Each match is a "base64" header line, any further header lines, a blank line, then
            // the encoded lines. FromBase64String skips the line breaks, and each decoded part is
            // appended after the original text.
            return Regex.Matches(mail, @"base64\r\n(?:[^\r\n]+\r\n)*\r\n([A-Za-z0-9+/=\r\n]+)").Cast<Match>()
                .Aggregate(mail, (text, part) => text + "\n" + Encoding.UTF8.GetString(Convert.FromBase64String(part.Groups[1].Value)));
        }

        public static string Unique(string text)
        {
            // Adds a space and the first 8 hex digits of a new Guid, so "Nurse" becomes something
            // like "Nurse 3f2a9c1b".
            return text + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
