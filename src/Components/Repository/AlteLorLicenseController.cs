/*
 * Reports whether any license record has a Domain exactly equal to the given one, by filtering all
 * records and checking for a match.
 */
#region

using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class AlteLorLicenseController : GenericController<AlteLorLicense>
    {
		public static bool Exists(string domain)
		{
			var items = GetAll()
				.Where
				(
				    c => 
                        c.Domain == domain
				).ToList();
			return items.Any();
		}
    }
}
