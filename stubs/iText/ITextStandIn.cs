// Stand-in for iText 7, which is not served here: the iText 7 types and members that
// MellaVia.Utils.Pdf calls, and only those, written from those calls. The layout is handed on to
// iTextSharp.LGPLv2.Core, which writes the standard Times-Roman font with no font files.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Sharp = iTextSharp.text;
using SharpPdf = iTextSharp.text.pdf;

// Pdf.cs names these namespaces in its usings but calls none of their types.
namespace iText.Kernel.Pdf.Xobject { internal static class Unused { } }
namespace iText.IO.Image { internal static class Unused { } }
namespace iText.Kernel.Geom { internal static class Unused { } }

namespace iText.IO.Font.Constants
{
    public static class StandardFonts
    {
        public const string TIMES_ROMAN = SharpPdf.BaseFont.TIMES_ROMAN;
    }
}

namespace iText.Kernel.Font
{
    public class PdfFont
    {
        internal PdfFont(SharpPdf.BaseFont baseFont) { BaseFont = baseFont; }

        internal SharpPdf.BaseFont BaseFont { get; }
    }

    public static class PdfFontFactory
    {
        /// <summary>
        /// Only the standard fonts, which need no font file.
        /// </summary>
        public static PdfFont CreateFont(string fontProgram)
        {
            return new PdfFont(SharpPdf.BaseFont.CreateFont(fontProgram, SharpPdf.BaseFont.CP1252, false));
        }
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        /// <summary>
        /// Creates the file at once; its content is written when the document closes.
        /// </summary>
        public PdfWriter(string filename) { Stream = new FileStream(filename, FileMode.Create); }

        internal Stream Stream { get; }
    }

    public class PdfDocument
    {
        public PdfDocument(PdfWriter writer) { Writer = writer; }

        internal PdfWriter Writer { get; }

        internal bool Closed { get; set; }

        public bool IsClosed() { return Closed; }
    }
}

namespace iText.Layout
{
    public class Document
    {
        private readonly Sharp.Document document = new Sharp.Document(Sharp.PageSize.A4, 36, 36, 36, 36);
        private readonly PdfDocument pdfDocument;

        public Document(PdfDocument pdfDoc)
        {
            pdfDocument = pdfDoc;
            SharpPdf.PdfWriter.GetInstance(document, pdfDoc.Writer.Stream);
            document.Open();
        }

        public Document Add(ElementPropertyContainer element)
        {
            document.Add(element.ToSharp(null));
            return this;
        }

        /// <summary>
        /// Finishes the file and closes it.
        /// </summary>
        public void Close()
        {
            pdfDocument.Closed = true;
            document.Close();
        }

        public PdfDocument GetPdfDocument() { return pdfDocument; }
    }
}

namespace iText.Layout.Properties
{
    public enum TextAlignment
    {
        LEFT = Sharp.Element.ALIGN_LEFT,
        CENTER = Sharp.Element.ALIGN_CENTER,
        JUSTIFIED = Sharp.Element.ALIGN_JUSTIFIED
    }

    /// <summary>
    /// Only percent values.
    /// </summary>
    public class UnitValue
    {
        private UnitValue(float value) { Value = value; }

        internal float Value { get; }

        public static UnitValue CreatePercentValue(float value) { return new UnitValue(value); }

        /// <summary>
        /// Turns column weights into percents of the table's width.
        /// </summary>
        public static UnitValue[] CreatePercentArray(float[] columnWidths)
        {
            float sum = columnWidths.Sum();
            return columnWidths.Select(w => new UnitValue(w * 100f / sum)).ToArray();
        }
    }
}

namespace iText.Layout.Borders
{
    public abstract class Border
    {
        public static readonly Border NO_BORDER = null;

        protected Border(float width) { Width = width; }

        internal float Width { get; }
    }

    public class SolidBorder : Border
    {
        public SolidBorder(float width) : base(width) { }
    }
}

namespace iText.Layout.Element
{
    /// <summary>
    /// Font, size and alignment not set on an element are taken from the element that holds it.
    /// </summary>
    public abstract class ElementPropertyContainer
    {
        internal PdfFont font;
        internal float? fontSize;
        internal TextAlignment? textAlignment;

        internal abstract Sharp.IElement ToSharp(ElementPropertyContainer parent);

