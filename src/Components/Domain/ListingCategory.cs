/*
 * Maps a row of the AlteLor_JL_ListingCategory table, a category name per portal and language with
 * a sort position and an active flag. It adds an unmapped edit icon and the language's display
 * name.
 */
using System;
using System.Globalization;
using DotNetNuke.ComponentModel.DataAnnotations;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [TableName("AlteLor_JL_ListingCategory")]
    [PrimaryKey("Id")]
    public class ListingCategory : DomainObject
    {
        private bool _isEditButton;
        private string _editButton;

        [IgnoreColumn]
        public string EditButton
        {
            get
            {
                // Cached like the other edit icons; only the element prefix listingCategoryEdit_
                // differs.
                if (_isEditButton || !String.IsNullOrEmpty(_editButton)) return _editButton;

                _editButton =
                    "<img id='listingCategoryEdit_" + Id.ToString(CultureInfo.InvariantCulture) + "' src='/DesktopModules/RalbeVik/Images/Icons/edit.png' title='" +
                    Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) + "' alt='" +
                    Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) + "' />";

                return _editButton;
            }
            set
            {
                _isEditButton = true;
                _editButton = value;
            }
        }

        [IgnoreColumn]
        public string Language
        {
            get { 
                // Unlike the other Language properties, this one fills an empty LocalizationValue
                // from the DefaultLanguage setting of the portal in the current request. Reading
                // Language therefore changes the object and needs an active portal context.
                if (String.IsNullOrEmpty(LocalizationValue))
                {
                    Setting defaultLanguageSetting = SettingController.GetByName("DefaultLanguage",
                                                                                 DotNetNuke.Entities.Portals.
                                                                                     PortalSettings.Current.PortalId);
                    LocalizationValue = defaultLanguageSetting.SettingValue;
                }

                // The language name is looked up again on every read.
                return LanguageController.GetByLocalizationValue(LocalizationValue).LanguageName; 
            }
        }

        public int PortalId { get; set; }

        public String Category { get; set; }

        public String LocalizationValue { get; set; }

        public int SortOrderId { get; set; }

        public bool IsActive { get; set; }
    }
}
