/*
 * Builds a fuel sales-tax exemption certificate as a PDF from the fields of a CertificateDto and
 * writes it to a primary folder, with an optional second copy in another folder. MakePdf first
 * derives the file name from the vessel, voyage, fuel types, next port and delivery date. It then
 * removes any earlier file of that name from both folders and lays out a title block followed by
 * four iText tables. Finally it closes the document and copies the finished file. Exceptions
 * raised inside the try are logged and returned as a CommonDto with Code "Error" instead of being
 * rethrown.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Entities.Dtos;
using iText.Kernel.Pdf;
using iText.Kernel.Font;
using iText.IO.Font.Constants;
using iText.Layout;
using iText.Kernel.Pdf.Xobject;
using iText.IO.Image;
using iText.Kernel.Geom;
using iText.Layout.Element;
using log4net;
using iText.Layout.Properties;
using iText.Layout.Borders;

namespace MellaVia.Utils
{
    /// <summary>
    /// Holds no state besides the shared static logger, so one instance can produce any number of
    /// certificates. Each call opens and closes its own document and file.
    /// </summary>
    public class Pdf
    {
        /// <summary>
        /// The logger is named after the declaring type, Pdf. It records the full path on success,
        /// and the path, message and exception on failure.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// ruta is the primary folder and ruta2 an optional second folder. Both are joined to the
        /// file name by plain concatenation, so each must already end with a directory separator.
        /// An empty ruta2 means no second copy. The result's Value is the bare file name without a
        /// folder on success, or "Error: " plus the exception message on failure.
        /// </summary>
        public CommonDto MakePdf(CertificateDto certificateDto, string ruta, string ruta2)
        {
            // Only the exact text "True" turns debug mode on. Both folders are then set to the
            // same DEBUG_PATH, and because they become equal the copy at the end is skipped, so
            // only one file is written. This lookup runs before the try block, so a missing
            // DEBUG_MODE or DEBUG_PATH key throws to the caller instead of producing an Error
            // result.
            if (ConfigurationManager.AppSettings["DEBUG_MODE"].ToString() == "True")
            {
                ruta = ConfigurationManager.AppSettings["DEBUG_PATH"].ToString();
                ruta2 = ConfigurationManager.AppSettings["DEBUG_PATH"].ToString();
            }
            // The fuel label reflects which lifted quantities are filled in. MGO alone gives
            // "MGO", VLSFO alone gives "VLSFO", both give "MGO & VLSFO", and neither leaves the
            // label empty, which puts two spaces in a row in the file name. The tests compare
            // against string.Empty, so a null quantity counts as present.
            string cadenaCombustibles = string.Empty;
            if (certificateDto.LiftedQuantity_MGO != string.Empty)
            {
                cadenaCombustibles = "MGO";
            }
            if (certificateDto.LiftedQuantity_VLSFO != string.Empty)
            {
                if (cadenaCombustibles != string.Empty)
                {
                    cadenaCombustibles += " & VLSFO";
                }
                else
                {
                    cadenaCombustibles = "VLSFO";
                }
            }
            // For example, vessel "Aurora", voyage 12, only MGO lifted and next port "Panama"
            // yield "CA TAX Aurora V.12 MGO Panama " followed by the delivery date and ".pdf". The
            // delivery date is used as given, so a date written with slashes makes the name fail
            // the check below.
            var nombrePdf = 
                "CA TAX " + 
                certificateDto.VesselName + 
                " V." + 
                certificateDto.VoyageNo.ToString() + 
                " " + 
                cadenaCombustibles + 
                " " + 
                certificateDto.NextPort + 
                " " + 
                certificateDto.DeliveryDate + 
                ".pdf";
            // The document is declared outside the try so that the catch block can still reach it
            // and close it if layout fails part way.
            Document pdf = null;
            try
            {
                // Only the file name is checked, not the folders, because '/' and similar
                // characters in the DTO fields would otherwise be read as path separators. The
                // check comes before any deletion, so a rejected name leaves existing files
                // untouched. The ArgumentException is caught below and returned as an Error
                // result.
                if (nombrePdf.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new ArgumentException("Invalid characters in file name: " + nombrePdf);
                }
                // Deleting first means a certificate generated again with the same name replaces
                // the earlier one.
                if (File.Exists(ruta + nombrePdf))
                {
                    File.Delete(ruta + nombrePdf);
                }
                // The second folder must be cleared too, because File.Copy without the overwrite
                // flag throws when the destination exists. If ruta2 equals ruta, this test finds
                // nothing, since the file was just deleted above.
                if (ruta2 != string.Empty && File.Exists(ruta2 + nombrePdf))
                {
                    File.Delete(ruta2 + nombrePdf);
                }
                // The Document wraps a PdfDocument, which wraps a PdfWriter that creates the file
                // at once. The default page size of A4 applies. Nothing is complete on disk until
                // Close is called on the Document, which closes the whole chain.
                pdf = new Document(new PdfDocument(new PdfWriter(ruta + nombrePdf)));
                // This is a standard Type 1 font. It is set on every paragraph and cell, because
                // elements otherwise use iText's default font.
                PdfFont fontTimes = PdfFontFactory.CreateFont(StandardFonts.TIMES_ROMAN);
                Paragraph parrafo;
                // A fixed leading smaller than the font size, such as 5 points for 14-point text,
                // packs the heading lines closely together. Each heading line sets its own
                // leading, so spacing changes must be made line by line.
                parrafo = new Paragraph("Regulation 1621")
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFontSize(14f)
                    .SetFixedLeading(5f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                parrafo = new Paragraph("Certificate E")
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetFontSize(14f)
                    .SetFixedLeading(4f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                parrafo = new Paragraph("EXEMPTION CERTIFICATE")
                    .SetTextAlignment(TextAlignment.CENTER)
                    .SetFontSize(12f)
                    .SetFixedLeading(3f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                parrafo = new Paragraph("SUPPORTING EXEMPT FUEL PURCHASES")
                    .SetTextAlignment(TextAlignment.CENTER)
                    .SetFontSize(12f)
                    .SetFixedLeading(3f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                parrafo = new Paragraph(" UNDER SECTION 6385(C) – WATER CARRIERS")
                    .SetTextAlignment(TextAlignment.CENTER)
                    .SetFontSize(12f)
                    .SetFixedLeading(3f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                // The 30-point leading pushes this sentence well below the centred heading.
                parrafo = new Paragraph
                    ("Sale of petroleum products free of sales tax under Section 6385 © of the California Revenue and Taxation")
                    .SetTextAlignment(TextAlignment.JUSTIFIED)
                    .SetFontSize(11f)
                    .SetFixedLeading(30f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                // The negative leading of -27 pulls this single word back up after the 30-point
                // line above it, so that "Code" sits just under the sentence it completes. The two
                // leading values work as a pair, and changing one moves this word.
                parrafo = new Paragraph("Code")
                    .SetTextAlignment(TextAlignment.JUSTIFIED)
                    .SetFontSize(11f)
                    .SetFixedLeading(-27f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                // An empty paragraph with 3-point leading serves only as a small gap before the
                // first table.
                parrafo = new Paragraph("")
                    .SetTextAlignment(TextAlignment.JUSTIFIED)
                    .SetFontSize(11f)
                    .SetFixedLeading(3f)
                    .SetFont(fontTimes);
                pdf.Add(parrafo);
                // The 8:10 ratio over the full width gives the label column about 44% and the
                // value column about 56%. With fixed layout, the widths come from these
                // percentages and not from the cell contents. Cells fill the table row by row from
                // left to right, so label and value cells must alternate; adding or removing one
                // cell shifts every later row.
                Table tabla = new Table(UnitValue.CreatePercentArray(new float[] { 8f, 10f }));
                tabla.SetWidth(UnitValue.CreatePercentValue(100));
                tabla.SetFixedLayout();

                Cell celda;
                // Label cells have no border. Value cells below add a 1-point bottom rule, which
                // prints as a line to write on.
                celda = new Cell().Add(new Paragraph("1. Purchasing Common Carrier:"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.CTPurchasingCommonCarrier))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                // The non-breaking space keeps the item number on the same line as its first word.
                // The value cell beside this label is left empty and unruled; the registration
                // number and its rule appear on the next row, beside the continuation of this
                // label.
                celda = new Cell().Add(new Paragraph("2.\u00A0Fuel Exemption Registration No. \t\t"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("or Seller’s Permit No. of Purchaser: \t\t"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.CTFuelExemptionRegistrationNo))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("3.\u00A0Vessel Name:"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.VesselName))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("4. Voyage No.: "))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                // The same voyage number also appears in the file name built above.
                celda = new Cell().Add(new Paragraph(certificateDto.VoyageNo.ToString()))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("5. Port of Loading:  "))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.PortName))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("6. Delivery Date:   "))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.DeliveryDate))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("7. First Out-of-State Destination:"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.NextPort))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("8.\u00A0Retailer of the Petroleum Product:"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.CTRetailerPetroleumProduct))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("9. *Invoice No. of Purchase:"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                // The invoice number is printed as an empty ruled blank, which the retailer
                // completes by hand as the note on the next row says.
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(" (*To be completed by retailer)"))
                    .SetFontSize(9f)
                    .SetTextAlignment(TextAlignment.LEFT)
                    .SetBorder(Border.NO_BORDER)
                    .SetFont(fontTimes);
                tabla.AddCell(celda);
                // The final three cells complete the note's row with an empty cell, then add a row
                // of two ruled blanks. That gives 24 cells in 12 full rows, so no row is left
                // short.
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                // Adding the table lays it out on the page at this point. The same variable is
                // then reused for the next table.
                pdf.Add(tabla);

                // The columns run in a 12:3:3 ratio, about 67%, 17% and 17%: the item text, then
                // the fuel oil and MDO/MGO amounts in metric tons. Cells go in groups of three per
                // row, beginning with a two-row header.
                tabla = new Table(UnitValue.CreatePercentArray(new float[] { 12f, 3f, 3f }));
                tabla.SetWidth(UnitValue.CreatePercentValue(100));
                tabla.SetFixedLayout();

                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("FUEL OIL"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("MDO/MGO"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("(MT)"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("(MT)"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("10. Quantity consumed to first out-of-state destination."))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F10QuantityConsumedFirst_FuelOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F10QuantityConsumedFirst_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("11. Quantity used while in port"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F11QuantityUsedPort_FuelOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F11QuantityUsedPort_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("12. Total of Lines 10 and 11 above."))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F12TotalofLines_FUELOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F12TotalofLines_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("13. Quantity on board on arrival at port."))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F13QuantityBoardArrival_FUELOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F13QuantityBoardArrival_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("14. Quantity subject to sales tax"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("(Line 12 less line 13. If line 13 more than line 12, show zero "))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F14QuantitySubjectSalesTax_FUELOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F14QuantitySubjectSalesTax_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("15.    Quantity loaded this loading."))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F15QuantityLoadedLoading_FUELOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F15QuantityLoadedLoading_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("16.    Quantity shown on Line 14 above"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F16QuantityShownAbove_FUELOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F16QuantityShownAbove_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("17.    Quantity exempt from sales tax"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F17QuantityExemptSalesTax_FUELOIL))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.F17QuantityExemptSalesTax_MDOMGO))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("(Line 15 less Line 16)"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.LEFT)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                pdf.Add(tabla);

                // A one-column table holds the certification paragraph at 8 points, justified,
                // without borders, so it spans the full text width.
                tabla = new Table(UnitValue.CreatePercentArray(new float[] { 18f }));
                tabla.SetWidth(UnitValue.CreatePercentValue(100));
                tabla.SetFixedLayout();

                celda = new Cell().Add(new Paragraph("The undersigned certifies that it is a common carrier lawfully operating as such, and that the fuel oil or other petroleum products purchased exempt from sales tax reimbursement are to be shipped to an out-of-state destination for use by said Company in the conduct of its business as a common carrier, and that the undersigned purchasing carrier is lawfully engaged in transporting cargo as a common carrier over the route in this state by which it will transport the fuel oil or other petroleum products.  In the event any of such property is used for any purpose other than that specified in the certificate, it is understood that the purchaser is required by the Sales and Use Tax Law to report and pay tax, measured by the purchase price of such property.  To qualify for the exemption,a common carrier who is not otherwise required to hold a valid seller’s permit must register with the Board of Equalization and obtain a fuel exemption number no later than 45 days after taking the fuel on board."))
                .SetFontSize(8f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                pdf.Add(tabla);

                // The columns run in a 3:6:3:6 ratio, as label, value, label, value. A cell built
                // with Cell(1, 3) spans three columns, so the company name and title fill the rest
                // of their rows. Each row's column spans must add up to four, or the following
                // cells move to the wrong place.
                tabla = new Table(UnitValue.CreatePercentArray(new float[] { 3f, 6f, 3f, 6f }));
                tabla.SetWidth(UnitValue.CreatePercentValue(100));
                tabla.SetFixedLayout();

                celda = new Cell().Add(new Paragraph("Purcharser:"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell(1, 3).Add(new Paragraph(certificateDto.CTPurcharser))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                // The smaller caption sits under the ruled company-name line. It is shifted one
                // column right by the empty cell before it, so it lines up under the value.
                celda = new Cell(1, 3).Add(new Paragraph("(Company Name)"))
                .SetFontSize(8f)
                .SetTextAlignment(TextAlignment.CENTER)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                // The signer's name and the date share one row as two label/value pairs. The
                // signature caption follows on the next row under the signer's rule.
                celda = new Cell().Add(new Paragraph("Signed by:"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.CTSignedBy))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("Date:"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(certificateDto.CTDate))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell().Add(new Paragraph("(Signature of Authorized Agent)"))
                .SetFontSize(8f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                tabla.AddCell(new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)).SetFont(fontTimes);
                tabla.AddCell(new Cell().Add(new Paragraph(""))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes));
                // The title row mirrors the purchaser row: a label followed by a value spanning
                // three columns with a bottom rule. A caption listing example titles follows it.
                celda = new Cell().Add(new Paragraph("Title:"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell(1, 3).Add(new Paragraph(certificateDto.CTTitle))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetBorderBottom(new SolidBorder(1))
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                celda = new Cell(0, 4).Add(new Paragraph("(Owner, Partner, Purchasing Agent, etc.)"))
                .SetFontSize(9f)
                .SetTextAlignment(TextAlignment.JUSTIFIED)
                .SetBorder(Border.NO_BORDER)
                .SetFont(fontTimes);
                tabla.AddCell(celda);
                pdf.Add(tabla);

                // Closing writes the rest of the PDF and releases the file. It must come before
                // the copy below, or the copy would start from an unfinished file that is still
                // open.
                pdf.Close();
                // The second copy is only made when a secondary folder other than the first is
                // given, so debug mode makes none. It is made from the finished primary file, so
                // both copies are identical.
                if (ruta2 != string.Empty && ruta2 != ruta)
                {
                    // If the copy fails, for example because ruta2 does not exist, the exception
                    // goes to the catch block and an Error result is returned, although the
                    // primary file is already complete.
                    File.Copy(ruta + nombrePdf, ruta2 + nombrePdf);
                }
                // Only the primary path is logged, even when a second copy was made.
                Log.Info("Archivo Pdf creado -> " + ruta + nombrePdf);
                // The caller receives only the file name and must join it with the folder it
                // passed in to locate the file.
                return new CommonDto()
                {
                    Code = "OK",
                    Value = nombrePdf
                };
            }
            catch (Exception e)
            {
                // A document that the failure left open is closed, so that its file is released.
                if (pdf != null && !pdf.GetPdfDocument().IsClosed())
                {
                    pdf.Close();
                }
                // The attempted path is logged even when the name failed the character check. The
                // catch block deletes nothing, so a partly written file can stay in ruta until a
                // later run with the same name removes it. Every exception inside the try ends
                // here and becomes a returned result.
                Log.Error("Error creando archivo Pdf " + ruta + nombrePdf);
                Log.Error("Error archivo Pdf :" + e.Message);
                Log.Error(e);
                return new CommonDto()
                {
                    Code = "Error",
                    Value = ("Error: " + e.Message)
                };
            }
        }
    }
}
