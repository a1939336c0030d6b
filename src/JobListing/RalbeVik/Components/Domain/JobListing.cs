/*
 * Maps a job listing row: its portal, opening and closing dates, listing number and whether it is
 * active. The table name comes from a shared constant.
 */
using System;
using DotNetNuke.ComponentModel.DataAnnotations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [PrimaryKey("Id")]
    [TableName(DatabaseObjectQualifier.TABLE_NAME_JOBLISTING)]
    public class JobListing : DomainObject
    {
        #region Properties

        public int PortalId { get; set; }
        public DateTime OpeningDate { get; set; }
        public DateTime CloseDate { get; set; }
        public String JobListingNumber { get; set; }
        public bool IsActive { get; set; }
        #endregion
    }
}
