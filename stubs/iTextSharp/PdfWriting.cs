// Part of the stand-in for iTextSharp 4 (not the real library): only what the module calls.
// Tables are collected and, on Document.Close(), laid out and rendered by MigraDocCore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using MigraDocCore.Rendering;
using PdfSharpCore.Fonts;
using PdfSharpCore.Utils;
using MD = MigraDocCore.DocumentObjectModel;

namespace iTextSharp.text.pdf
{
    public class PdfWriter
    {
        private readonly Document document;
        private readonly Stream os;

        private PdfWriter(Document document, Stream os)
        {
            this.document = document;
            this.os = os;
            DirectContent = new PdfContentByte(document);
            document.OnClose = Render;
        }

        public PdfContentByte DirectContent { get; private set; }

        public static PdfWriter GetInstance(Document document, Stream os)
        {
            return new PdfWriter(document, os);
        }

        private void Render()
        {
            SansFontResolver.Install();
            var doc = new MD.Document();
            doc.Styles["Normal"].Font.Name = SansFontResolver.Family;
            var section = doc.AddSection();
            var setup = section.PageSetup;
            setup.PageWidth = document.PageSize.Width;
            setup.PageHeight = document.PageSize.Height;
            setup.LeftMargin = document.LeftMargin;
            setup.RightMargin = document.RightMargin;
            setup.TopMargin = document.TopMargin;
            setup.BottomMargin = document.BottomMargin;
            float available = document.PageSize.Width - document.LeftMargin - document.RightMargin;
            foreach (var table in document.Elements.OfType<PdfPTable>())
            {
                if (table.SpacingBefore > 0)
                {
                    var space = section.AddParagraph();
                    space.Format.LineSpacingRule = MD.LineSpacingRule.Exactly;
                    space.Format.LineSpacing = table.SpacingBefore;
                }
                float width = table.LockedWidth ? table.TotalWidth : available * 0.8f;
                if (table.Columns == 1)
                {
                    table.Cells.ForEach(c => c.AddTo(section, (available - width) / 2));
                    continue;
                }
                var built = table.Build(width);
                built.Rows.LeftIndent = (available - width) / 2;
                section.Add(built);
            }
            var renderer = new PdfDocumentRenderer(true) { Document = doc };
            renderer.RenderDocument();
            renderer.PdfDocument.Save(os, false);
            os.Flush();
        }
    }

    public class PdfContentByte
    {
        internal readonly Document Document;

        internal PdfContentByte(Document document)
        {
            Document = document;
        }
    }

    public class PdfPTable : IElement
    {
        internal readonly int Columns;
        internal readonly List<PdfPCell> Cells = new List<PdfPCell>();
        private float[] widths;

        public PdfPTable(int numColumns)
        {
            // A column count of zero or less becomes one here, whereas iTextSharp's constructor
            // throws an ArgumentException.
            Columns = Math.Max(1, numColumns);
        }

        public float TotalWidth { get; set; }

        public bool LockedWidth { get; set; }

        public float SpacingBefore { get; set; }

        public void SetWidths(float[] relativeWidths)
        {
            // A widths array whose length differs from the column count is accepted here and later
            // ignored by Build in favour of equal widths, whereas iTextSharp rejects it with a
            // DocumentException.
            widths = (float[])relativeWidths.Clone();
        }

        public void AddCell(PdfPCell cell)
        {
            Cells.Add(cell);
        }

        // Simplified: the whole table is added at the end of the document, not at (xPos, yPos).
        public float WriteSelectedRows(int rowStart, int rowEnd, float xPos, float yPos, PdfContentByte canvas)
        {
            // The row range, xPos and return value differ from iTextSharp: every row is queued,
            // and yPos comes back unchanged rather than as the y position below the last row
            // written.
            canvas.Document.Add(this);
            return yPos;
        }

        internal MD.Tables.Table Build(float width)
        {
            var table = new MD.Tables.Table();
            table.TopPadding = table.BottomPadding = table.LeftPadding = table.RightPadding = 0;
            var relative = widths != null && widths.Length == Columns ? widths : Enumerable.Repeat(1f, Columns).ToArray();
            var sum = relative.Sum();
            foreach (var part in relative)
            {
                table.AddColumn(width * part / sum);
            }
            // Cells fill rows left to right, skipping slots taken by a rowspan from above.
            var taken = new List<bool[]>();
            var placed = new List<Tuple<PdfPCell, int, int>>();
            int row = 0;
            int col = 0;
            foreach (var cell in Cells)
            {
                while (col == Columns || Slots(taken, row)[col])
                {
                    if (++col > Columns)
                    {
                        row++;
                        col = 0;
                    }
                }
                for (int r = row; r < row + Math.Max(1, cell.Rowspan); r++)
                {
                    Slots(taken, r)[col] = true;
                }
                placed.Add(Tuple.Create(cell, row, col++));
            }
            int rows = placed.Count == 0 ? 0 : placed.Max(p => p.Item2) + 1;
            for (int r = 0; r < rows; r++)
            {
                table.AddRow();
            }
            foreach (var p in placed)
            {
                var target = table.Rows[p.Item2].Cells[p.Item3];
                target.MergeDown = Math.Min(Math.Max(1, p.Item1.Rowspan), rows - p.Item2) - 1;
                p.Item1.Fill(target);
            }
            return table;
        }

