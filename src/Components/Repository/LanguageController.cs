/*
 * Finds the language whose LocalizationValue equals the given value exactly, returning null when
 * none does.
 */
#region

using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class LanguageController : GenericController<Language>
    {
        public static Language GetByLocalizationValue(string localizationValue)
        {
            return GetAll().FirstOrDefault(c => c.LocalizationValue == localizationValue);
        }
    }
}
