// Part of the stand-in for iTextSharp 4 (not the real library): only what the module calls.
// Document model types; the PDF itself is made in PdfWriting.cs (MigraDocCore).
using System;
using System.Collections.Generic;

namespace iTextSharp.text
{
    public interface IElement
    {
    }

    public class Element
    {
        public const int ALIGN_LEFT = 0;
        public const int ALIGN_CENTER = 1;
        public const int ALIGN_TOP = 4;
        public const int ALIGN_MIDDLE = 5;
        public const int ALIGN_BOTTOM = 6;
    }

    public class Rectangle
    {
        internal readonly float Width;
        internal readonly float Height;

        internal Rectangle(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }

    public class PageSize
    {
        public static readonly Rectangle A4 = new Rectangle(595f, 842f);
    }

    public class Color
    {
        public static readonly Color BLACK = new Color(0, 0, 0);
        public static readonly Color WHITE = new Color(255, 255, 255);
        public static readonly Color DARK_GRAY = new Color(64, 64, 64);
        public static readonly Color LIGHT_GRAY = new Color(192, 192, 192);

        internal readonly byte R;
        internal readonly byte G;
        internal readonly byte B;

        internal Color(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }
    }

    public class Font
    {
        public const int HELVETICA = 1;
        public const int NORMAL = 0;
        public const int BOLD = 1;

        internal readonly float Size;
        internal readonly bool Bold;
        internal readonly Color Color;

        public Font(int family, float size, int style, Color color)
        {
            // The family argument is ignored, unlike in iTextSharp, so text renders in the family
            // the writer sets for the Normal style; of the style bits only BOLD is kept.
            Size = size;
            Bold = (style & BOLD) != 0;
            Color = color ?? Color.BLACK;
        }
    }

    public class Phrase
    {
        internal readonly string Text;
        internal readonly Font Font;

        public Phrase(string text, Font font)
        {
            Text = text ?? "";
            Font = font;
        }
    }

    public class Document
    {
        internal readonly Rectangle PageSize;
        internal readonly float LeftMargin;
        internal readonly float RightMargin;
        internal readonly float TopMargin;
        internal readonly List<IElement> Elements = new List<IElement>();
        // Set by PdfWriter.GetInstance / new PdfCopy: what Close() does.
        internal Action OnClose;

        public Document(Rectangle pageSize)
            : this(pageSize, 36f, 36f, 36f, 36f)
        {
        }

        public Document(Rectangle pageSize, float marginLeft, float marginRight, float marginTop, float marginBottom)
        {
            PageSize = pageSize;
            LeftMargin = marginLeft;
            RightMargin = marginRight;
            TopMargin = marginTop;
            BottomMargin = marginBottom;
        }

        public float BottomMargin { get; private set; }

        public void Open()
        {
        }

        public bool Add(IElement element)
        {
            // Elements are accepted before Open() and after Close(), where iTextSharp throws a
            // DocumentException for content such as tables.
            Elements.Add(element);
            return true;
        }

        public void Close()
        {
            var onClose = OnClose;
            OnClose = null;
            if (onClose != null)
            {
                onClose();
            }
        }
    }
}
