/*
 * Serves job listings to the client page as script-callable web methods: it loads listings for the
 * edit grid or filtered display, copies a listing, and deletes a listing with its child rows.
 * Listings that are read or copied are adjusted before they are returned. They take the portal's
 * "DateFormat" setting, or an empty string when that setting is absent, and have their HTML
 * fragments (button titles, edit link path, item labels) rewritten by plain string replacement
 * with text localized for the requested language. A copy or delete touches the listing plus its
 * position, info and content rows, all linked by the listing id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;

namespace AlteLor.Modules.RalbeVik.Ajax
{
    /// <summary>
    /// Summary description for JobListingService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class JobListingService : System.Web.Services.WebService
    {
        /// <summary>
        /// Returns the grid rows for a module. An empty code or "-" loads every listing of the
        /// module and portal. Any other code keeps only the listings that have a ListingPosition
        /// row for that exact code, looked up by id within the module; ids with no listing there
        /// are dropped. The result has one entry per matching position, so a listing with two
        /// positions for the same code appears twice.
        /// </summary>
        [WebMethod]
        public List<JobListing> GetListingsToEdit(int moduleId, string tabName, string languageCode, int currentPortalId)
        {
            List<JobListing> jobListingsToEdit;
            //load jobListing based on languageCode
            if (!string.IsNullOrEmpty(languageCode) && languageCode != "-")
            {
                var listingPositions = GenericController<ListingPosition>.GetAll().Where(c => c.LocalizationValue == languageCode);
                jobListingsToEdit =
                    listingPositions.Select(
                        listingPosition => JobListingController.GetById(listingPosition.JobListingId, moduleId)).Where(
                            jobListing => jobListing != null).ToList();
                // Only the language branch stamps the requested code onto each listing; listings
                // loaded for all languages keep their stored LocalizationValue.
                jobListingsToEdit.ForEach(jobListing => jobListing.LocalizationValue = languageCode);
            }
            else
                //load all jobListing
                jobListingsToEdit =
                    JobListingController.GetAll(moduleId, currentPortalId).ToList();
            //update JSON data in Edit Grid
            var dateFormatSetting = SettingController.GetByName("DateFormat", currentPortalId);

            var currentDateFormat = string.Empty;
            if (dateFormatSetting != null)
                currentDateFormat = dateFormatSetting.SettingValue;

            foreach (var jobListing in jobListingsToEdit)
            {

                jobListing.DateFormat = currentDateFormat;
                //Translate Edit Value
                jobListing.Active = jobListing.Active == "Yes" ? jobListing.Active.Replace("Yes", Localization.GetString("Yes.Text", MiscLocalization.ResourceFile, languageCode)) : jobListing.Active.Replace("No", Localization.GetString("No.Text", MiscLocalization.ResourceFile, languageCode));
                // Only the exact attribute text title='Copy' is replaced; button markup written
                // any other way keeps its English title.
                jobListing.CopyButton = jobListing.CopyButton.Replace("title='Copy'", "title='" + Localization.GetString("Copy.Text", MiscLocalization.ResourceFile, languageCode) + "'");
                // Also retargets the edit link to the current tab; for tabName "Careers", every
                // "/Home/" in the button HTML becomes "/Careers/".
                jobListing.EditButton = jobListing.EditButton.Replace("title='Edit'", "title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile, languageCode) + "'").Replace("/Home/", "/" + tabName + "/");
            }
            return jobListingsToEdit;
        }

        /// <summary>
        /// Each filter is a comma list of ids, with a trailing comma allowed: "3,7," becomes 3 and
        /// 7, while null or "" passes null to Filter. The parsing is deferred and runs only when
        /// Filter enumerates the sequence, so a value like "3,,7" fails with a FormatException at
        /// that point.
        /// </summary>
        [WebMethod]
        public List<JobListing> GetListings(string areaCode, string jobCategory, string jobType, string language, int currentPortalId)
        {
            var area = string.IsNullOrEmpty(areaCode) ? null : areaCode.TrimEnd(',').Split(',')
                .Select(int.Parse);

            var category = string.IsNullOrEmpty(jobCategory) ? null : jobCategory.TrimEnd(',').Split(',')
                .Select(int.Parse);

            var type = string.IsNullOrEmpty(jobType) ? null : jobType.TrimEnd(',').Split(',')
                .Select(int.Parse);

            // Newest DatePosted comes first.
            var filteredListing = JobListingController.Filter(area, category, type, currentPortalId).OrderByDescending(c => c.DatePosted);

            var dateFormatSetting = SettingController.GetByName("DateFormat", currentPortalId);

            var currentDateFormat = string.Empty;
            if (dateFormatSetting != null)
                currentDateFormat = dateFormatSetting.SettingValue;

            //pass dateFormat to Object then translate "Featured" and "Published" item
            foreach (var jobListing in filteredListing)
            {
                jobListing.DateFormat = currentDateFormat;
                jobListing.CurrentPortalId = currentPortalId;
                // ListingItem is expected to hold the en-US label texts; each one is swapped for
                // its translation in the requested language, and labels already in another
                // language are left alone.
                jobListing.ListingItem =
                    jobListing.ListingItem.Replace(
                        Localization.GetString("Area.Text", MiscLocalization.ResourceFile, "en-US"),
                        Localization.GetString("Area.Text", MiscLocalization.ResourceFile, language))
                              .Replace(
                                  Localization.GetString("JobCategory.Text", MiscLocalization.ResourceFile, "en-US"),
                                  Localization.GetString("JobCategory.Text", MiscLocalization.ResourceFile, language))
                              .Replace(
                                  Localization.GetString("Published.Text", MiscLocalization.ResourceFile, "en-US"),
                                  Localization.GetString("Published.Text", MiscLocalization.ResourceFile, language));
            }

            return filteredListing.ToList();
        }

        /// <summary>
        /// Creates a new, inactive listing that copies the source's number, type, category, area
        /// and rotator flag, then clones its position, info and content rows under the new id.
        /// Attached ListingFile rows are not copied.
        /// </summary>
        [WebMethod]
        public JobListing CopyListing(int jobListingId, string language, string tabName, int moduleId, int currentPortalId)
        {
            var jobListing = GenericController<JobListing>.GetById(jobListingId);

            // Active carries the localized "No" text, matching the display value the edit grid
            // shows alongside IsActive false.
            var copiedListing = new JobListing
            {
                PortalId = currentPortalId,
                CurrentPortalId = currentPortalId,
                CurrentModuleId = moduleId,
                JobListingNumber = jobListing.JobListingNumber,
                JobTypeId = jobListing.JobTypeId,
                JobCategoryId = jobListing.JobCategoryId,
                AreaCodeId = jobListing.AreaCodeId,
                UseInRotator = jobListing.UseInRotator,
                Active = Localization.GetString("No.Text", MiscLocalization.ResourceFile, language),
                IsActive = false,
            };

            //Save copy listing
            GenericController<JobListing>.Create(copiedListing);
            ////copy listing position
            List<ListingPosition> listingPositions = ListingPositionController.GetByJobListing(jobListingId);
            // The copy must be created first, because each cloned child row takes copiedListing.Id
            // as read after that Create call; the same holds for the info and content loops below.
            foreach (var listingPosition in listingPositions)
            {
                var newPosition = new ListingPosition()
                {
                    JobListingId = copiedListing.Id,
                    LocalizationValue = listingPosition.LocalizationValue,
                    Position = listingPosition.Position
                };

                GenericController<ListingPosition>.Create(newPosition);
            }

            ////Save copy listing data
            List<ListingInfo> listingInfos = ListingInfoController.GetByJobListing(jobListingId);
            foreach (var listingInfo in listingInfos)
            {
                var newListingInfo = new ListingInfo()
                {
                    JobListingId = copiedListing.Id,
                    LocalizationValue = listingInfo.LocalizationValue,
                    InfoValue = listingInfo.InfoValue
                };

                GenericController<ListingInfo>.Create(newListingInfo);
            }

            ////Save copy listing category
            List<ListingContent> listingContents = ListingContentController.GetByJobListing(jobListingId);
            foreach (var listingContent in listingContents)
            {
                var newListingContent = new ListingContent()
                {
                    JobListingId = copiedListing.Id,
                    ListingCategoryId = listingContent.ListingCategoryId,
                    LocalizationValue = listingContent.LocalizationValue,
                    ContentValue = listingContent.ContentValue
                };

                GenericController<ListingContent>.Create(newListingContent);
            }

            //update listing
            copiedListing.CopyButton = copiedListing.CopyButton.Replace("title='Copy'", "title='" + Localization.GetString("Copy.Text", MiscLocalization.ResourceFile, language) + "'");
            copiedListing.EditButton = copiedListing.EditButton.Replace("title='Edit'", "title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile, language) + "'").Replace("/Home/", "/" + tabName + "/");
            // The returned copy gets the same localized button titles and tab-relative edit link
            // as rows from GetListingsToEdit, so the grid can insert it directly.
            return copiedListing;

        }

        [WebMethod]
        public void Delete(int listingId)
        {
            // The listing is loaded before its children are removed and is deleted last, after its
            // info, position, content and file rows, so no child row still points at it.
            var jobListing = GenericController<JobListing>.GetById(listingId);

            ////delete job listing Data
            ListingInfoController.DeleteByJobListing(listingId);

            //////delete job listing position
            ListingPositionController.DeleteByJobListing(listingId);

            //////delete all job listing category
            ListingContentController.DeleteByJobListing(listingId);

            //////delete file data
            ListingFileController.DeleteByJobListing(listingId);

            GenericController<JobListing>.Delete(jobListing);

        }
    }
}
