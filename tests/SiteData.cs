/*
 * Builds the site's base data once for every test in the "Site" collection. The constructor saves
 * the settings screen by postback, then a language, a listing category, a job type, a job category
 * and an area code through their Save services, keeping the returned ids. CreateListing posts the
 * edit screen and finds the new listing again by its listing number through GetListingsToEdit.
 * Apply uploads a file and then sends the application mail that refers to it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace AlteLor.Modules.RalbeVik.Tests
{
    /// <summary>
    /// xUnit gives every test class marked [Collection("Site")] the same SiteData instance, built
    /// before the collection's first test.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteData>
    {
    }

    /// <summary>The site's base data, made as an editor makes it: the settings screen, then the listing settings' services.</summary>
    public class SiteData
    {
        /// <summary>
        /// Keys lack the module prefix; "on" marks a checked box. Tests can post a changed copy
        /// through SaveSettings.
        /// </summary>
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>
        {
            { "ddlLanguage", "en-US" }, { "ddlTabsForJobListingView", "52" }, { "txtCompanyName", "AlteLor Jobs" },
            { "txtAddress", "Harbour Road 1" }, { "txtPhone", "555-0100" }, { "txtSendEmailTo", "jobs@ralbevik.example" },
            { "txtDateFormat", "yyyy-MM-dd" }, { "chkActivateAreaCodeSearch", "on" }, { "chkActivateJobCategorySearch", "on" },
            { "chkActivateJobTypeSearch", "on" }, { "chkShowSocialMedia", "on" }, { "chkAllowToPrintListing", "on" },
            { "chkAllowToRecommend", "on" }, { "chkAllowToUploadFile", "on" }, { "chkSaveCandidatesToDatabase", "on" }
        };

        public SiteData()
        {
            SaveSettings(Settings);
            // Every item is sent with id 0 so that a new one is saved.
            Site.Call("LanguageService", "Save", new { languageId = 0, languageName = "English", languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 });
            CategoryId = Save("ListingCategoryService", new { listingCategoryId = 0, category = "Your tasks", languageKey = "en-US", sortOrderId = "1", languageCode = "en-US", currentPortalId = 0 });
            JobTypeId = Save("JobTypeService", new { jobTypeId = 0, jobTypeValue = "Full time", languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 });
            JobCategoryId = Save("JobCategoryService", new { jobCategoryId = 0, category = "Engineering", languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 });
            AreaCodeId = Save("AreaCodeService", new { areaCodeId = 0, areaCodeValue = "Oslo", languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 });
        }

        public int CategoryId { get; private set; }
        public int JobTypeId { get; private set; }
        public int JobCategoryId { get; private set; }
        public int AreaCodeId { get; private set; }

        public static int Save(string service, object item)
        {
            // Takes "Id" from the answer's d and casts it to int; the cast throws if the answer
            // has no such int.
            return (int)Site.Call(service, "Save", item)["Id"];
        }

        /// <summary>The base settings screen's save, by postback; a field left out is an unchecked box.</summary>
        public static string SaveSettings(Dictionary<string, string> fields)
        {
            // Returns the answering page's HTML so tests can inspect what the settings screen
            // showed.
            return Site.Text(Site.PostBack("/Default.aspx?tabid=51&mid=61&ctl=Settings", "btnSubmit", fields));
        }

        /// <summary>Saves a listing in the edit screen by postback (id 0: a new one) in the language, as its edit icon opens it; gives its id.</summary>
        public int CreateListing(string position, string content, bool active = true, string expiration = "", bool rotator = false, int areaCodeId = 0, int jobTypeId = 0, int jobCategoryId = 0, int id = 0, string language = "en-US")
        {
            // The number is used again afterwards to find the listing, so each position must be
            // unique within a language or Single throws; Site.Unique helps with that.
            var number = "No " + position;
            var fields = new Dictionary<string, string>
            {
                { "txtListingPosition", position }, { "txtShortInfo", "Short info of " + position }, { "txtJobListingNumber", number },
                { "ddlJobType", (jobTypeId > 0 ? jobTypeId : JobTypeId).ToString() }, { "ddlJobCategory", (jobCategoryId > 0 ? jobCategoryId : JobCategoryId).ToString() },
                { "ddlAreaCode", (areaCodeId > 0 ? areaCodeId : AreaCodeId).ToString() }, { "txtExpirationDate", expiration }, { "txtPublished", "" },
                { "txtComment$txtEditor", "Comment of " + position }, { "teListingCategory" + CategoryId + "$txtEditor", content }
            };
            // Boxes are added only when set, because a box left out of the post counts as
            // unchecked.
            if (active)
            {
                fields["chkActive"] = "on";
            }
            if (rotator)
            {
                fields["chkUseInRotator"] = "on";
            }
            // With id 0 the edit screen saves a new listing in the given language.
            Site.PostBack("/Default.aspx?tabid=51&mid=61&ctl=EditListing&Id=" + id + "&LanguageCode=" + language, "btnSave", fields);
            return ListingsToEdit(language).Single(l => (string)l["JobListingNumber"] == number)["Id"];
        }

        /// <summary>Applies to a listing with one uploaded file, as the listing page's script does; gives the file's name.</summary>
        public static string Apply(int listingId, string name)
        {
            // Spaces are removed for the upload name, so "Job Seeker" uploads "JobSeeker.txt"
            // containing "letter of Job Seeker".
            var upload = Site.Upload(name.Replace(" ", "") + ".txt", "letter of " + name);
            // The file's id is sent followed by "|", and the assertion needs the service to answer
            // true.
            Assert.True(Site.Call("EmailService", "SendListingMessage", new { listingId, name, emailAddress = "ola@example.com", phone = "123", message = "I`d like it", languageCode = "en-US", files = upload["FileId"] + "|", currentPortalId = 0 }));
            // Returns the handler's FileName with ".txt" added.
            return upload["FileName"] + ".txt";
        }

        public static List<dynamic> ListingsToEdit(string languageCode)
        {
            // Each entry is cast to dynamic so callers can index it by key, as CreateListing does
            // with "JobListingNumber" and "Id".
            return ((IEnumerable<object>)Site.Call("JobListingService", "GetListingsToEdit", new { moduleId = 61, tabName = "Jobs", languageCode, currentPortalId = 0 })).Cast<dynamic>().ToList();
        }
    }
}
