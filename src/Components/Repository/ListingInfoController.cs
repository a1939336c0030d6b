/*
 * Reads and removes the short-info rows of a job listing. There is one row per language, keyed by
 * JobListingId and LocalizationValue, and each method filters the full GetAll result in memory.
 */
using System.Collections.Generic;
using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;

using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class ListingInfoController: GenericController<ListingInfo> 
    {
        public static List<ListingInfo> GetByJobListing(int jobListingId)
        {
            return GetAll().Where(c => (c.JobListingId == jobListingId)).ToList(); 
        }

        /// <summary>
        /// The language code must match exactly. The result is null when the listing has no row in
        /// that language, and SingleOrDefault throws if there are two.
        /// </summary>
        public static ListingInfo GetByJobListing(int jobListingId, string languageCode)
        {
            return GetAll().SingleOrDefault(c => (c.JobListingId == jobListingId && c.LocalizationValue == languageCode)); 
        }

        /// <summary>
        /// Removes every info row of the listing, whatever its language, one Delete call per row.
        /// </summary>
        public static void DeleteByJobListing(int jobListingId)
        {
            IEnumerable<ListingInfo> records = GetAll().Where(c => (c.JobListingId == jobListingId));

            foreach (var r in records)
            {
                Delete(r);
            }
        }


    }
 }
