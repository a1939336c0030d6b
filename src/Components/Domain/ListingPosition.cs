/*
 * Maps a row of the AlteLor_JL_ListingPosition table, a listing's position title in one language,
 * read by JobListing's Position and ListingItem.
 */
using DotNetNuke.ComponentModel.DataAnnotations;

namespace AlteLor.Modules.RalbeVik.Components.Domain {
    [PrimaryKey("Id")]
    [TableName("AlteLor_JL_ListingPosition")]
    public class ListingPosition : DomainObject {
    
        public int JobListingId { get; set; }

        public string LocalizationValue { get; set; }

        public string Position { get; set; }
    }
}