        internal void Inherit(ElementPropertyContainer parent)
        {
            if (parent == null) return;
            font = font ?? parent.font;
            fontSize = fontSize ?? parent.fontSize;
            textAlignment = textAlignment ?? parent.textAlignment;
        }
    }

    public abstract class BlockElement<T> : ElementPropertyContainer where T : BlockElement<T>
    {
        public T SetFont(PdfFont font) { this.font = font; return (T)this; }

        public T SetFontSize(float fontSize) { this.fontSize = fontSize; return (T)this; }

        public T SetTextAlignment(TextAlignment textAlignment) { this.textAlignment = textAlignment; return (T)this; }
    }

    public class Paragraph : BlockElement<Paragraph>
    {
        private readonly string text;
        private float? fixedLeading;

        public Paragraph(string text) { this.text = text; }

        public Paragraph SetFixedLeading(float leading) { fixedLeading = leading; return this; }

        internal override Sharp.IElement ToSharp(ElementPropertyContainer parent)
        {
            Inherit(parent);
            float size = fontSize ?? Sharp.Font.DEFAULTSIZE;
            Sharp.Paragraph paragraph = new Sharp.Paragraph(text ?? string.Empty,
                font == null ? new Sharp.Font(Sharp.Font.HELVETICA, size) : new Sharp.Font(font.BaseFont, size));
            paragraph.Alignment = (int)(textAlignment ?? TextAlignment.LEFT);
            // A leading under the font size still keeps the lines from running into each other.
            if (fixedLeading.HasValue) paragraph.SetLeading(Math.Max(fixedLeading.Value, size), 0);
            return paragraph;
        }
    }

    public class Cell : BlockElement<Cell>
    {
        private readonly int rowspan;
        private readonly int colspan;
        private readonly List<ElementPropertyContainer> content = new List<ElementPropertyContainer>();
        // A cell starts with a thin solid border on every side.
        private Border sides = new SolidBorder(0.5f);
        private Border bottom = new SolidBorder(0.5f);

        public Cell() : this(1, 1) { }

        /// <summary>
        /// A span under 1 counts as 1.
        /// </summary>
        public Cell(int rowspan, int colspan)
        {
            this.rowspan = Math.Max(rowspan, 1);
            this.colspan = Math.Max(colspan, 1);
        }

        public Cell Add(ElementPropertyContainer element) { content.Add(element); return this; }

        public Cell SetBorder(Border border) { sides = bottom = border; return this; }

        public Cell SetBorderBottom(Border border) { bottom = border; return this; }

        internal override Sharp.IElement ToSharp(ElementPropertyContainer parent)
        {
            Inherit(parent);
            SharpPdf.PdfPCell cell = new SharpPdf.PdfPCell { Rowspan = rowspan, Colspan = colspan };
            cell.Border = (sides == null ? 0 : Sharp.Rectangle.TOP_BORDER | Sharp.Rectangle.LEFT_BORDER | Sharp.Rectangle.RIGHT_BORDER)
                | (bottom == null ? 0 : Sharp.Rectangle.BOTTOM_BORDER);
            cell.BorderWidth = sides?.Width ?? 0;
            cell.BorderWidthBottom = bottom?.Width ?? 0;
            foreach (ElementPropertyContainer element in content) cell.AddElement(element.ToSharp(this));
            return cell;
        }
    }

    public class Table : BlockElement<Table>
    {
        private readonly float[] columnWidths;
        private readonly List<Cell> cells = new List<Cell>();
        private UnitValue width;

        public Table(UnitValue[] columnWidths) { this.columnWidths = columnWidths.Select(c => c.Value).ToArray(); }

        public Table SetWidth(UnitValue width) { this.width = width; return this; }

        /// <summary>
        /// The columns always keep their given percents here, so there is nothing more to set.
        /// </summary>
        public Table SetFixedLayout() { return this; }

        public Table AddCell(Cell cell) { cells.Add(cell); return this; }

        internal override Sharp.IElement ToSharp(ElementPropertyContainer parent)
        {
            Inherit(parent);
            SharpPdf.PdfPTable table = new SharpPdf.PdfPTable(columnWidths) { WidthPercentage = width?.Value ?? 100f };
            foreach (Cell cell in cells) table.AddCell((SharpPdf.PdfPCell)cell.ToSharp(this));
            // A last row left short is still drawn.
            table.CompleteRow();
            return table;
        }
    }
}
