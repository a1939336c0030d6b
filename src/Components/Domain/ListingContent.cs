/*
 * Maps a row of the AlteLor_JL_ListingContent table, which holds one listing's text for a given
 * category and language, linked by JobListingId and ListingCategoryId.
 */
using System;
using DotNetNuke.ComponentModel.DataAnnotations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [TableName("AlteLor_JL_ListingContent")]
    [PrimaryKey("Id")]
    public class ListingContent : DomainObject
    {
        public int JobListingId { get; set; }

        public int ListingCategoryId { get; set; }

        public String LocalizationValue { get; set; }

        public String ContentValue { get; set; }
    }
}
