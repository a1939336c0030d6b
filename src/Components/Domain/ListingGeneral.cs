/*
 * Maps a row of the AlteLor_JL_ListingGeneral table, which holds one general text per portal and
 * language; the language's display name is looked up on each read.
 */
using System;
using DotNetNuke.ComponentModel.DataAnnotations;
using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [TableName("AlteLor_JL_ListingGeneral")]
    [PrimaryKey("Id")]
    public class ListingGeneral : DomainObject
    {
        [IgnoreColumn]
        public string Language
        {
            get { return LanguageController.GetByLocalizationValue(LocalizationValue).LanguageName; }
        }
        
        public int PortalId { get; set; }

        public String LocalizationValue { get; set; }

        public String GeneralValue { get; set; }

    }
}
