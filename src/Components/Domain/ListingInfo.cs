/*
 * Maps a row of the AlteLor_JL_ListingInfo table, a listing's info text in one language, read by
 * JobListing's Info and ListingItem.
 */
using DotNetNuke.ComponentModel.DataAnnotations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [TableName("AlteLor_JL_ListingInfo")]
    [PrimaryKey("Id")]
    public class ListingInfo : DomainObject
    {

        public int JobListingId { get; set; }

        public string LocalizationValue { get; set; }

        public string InfoValue { get; set; }
    }
}
