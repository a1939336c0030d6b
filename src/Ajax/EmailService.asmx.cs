/*
 * Sends emails from the public site. SendListingMessage handles an application to a job listing.
 * When the portal setting SaveCandidatesToDatabase is true, it first stores the applicant and one
 * file row per uploaded file id. It then mails the applicant's details, with labels localized by
 * languageCode, to the address in the SendEmailTo setting, passing the uploaded file ids along.
 * Finally, it deletes the uploaded files if they were not stored with a candidate.
 * SendMessageToFriend mails a message to a given address. Both methods report success as a bool
 * and turn any exception into false.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Services;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Localizations;
using JobListing = AlteLor.Modules.RalbeVik.Components.Domain.JobListing;

namespace AlteLor.Modules.RalbeVik.Ajax
{
	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[ToolboxItem(false)]
	[System.Web.Script.Services.ScriptService]
	public class EmailService : WebService
	{
		#region Publics

		[WebMethod]
		public bool SendListingMessage(int listingId, string name, string emailAddress, string phone, string message, string languageCode, string files, int currentPortalId)
		{
			try
			{
				// Stays false when the setting is missing, which also sends the flow into the file
				// cleanup further down.
				var saveCandidates = false;
				var saveCandidatesSetting = SettingController.GetByName("SaveCandidatesToDatabase", currentPortalId);
				if (saveCandidatesSetting != null)
				{
					// bool.Parse accepts only "True" or "False", ignoring case. Any other value
					// throws, and the whole call returns false.
					saveCandidates = bool.Parse(saveCandidatesSetting.SettingValue);
					if (saveCandidates)
					{
						// Save candidate
						var candidate = new Candidate
								{
									PortalId = currentPortalId,
									JobListingId = listingId,
									FullName = name.Replace("`", "'"),
									Email = emailAddress,
									Phone = phone,
									Message = message.Replace("`", "'")
								};
						// The file rows below are linked through candidate.Id, which is read after
						// this call.
						GenericController<Candidate>.Create(candidate);

						if (!string.IsNullOrEmpty(files))
						{
							// files is a pipe-separated list of file ids that may end in a pipe.
							// For example, "12|15|" becomes "12" and "15".
							var trimmedFiles = files.TrimEnd('|');
							var filesArray = trimmedFiles.Split('|');
							foreach (var item in filesArray)
							{
								// The "FileID=" prefix matches what CandidateService.Delete strips
								// off to recover the numeric id.
								var candidateFile = new CandidateFile
										{
											CandidateId = candidate.Id,
											FileUrl = "FileID=" + item
										};
								GenericController<CandidateFile>.Create(candidateFile);
							}
						}
					}
				}

				var listing = GenericController<JobListing>.GetById(listingId);
				// Fetches the listing's position text in the requested language for the first body
				// line.
				var listingPosition = ListingPositionController.GetByJobListing(listingId, languageCode);
				var sendEmailTo = SettingController.GetByName("SendEmailTo", currentPortalId);
				var subject = Localization.GetString("OnlineRequestForListingNumber.Text", MiscLocalization.ResourceFile, languageCode) + " " + listing.JobListingNumber;
				var mailBody = new StringBuilder();
				mailBody.AppendLine(Localization.GetString("ListingPosition.Text", MiscLocalization.ResourceFile, languageCode) + " " + listingPosition.Position);
				mailBody.AppendLine("\n________________________________________________________________\n");
				mailBody.AppendLine(Localization.GetString("Name.Text", MiscLocalization.ResourceFile, languageCode) + " " + name.Replace("`", "'"));
				mailBody.AppendLine(Localization.GetString("Email.Text", MiscLocalization.ResourceFile, languageCode) + " " + emailAddress);
				mailBody.AppendLine(Localization.GetString("Phone.Text", MiscLocalization.ResourceFile, languageCode) + " " + phone);
				mailBody.AppendLine(Localization.GetString("Message.Text", MiscLocalization.ResourceFile, languageCode));
				mailBody.AppendLine(message.Replace("`", "'"));

				// The unchanged files string, trailing pipe included, goes to SendEmail with the
				// body. The two empty arguments are passed as empty strings.
				EmailHandling.SendEmail(sendEmailTo.SettingValue, "", "", subject, mailBody.ToString(), files);

				// Uploaded files are removed only when no candidate rows refer to them. When
				// saving is on, they stay so they can be reached through the file rows.
				if (!string.IsNullOrEmpty(files) && !saveCandidates)
				{
					var trimmedFiles = files.TrimEnd('|');
					var filesArray = trimmedFiles.Split('|');
					foreach (var item in filesArray)
					{
						// A non-numeric id throws here, so the call returns false even though the
						// email has already been sent.
						FileHandling.DeleteUnattachedFile(Convert.ToInt32(item), currentPortalId);
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		[WebMethod]
		public bool SendMessageToFriend(string name, string emailAddress, string message, string languageCode)
		{
			try
			{
				var subject = Localization.GetString("AMessageFrom.Text", MiscLocalization.ResourceFile, languageCode) + " " + name;
				// The message becomes the body with backticks replaced, and the attachment list is
				// empty.
				EmailHandling.SendEmail(emailAddress, "", "", subject, message.Replace("`", "'"), "");
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		#endregion
	}
}
