/*
 * Maps a file attached to a candidate, stored as a FileID reference, and renders it as a download
 * link.
 */
using System;
using System.Web;
using DotNetNuke.ComponentModel.DataAnnotations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [PrimaryKey("Id")]
    [TableName("AlteLor_JL_CandidateFile")]
    public class CandidateFile : DomainObject
    {
        public int CandidateId { get; set; }
        public string FileUrl { get; set; }

        [IgnoreColumn]
        public string FileNameWithLink
        {
            get
            {
                // FileUrl is expected as FileID= followed by a number; for example, FileID=42
                // gives id 42. Any other text makes Convert.ToInt32 throw.
                var fileName = FileHandling.GetFileName(Convert.ToInt32(FileUrl.Replace("FileID=", "")));
                return "<a style='color: #333333!important;' href='/Portals/xxx/hflJobListing/" + HttpUtility.HtmlEncode(fileName) + "' target='_blank'>" + HttpUtility.HtmlEncode(fileName) + "</a>";
            }
        }
    }
}
