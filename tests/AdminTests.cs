/*
 * Drives the running site over HTTP to check the listing admin screens and the candidate pages and
 * services. It also checks what the web services answer. Each test builds its own listings through
 * the shared SiteData and gives them names from Site.Unique, so tests sharing the database don't
 * see each other's rows. It then reads the result back from rendered pages, often after
 * HTML-decoding them, or from service answers read as dictionaries. Ids pass from one call to the
 * next: a create returns an id, a page or service gives back a file or candidate id, and a delete
 * uses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace AlteLor.Modules.RalbeVik.Tests
{
    /// <summary>Listings admin (jobs 15 to 17) and candidates (jobs 18, 19), over HTTP.</summary>
    [Collection("Site")]
    public class AdminTests
    {
        /// <summary>
        /// Shared helper that creates listings with the job type, category and area code ids the
        /// tests reuse.
        /// </summary>
        private readonly SiteData _data;

        public AdminTests(SiteData data)
        {
            _data = data;
        }

        /// <summary>
        /// Opens the EditListing control of module 61 for one listing id.
        /// </summary>
        private static string EditPage(int id)
        {
            // The whole page is HTML-decoded, so markup saved inside a textarea can be compared as
            // raw "<b>" text and attribute values as plain strings.
            return HttpUtility.HtmlDecode(Site.Get("/Default.aspx?tabid=51&mid=61&ctl=EditListing&Id=" + id));
        }

        /// <summary>
        /// Reads the value attribute of the input named "ctr61$" + name and gives "" when there is
        /// no such input or it has no value.
        /// </summary>
        private static string Field(string page, string name)
        {
            // The first match takes the whole input tag, so the value is found whether it comes
            // before or after the name attribute.
            var input = Regex.Match(page, "<input[^>]*name=\"ctr61\\$" + Regex.Escape(name) + "\"[^>]*>").Value;
            return Regex.Match(input, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void SavedListingReopensAndItsEditChangesItWithTheFirstActivationSettingThePublishedDate()
        {
            var position = Site.Unique("Welder");
            // The listing is saved inactive, so it has no published date yet (checked below).
            var id = _data.CreateListing(position, "Weld <b>hulls</b>", active: false);
            var page = EditPage(id);
            Assert.Equal(position, Field(page, "txtListingPosition"));
            Assert.Contains("Short info of " + position + "</textarea>", page);
            Assert.Contains("Weld <b>hulls</b></textarea>", page);
            Assert.Equal("", Field(page, "txtPublished"));

            var renamed = Site.Unique("Rigger");
            // Saving with an existing id updates that listing and answers the same id rather than
            // creating a new one.
            Assert.Equal(id, _data.CreateListing(renamed, "Rig masts", id: id));

            page = EditPage(id);
            Assert.Equal(renamed, Field(page, "txtListingPosition"));
            Assert.Contains("Rig masts</textarea>", page);
            // The first save that makes the listing active sets the published date to today, shown
            // in the en-US short date pattern (month/day/year).
            Assert.Equal(DateTime.Today.ToString("d", System.Globalization.CultureInfo.GetCultureInfo("en-US")), Field(page, "txtPublished"));
            // Activation leaves the expiration date empty.
            Assert.Equal("", Field(page, "txtExpirationDate"));

            // A listing of another portal is not saved over from this portal's edit screen. (Portal 1 has no
            // settings: the copy is made, then its answer fails.)
            Site.Send("/DesktopModules/RalbeVik/Ajax/JobListingService.asmx/CopyListing", new System.Net.Http.StringContent(
                "{\"jobListingId\":" + id + ",\"language\":\"en-US\",\"tabName\":\"Jobs\",\"moduleId\":61,\"currentPortalId\":1}", System.Text.Encoding.UTF8, "application/json"));
            // The copy is found by its portal and by the listing number it kept from the source,
            // "No " plus the position.
            var foreign = (int)SiteData.ListingsToEdit("en-US").Single(l => (int)l["PortalId"] == 1 && (string)l["JobListingNumber"] == "No " + renamed)["Id"];
            // Posts a save of the portal 1 copy from portal 0's edit screen with a different
            // listing number.
            Site.PostBack("/Default.aspx?tabid=51&mid=61&ctl=EditListing&Id=" + foreign, "btnSave", new Dictionary<string, string>
            {
                { "txtJobListingNumber", "Taken" }, { "ddlJobType", _data.JobTypeId.ToString() }, { "ddlJobCategory", _data.JobCategoryId.ToString() }, { "ddlAreaCode", _data.AreaCodeId.ToString() }
            });
            var kept = SiteData.ListingsToEdit("en-US").Single(l => (int)l["Id"] == foreign);
            // The row still has portal 1 and its old number, which shows that the save was not
            // applied.
            Assert.Equal(new object[] { 1, "No " + renamed }, new object[] { kept["PortalId"], kept["JobListingNumber"] });
        }

        [Fact]
        public void WithoutAreaCodesInTheLanguageSaveIsHiddenWithAWarning()
        {
            // fr-FR has no area codes, so the edit form can't offer a valid area.
            var page = Site.Get("/Default.aspx?tabid=51&mid=61&ctl=EditListing&Id=0&LanguageCode=fr-FR");

            // The form shows the warning style and leaves out the save button.
            Assert.Contains("dnnFormWarning", page);
            Assert.DoesNotContain("ctr61_btnSave", page);
        }

        [Fact]
        public void ListingsToEditOfALanguageAreThoseWithAPositionInIt()
        {
            // Adds Swedish as a language; the items below are tied to sv-SE through languageKey,
            // while languageCode stays en-US.
            Site.Call("LanguageService", "Save", new { languageId = 0, languageName = "Svenska", languageKey = "sv-SE", languageCode = "en-US", currentPortalId = 0 });
            var type = SiteData.Save("JobTypeService", new { jobTypeId = 0, jobTypeValue = "Heltid", languageKey = "sv-SE", languageCode = "en-US", currentPortalId = 0 });
            var category = SiteData.Save("JobCategoryService", new { jobCategoryId = 0, category = "Teknik", languageKey = "sv-SE", languageCode = "en-US", currentPortalId = 0 });
            var area = SiteData.Save("AreaCodeService", new { areaCodeId = 0, areaCodeValue = "Stockholm", languageKey = "sv-SE", languageCode = "en-US", currentPortalId = 0 });
            var swedishPosition = Site.Unique("Svetsare");
            // The Swedish listing takes the Swedish type, category and area, so its position is
            // stored in sv-SE only.
            var swedish = _data.CreateListing(swedishPosition, "x", areaCodeId: area, jobTypeId: type, jobCategoryId: category, language: "sv-SE");
            var englishPosition = Site.Unique("Welder");
            var english = _data.CreateListing(englishPosition, "x");

            // Each language's edit list holds only the listings with a position in that language,
            // checked both ways below.
            var swedishIds = SiteData.ListingsToEdit("sv-SE").Select(l => (int)l["Id"]).ToList();
            var englishIds = SiteData.ListingsToEdit("en-US").Select(l => (int)l["Id"]).ToList();

            Assert.Contains(swedish, swedishIds);
            Assert.DoesNotContain(english, swedishIds);
            Assert.Contains(english, englishIds);
            Assert.DoesNotContain(swedish, englishIds);

            // The list at start is the selected language's; each row has the position and edit icon of its language.
            var list = HttpUtility.HtmlDecode(Site.Get("/Default.aspx?tabid=51&mid=61&ctl=ListListings"));
            // Without a language in the URL, the list page opens with en-US selected.
            Assert.Contains("<option selected=\"selected\" value=\"en-US\">", list);
            // Each row's position links to the listing page by its lid.
            Assert.Contains("lid=" + english + "'>" + englishPosition + "</a>", list);
            // The edit link carries the row's language, so the edit screen opens in that language.
            Assert.Contains("&Id=" + english + "&mid=61&LanguageCode=en-US'", list);
            Assert.DoesNotContain("listingRow_" + swedish + "\"", list);
            // The Swedish row is read from the service data instead, whose PositionLink and
            // EditButton fields hold ready-made HTML.
            var row = SiteData.ListingsToEdit("sv-SE").Single(l => (int)l["Id"] == swedish);
            Assert.Contains("'>" + swedishPosition + "</a>", (string)row["PositionLink"]);
            // Takes the URL out of the single-quoted href of the edit button.
            var editUrl = Regex.Match((string)row["EditButton"], "href='([^']*)'").Groups[1].Value;
            Assert.Contains("&Id=" + swedish + "&mid=61&LanguageCode=sv-SE", editUrl);
            var page = HttpUtility.HtmlDecode(Site.Get(editUrl));
            Assert.Equal(swedishPosition, Field(page, "txtListingPosition"));
            // For each dropdown, reads the selected option that directly follows the select tag,
            // and expects type, category and area in that order.
            Assert.Equal(new[] { type, category, area }, new[] { "ddlJobType", "ddlJobCategory", "ddlAreaCode" }
                .Select(name => int.Parse(Regex.Match(page, "name=\"ctr61\\$" + name + "\"[^>]*>\\s*<option selected=\"selected\" value=\"(\\d+)\"").Groups[1].Value)));

            var renamed = Site.Unique("Smed");
            // Saving the Swedish listing under a new position keeps its id and language.
            Assert.Equal(swedish, _data.CreateListing(renamed, "x", areaCodeId: area, jobTypeId: type, jobCategoryId: category, id: swedish, language: "sv-SE"));
            Assert.Contains("'>" + renamed + "</a>", (string)SiteData.ListingsToEdit("sv-SE").Single(l => (int)l["Id"] == swedish)["PositionLink"]);
            // After the rename the listing is still missing from the en-US list.
            Assert.DoesNotContain(swedish, SiteData.ListingsToEdit("en-US").Select(l => (int)l["Id"]));

            // An inactive listing stays in the list after its area code is deleted.
            var gone = SiteData.Save("AreaCodeService", new { areaCodeId = 0, areaCodeValue = Site.Unique("Bergen"), languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 });
            // The listing is inactive, which allows its area code to be deleted (deletes are
            // refused while an active listing uses an area code).
            var orphan = _data.CreateListing(Site.Unique("Painter"), "x", active: false, areaCodeId: gone);
            Assert.True(Site.Call("AreaCodeService", "Delete", new { areaCodeId = gone }));
            // Even without an area code, the listing still shows in the edit list.
            Assert.Contains(orphan, SiteData.ListingsToEdit("en-US").Select(l => (int)l["Id"]));
        }

        [Fact]
        public void CopyIsInactiveAndCarriesPositionInfoAndContent()
        {
            var position = Site.Unique("Welder");
            var id = _data.CreateListing(position, "Weld hulls");

            // The copy is made for the en-US "Jobs" page of module 61 on portal 0.
            var copy = Site.Call("JobListingService", "CopyListing", new { jobListingId = id, language = "en-US", tabName = "Jobs", moduleId = 61, currentPortalId = 0 });

            // A copy always starts inactive and gets a new id.
            Assert.False(copy["IsActive"]);
            Assert.NotEqual(id, copy["Id"]);
            var page = EditPage(copy["Id"]);
            Assert.Equal(position, Field(page, "txtListingPosition"));
            Assert.Contains("Short info of " + position + "</textarea>", page);
            Assert.Contains("Weld hulls</textarea>", page);
        }

        [Fact]
        public void AttachedFilesAreListedAndDownloadAndDeletesRemoveThemWithTheListing()
        {
            var id = _data.CreateListing(Site.Unique("Welder"), "x");
            // Uploads a text file, attaches it to the listing under the given name, and returns
            // the stored file name with ".txt", because the upload answers the name without an
            // extension.
            Func<string, string> attach = name =>
            {
                var upload = Site.Upload(name + ".txt", "text of " + name);
                Site.Call("ListingFileService", "Save", new { jobListingId = id, fileId = upload["FileId"], fileName = name, languageCode = "en-US", currentPortalId = 0 });
                return upload["FileName"] + ".txt";
            };
            // Spaces are removed so the unique name can serve as a file name.
            var spec = attach(Site.Unique("Spec").Replace(" ", ""));
            var plan = attach(Site.Unique("Plan").Replace(" ", ""));
            var page = EditPage(id);
            Assert.Contains("/Portals/0/hflJobListing/" + spec, page);
            Assert.Contains("text of", Site.Get("/Portals/0/hflJobListing/" + spec));
            // Takes the first delete button on the page; which of the two files that is isn't
            // fixed.
            var fileId = int.Parse(Regex.Match(page, "listingFileDelete_(\\d+)").Groups[1].Value);

            Site.Call("ListingFileService", "Delete", new { listingFileId = fileId });

            Assert.DoesNotContain("listingFileDelete_" + fileId, EditPage(id));
            // Exactly one of the two files is left on disk, whichever one was deleted.
            Assert.Equal(1, new[] { spec, plan }.Count(f => File.Exists(Site.FilePath(f))));
            Site.Call("JobListingService", "Delete", new { listingId = id });
            // Deleting the listing also removes the files still attached to it.
            Assert.False(File.Exists(Site.FilePath(spec)) || File.Exists(Site.FilePath(plan)));
            Assert.DoesNotContain(id, SiteData.ListingsToEdit("en-US").Select(l => (int)l["Id"]));
        }

        [Fact]
        public void CandidatesOfAListingOrAllAreListedWithTheirFilesAndDeletedWithThem()
        {
            var first = _data.CreateListing(Site.Unique("Welder"), "x");
            var second = _data.CreateListing(Site.Unique("Rigger"), "x");
            // Apply returns the stored name of the applicant's file.
            var file = SiteData.Apply(first, Site.Unique("Ola"));
            SiteData.Apply(second, Site.Unique("Kari"));
            // Lists the listing id of each candidate; a listing id of 0 asks for the candidates of
            // all listings.
            Func<int, List<int>> listingsOf = listing => ((IEnumerable<object>)Site.Call("CandidateService", "GetByJobListing", new { jobListingId = listing, currentPortalId = 0 }))
                .Select(c => (int)((Dictionary<string, object>)c)["JobListingId"]).ToList();

            // Only the candidate who applied to the first listing is returned for it.
            Assert.Equal(new[] { first }, listingsOf(first));
            Assert.Contains(first, listingsOf(0));
            Assert.Contains(second, listingsOf(0));
            var candidate = (int)((Dictionary<string, object>)((IEnumerable<object>)Site.Call("CandidateService", "GetByJobListing", new { jobListingId = first, currentPortalId = 0 })).Single())["Id"];
            // GetFiles answers HTML links to the candidate's stored files.
            Assert.Contains("href='/Portals/0/hflJobListing/" + file + "'", (string)Site.Call("CandidateService", "GetFiles", new { candidateId = candidate, currentPortalId = 0 }));
            Assert.Equal("I&#39;d like it", Site.Call("CandidateService", "GetMessage", new { candidateId = candidate }));

            // What an applicant typed is shown as text.
            var upload = Site.Upload("cv&letter.txt", "cv");
            // files is a list of upload ids, each followed by '|'; the message has markup, '&',
            // '>' and a newline.
            Assert.True(Site.Call("EmailService", "SendListingMessage", new { listingId = second, name = "Per", emailAddress = "per&kari@example.com", phone = "1", message = "Pay > 5 & <b>now</b>\nThanks", languageCode = "en-US", files = upload["FileId"] + "|", currentPortalId = 0 }));
            var per = (int)((IEnumerable<object>)Site.Call("CandidateService", "GetByJobListing", new { jobListingId = second, currentPortalId = 0 })).Cast<Dictionary<string, object>>().Single(c => (string)c["FullName"] == "Per")["Id"];
            // The message is encoded as text and its newline becomes <br>.
            Assert.Equal("Pay &gt; 5 &amp; &lt;b&gt;now&lt;/b&gt;<br>Thanks", Site.Call("CandidateService", "GetMessage", new { candidateId = per }));
            // The file name is encoded too; the stored name is the uploaded name followed by an
            // underscore and more.
            Assert.Contains("'>cv&amp;letter_", (string)Site.Call("CandidateService", "GetFiles", new { candidateId = per, currentPortalId = 0 }));
            // The candidate list encodes the address in the mailto link and in the link text.
            Assert.Contains("\"mailto:per&amp;kari@example.com\">per&amp;kari@example.com</a>", Site.Get("/Default.aspx?tabid=51&mid=61&ctl=CandidateList"));

            Assert.True(Site.Call("CandidateService", "Delete", new { candidateId = candidate }));

            Assert.Empty(listingsOf(first));
            // Deleting the candidate removes them from the listing and deletes their file from
            // disk.
            Assert.False(File.Exists(Site.FilePath(file)));
        }

        [Fact]
        public void ExcelExportStopsAtTheSpreadsheetLicence()
        {
            // Asks for the export of the candidates of all listings (ddlJobListing 0).
            var response = Site.PostBack("/Default.aspx?tabid=51&mid=61&ctl=CandidateList", "btnExportCandidate", new Dictionary<string, string> { { "ddlJobListing", "0" } });

            // Without a valid spreadsheet licence the export fails with a server error instead of
            // sending a workbook.
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.NotEqual("application/vnd.ms-excel", response.Content.Headers.ContentType.MediaType);
            Assert.Contains("licence key is invalid", Site.Text(response));
        }
    }
}
