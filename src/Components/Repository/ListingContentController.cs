/*
 * Reads and deletes the listing contents that belong to a job listing.
 */
#region

using System.Collections.Generic;
using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class ListingContentController : GenericController<ListingContent>
    {
        public static List<ListingContent> GetByJobListing(int jobListingId)
        {
            return GetAll().Where(c => (c.JobListingId == jobListingId)).ToList();
        }

        public static ListingContent GetByJobListing(int jobListingId, int listingCategoryId, string languageCode)
        {
            // The language must match exactly. SingleOrDefault throws if more than one content
            // fits, so each combination of listing, category and language must be unique.
            return
                GetAll().SingleOrDefault(c => (c.JobListingId == jobListingId) && (c.ListingCategoryId == listingCategoryId) && (c.LocalizationValue == languageCode));
        }

        public static void DeleteByJobListing(int jobListingId)
        {
            var listingContents = GetAll().Where(c => (c.JobListingId == jobListingId));

            foreach (var listingContent in listingContents)
            {
                // Contents are removed one record at a time.
                Delete(listingContent);
            }
        }
    }
}
