// Part of the stand-in for iTextSharp 4 (not the real library): only what the module calls.
// Reading, form filling/flattening and page copying, done with PdfSharpCore.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using PsReader = PdfSharpCore.Pdf.IO.PdfReader;

namespace iTextSharp.text.pdf
{
    public class PdfReader
    {
        internal readonly byte[] Bytes;
        internal readonly PdfDocument Doc;

        public PdfReader(string filename)
            : this(File.ReadAllBytes(filename))
        {
        }

        public PdfReader(byte[] pdfIn)
        {
            Bytes = pdfIn;
            Doc = PsReader.Open(new MemoryStream(pdfIn), PdfDocumentOpenMode.Import);
            AcroFields = new AcroFields(Doc);
        }

        public AcroFields AcroFields { get; private set; }

        public int NumberOfPages
        {
            get { return Doc.PageCount; }
        }

        public PRAcroForm AcroForm
        {
            // Any /AcroForm gives an empty PRAcroForm that is good only for a null test, whereas
            // iTextSharp's PRAcroForm lists the form's fields.
            get { return Doc.Internals.Catalog.Elements.GetDictionary("/AcroForm") == null ? null : new PRAcroForm(); }
        }

        /// <summary>
        /// The body is empty because the file was read whole into memory, whereas iTextSharp's
        /// Close releases the reader's source.
        /// </summary>
        public void Close()
        {
        }
    }

    public class PRAcroForm
    {
        internal PRAcroForm()
        {
        }
    }

    public class AcroFields
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        internal AcroFields(PdfDocument doc)
        {
            Fields = new Hashtable();
            var form = doc.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            Collect(form == null ? null : form.Elements.GetArray("/Fields"), null);
        }

        // Fully qualified name -> field dictionary, for each terminal field.
        public Hashtable Fields { get; private set; }

        public bool SetField(string name, string value)
        {
            if (!Fields.ContainsKey(name))
            {
                return false;
            }
            Values[name] = value ?? "";
            return true;
        }

        internal static IEnumerable<PdfDictionary> Dicts(PdfArray array)
        {
            var count = array == null ? 0 : array.Elements.Count;
            return Enumerable.Range(0, count).Select(i => array.Elements.GetDictionary(i)).Where(d => d != null);
        }

        // The dictionary and its /Parent ancestors.
        internal static IEnumerable<PdfDictionary> Chain(PdfDictionary dict)
        {
            for (int depth = 0; dict != null && depth < 50; depth++, dict = dict.Elements.GetDictionary("/Parent"))
            {
                yield return dict;
            }
        }

        internal static PdfItem Inherited(PdfDictionary dict, string key)
        {
            var owner = Chain(dict).FirstOrDefault(d => d.Elements.ContainsKey(key));
            return owner == null ? null : owner.Elements.GetValue(key);
        }

        internal static int Int(PdfDictionary dict, string key)
        {
            var item = Inherited(dict, key) as PdfInteger;
            return item == null ? 0 : item.Value;
        }

        internal string ValueOf(PdfDictionary widget)
        {
            string value;
            var name = Chain(widget).Select(d => d.Elements.GetString("/T")).Where(t => !string.IsNullOrEmpty(t)).Reverse();
            if (Values.TryGetValue(string.Join(".", name), out value))
            {
                return value;
            }
            var item = Inherited(widget, "/V");
            return item is PdfString ? ((PdfString)item).Value : item is PdfName ? ((PdfName)item).Value.TrimStart('/') : "";
        }

