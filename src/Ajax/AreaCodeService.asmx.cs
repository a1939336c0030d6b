/*
 * Exposes script-callable web methods that save and delete a portal's area-code records through
 * the generic repository. Save loads the record or creates a new one, depending on whether the id
 * is positive. It stamps the record with the current user, persists it, and then localizes the
 * title in its edit-button markup before returning it. Delete refuses to remove an area code while
 * any active job listing still refers to it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Services;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Ajax
{
	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[System.ComponentModel.ToolboxItem(false)]
	[System.Web.Script.Services.ScriptService]
	public class AreaCodeService : WebService
	{
		#region Publics

		[WebMethod]
		public AreaCode Save(int areaCodeId, string areaCodeValue, string languageKey, string languageCode, int currentPortalId)
		{
			try
			{
				var currentUser = UserController.GetUserByName(User.Identity.Name);
				var userId = currentUser.UserID;
				// An id of zero or below means a new record. For example, areaCodeId 0 creates
				// one, while 7 loads record 7 for update.
				var areaCode = areaCodeId > 0 ? GenericController<AreaCode>.GetById(areaCodeId) : new AreaCode();

				areaCode.PortalId = currentPortalId;
				// Backticks in the entered value are stored as single quotes.
				areaCode.AreaCodeValue = areaCodeValue.Replace("`", "'");
				areaCode.LocalizationValue = languageKey;
				areaCode.CreatedByUserId = userId;
				areaCode.LastModifiedByUserId = userId;

				if (areaCodeId > 0)
					GenericController<AreaCode>.Update(areaCode);
				else
					GenericController<AreaCode>.Create(areaCode);

				// Runs after Create or Update and swaps the literal title='Edit' for the Edit.Text
				// resource in languageCode, so the caller gets button markup in its own language.
				areaCode.EditButton = areaCode.EditButton.Replace("title='Edit'", "title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile, languageCode) + "'");

				return areaCode;
			}
			catch (Exception)
			{
				// Any failure, such as a missing user or a failed load or save, reaches the caller
				// as null instead of an exception.
				return null;
			}
		}

		[WebMethod]
		public bool Delete(int areaCodeId)
		{
			// Only active listings block deletion. Inactive listings that still carry this area
			// code do not.
			var items = GenericController<JobListing>.GetAll().Where(c => c.AreaCodeId == areaCodeId && c.IsActive);
			if (!items.Any())
			{
				var areaCode = GenericController<AreaCode>.GetById(areaCodeId);
				GenericController<AreaCode>.Delete(areaCode);
				return true;
			}
			return false;
		}

		#endregion
	}
}
