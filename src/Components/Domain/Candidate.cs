/*
 * Maps a row of AlteLor_JL_Candidate, an applicant with contact details tied to a job listing and
 * a portal, plus computed HTML and lookup properties excluded from the table.
 */
using System;
using System.Globalization;
using System.Web;
using DotNetNuke.ComponentModel.DataAnnotations;
using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [TableName("AlteLor_JL_Candidate")]
    [PrimaryKey("Id")]
    public class Candidate : DomainObject
    {
        #region Properties

        [IgnoreColumn]
        public string DeleteButton
        {
            // Built anew on each read; the element id candidateDelete_ followed by Id identifies
            // the row.
            get { return "<img id='candidateDelete_" + Id.ToString(CultureInfo.InvariantCulture) + "' src='/DesktopModules/RalbeVik/Images/Icons/delete.png' title='Delete' alt='Delete' />"; }
        }

        public int PortalId { get; set; }
        public int JobListingId { get; set; }
        public String FullName { get; set; }
        public String Email { get; set; }
        public String Phone { get; set; }
        public String Message { get; set; }
        [IgnoreColumn]
        public string JobNumber
        {
            get {
                // Queries the listing on every read and returns an empty string when no listing
                // has that id.
                var jobListing = GenericController<JobListing>.GetById(JobListingId);

                if (jobListing == null)
                    return "";
                else return jobListing.JobListingNumber;
            }
            
        }
        [IgnoreColumn]
        public string EmailWithLink
        {
            // The address is HTML-encoded for both the link target and its text.
            get { return "<a href=\"mailto:"+HttpUtility.HtmlEncode(Email)+"\">"+HttpUtility.HtmlEncode(Email)+"</a>"; }
        }
        #endregion
    }
}
