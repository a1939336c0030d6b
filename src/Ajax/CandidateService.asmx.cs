/*
 * Serves script calls that read and remove candidate records. It returns a candidate's message as
 * HTML, returns links to the candidate's stored files, lists candidates by listing or by portal,
 * and deletes a candidate together with its files. Deletion removes each stored file and its file
 * row before removing the candidate itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik.Ajax
{
	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[ToolboxItem(false)]
	[System.Web.Script.Services.ScriptService]
	public class CandidateService : WebService
	{
		[WebMethod]
		public string GetMessage(int candidateId)
		{
			var candidate = GenericController<Candidate>.GetById(candidateId);
			if (candidate == null) return "";
			// Encodes first, so the user's text is shown as text rather than markup, then turns
			// each newline into a <br> break.
			return HttpUtility.HtmlEncode(candidate.Message).Replace("\n", "<br>");
		}

		[WebMethod]
		public string GetFiles(int candidateId, int currentPortalId)
		{
			var items = GenericController<CandidateFile>.GetAll().Where(c => c.CandidateId == candidateId);
			// In each file's link markup, the placeholder "xxx" is replaced by the portal id, and
			// a <br/> is appended. With no files, the result is an empty string.
			return items.Aggregate("", (current, candidateFile) => current + (candidateFile.FileNameWithLink.Replace("xxx", currentPortalId.ToString(CultureInfo.InvariantCulture)) + "<br/>"));
		}

		[WebMethod]
		public bool Delete(int candidateId)
		{
			try
			{
				var items = GenericController<CandidateFile>.GetAll().Where(c => c.CandidateId == candidateId);
				foreach (var item in items)
				{
					// FileUrl holds "FileID=" plus the number. For example, "FileID=42" yields
					// file id 42.
					FileHandling.DeleteFile(Convert.ToInt32(item.FileUrl.Replace("FileID=", "")));
					GenericController<CandidateFile>.Delete(item.Id);
				}

				GenericController<Candidate>.Delete(candidateId);
			}
			catch (Exception)
			{
				// Any failure returns false, and rows already deleted before the failure stay
				// deleted.
				return false;
			}
			return true;
		}

		[WebMethod]
		public List<Candidate> GetByJobListing(int jobListingId, int currentPortalId)
		{
			// A positive listing id filters by that listing. Zero or below returns every candidate
			// of the current portal.
			var items = jobListingId > 0 ? GenericController<Candidate>.GetAll().Where(c => c.JobListingId == jobListingId) : GenericController<Candidate>.GetAll().Where(c => c.PortalId == currentPortalId);
			return items.ToList();
		}
	}
}
