/*
 * Maps a row of AlteLor_JL_Licensing keyed by Id, adding a domain, a last check and a status, all
 * stored as strings.
 */
using System;
using DotNetNuke.ComponentModel.DataAnnotations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [PrimaryKey("Id")]
    [TableName("AlteLor_JL_Licensing")]
    public class AlteLorLicense : DomainObject
    {
        public String Domain { get; set; }
        public string LastCheck { get; set; }
        public string DomainStatus { get; set; }
    }
}