        private bool[] Slots(List<bool[]> taken, int row)
        {
            while (taken.Count <= row)
            {
                taken.Add(new bool[Columns]);
            }
            return taken[row];
        }
    }

    public class PdfPCell
    {
        private readonly Phrase phrase;
        private float top = 0.5f;
        private float bottom = 0.5f;
        private float left = 0.5f;
        private float right = 0.5f;

        public PdfPCell(Phrase phrase)
        {
            this.phrase = phrase;
            HorizontalAlignment = Element.ALIGN_LEFT;
            VerticalAlignment = Element.ALIGN_TOP;
            BorderColor = Color.BLACK;
            PaddingTop = PaddingBottom = PaddingRight = 2f;
            Rowspan = 1;
        }

        public int HorizontalAlignment { get; set; }

        public int VerticalAlignment { get; set; }

        public float BorderWidth
        {
            get { return top; }
            set { top = bottom = left = right = value; }
        }

        public float BorderWidthBottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        public Color BorderColor { get; set; }

        public float PaddingTop { get; set; }

        public float PaddingBottom { get; set; }

        public float PaddingRight { get; set; }

        public int Rowspan { get; set; }

        internal void Fill(MD.Tables.Cell cell)
        {
            cell.VerticalAlignment = VerticalAlignment == Element.ALIGN_MIDDLE ? MD.Tables.VerticalAlignment.Center
                : VerticalAlignment == Element.ALIGN_BOTTOM ? MD.Tables.VerticalAlignment.Bottom : MD.Tables.VerticalAlignment.Top;
            SetBorders(cell.Borders);
            FillParagraph(cell.AddParagraph(), 0f);
        }

        // In a one-column table a cell becomes a plain paragraph, so long text can run over pages.
        internal void AddTo(MD.Section section, float indent)
        {
            var paragraph = section.AddParagraph();
            FillParagraph(paragraph, indent);
            var borders = paragraph.Format.Borders;
            SetBorders(borders);
            borders.DistanceFromLeft = 2f;
            borders.DistanceFromRight = PaddingRight;
            borders.DistanceFromTop = PaddingTop;
            borders.DistanceFromBottom = PaddingBottom;
            paragraph.Format.SpaceBefore = paragraph.Format.SpaceAfter = 0;
        }

        private void FillParagraph(MD.Paragraph paragraph, float indent)
        {
            var format = paragraph.Format;
            // Only ALIGN_CENTER is honoured; any other value, including the right or justified
            // alignment that iTextSharp supports, renders left-aligned.
            format.Alignment = HorizontalAlignment == Element.ALIGN_CENTER ? MD.ParagraphAlignment.Center : MD.ParagraphAlignment.Left;
            format.LeftIndent = indent + 2f;
            format.RightIndent = indent + PaddingRight;
            format.SpaceBefore = PaddingTop;
            format.SpaceAfter = PaddingBottom;
            var font = phrase == null ? null : phrase.Font;
            if (font != null)
            {
                format.Font.Size = font.Size;
                format.Font.Bold = font.Bold;
                format.Font.Color = ToColor(font.Color);
            }
            var lines = (phrase == null ? "" : phrase.Text).Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    paragraph.AddLineBreak();
                }
                paragraph.AddText(lines[i]);
            }
        }

        private void SetBorders(MD.Borders borders)
        {
            SetBorder(borders.Top, top);
            SetBorder(borders.Bottom, bottom);
            SetBorder(borders.Left, left);
            SetBorder(borders.Right, right);
        }

        private void SetBorder(MD.Border border, float width)
        {
            border.Visible = width > 0;
            if (width > 0)
            {
                border.Width = width;
                border.Color = ToColor(BorderColor ?? Color.BLACK);
            }
        }

        private static MD.Color ToColor(Color color)
        {
            return new MD.Color(color.R, color.G, color.B);
        }
    }

    // Maps Helvetica (and any family not installed) to an installed sans-serif TrueType font.
    internal class SansFontResolver : FontResolver
    {
        internal const string Family = "Helvetica";
        private static readonly string[] Sans = { "Arial", "Liberation Sans", "DejaVu Sans", "FreeSans", "Nimbus Sans" };
        private static readonly FontResolver Fallback = new FontResolver();

        private SansFontResolver()
        {
            NullIfFontNotFound = true;
        }

        internal static void Install()
        {
            lock (Sans)
            {
                if (!(GlobalFontSettings.FontResolver is SansFontResolver))
                {
                    try
                    {
                        GlobalFontSettings.FontResolver = new SansFontResolver();
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
        }

        public override FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new[] { familyName }.Concat(Sans).Select(name => base.ResolveTypeface(name, isBold, isItalic)).FirstOrDefault(i => i != null)
                ?? Fallback.ResolveTypeface(familyName, isBold, isItalic);
        }
    }
}
