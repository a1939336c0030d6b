/*
 * Checks through HTTP requests what visitors see: the Jobs page and its filter, the licence
 * screen, a listing page with its files, uploads, applying, tell-a-friend mail and the PDF print.
 * Listings are created through the shared SiteData with unique names. Each result is then read
 * from the page, the service answer, the stored file or the mails the site sent. Tests that change
 * settings restore SiteData.Settings in a finally block, because the other tests depend on those
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace AlteLor.Modules.RalbeVik.Tests
{
    /// <summary>The Jobs page, the licence screen and the listing page, over HTTP (jobs 1 to 5, 20, 21).</summary>
    [Collection("Site")]
    public class ListingTests
    {
        private readonly SiteData _data;

        public ListingTests(SiteData data)
        {
            _data = data;
        }

        [Fact]
        public void JobsPageShowsFilterLicenceWarningAndActionsThatOpenTheUnlicensedLicenceScreen()
        {
            // Tab 51 is the Jobs page that holds module 61.
            var page = Site.Get("/Default.aspx?tabid=51");

            // The filter lists the area and job type set up for the tests.
            Assert.Contains("Oslo", page);
            Assert.Contains("Full time", page);
            Assert.Contains("This domain has no licence", page);
            // The licence link is written with &amp; between the query parameters.
            Assert.Contains("href='/Default.aspx?tabid=51&amp;ctl=License&amp;mid=61'", page);
            var license = Site.Get("/Default.aspx?tabid=51&ctl=License&mid=61");
            Assert.Contains("Not licensed", license);
            Assert.Contains("This domain has no licence", license);
        }

        [Fact]
        public void GetListingsGivesActiveUnexpiredListingsNarrowedByEachFilter()
        {
            // A new area of its own lets a filter on it pick out just the listings created here.
            var otherArea = SiteData.Save("AreaCodeService", new { areaCodeId = 0, areaCodeValue = Site.Unique("Bergen"), languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 });
            var open = _data.CreateListing(Site.Unique("Welder"), "Weld", areaCodeId: otherArea);
            var inactive = _data.CreateListing(Site.Unique("Painter"), "Paint", active: false, areaCodeId: otherArea);
            // An expiration of yesterday puts the listing in the past.
            var expired = _data.CreateListing(Site.Unique("Rigger"), "Rig", expiration: DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), areaCodeId: otherArea);
            var elsewhere = _data.CreateListing(Site.Unique("Cook"), "Cook");
            // Each filter is a comma-terminated list of ids; an empty string doesn't narrow the
            // result.
            Func<string, string, string, List<int>> ids = (area, category, type) =>
                ((IEnumerable<object>)Site.Call("JobListingService", "GetListings", new { areaCode = area, jobCategory = category, jobType = type, language = "en-US", currentPortalId = 0 }))
                .Select(l => (int)((Dictionary<string, object>)l)["Id"]).ToList();

            var all = ids("", "", "");
            Assert.Contains(open, all);
            Assert.Contains(elsewhere, all);
            Assert.DoesNotContain(inactive, all);
            Assert.DoesNotContain(expired, all);
            // Of the listings in the new area, only the active, unexpired one is returned.
            Assert.Equal(new[] { open }, ids(otherArea + ",", "", ""));
            // Adding 1000 gives an id that no category uses. The filters combine, so the result is
            // empty even though the area matches.
            Assert.Empty(ids(otherArea + ",", (_data.JobCategoryId + 1000) + ",", ""));
            // Category and type together still keep the listing, which has both.
            Assert.Contains(open, ids("", _data.JobCategoryId + ",", _data.JobTypeId + ","));
            Assert.Empty(ids("", "", (_data.JobTypeId + 1000) + ","));
        }

        [Fact]
        public void JobPageShowsTheListingWithItsContentAndADownloadableFile()
        {
            var position = Site.Unique("Welder");
            var id = _data.CreateListing(position, "You weld <b>steel</b> hulls.");
            var upload = Site.Upload("sheet.txt", "job sheet text");
            Site.Call("ListingFileService", "Save", new { jobListingId = id, fileId = upload["FileId"], fileName = "Job sheet", languageCode = "en-US", currentPortalId = 0 });

            // Tab 52 shows one listing, chosen by lid.
            var page = Site.Get("/Default.aspx?tabid=52&lid=" + id);

            Assert.Contains(position, page);
            Assert.Contains("No " + position, page);
            Assert.Contains("Your tasks", page);
            // The content is written as HTML, not encoded, so its tags reach the page unchanged.
            Assert.Contains("You weld <b>steel</b> hulls.", page);
            var link = "/Portals/0/hflJobListing/" + upload["FileName"] + ".txt";
            Assert.Contains("href='" + link + "'", page);
            Assert.Equal("job sheet text", Site.Get(link));
            // Without a lid, the listing page shows an error.
            Assert.Contains("dnnFormError", Site.Get("/Default.aspx?tabid=52"));
        }

        [Fact]
        public void UploadHandlerStoresThePostedFileAndAnswersItsIdAndName()
        {
            var upload = Site.Upload("cv.txt", "my cv");

            // The upload handler answers a positive file id and a stored name that starts with the
            // uploaded name plus an underscore. The stored name has no extension, so ".txt" is
            // added to reach the file on disk.
            Assert.True((int)upload["FileId"] > 0);
            Assert.StartsWith("cv_", (string)upload["FileName"]);
            Assert.Equal("my cv", File.ReadAllText(Site.FilePath(upload["FileName"] + ".txt")));
        }

        [Fact]
        public void ApplyingMailsTheFileAndSavesTheCandidateOrDeletesTheFilePerSetting()
        {
            var id = _data.CreateListing(Site.Unique("Welder"), "Weld");
            var saved = Apply(id, Site.Unique("Ola"));
            var candidates = (IEnumerable<object>)Site.Call("CandidateService", "GetByJobListing", new { jobListingId = id, currentPortalId = 0 });
            var candidate = (Dictionary<string, object>)candidates.Single();
            Assert.Equal(saved.Item1, candidate["FullName"]);
            Assert.Contains(saved.Item2, (string)Site.Call("CandidateService", "GetFiles", new { candidateId = candidate["Id"], currentPortalId = 0 }));
            Assert.True(File.Exists(Site.FilePath(saved.Item2)));

            // Removing the checkbox from the posted form saves it unchecked, so candidates are no
            // longer stored.
            var settings = new Dictionary<string, string>(SiteData.Settings);
            settings.Remove("chkSaveCandidatesToDatabase");
            SiteData.SaveSettings(settings);
            try
            {
                // With storing off, the applicant's file is deleted after the mail, and the
                // listing still has just the one earlier candidate.
                var deleted = Apply(id, Site.Unique("Kari"));
                Assert.False(File.Exists(Site.FilePath(deleted.Item2)));
                Assert.Single((IEnumerable<object>)Site.Call("CandidateService", "GetByJobListing", new { jobListingId = id, currentPortalId = 0 }));
            }
            finally
            {
                // Restores the default settings even when an assertion fails, because other tests
                // expect candidates to be saved.
                SiteData.SaveSettings(SiteData.Settings);
            }
        }

        /// <summary>
        /// Applies to a listing and checks the mail that goes out: recipient, message, attached
        /// file name and letter text. Returns the name and the stored file name.
        /// </summary>
        private static Tuple<string, string> Apply(int listingId, string name)
        {
            var fileName = SiteData.Apply(listingId, name);
            // The name is unique, so exactly one sent mail contains it.
            var mail = Site.Mails().Single(m => m.Contains(name));
            Assert.Contains("To: jobs@ralbevik.example", mail);
            Assert.Contains("I'd like it", mail);
            Assert.Contains("filename=" + fileName, mail);
            Assert.Contains("letter of " + name, mail);
            return Tuple.Create(name, fileName);
        }

        [Fact]
        public void TellAFriendMailsTheFriend()
        {
            var name = Site.Unique("Ola");

            // Backticks in the message reach the mail as apostrophes.
            Assert.True(Site.Call("EmailService", "SendMessageToFriend", new { name, emailAddress = "friend@example.com", message = "Look at `this`", languageCode = "en-US" }));

            var mail = Site.Mails().Single(m => m.Contains(name));
            Assert.Contains("To: friend@example.com", mail);
            Assert.Contains("Look at 'this'", mail);
            // An address without '@' is refused with false.
            Assert.False(Site.Call("EmailService", "SendMessageToFriend", new { name, emailAddress = "friend at example.com", message = "Look", languageCode = "en-US" }));
        }

        [Fact]
        public void PrintLinkAnswersTheListingAsPdf()
        {
            var position = Site.Unique("Welder");
            var id = _data.CreateListing(position, "<p>You weld <b>steel</b> &amp; iron.</p>");

            // The print link belongs to module 62, so its postback names use the "ctr62$" prefix.
            var response = Site.PostBack("/Default.aspx?tabid=52&lid=" + id, "lbPrintListing", new Dictionary<string, string>(), "ctr62$");

            Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
            var text = Site.PdfText(response.Content.ReadAsByteArrayAsync().Result);
            Assert.Contains("AlteLor Jobs", text);
            Assert.Contains(position, text);
            Assert.Contains("No " + position, text);
            // In the PDF, the listing content has its tags removed and &amp; decoded.
            Assert.Contains("You weld steel & iron.", text);
        }
    }
}
