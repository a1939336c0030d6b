/*
 * Renders a job listing as an in-memory A4 PDF with iTextSharp, and builds file names that end in
 * a timestamp.
 */
using System;
using System.Globalization;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Helper;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace AlteLor.Modules.RalbeVik.Components
{
    public class JobListingPdfHandling
    {
        public static string GetFileName(string info)
        {
            // The invariant-culture timestamp has its separators and spaces stripped, leaving only
            // digits of the date and time after "info_". It has one-second resolution, so two
            // calls in the same second return the same name.
            return info + "_" + DateTime.Now.ToString(CultureInfo.InvariantCulture)
                                                           .Replace(".", "")
                                                           .Replace("/", "")
                                                           .Replace("-", "")
                                                           .Replace(" ", "")
                                                           .Replace(":", "");
        }

        public static byte[] GetDataAsRaw(JobListing jobListing, string languageCode)
        {
            // A4 page with zero margins except 20 points at the top.
            Document document = new Document(PageSize.A4, 0, 0, 20, 0);
            StreamHelper stream = new StreamHelper();

            PdfWriter.GetInstance(document, stream);

            FillJobListingDocument(document, jobListing, languageCode);

            // The buffer is read only after FillJobListingDocument has closed the document, which
            // is when iTextSharp finishes writing the PDF.
            return stream.GetBuffer();
        }

        private static void FillJobListingDocument(Document document, JobListing jobListing, string languageCode)
        {
            document.Open();

            PdfContent.SetHeader(document);
            PdfContent.SetJobListing(document, jobListing, languageCode);
            
            document.Close();
        }
    }
}
