/*
 * Accepts one uploaded file from the request field Filedata and stores it through FileHandling
 * under a time-stamped name in the current portal. It replies in plain text with the JSON of an
 * UploadResult holding the new file id and stored base name, or with an error message.
 */
using System;
using System.Web;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;

namespace AlteLor.Modules.RalbeVik.Ajax
{
    public class UploadHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // Expires of -1 marks the reply as already expired, so browsers do not cache it.
            context.Response.Expires = -1;
            try
            {
                var postedFile = context.Request.Files["Filedata"];
                int portalId = PortalSettings.Current.PortalId;

                if (postedFile != null)
                {
                    String uniqueFileName = GetUniqueFileName(postedFile.FileName);
                    int fileId = FileHandling.AddFile(uniqueFileName, postedFile.InputStream, false, portalId);
                    var fileName = FileHandling.GetFileNameWithoutExtension(uniqueFileName);
                    var newUploadedFile = new UploadResult { FileId = fileId, FileName = fileName };
                    context.Response.Write(Json.Serialize(newUploadedFile));
                }
                // Set even when no file was posted, which then gives an empty 200 reply.
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                context.Response.Write("Error: " + ex.Message);
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }


        private String GetUniqueFileName(String originalFileName)
        {
            // Example: cv.pdf becomes cv_ plus a 14-digit local timestamp, to the second, plus
            // .pdf.
            return FileHandling.GetFileNameWithoutExtension(originalFileName) + "_" + string.Format("{0:yyyyMMddHHmmss}", DateTime.Now) + '.' + FileHandling.GetFileExtension(originalFileName);
        }
    }
}
