/*
 * Maps a row of the AlteLor_JL_Setting table, a named string value per portal such as
 * DefaultLanguage or JobListingViewTab.
 */
using System;
using DotNetNuke.ComponentModel.DataAnnotations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [PrimaryKey("Id")]
    [TableName("AlteLor_JL_Setting")]
    public class Setting : DomainObject
    {
        public int PortalId { get; set; }

        public String SettingName { get; set; }

        public String SettingValue { get; set; }
    }
}