        private void Collect(PdfArray kids, string prefix)
        {
            foreach (var dict in Dicts(kids))
            {
                var t = dict.Elements.GetString("/T");
                if (string.IsNullOrEmpty(t))
                {
                    continue;
                }
                var name = prefix == null ? t : prefix + "." + t;
                var sub = dict.Elements.GetArray("/Kids");
                if (Dicts(sub).Any(k => !string.IsNullOrEmpty(k.Elements.GetString("/T"))))
                {
                    Collect(sub, name);
                }
                else
                {
                    Fields[name] = dict;
                }
            }
        }
    }

    public class PdfStamper
    {
        private readonly PdfDocument doc;
        private readonly Stream os;
        private bool closed;

        public PdfStamper(PdfReader reader, Stream os)
        {
            this.os = os;
            doc = PsReader.Open(new MemoryStream(reader.Bytes), PdfDocumentOpenMode.Modify);
            AcroFields = new AcroFields(doc);
        }

        public AcroFields AcroFields { get; private set; }

        public bool FormFlattening { get; set; }

        public void Close()
        {
            if (closed)
            {
                return;
            }
            closed = true;
            // The module always flattens: values set without flattening are not written into the fields.
            if (FormFlattening)
            {
                Flatten();
            }
            doc.Save(os, false);
            os.Flush();
        }

        // Draws each widget's value as page content, then drops the widgets and the form.
        private void Flatten()
        {
            SansFontResolver.Install();
            var form = doc.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            foreach (var page in doc.Pages)
            {
                var annots = page.Elements.GetArray("/Annots");
                var widgets = AcroFields.Dicts(annots).Where(a => a.Elements.GetName("/Subtype") == "/Widget").ToList();
                if (widgets.Count == 0)
                {
                    continue;
                }
                using (var gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                {
                    foreach (var widget in widgets.Where(w => (w.Elements.GetInteger("/F") & 2) == 0))
                    {
                        Draw(gfx, page, widget, form);
                    }
                }
                for (int i = annots.Elements.Count - 1; i >= 0; i--)
                {
                    var annot = annots.Elements.GetDictionary(i);
                    if (annot != null && annot.Elements.GetName("/Subtype") == "/Widget")
                    {
                        annots.Elements.RemoveAt(i);
                    }
                }
            }
            doc.Internals.Catalog.Elements.Remove("/AcroForm");
        }

        private void Draw(XGraphics gfx, PdfPage page, PdfDictionary widget, PdfDictionary form)
        {
            var value = AcroFields.ValueOf(widget);
            var type = AcroFields.Inherited(widget, "/FT") as PdfName;
            int ff = AcroFields.Int(widget, "/Ff");
            // Checkboxes and radio buttons are drawn as the letter X, and all text is drawn in one
            // sans font, rather than through each widget's appearance stream as iTextSharp does
            // when it flattens.
            if (type != null && type.Value == "/Btn")
            {
                var states = widget.Elements.GetDictionary("/AP");
                states = states == null ? null : states.Elements.GetDictionary("/N");
                var on = states == null ? null : states.Elements.Keys.FirstOrDefault(k => k != "/Off");
                bool isChecked = (ff & 65536) == 0 && value != "" && value != "Off" && (on == null || on == "/" + value);
                value = isChecked ? "X" : "";
            }
            if (value.Length == 0)
            {
                return;
            }
            var rect = widget.Elements.GetRectangle("/Rect");
            var box = new XRect(rect.X1 + 2, page.Height.Point - rect.Y2 + 1, Math.Max(1, rect.Width - 4), Math.Max(1, rect.Height - 2));
            var da = (AcroFields.Inherited(widget, "/DA") as PdfString ?? (form == null ? null : form.Elements.GetValue("/DA") as PdfString));
            var match = Regex.Match(da == null ? "" : da.Value, @"([0-9.]+)\s+Tf");
            double size = match.Success ? double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
            bool multiLine = (ff & 4096) != 0;
            int align = AcroFields.Int(widget, "/Q");
            if (size <= 0)
            {
                size = multiLine ? 10 : Math.Max(4, Math.Min(12, box.Height * 0.75));
                while (!multiLine && size > 4 && gfx.MeasureString(value, NewFont(size)).Width > box.Width)
                {
                    size -= 0.5;
                }
            }
            var font = NewFont(size);
            var lines = new List<string>();
            foreach (var part in multiLine ? value.Replace("\r\n", "\n").Split('\n') : new[] { value })
            {
                var line = "";
                foreach (var word in part.Split(' '))
                {
                    var longer = line.Length == 0 ? word : line + " " + word;
                    if (multiLine && line.Length > 0 && gfx.MeasureString(longer, font).Width > box.Width)
                    {
                        lines.Add(line);
                        longer = word;
                    }
                    line = longer;
                }
                lines.Add(line);
            }
            var format = align == 1 ? XStringFormats.TopCenter : align == 2 ? XStringFormats.TopRight : XStringFormats.TopLeft;
            double lineHeight = font.GetHeight();
            double y = multiLine ? box.Y : box.Y + (box.Height - lineHeight) / 2;
            foreach (var line in lines)
            {
                // Text is always black: the colour in the field's /DA string, which iTextSharp
                // applies, is ignored here.
                gfx.DrawString(line, font, XBrushes.Black, new XRect(box.X, y, box.Width, lineHeight), format);
                y += lineHeight;
            }
        }

        private static XFont NewFont(double size)
        {
            return new XFont(SansFontResolver.Family, size, XFontStyle.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }
    }

    public class PdfImportedPage
    {
        internal readonly PdfReader Reader;
        internal readonly int Number;

        internal PdfImportedPage(PdfReader reader, int pageNumber)
        {
            Reader = reader;
            Number = pageNumber;
        }
    }

    public class PdfCopy
    {
        private readonly PdfDocument output = new PdfDocument();
        private readonly Stream os;
        private readonly List<Tuple<PdfReader, PdfPage>> added = new List<Tuple<PdfReader, PdfPage>>();
        private bool closed;

        public PdfCopy(Document document, Stream os)
        {
            this.os = os;
            document.OnClose = Close;
        }

        public PdfImportedPage GetImportedPage(PdfReader reader, int pageNumber)
        {
            return new PdfImportedPage(reader, pageNumber);
        }

        public void AddPage(PdfImportedPage page)
        {
            var copy = output.AddPage(page.Reader.Doc.Pages[page.Number - 1], AnnotationCopyingType.DeepCopy);
            added.Add(Tuple.Create(page.Reader, copy));
        }

        // Lists the (copied) fields of the reader's pages added so far in the output's form.
        public void CopyAcroForm(PdfReader reader)
        {
            var catalog = output.Internals.Catalog.Elements;
            var form = catalog.GetDictionary("/AcroForm");
            if (form == null)
            {
                // The form made here holds only /Fields, so the reader's other form entries, such
                // as its default appearance and resources, are not carried over as iTextSharp's
                // CopyAcroForm carries them.
                form = new PdfDictionary(output);
                form.Elements.SetValue("/Fields", new PdfArray(output));
                output.Internals.AddObject(form);
                catalog.SetReference("/AcroForm", form);
            }
            var fields = form.Elements.GetArray("/Fields");
            foreach (var page in added.Where(a => a.Item1 == reader).Select(a => a.Item2))
            {
                foreach (var widget in AcroFields.Dicts(page.Elements.GetArray("/Annots")).Where(a => a.Elements.GetName("/Subtype") == "/Widget"))
                {
                    widget.Elements.SetReference("/P", page);
                    var root = AcroFields.Chain(widget).Last();
                    if (root.Reference != null && !fields.Elements.OfType<PdfSharpCore.Pdf.Advanced.PdfReference>().Any(r => r == root.Reference))
                    {
                        fields.Elements.Add(root.Reference);
                    }
                }
            }
        }

        public void Close()
        {
            if (closed)
            {
                return;
            }
            closed = true;
            // With no page added, a blank page is saved, whereas iTextSharp throws on close
            // because the document has no pages.
            if (output.PageCount == 0)
            {
                output.AddPage();
            }
            output.Save(os, false);
            os.Flush();
        }
    }
}
