/*
 * Queries job listings for a portal. Single and bulk lookups stamp the calling module's id onto
 * listings, and another lookup keeps only listings that have a position in a given language. A
 * search keeps active, unexpired listings and narrows them by optional sets of area code, category
 * and type ids.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Portals;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class JobListingController : GenericController<JobListing>
    {
        /// <summary>
        /// Hides the generic GetById so the returned listing carries the id of the module it is
        /// shown in.
        /// </summary>
        public static JobListing GetById(int id, int moduleId)
        {
            var jobListing = GenericController<JobListing>.GetById(id);
            jobListing.CurrentModuleId = moduleId;
            return jobListing;
        }

        public static List<JobListing> GetAll(int moduleId, int currentPortalId)
        {
            var jobListings = GetAll().Where(c => c.PortalId == currentPortalId);
            foreach (var jobListing in jobListings)
            {
                jobListing.CurrentModuleId = moduleId;
            }
            return jobListings.ToList();
        }

        public static List<JobListing> GetAll(string languageCode, int currentPortalId)
        {
            var jobListings = GetAll().Where(c => c.PortalId == currentPortalId);
            // Pairs each listing with its position for the language, and keeps only the listings
            // for which ListingPositionController found one.
            return jobListings.Select(
                jobListing => new
                {
                    jobListing,
                    listingPosition = ListingPositionController.GetByJobListing(jobListing.Id, languageCode)
                }).Where(c => c.listingPosition != null).Select(c => c.jobListing).ToList();
        }

        public static List<JobListing> Filter(IEnumerable<int> areaCodes, IEnumerable<int> jobCategories, IEnumerable<int> jobTypes, int currentPortalId)
        {
            // A listing with no expiration date never expires. One whose expiration date is today
            // still matches, because today is compared with less-than-or-equal.
            var jobListings =
                GetAll()
                    .Where(
                        c =>
                        (c.PortalId == currentPortalId) &&
                        (c.IsActive) &&
                        ((!c.ExpirationDate.HasValue) ||
                         ((c.ExpirationDate.HasValue) && (DateTime.Today <= c.ExpirationDate.GetValueOrDefault()))));

            // A null set skips its filter, while an empty set removes every listing. For example,
            // areaCodes {3, 5} keeps listings with AreaCodeId 3 or 5.
            if (areaCodes != null)
            {
                jobListings = jobListings.Where(c => areaCodes.Contains(c.AreaCodeId));
            }

            if (jobCategories != null)
            {
                jobListings = jobListings.Where(c => jobCategories.Contains(c.JobCategoryId));
            }

            if (jobTypes != null)
            {
                jobListings = jobListings.Where(c => jobTypes.Contains(c.JobTypeId));
            }

            return jobListings.ToList();
        }
    }
}
