using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik.Components.Utilities
{
    public class Licensing
    {
        /// <summary>
        /// True only when a licence record exists for the domain.
        /// </summary>
        public static bool IsLicensed(string domain)
        {
            return AlteLorLicenseController.Exists(domain);
        }
    }
}
