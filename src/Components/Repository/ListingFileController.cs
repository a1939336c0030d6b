/*
 * Loads and removes the files attached to a job listing. It stamps the portal id on loaded
 * records, and deletes the stored file along with each record.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class ListingFileController : GenericController<ListingFile>
    {
        public static List<ListingFile> GetByJobListing(int jobListingId, int currentPortalId)
        {
            // The list is materialized first, so the portal id set below stays on the objects that
            // are returned.
            var listingFiles = GetAll().Where(c => (c.JobListingId == jobListingId)).ToList();
			foreach (var listingFile in listingFiles)
			{
				listingFile.CurrentPortalId = currentPortalId;
			}
        	return listingFiles;
        }

        public static void DeleteByJobListing(int jobListingId)
        {
            var listingFiles = GetAll().Where(c => (c.JobListingId == jobListingId));
            foreach (var listingFile in listingFiles)
            {
                // The stored file is removed, using the id that follows "FileID=", before its
                // record is deleted.
                FileHandling.DeleteFile(Convert.ToInt32(listingFile.FileUrl.Replace("FileID=", "")));
                Delete(listingFile);
            }
        }
    }
}
