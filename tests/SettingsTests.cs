/*
 * Checks over HTTP the base settings screen, the rotator and its settings, and the services behind
 * the listing settings. It covers languages, job types, categories, areas, listing categories and
 * general info. Settings are posted as form fields named without their module prefix, and tests
 * that change them restore SiteData.Settings in finally. The delete services answer false while an
 * active listing or an item in the language still uses what is being deleted.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace AlteLor.Modules.RalbeVik.Tests
{
    /// <summary>Base settings, the rotator and its settings, the listing settings' services (jobs 6 to 14).</summary>
    [Collection("Site")]
    public class SettingsTests
    {
        private readonly SiteData _data;

        public SettingsTests(SiteData data)
        {
            _data = data;
        }

        [Fact]
        public void BaseSettingsSaveByPostbackAndReopenWithTheValuesWhileCancelSavesNothing()
        {
            var company = Site.Unique("Company");
            // Starts from a copy of the default settings with a unique company name, so the saved
            // value can be found on the page.
            var settings = new Dictionary<string, string>(SiteData.Settings) { ["txtCompanyName"] = company };
            // A checkbox left out of the post is saved unchecked.
            settings.Remove("chkShowSocialMedia");
            try
            {
                SiteData.SaveSettings(settings);
                // A Cancel postback with another name must not change what was saved.
                settings["txtCompanyName"] = "Not saved";
                Site.PostBack("/Default.aspx?tabid=51&mid=61&ctl=Settings", "btnCancel", settings);

                var page = Site.Get("/Default.aspx?tabid=51&mid=61&ctl=Settings");
                Assert.Contains("value=\"" + company + "\"", page);
                // Either attribute order counts as checked.
                Assert.Matches("checked=\"checked\"[^>]*name=\"ctr61\\$chkAllowToRecommend\"|name=\"ctr61\\$chkAllowToRecommend\"[^>]*checked=\"checked\"", page);
                Assert.DoesNotMatch("checked=\"checked\"[^>]*name=\"ctr61\\$chkShowSocialMedia\"|name=\"ctr61\\$chkShowSocialMedia\"[^>]*checked=\"checked\"", page);
                // The listing page, tab 52, stays selected.
                Assert.Matches("selected=\"selected\" value=\"52\"", page);
            }
            finally
            {
                SiteData.SaveSettings(SiteData.Settings);
            }
        }

        [Fact]
        public void RotatorNeedsItsSettingsThenShowsTheNewestSelectedListings()
        {
            // Before its settings are saved, the rotator on tab 53 shows an error.
            Assert.Contains("dnnFormError", Site.Get("/Default.aspx?tabid=53"));
            var oldest = Site.Unique("Oldest");
            var middle = Site.Unique("Middle");
            var newest = Site.Unique("Newest");
            var inactive = Site.Unique("Inactive");
            var unselected = Site.Unique("Unselected");
            // Listings are created oldest to newest; only those with rotator: true are selected.
            _data.CreateListing(oldest, "x", rotator: true);
            _data.CreateListing(middle, "x", rotator: true);
            _data.CreateListing(newest, "x", rotator: true);
            _data.CreateListing(inactive, "x", active: false, rotator: true);
            _data.CreateListing(unselected, "x");

            // With ddlRotatorItems set to "S" and two items, the rotator shows the two newest
            // selected listings.
            Site.PostBack("/Default.aspx?tabid=53&mid=63&ctl=RotatorSetting", "btnSubmit", new Dictionary<string, string>
            {
                { "ddlRotatorItems", "S" }, { "ddlTabsForJobListingView", "52" }, { "txtDelay", "1500" }, { "txtNumberOfItems", "2" }, { "txtLinkText", "See the job" }
            }, "ctr63$");

            var page = Site.Get("/Default.aspx?tabid=53");
            Assert.Contains(newest, page);
            Assert.Contains(middle, page);
            // The newest listing is shown first.
            Assert.True(page.IndexOf(newest) < page.IndexOf(middle));
            // The oldest is dropped by the count of 2; the inactive and unselected listings are
            // never shown.
            Assert.DoesNotContain(oldest, page);
            Assert.DoesNotContain(inactive, page);
            Assert.DoesNotContain(unselected, page);
            Assert.Contains("See the job</a>", page);
        }

        [Fact]
        public void LanguageCantBeDeletedWhileUsedAndItsDeleteRemovesItsGeneralInfo()
        {
            var language = SiteData.Save("LanguageService", new { languageId = 0, languageName = "Deutsch", languageKey = "de-DE", languageCode = "en-US", currentPortalId = 0 });
            var jobType = SiteData.Save("JobTypeService", new { jobTypeId = 0, jobTypeValue = "Vollzeit", languageKey = "de-DE", languageCode = "en-US", currentPortalId = 0 });
            // A new language has no general info yet, so "" comes back.
            Assert.Equal("", Site.Call("ListingGeneralService", "GetData", new { languageCode = "de-DE", currentPortalId = 0 }));

            // The language can't be deleted while its job type exists; it can once that is gone.
            Assert.False(Site.Call("LanguageService", "Delete", new { languageId = language, currentPortalId = 0 }));
            Assert.True(Site.Call("JobTypeService", "Delete", new { jobTypeId = jobType }));
            Assert.True(Site.Call("LanguageService", "Delete", new { languageId = language, currentPortalId = 0 }));

            // A raw request is sent so the status code can be read.
            var content = new System.Net.Http.StringContent("{\"languageCode\":\"de-DE\",\"currentPortalId\":0}", System.Text.Encoding.UTF8, "application/json");
            // Once the language is deleted, GetData for it fails with a server error.
            Assert.Equal(HttpStatusCode.InternalServerError, Site.Send("/DesktopModules/RalbeVik/Ajax/ListingGeneralService.asmx/GetData", content).StatusCode);
        }

        [Fact]
        public void TypeCategoryAndAreaCantBeDeletedWhileAnActiveListingUsesThem()
        {
            // Each array holds a job type, a category and an area, in that order.
            var used = NewItems();
            var free = NewItems();
            _data.CreateListing(Site.Unique("Used"), "x", areaCodeId: used[2], jobTypeId: used[0], jobCategoryId: used[1]);
            // Items used only by an inactive listing can be deleted; the listing is removed at the
            // end.
            var inactive = _data.CreateListing(Site.Unique("Inactive"), "x", active: false, areaCodeId: free[2], jobTypeId: free[0], jobCategoryId: free[1]);

            Assert.False(Site.Call("JobTypeService", "Delete", new { jobTypeId = used[0] }));
            Assert.False(Site.Call("JobCategoryService", "Delete", new { jobCategoryId = used[1] }));
            Assert.False(Site.Call("AreaCodeService", "Delete", new { areaCodeId = used[2] }));
            Assert.True(Site.Call("JobTypeService", "Delete", new { jobTypeId = free[0] }));
            Assert.True(Site.Call("JobCategoryService", "Delete", new { jobCategoryId = free[1] }));
            Assert.True(Site.Call("AreaCodeService", "Delete", new { areaCodeId = free[2] }));
            Site.Call("JobListingService", "Delete", new { listingId = inactive });
        }

        private static int[] NewItems()
        {
            return new[]
            {
                SiteData.Save("JobTypeService", new { jobTypeId = 0, jobTypeValue = Site.Unique("Type"), languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 }),
                SiteData.Save("JobCategoryService", new { jobCategoryId = 0, category = Site.Unique("Category"), languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 }),
                SiteData.Save("AreaCodeService", new { areaCodeId = 0, areaCodeValue = Site.Unique("Area"), languageKey = "en-US", languageCode = "en-US", currentPortalId = 0 })
            };
        }

        [Fact]
        public void DeletedListingCategoryLeavesTheListInactive()
        {
            var category = Site.Unique("Benefits");
            // The sort order is sent as a string.
            var id = SiteData.Save("ListingCategoryService", new { listingCategoryId = 0, category, languageKey = "en-US", sortOrderId = "5", languageCode = "en-US", currentPortalId = 0 });
            Assert.Contains(category, Site.Get("/Default.aspx?tabid=51&mid=61&ctl=ListingSettings"));

            Site.Call("ListingCategoryService", "Delete", new { listingCategoryId = id });

            // After the delete, the category no longer shows on the listing settings screen.
            Assert.DoesNotContain(category, Site.Get("/Default.aspx?tabid=51&mid=61&ctl=ListingSettings"));
        }

        [Fact]
        public void GeneralInfoSavedForALanguageComesBackAndShowsOnTheJobPage()
        {
            var info = Site.Unique("We are friendly");
            // Backticks are saved as apostrophes, as GetData shows.
            Site.Call("ListingGeneralService", "Save", new { languageCode = "en-US", content = "<p>" + info + " `folks`</p>", currentPortalId = 0 });

            Assert.Equal("<p>" + info + " 'folks'</p>", Site.Call("ListingGeneralService", "GetData", new { languageCode = "en-US", currentPortalId = 0 }));
            // Every listing page shows the general info of its language.
            Assert.Contains(info, Site.Get("/Default.aspx?tabid=52&lid=" + _data.CreateListing(Site.Unique("Cook"), "x")));
        }
    }
}
