/*
 * Calls the settings store, the listing filter, boolean and file-name parsing, the candidate table
 * and the language dropdown in process. The calls go straight through the controllers and helpers,
 * without HTTP. Rows are created with GenericController, which sets their Id. Portal ids such as
 * 7, 8 and 9 keep these rows apart from the site's own data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;
using Xunit;

namespace AlteLor.Modules.RalbeVik.Tests
{
    /// <summary>In-process tests of the rules the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void SetValueCreatesThenUpdatesOneSettingRow()
        {
            // The second SetValue for the same name and portal updates the row instead of adding
            // one.
            SettingController.SetValue("RuleTestSetting", "first", 7);
            SettingController.SetValue("RuleTestSetting", "second", 7);

            Assert.Equal("second", SettingController.GetValue("RuleTestSetting", 7));
            Assert.Single(SettingController.GetAll(), s => s.SettingName == "RuleTestSetting" && s.PortalId == 7);
            // Another portal, or a name never set, reads as "" and not null.
            Assert.Equal("", SettingController.GetValue("RuleTestSetting", 8));
            Assert.Equal("", SettingController.GetValue("NoSuchSetting", 7));
        }

        [Fact]
        public void FilterKeepsActiveUnexpiredListingsOfThePortalNarrowedByEachList()
        {
            const int portal = 9;
            // Creates a listing with the given fields and returns the Id that Create set on it.
            Func<int, int, int, bool, DateTime?, int, int> create = (area, category, type, active, expiration, portalId) =>
            {
                var listing = new JobListing { AreaCodeId = area, JobCategoryId = category, JobTypeId = type, IsActive = active, ExpirationDate = expiration, PortalId = portalId };
                GenericController<JobListing>.Create(listing);
                return listing.Id;
            };
            var open = create(1, 2, 3, true, null, portal);
            // An expiration date of today still counts as unexpired.
            var today = create(4, 5, 6, true, DateTime.Today, portal);
            create(1, 2, 3, false, null, portal);
            create(1, 2, 3, true, DateTime.Today.AddDays(-1), portal);
            // A listing on portal 10 is left out by the portal check.
            create(1, 2, 3, true, null, portal + 1);

            Func<int[], int[], int[], int[]> filter = (areas, categories, types) =>
                JobListingController.Filter(areas, categories, types, portal).Select(l => l.Id).OrderBy(i => i).ToArray();

            // Null lists don't narrow the result, so only the active, unexpired rows of portal 9
            // remain.
            Assert.Equal(new[] { open, today }, filter(null, null, null));
            Assert.Equal(new[] { today }, filter(new[] { 4 }, null, null));
            Assert.Equal(new[] { open }, filter(null, new[] { 2 }, null));
            // A listing matches if its id is anywhere in the list; 9 matches nothing and does no
            // harm.
            Assert.Equal(new[] { open }, filter(null, null, new[] { 3, 9 }));
            // The lists combine, so area 1 with category 5 matches neither listing.
            Assert.Empty(filter(new[] { 1 }, new[] { 5 }, null));
        }

        [Fact]
        public void GetBoolFromStringReadsBooleansAndTheLocalizedYes()
        {
            // Parsing ignores case and reads the localized "yes" as true; any other text is false.
            Assert.True(MiscLocalization.GetBoolFromString("True"));
            Assert.False(MiscLocalization.GetBoolFromString("false"));
            Assert.True(MiscLocalization.GetBoolFromString("yes"));
            Assert.False(MiscLocalization.GetBoolFromString("No"));
            Assert.False(MiscLocalization.GetBoolFromString("maybe"));
        }

        [Fact]
        public void FileNameHelpersSplitNameAndExtension()
        {
            // The extension is whatever follows the last dot; without a dot it is "", and an empty
            // name gives null.
            Assert.Equal("pdf", FileHandling.GetFileExtension("cv.final.pdf"));
            Assert.Equal("", FileHandling.GetFileExtension("README"));
            Assert.Null(FileHandling.GetFileExtension(""));
            // The name keeps everything before the last dot, and a null name gives null.
            Assert.Equal("cv.final", FileHandling.GetFileNameWithoutExtension("cv.final.pdf"));
            Assert.Equal("README", FileHandling.GetFileNameWithoutExtension("README"));
            Assert.Null(FileHandling.GetFileNameWithoutExtension(null));
        }

        [Fact]
        public void CandidateDataTableHasARowPerCandidateWithListingNumberAndJoinedFileNames()
        {
            var listing = new JobListing { JobListingNumber = "JL-42" };
            GenericController<JobListing>.Create(listing);
            var candidate = new Candidate { JobListingId = listing.Id, FullName = "Ola", Email = "ola@example.com", Phone = "1", Message = "Hi" };
            var other = new Candidate { FullName = "Kari", Email = "kari@example.com", Phone = "2", Message = "Hello" };
            GenericController<Candidate>.Create(candidate);
            GenericController<Candidate>.Create(other);
            foreach (var name in new[] { "cv.txt", "letter.txt" })
            {
                // AddFile returns the new file's id, which a candidate file references as
                // "FileID=" + id.
                var fileId = FileHandling.AddFile(name, new MemoryStream(Encoding.UTF8.GetBytes(name)), false, 0);
                GenericController<CandidateFile>.Create(new CandidateFile { CandidateId = candidate.Id, FileUrl = "FileID=" + fileId });
            }

            // Rows come in the order of the list given.
            var table = CandidateController.GetDataTable(new List<Candidate> { candidate, other });

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Ola", table.Rows[0]["FullName"]);
            Assert.Equal("JL-42", table.Rows[0]["ListingNumber"]);
            Assert.Equal("cv.txt, letter.txt", table.Rows[0]["FileNames"]);
            // A candidate without a listing, or without files, gets "" in those columns.
            Assert.Equal("", table.Rows[1]["ListingNumber"]);
            Assert.Equal("", table.Rows[1]["FileNames"]);
        }

        [Fact]
        public void SelectedLanguagesListAConfiguredCultureOnceThoughTwoCulturesShareItsName()
        {
            // sr-Cyrl-RS and sr-Latn-RS both give "Србија - српски" and sr-RS.
            GenericController<Language>.Create(new Language { LanguageName = "Srpski", LocalizationValue = "sr-RS" });
            var list = new System.Web.UI.WebControls.DropDownList();

            // Passing true adds "-" as the first item.
            ControlUtilities.FillSelectedLanguageInfo(list, true);

            // sr-RS appears only once, right after "-".
            Assert.Equal(new[] { "-", "sr-RS" }, list.Items.Cast<System.Web.UI.WebControls.ListItem>().Select(i => i.Value));
        }
    }
}
