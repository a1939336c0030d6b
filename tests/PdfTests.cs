/*
 * Runs the PDF utilities in process against a one-field form from the test output's Data folder.
 * It reads the field names, fills the field and flattens it, and merges whole documents while
 * keeping their page order.
 */
using System.Collections.Generic;
using System.IO;
using AlteLor.Modules.RalbeVik.Components;
using Xunit;

namespace AlteLor.Modules.RalbeVik.Tests
{
    /// <summary>The PDF utilities on a small one-field form (job 22).</summary>
    public class PdfTests
    {
        private static readonly string Form = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data", "form1.pdf");

        [Fact]
        public void FormFieldIsNamedFilledAndFlattened()
        {
            Assert.Equal(new[] { "Name" }, PdfHandling.GetFormFieldNames(Form).Keys);

            var filled = PdfHandling.GeneratePdf(Form, new Dictionary<string, string> { { "Name", "Jane Doe" } });

            Assert.Contains("Jane Doe", Site.PdfText(filled));
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, filled);
            // A filled PDF has been flattened, so no form fields remain.
            Assert.Empty(PdfHandling.GetFormFieldNames(path));
            // Generating without values also flattens, so again no fields remain.
            File.WriteAllBytes(path, PdfHandling.GeneratePdf(Form));
            Assert.Empty(PdfHandling.GetFormFieldNames(path));
        }

        [Fact]
        public void MergeKeepsAllPagesInOrder()
        {
            var form = File.ReadAllBytes(Form);
            var filled = PdfHandling.GeneratePdf(Form, new Dictionary<string, string> { { "Name", "Second" } });

            var text = Site.PdfText(PdfHandling.GetMergedPdfStream(new List<byte[]> { form, filled, form }));

            // The extracted text has one form feed per page, so three documents of one page each
            // give three. Index 1 is the second page, the filled one.
            Assert.Equal(3, text.Split('\f').Length - 1);
            Assert.Contains("Second", text.Split('\f')[1]);
        }
    }
}
