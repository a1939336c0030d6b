/*
 * Maps a row of AlteLor_JL_AreaCode: an area code text per portal and language code. IgnoreColumn
 * keeps two computed properties out of the table; they give grid markup and the language name.
 */
using System.Globalization;
using DotNetNuke.ComponentModel.DataAnnotations;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [TableName("AlteLor_JL_AreaCode")]
    [PrimaryKey("Id")]
    public class AreaCode : DomainObject
    {
        #region Properties

        private bool _isEditButton;
        private string _editButton;
        [IgnoreColumn]
        public string EditButton
        {
            get
            {
                // The edit icon markup is built on first read and cached. After any assignment the
                // flag stops rebuilding, so even an assigned empty value is returned as is.
                if (!_isEditButton && string.IsNullOrEmpty(_editButton))
                {
                    _editButton = "<img id='areaCodeEdit_" + Id.ToString(CultureInfo.InvariantCulture) + "' src='/DesktopModules/RalbeVik/Images/Icons/edit.png' title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) + "' alt='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) + "' />";
                }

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
            get
            {
                // Looked up on every read and dereferenced directly, so a matching language record
                // is expected.
                return LanguageController.GetByLocalizationValue(LocalizationValue).LanguageName;
            }
        }

        public int PortalId { get; set; }
        public string AreaCodeValue { get; set; }
        public string LocalizationValue { get; set; }

        #endregion
    }
}
