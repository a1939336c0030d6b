/*
 * Works with existing PDF files through iTextSharp. It lists a form's field names, fills and
 * flattens form fields into a byte array, and concatenates the pages of several PDFs.
 * GetFormFieldNames returns a map from every field name to an empty string, which a caller can
 * fill and pass to GeneratePdf.
 */
#region Using Directives

using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlteLor.Modules.RalbeVik.Helper;
using iTextSharp.text;
using iTextSharp.text.pdf;

#endregion

namespace AlteLor.Modules.RalbeVik.Components {
    public class PdfHandling {
        public static Dictionary<string, string> GetFormFieldNames(string pdfPath) {
            var fieldNames = new Dictionary<string, string>();
            // read the PDF
            var reader = new PdfReader(pdfPath);
            foreach (System.Collections.DictionaryEntry field in reader.AcroFields.Fields) {
                fieldNames.Add(field.Key.ToString(), string.Empty);
            }
            reader.Close();
            return fieldNames;
        }

        // http://itextsharp.sourceforge.net/examples/
        public static byte[] GeneratePdf(string pdfPath, Dictionary<string, string> formFieldMap) {
            var ms = new MemoryStream();
            var reader = new PdfReader(pdfPath);
            // The stamper writes into ms, and the output is complete only after stamper.Close, so
            // the buffer is read after both closes.
            var stamper = new PdfStamper(reader, ms);
            var form = stamper.AcroFields;
            foreach (var fieldName in formFieldMap.Keys) {
                form.SetField(fieldName, formFieldMap[fieldName]);
            }
            // flatten form
            stamper.FormFlattening = true;
            // close PdfStamper and PdfReader
            stamper.Close();
            reader.Close();
            return ms.GetBuffer();
        }

        public static byte[] GeneratePdf(string pdfPath) {
            var ms = new MemoryStream();
            PdfReader reader = new PdfReader(pdfPath);
            // This overload flattens the form as it stands, without setting any values.
            PdfStamper stamper = new PdfStamper(reader, ms) { FormFlattening = true };
            stamper.Close();
            reader.Close();
            return ms.GetBuffer();
        }

        public static byte[] GetMergedPdfStream(List<byte[]> pdfs) {
            var document = new Document(PageSize.A4);
            var ms = new StreamHelper();
            // The first PDF is indexed directly, so pdfs must hold at least one entry. The
            // remaining PDFs are appended in list order.
            var reader = new PdfReader(pdfs[0]);
            var writer = new PdfCopy(document, ms);
            document.Open();
            AddPages(reader.NumberOfPages, reader, ref writer);
            foreach (var pdf in pdfs.Skip(1)) {
                reader = new PdfReader(pdf);
                AddPages(reader.NumberOfPages, reader, ref writer);
                reader.Close();
            }
            writer.Close();
            document.Close();
            return ms.GetBuffer();
        }

        private static void AddPages(int pages, PdfReader reader, ref PdfCopy writer) {
            // Page numbers are 1-based, so i runs from 1 through pages inclusive; for example,
            // pages = 3 imports pages 1, 2 and 3.
            for (var i = 1; i < pages + 1; i++) {
                var page = writer.GetImportedPage(reader, i);
                writer.AddPage(page);
            }
            // Form fields are copied only from sources that have an AcroForm.
            if (reader.AcroForm != null) {
                writer.CopyAcroForm(reader);
            }
        }
    }
}
