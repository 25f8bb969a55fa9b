/*
 * Builds an A4 quotation PDF in memory with iTextSharp from a DataTemplate and returns it as a
 * byte array. CreateSheet opens the document, then adds one full-width table per section in a
 * fixed top-to-bottom order: logo, party addresses, a spacer, the quotation details grid, another
 * spacer, the line items, the totals with terms and signature, and a closing image. Each layout
 * method builds and returns a PdfPTable and does not add it itself, so CreateSheet alone decides
 * where a section appears. The static helpers give all cells the same padding and light-grey
 * borders. Three images are read from the web application's content folder through HttpContext, so
 * generation depends on a live HTTP request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using iTextSharp.text;
using iTextSharp.text.pdf;

/// <summary>
/// Holds the nested data classes that callers fill in, plus the layout code that turns one
/// DataTemplate into a PDF.
/// </summary>
public class QuotationTemplate
{
    #region Properties

    /// <summary>
    /// Input for one quotation. Every value is a preformatted string that is written into the PDF
    /// exactly as given, with no parsing, rounding or currency formatting.
    /// </summary>
    public class DataTemplate
    {
        public string Title { get; set; }

        public string QuotationNumber { get; set; }
        public string EnquiryId { get; set; }
        public string EnqAssignTo{ get; set; }

        public string EnqDate { get; set; }
        /// <summary>
        /// CreateInvoiceDetailsHeader reads all three parties without null checks, so Buyer,
        /// Shipper and Vendor must be set before CreateSheet is called.
        /// </summary>
        public InvoiceHeader Buyer { get; set; }
        public InvoiceHeader Shipper { get; set; }
        public InvoiceHeader Vendor { get; set; }

        /// <summary>
        /// One table row is drawn per element, in list order. The list must not be null; an empty
        /// list gives an item table with only its column titles.
        /// </summary>
        public List<Item> Items { get; set; }

        public string BankDetails { get; set; }
        /// <summary>
        /// Shown after an "Amount In Words : " prefix in the summary table's second row, left of
        /// the IGST and grand total block.
        /// </summary>
        public string AmountInWords { get; set; }
        /// <summary>
        /// This and the other amount strings below are printed as label and value pairs in the
        /// summary's right-hand column; nothing here checks that they add up.
        /// </summary>
        public string PNFAmount { get; set; }
        public string FreightAmount { get; set; }
        public string TotalAmountBeforeTax { get; set; }
        public string AddCGST { get; set; }
        public string AddSGST { get; set; }
        public string AddIGST { get; set; }
        public string TaxAmountGST { get; set; }
        public string TotalAmountAfterTax { get; set; }
        public string Remarks { get; set; }

        public string IncoTerms { get; set; }
        public string PackagingCharges { get; set; }
        public string Freight { get; set; }
        public string ModeOfTransport { get; set; }
        public string Warranty { get; set; }
        public string LeadTime { get; set; }
        public string InStock { get; set; }
        public string PaymentTerms { get; set; }
        public string ValidityOfQuot { get; set; }
        public string Disclaimer { get; set; }
    }

    /// <summary>
    /// One quoted product. CreateItemTable spreads its fields over nine columns, stacking several
    /// fields inside a single column where needed.
    /// </summary>
    public class Item
    {
        public string SNo { get; set; }
        public string CstMatCode { get; set; }
        public string ProductDesc { get; set; }
        public string Make { get; set; }
        /// <summary>
        /// MNo, Spc and IndLeadTime each add a labelled line to the description cell unless they
        /// equal "". A null value is not equal to "", so it still adds the label with no text after
        /// it.
        /// </summary>
        public string MNo { get; set; }
        public string Spc { get; set; }
        public string IndLeadTime { get; set; }
        public string UOM { get; set; }
        public string HSN { get; set; }
        public string ListPrice { get; set; }
        public string Qty { get; set; }
        /// <summary>
        /// Printed under the unit price in the "Unit Price" column. Null is shown as blank there.
        /// </summary>
        public string Discount { get; set; }
        public string UnitPrice { get; set; }
        public string Amount { get; set; }
        /// <summary>
        /// CGST, IGST and SGST are dereferenced for every item, so all three must be non-null even
        /// when the rate does not apply.
        /// </summary>
        public GST CGST { get; set; }
        public GST IGST { get; set; }
        public GST SGST { get; set; }
        public string Total { get; set; }
    }

    /// <summary>
    /// A tax line for one item: the rate and the amount, both shown as given.
    /// </summary>
    public class GST
    {
        public string Percentage { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Address block for one party. Name, Address, City, State, Pin, GSTIN and PAN each fill one
    /// row of that party's column in CreateInvoiceDetailsHeader.
    /// </summary>
    public class InvoiceHeader
    {
        public string VCode { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Pin { get; set; }
        public string Contact { get; set; }
        public string GSTIN { get; set; }
        public string PAN { get; set; }

    }

    /// <summary>
    /// A page event handler registered on the writer. It also measures a one-row footer table, and
    /// CreateSheet adds that height to the bottom page margin.
    /// </summary>
    private class HeaderFooterTable : PdfPageEventHelper
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor. Its height is measured straight after its only row is
        /// added.
        /// </summary>
        protected PdfPTable footerTable;
        protected Phrase footer;

        /// <summary>
        /// Added by CreateSheet to the fixed top and bottom margins when the Document is created.
        /// </summary>
        protected float tableHeaderHeight;
        protected float tableFooterHeight;

        /// <summary>
        /// A field initialiser, so it runs before the constructor body that uses this font for the
        /// footer text.
        /// </summary>
        private Font footerFont_Small = FontFactory.GetFont("Helvetica", 5);

        #endregion

        #region Constructors

        /// <summary>
        /// The dataTemplate argument is not read here, so the footer content is the same for every
        /// quotation.
        /// </summary>
        public HeaderFooterTable(DataTemplate dataTemplate)
        {
            //Initialize Footer Table
            footerTable = new PdfPTable(1);
            // TotalHeight can only be computed once the width is fixed. Locking the width at 550
            // points lets the line below measure the row without rendering it.
            footerTable.TotalWidth = 550;
            footerTable.LockedWidth = true;
            footerTable.DefaultCell.Border = 0;
            // The table has a single column, so this one cell makes a complete row. The 5-point
            // font keeps the row short.
            footerTable.AddCell(new Phrase("You have any query about this quotation please contact , 0000-000000,sales@vendor.example \\n --------------------* this is a system gener ated quotation. *---------------" +
                "", footerFont_Small));
            // This captures the height at this moment. Cells added after this line would not
            // change tableFooterHeight or the margin CreateSheet derives from it.
            tableFooterHeight = footerTable.TotalHeight;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the stored value and is meant to be read after construction, when CreateSheet
        /// sizes the page margins.
        /// </summary>
        public float GetTableHeaderHeight()
        {
            return tableHeaderHeight;
        }

        public float GetTableFooterHeight()
        {
            return tableFooterHeight;
        }

        #endregion

        #region Overriden Methods

        public override void OnEndPage(PdfWriter writer, Document document)
        {
        }

        #endregion
    }

    #endregion

    public QuotationTemplate()
    {

    }

    /// <summary>
    /// Renders one quotation and returns the PDF bytes. Any exception from layout, image loading or
    /// the data is passed on to the caller.
    /// </summary>
    public byte[] CreateSheet(DataTemplate dataTemplate)
    {
        
        // Starts out empty so that the null-input branch below can return a zero-length array.
        MemoryStream mem = new MemoryStream();

        try
        {
            // A null template gives an empty byte array rather than an exception. Callers should
            // check the length before treating the result as a PDF.
            if (dataTemplate == null)
            {
                return mem.ToArray();
            }

            // Must exist before the Document is created, because its footer height is part of the
            // bottom margin. A4 is 595 points wide; with 20 points on the left and 10 on the
            // right, that leaves 565 points, so every 550-point table fits.
            HeaderFooterTable headerFooterTable = new HeaderFooterTable(dataTemplate);

            //Step 1: Create a Document-object
            Document doc = new Document(PageSize.A4, 20f, 10f, 30f + headerFooterTable.GetTableHeaderHeight(), 25f + headerFooterTable.GetTableFooterHeight());

            //Create Memory Stream
            MemoryStream memory = new MemoryStream();


            //Step 2: Create a PdfWriter that listens to the document
            using (PdfWriter writer = PdfWriter.GetInstance(doc, memory))
            {
                // Two families of bold fonts are used: a white one for titles drawn on the black
                // HeaderCell background, and a dark one for labels on plain cells.
                Font fontHeader = FontFactory.GetFont("Helvetica", 9, Font.BOLD);
                Font fontWHeader = FontFactory.GetFont("Helvetica", 8, Font.BOLD, BaseColor.White);
                Font fontHCells = FontFactory.GetFont("Helvetica", 8, Font.BOLD);
                Font fontCells = FontFactory.GetFont("Helvetica", 8);
                // Registered before doc.Open so the handler receives the events for the first page
                // as well.
                writer.PageEvent = headerFooterTable;

                doc.Open();
                //adding main Header
                PdfPTable headerTable = CreateHeader(dataTemplate, fontHeader, fontCells);
                
                // Each doc.Add appends below the previous table, so the order of these calls is
                // the vertical order of the sections in the PDF.
                doc.Add(headerTable);

                // Call order matters only for placement. Each Create method builds its own table
                // and reads only dataTemplate and the fonts passed in.
                PdfPTable invoiceDetailsHeader = CreateInvoiceDetailsHeader(dataTemplate, fontHeader, fontWHeader, fontCells, fontHCells);
                doc.Add(invoiceDetailsHeader);
                PdfPTable invoiceDetailsHeader21 = CreateInvoiceDetailsHeader21(dataTemplate, fontHeader, fontWHeader, fontCells, fontHCells);
                doc.Add(invoiceDetailsHeader21);
                PdfPTable invoiceDetailsHeader2 = CreateInvoiceDetailsHeader2(dataTemplate, fontHeader, fontCells, fontHCells);
                doc.Add(invoiceDetailsHeader2);
                
                PdfPTable invoiceDetailsHeader31 = CreateInvoiceDetailsHeader31(dataTemplate, fontHeader, fontWHeader, fontCells, fontHCells);
                doc.Add(invoiceDetailsHeader31);

                // This table can grow past one page. Its first row is set to repeat, so the column
                // titles reappear at the top of each continuation page.
                PdfPTable itemsTable = CreateItemTable(dataTemplate, fontHeader, fontWHeader, fontCells);
                doc.Add(itemsTable);

                PdfPTable invoiceSummary = CreateInvoiceSummary(dataTemplate, fontHeader, fontCells);
                doc.Add(invoiceSummary);

                PdfPTable Footers = CreateFooter(dataTemplate, fontHeader, fontCells);
                doc.Add(Footers);

                // Closing the document writes out the PDF. It must happen inside the using block,
                // before the writer is disposed, or the stream stays incomplete.
                doc.Close();
            }

            // The writer may close the MemoryStream when the document closes. MemoryStream.ToArray
            // still works on a closed stream, so the bytes can be read below.
            mem = memory;
        }
        catch (Exception e)
        {
            throw e;
        }

        return mem.ToArray();
    }

    /// <summary>
    /// The nine column titles of the item table. The count must match the nine-column table and the
    /// nine cells CreateItemTable adds per item, or every later cell shifts into the wrong column.
    /// </summary>
    private static List<string> ItemColumns = new List<string>()
    {
        "S.N.",
        "Description",
        "UOM",
        "List Price",
        "Qty",
        "Unit Price",
        "Amount",
        "GST",
        "Total"
    };

    #region Layout Methods

    /// <summary>
    /// Create Top Header
    /// </summary>
    /// <returns>pdfTable</returns>
    private PdfPTable CreateHeader(DataTemplate dataTemplate, Font fontHeader, Font fontCells)
    {
        // A single 550-point column holding the logo image. It is the same width as every other
        // section table, so their edges line up.
        PdfPTable header = new PdfPTable(1);
        header.TotalWidth = 550f;
        header.LockedWidth = true;
        float[] headerwidths = new float[] { 550f };
        header.SetWidths(headerwidths);

        // MapPath turns the virtual path into a physical file path, which is why
        // HttpContext.Current has to exist during the call. Uri then turns that absolute path into
        // a file URI for Image.GetInstance.
        string imagepath = HttpContext.Current.Server.MapPath("~/Content/upload/images/11.png");
        Uri uri = new Uri(imagepath);
        Image gif = Image.GetInstance(uri);

        // These DefaultCell settings apply to cells created by AddCell(Image) below. They must be
        // set before that call to take effect.
        header.DefaultCell.Border = Rectangle.NO_BORDER;
        header.DefaultCell.PaddingTop = 0;
        header.DefaultCell.HorizontalAlignment = 4;
        header.DefaultCell.VerticalAlignment = 4;

        // The image is the table's only cell and fills its single column.
        header.AddCell(gif);

        return header;
    }

    /// <summary>
    /// Five columns: party, 10-point gap, party, 10-point gap, party (175 + 10 + 175 + 10 + 180 =
    /// 550). Every row below adds exactly five cells, so leaving one out would move every later
    /// value one column over.
    /// </summary>
    private PdfPTable CreateInvoiceDetailsHeader(DataTemplate dataTemplate, Font fontHeader, Font fontWHeader, Font fontCells, Font fontHCells)
    {
        // The first column carries Vendor data under the "Consignee" title, the middle column
        // Shipper data, and the last column Buyer data under the "Consignor" title.
        int columns = 5;
        PdfPTable invoiceDetails = new PdfPTable(columns)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };
        invoiceDetails.SetWidths(new float[] { 175f, 10f, 175f, 10f, 180f });
        // With HeaderRows = 1, the row of three titles repeats if this table is split across
        // pages.
        PdfPCell cell;
        //start header Title
        cell = HeaderCell("Consignee", fontWHeader);
        cell.HorizontalAlignment = 1;
        cell.BorderColorBottom = BaseColor.White; cell.BorderColorTop = BaseColor.White;
        // Gap cells have zero border width and white border colours, so the three party boxes look
        // separate.
        invoiceDetails.AddCell(cell);

        // Zero border width hides this cell entirely. It only keeps the column count of the row.
        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = HeaderCell("Shipping Details", fontWHeader);
        cell.HorizontalAlignment = 1;
        cell.BorderColorBottom = BaseColor.White; cell.BorderColorTop = BaseColor.White;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = HeaderCell("Consignor", fontWHeader);
        cell.HorizontalAlignment = 1;
        cell.BorderColorBottom = BaseColor.White; cell.BorderColorTop = BaseColor.White;
        invoiceDetails.AddCell(cell);
        //end header Title

        cell = BodyCell("", fontCells);
        // This row is a blank spacer under the titles. The party cells drop their top and bottom
        // borders, so each column reads as one continuous box from here down.
        cell.BorderColorBottom = BaseColor.White; cell.BorderColorTop = BaseColor.White;
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorBottom = BaseColor.White; cell.BorderColorTop = BaseColor.White;
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorBottom = BaseColor.White; cell.BorderColorTop = BaseColor.White;
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        //start Name
        cell = BodyCell(dataTemplate.Vendor.Name, fontCells);
        // Every party value cell from here down clears its top and bottom border, so rows inside a
        // column join without horizontal rules and only the side borders remain.
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.Shipper.Name, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.Buyer.Name, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End Name

        //start Address
        cell = BodyCell(dataTemplate.Vendor.Address, fontCells);
        // Addresses can wrap over several lines. The row takes the height of its tallest cell, so
        // the other columns grow to match.
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.Shipper.Address, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.Buyer.Address, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End Address

        //Start City
        cell = BodyCell("City - " + dataTemplate.Vendor.City, fontCells);
        // The label is joined to the value with string concatenation, so a null City prints just
        // the label.
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("City - " + dataTemplate.Shipper.City, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("City - " + dataTemplate.Buyer.City, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End City

        //Start State
        cell = BodyCell("State - " + dataTemplate.Vendor.State, fontCells);
        // State, pincode, GST number and PAN rows follow the same pattern: a labelled value per
        // party and an invisible gap cell between each pair.
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("State - " + dataTemplate.Shipper.State, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("State - " + dataTemplate.Buyer.State, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End State

        //Start Pin code
        cell = BodyCell("Pincode - " + dataTemplate.Vendor.Pin , fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("Pincode - " + dataTemplate.Shipper.Pin, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("Pincode - " + dataTemplate.Buyer.Pin, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End Pin Code

        //Start GST
        cell = BodyCell("GST No. - " + dataTemplate.Vendor.GSTIN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("GST No. - " + dataTemplate.Shipper.GSTIN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("GST No. - " + dataTemplate.Buyer.GSTIN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End GST

        //Start PAN
        cell = BodyCell("PAN No. - " + dataTemplate.Vendor.PAN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("PAN No. - " + dataTemplate.Shipper.PAN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("PAN No. - " + dataTemplate.Buyer.PAN , fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End PAN
        //Start Empty


        Font NotifyFont = FontFactory.GetFont("Helvetica", 9, Font.BOLD);
        // Bold 9-point font for the account-manager name in the last row.
        Font fontH = FontFactory.GetFont("Helvetica", 9, Font.BOLD);

        // A blank row that puts the "Your Account Manager" caption in the last column; the other
        // two party columns stay blank.
        cell = BodyCell("", fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);
        // Centred on a light grey fill. With no top or bottom border, it merges with the name cell
        // directly below.
        cell = BodyCell("Your Account Manager", NotifyFont);
        cell.HorizontalAlignment = 1;
        cell.BackgroundColor = BaseColor.LightGray;
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);
        //End Empty

        cell = BodyCell("", fontCells);
        // The last row keeps its bottom border, unlike the rows above, so each party box is closed
        // at the bottom.
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White; cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        invoiceDetails.AddCell(cell);

        // EnqAssignTo is the only template field in this row. It sits under the "Your Account
        // Manager" caption in the last column.
        cell = BodyCell(dataTemplate.EnqAssignTo, fontH);
        
        cell.HorizontalAlignment = 1;
        cell.BorderWidthTop = 0;
        invoiceDetails.AddCell(cell);

        return invoiceDetails;
    }

    /// <summary>
    /// One 550-point column with a blank black title row, a blank spacer and a black "PO Details"
    /// bar, separating the address block from the details grid.
    /// </summary>
    private PdfPTable CreateInvoiceDetailsHeader21(DataTemplate dataTemplate, Font fontHeader, Font FontWHeader, Font fontCells, Font fontHCells)
    {
        // HeaderRows = 1 makes the blank black first row repeat if this small table splits across
        // pages.
        int columns = 1;
        PdfPTable invoiceDetails = new PdfPTable(columns)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };
        invoiceDetails.SetWidths(new float[] { 550f });
        // empty Title
        PdfPCell cell;
        // The text is empty, so this row shows only as a thin black band.
        cell = HeaderCell("", fontHeader);

        invoiceDetails.AddCell(cell);

        cell = new PdfPCell(new Phrase(" ", fontCells)) { PaddingLeft = 1, PaddingRight = 1, PaddingTop = 1, PaddingBottom = 1 };
        cell.BorderWidth = 0;
        cell.BorderColor = BaseColor.White;
        cell.Colspan = 2;
        invoiceDetails.AddCell(cell);


        // White bold text on black, centred both ways (1 is centre horizontally, 5 is middle
        // vertically).
        cell = new PdfPCell(new Phrase("PO Details", FontWHeader)) { PaddingLeft = 1, PaddingRight = 1, PaddingTop = 3, PaddingBottom = 3 };
        cell.BorderWidth = .1f;
        cell.BackgroundColor = BaseColor.Black;
        cell.BorderColor = BaseColor.LightGray;
        cell.VerticalAlignment = 5;
        cell.HorizontalAlignment = 1;
        cell.Colspan = 2;
        invoiceDetails.AddCell(cell);


        return invoiceDetails;
    }

    //Invoice deatils pdf cells Quotation No, quotation validity, Enquiry Date ,payment term , your refer
    private PdfPTable CreateInvoiceDetailsHeader2(DataTemplate dataTemplate, Font fontHeader, Font fontCells, Font fontHCells)
    {
        // Label and value pairs on three rows; the widths 90 + 230 + 90 + 140 make 550. Labels use
        // the bold cell font and values the plain one.
        int columns = 4;
        PdfPTable invoiceDetails = new PdfPTable(columns)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };
        // Columns 1 and 3 hold labels and columns 2 and 4 hold values. Each row needs four cells
        // to stay complete.
        invoiceDetails.SetWidths(new float[] { 90f, 230f, 90f, 140f });

        PdfPCell cell;

        //Start first Row
        cell = BodyCell("Quotation No.", fontHCells);
        // With HeaderRows = 1, this first row (quotation number and validity) repeats if the grid
        // splits across pages.
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.QuotationNumber, fontCells);
        invoiceDetails.AddCell(cell);

        cell = BodyCell("Quotation Validity", fontHCells);
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.ValidityOfQuot, fontCells);
        invoiceDetails.AddCell(cell);
        //End First Row

        //start Second Row
        cell = BodyCell("Enquiry Date", fontHCells);
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.EnqDate, fontCells);
        invoiceDetails.AddCell(cell);

        cell = BodyCell("Payment Terms", fontHCells);
        invoiceDetails.AddCell(cell);

        cell = BodyCell(dataTemplate.PaymentTerms, fontCells);
        invoiceDetails.AddCell(cell);
        //end Second

        //start Third Row
        cell = BodyCell("Your Ref.", fontHCells);
        // "Your Ref." has no value from the template, so the value cell and the whole right-hand
        // pair are blank cells that only complete the row.
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontCells);
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontHCells);
        invoiceDetails.AddCell(cell);

        cell = BodyCell("", fontHCells);
        invoiceDetails.AddCell(cell);

        return invoiceDetails;
    }

    /// <summary>
    /// A spacer before the item table: a blank black row followed by a blank white row.
    /// </summary>
    private PdfPTable CreateInvoiceDetailsHeader31(DataTemplate dataTemplate, Font fontHeader, Font FontWHeader, Font fontCells, Font fontHCells)
    {
        int columns = 1;
        PdfPTable invoiceDetails = new PdfPTable(columns)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };
        invoiceDetails.SetWidths(new float[] { 550f });
        // empty Title
        PdfPCell cell;
        // Empty text in a HeaderCell, so this row shows only as a black band.
        cell = HeaderCell("", fontHeader);

        invoiceDetails.AddCell(cell);

        // The text is a single space rather than empty, which gives the line the height of one
        // 8-point text line.
        cell = new PdfPCell(new Phrase(" ", fontCells)) { PaddingLeft = 1, PaddingRight = 1, PaddingTop = 1, PaddingBottom = 1 };
        cell.BorderWidth = 0;
        cell.BorderColor = BaseColor.White;
        cell.Colspan = 2;
        invoiceDetails.AddCell(cell);
        return invoiceDetails;
    }


    //Item details Table Section 
    private PdfPTable CreateItemTable(DataTemplate dataTemplate, Font fontHeader, Font FontWHeader, Font fontCells)
    {
        // Nine columns whose widths (30 + 120 + 45 + 60 + 45 + 40 + 60 + 100 + 50) add up to the
        // locked 550-point width. The first row is the ItemColumns titles, then nine cells per
        // item follow.
        int columns = 9;
        PdfPTable itemTable = new PdfPTable(columns);
        itemTable.TotalWidth = 550f;
        itemTable.LockedWidth = true;

        float[] itemColumnWidths = new float[] { 30f, 120f, 45f, 60f, 45f, 40f, 60f, 100f, 50f };
        itemTable.SetWidths(itemColumnWidths);
        //start the Header
        foreach (string header in ItemColumns)
        {
            // Centred white bold titles on the black HeaderCell background.
            PdfPCell cell = HeaderCell(header, FontWHeader);
            cell.HorizontalAlignment = 1;
            itemTable.AddCell(cell);
        }
        // Each pass must add exactly nine cells, one per column, in the order of ItemColumns.
        foreach (Item item in dataTemplate.Items)
        {
            //sno
            PdfPCell cell = BodyCell(item.SNo, fontCells);
            // Column 1, the serial number, as given.
            itemTable.AddCell(cell);

            // Column 2 is a one-column nested table of stacked lines: material code, description,
            // make, and up to three optional lines. WidthPercentage 100 makes it fill the outer
            // cell.
            PdfPTable nested = new PdfPTable(1);
            nested.WidthPercentage = 100f;
            nested.HeaderRows = 0;

            PdfPCell cell1 = NestedCell("MatCode: " + item.CstMatCode, fontCells);
            nested.AddCell(cell1);
            cell1 = NestedCell(item.ProductDesc, fontCells);
            nested.AddCell(cell1);
            cell1 = NestedCell("Make: " + item.Make, fontCells);
            nested.AddCell(cell1);
            // Compared only with "", so a null value still adds its labelled line.
            if (item.MNo != "")
            {
                cell1 = NestedCell("M.no: " + item.MNo, fontCells);
                nested.AddCell(cell1);
            }
            if (item.Spc != "")
            {
                cell1 = NestedCell("Spc: " + item.Spc, fontCells);
                nested.AddCell(cell1);
            }
            if (item.IndLeadTime != "")
            {
                cell1 = NestedCell("Lead Time: " + item.IndLeadTime, fontCells);
                nested.AddCell(cell1);
            }
            // Built by hand rather than with HousingCell, with the same zero padding, 0.1 border
            // and grey colour.
            PdfPCell cell11 = new PdfPCell(nested);
            cell11.Padding = 0f;
            cell11.BorderWidth = .1f;
            cell11.BorderColor = BaseColor.LightGray;
            cell = cell11;
            itemTable.AddCell(cell);

            // Column 3 stacks the unit of measure above the HSN code.
            PdfPTable nested2 = new PdfPTable(1);
            nested2.WidthPercentage = 100f;
            nested2.HeaderRows = 0;
            PdfPCell cell2 = NestedCell(item.UOM, fontCells);
            nested2.AddCell(cell2);
            cell2 = NestedCell("HSN: " + item.HSN, fontCells);
            nested2.AddCell(cell2);
            // HousingCell gives the nested table zero padding, so its inner borders meet the outer
            // cell edges.
            cell = HousingCell(nested2);
            itemTable.AddCell(cell);


            //ListPrice
            cell = BodyCell(item.ListPrice, fontCells);
            itemTable.AddCell(cell);

            // Column 5 stacks the quantity above a fixed "Discount:" caption. The discount value
            // itself is on the same line in column 6, so the caption and the value sit side by
            // side across the two columns.
            PdfPTable nested3 = new PdfPTable(1);
            nested3.WidthPercentage = 100f;
            nested3.HeaderRows = 0;
            PdfPCell cell3 = NestedCell(item.Qty, fontCells);
            nested3.AddCell(cell3);
            cell3 = NestedCell("Discount:", fontCells);
            nested3.AddCell(cell3);
            cell = HousingCell(nested3);
            itemTable.AddCell(cell);

            // Column 6 stacks the unit price above the discount value that pairs with the caption
            // in column 5.
            PdfPTable nested4 = new PdfPTable(1);
            nested4.WidthPercentage = 100f;
            nested4.HeaderRows = 0;
            PdfPCell cell4 = NestedCell(item.UnitPrice, fontCells);
            nested4.AddCell(cell4);
            // A null Discount is shown as an empty line, so column 6 keeps two lines, matching
            // column 5.
            cell4 = NestedCell(item.Discount ?? "", fontCells);
            nested4.AddCell(cell4);
            cell = HousingCell(nested4);
            itemTable.AddCell(cell);

            //Amount
            cell = BodyCell(item.Amount, fontCells);
            itemTable.AddCell(cell);

            //start2 GST wise
            PdfPTable nested7 = new PdfPTable(numColumns: 3)
            {
                HeaderRows = 0,
                LockedWidth = true,
                TotalWidth = 100f
            };
            // Column 8 holds a 3×3 grid of tax name, rate and amount. Its 100-point locked width
            // matches the eighth outer column, and 30 + 30 + 40 split that width.
            nested7.SetWidths(new float[] { 30f, 30f, 40f });

            PdfPCell cell7 = NestedCell("CGST", fontCells);            
            nested7.AddCell(cell7);
            // Rate and amount strings are printed as they are; the grid does not total them or
            // check them against item.Total.
            cell7 = NestedCell(item.CGST.Percentage, fontCells);
            nested7.AddCell(cell7);
            cell7 = NestedCell(item.CGST.Value, fontCells);
            nested7.AddCell(cell7);

            cell7 = NestedCell("SGST", fontCells);
            nested7.AddCell(cell7);
            cell7 = NestedCell(item.SGST.Percentage, fontCells);
            nested7.AddCell(cell7);
            cell7 = NestedCell(item.SGST.Value, fontCells);
            nested7.AddCell(cell7);

            cell7 = NestedCell("IGST", fontCells);
            nested7.AddCell(cell7);
            cell7 = NestedCell(item.IGST.Percentage, fontCells);
            nested7.AddCell(cell7);
            cell7 = NestedCell(item.IGST.Value, fontCells);
            nested7.AddCell(cell7);

            // Column 8 is added before the Total cell so that Total lands in column 9.
            cell = HousingCell(nested7);
            itemTable.AddCell(cell);

            //End3 GST wise

            //Start3 Total
            cell = BodyCell(item.Total, fontCells);
            itemTable.AddCell(cell);
            //End 3 Total
        }

        // Set after the rows are added; it marks the first row, the ItemColumns titles, to repeat
        // on every page the table runs onto.
        itemTable.HeaderRows = 1;
        return itemTable;
    }

    /// <summary>
    /// A two-column table, 400 and 150 points wide. The wide left column holds amount in words,
    /// remarks and terms; the narrow right column holds the amounts and the signature block. Rows:
    /// amounts, amount in words beside tax and total, remarks across both columns, then terms
    /// beside signature.
    /// </summary>
    private PdfPTable CreateInvoiceSummary(DataTemplate dataTemplate, Font fontHeader, Font fontCells)
    {

        int columns = 2;
        PdfPTable summaryInvoice = new PdfPTable(columns)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 0
        };

        summaryInvoice.SetWidths(new float[] { 400f, 150f });
        // A blank left cell, so the first block of amounts sits alone on the right.
        PdfPCell cell = BodyCell("", fontCells);
        summaryInvoice.AddCell(cell);

        // The right-hand label and value grid. Its 100 + 50 widths fill the 150-point outer
        // column.
        PdfPTable nested = new PdfPTable(2)
        {
            HeaderRows = 0,
            LockedWidth = true,
            TotalWidth = 150f
        };
        nested.SetWidths(new float[] { 100f, 50f });

        PdfPCell cell1 = NestedCell("Total Amount Before Tax", fontHeader);
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.TotalAmountBeforeTax, fontCells);
        nested.AddCell(cell1);

        cell1 = NestedCell("PNF Amount", fontHeader);
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.PNFAmount, fontCells);
        nested.AddCell(cell1);

        cell1 = NestedCell("Freight Amount", fontHeader);
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.FreightAmount, fontCells);
        nested.AddCell(cell1);

        cell1 = NestedCell("ADD CGST", fontHeader);
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.AddCGST, fontCells);
        nested.AddCell(cell1);

        cell1 = NestedCell("ADD SGST", fontHeader);
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.AddSGST, fontCells);
        nested.AddCell(cell1);

        // Completes the first two-cell row of the summary table.
        cell = HousingCell(nested);
        summaryInvoice.AddCell(cell);

        //End right side Header

        cell = BodyCell("Amount In Words : " + dataTemplate.AmountInWords, fontCells);
        // Left cell of the second row. Its height matches the nested grid to its right.
        summaryInvoice.AddCell(cell);

        // A second grid for the same column, holding IGST, total tax and the grand total.
        nested = new PdfPTable(2)
        {
            HeaderRows = 0,
            LockedWidth = true,
            TotalWidth = 150f
        };
        nested.SetWidths(new float[] { 100f, 50f });

        cell1 = NestedCell("ADD IGST", fontHeader);
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.AddIGST, fontCells);
        nested.AddCell(cell1);

        cell1 = NestedCell("Tax Amount GST", fontHeader);
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.TaxAmountGST, fontCells);
        nested.AddCell(cell1);

        Font fontWST = FontFactory.GetFont("Helvetica", 8, Font.BOLD, BaseColor.White);

        // Black fill with a white bold font makes the grand total row the one highlighted line of
        // the summary.
        cell1 = NestedCell("Total Amount After Tax", fontWST);
        cell1.BackgroundColor = BaseColor.Black;
        nested.AddCell(cell1);
        cell1 = NestedCell(dataTemplate.TotalAmountAfterTax, fontWST);
        cell1.BackgroundColor = BaseColor.Black;
        nested.AddCell(cell1);

        cell = HousingCell(nested);
        summaryInvoice.AddCell(cell);

        // Colspan 2 makes remarks a full-width row on its own between the amount rows and the
        // terms row.
        cell1 = new PdfPCell(new Phrase("Remarks: " + dataTemplate.Remarks, fontCells)) { PaddingLeft = 1, PaddingRight = 1, PaddingTop = 2, PaddingBottom = 2 };
        cell1.BorderWidth = .1f;
        cell1.BorderColor = BaseColor.LightGray;
        cell1.Colspan = 2;
        cell = cell1;
        summaryInvoice.AddCell(cell);

        // The terms list, 20 + 190 + 190 = 400 points, matching the left column. Each numbered
        // line adds three cells: number, label and value.
        PdfPTable nested2 = new PdfPTable(numColumns: 3)
        {
            LockedWidth = true,
            TotalWidth = 400f
        };
        nested2.SetWidths(new float[] { 20f, 190f, 190f });
        // Colspan 3 turns this title bar into a full-width row of the terms grid.
        PdfPCell cell2 = new PdfPCell(new Phrase("Terms and Conditions", fontWST)) { PaddingLeft = 1, PaddingRight = 1, PaddingTop = 2, PaddingBottom = 2 };
        cell2.BorderColor = BaseColor.LightGray;
        cell2.BackgroundColor = BaseColor.Black;
        cell2.Colspan = 3;
        cell1 = cell2;
        nested2.AddCell(cell1);

        // The term cells have zero border width, so the terms read as a plain list inside the
        // housing cell's border.
        cell2 = NestedCell("1.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("Inco Terms: ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.IncoTerms, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("2.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("Packaging and forwarding charge: ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.PackagingCharges, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("3.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("Freight: ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.Freight, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("4.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("Mode of transport: ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.ModeOfTransport, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("5.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("Warranty: ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.Warranty, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("6.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("Lead Time (days): ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.LeadTime, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("7.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("In Stock: ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.InStock, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("8.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell("Payment Terms: ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.PaymentTerms, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell2 = NestedCell("9.", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        // The value for this line is ValidityOfQuot, the same field shown as "Quotation Validity"
        // in the details grid.
        cell2 = NestedCell("Validity of Enquiry (days): ", fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);
        cell2 = NestedCell(dataTemplate.ValidityOfQuot, fontCells);
        cell2.BorderWidth = 0;
        nested2.AddCell(cell2);

        cell = HousingCell(nested2);
        summaryInvoice.AddCell(cell);

        // The signature column: certification text, a stamp image, then the signatory caption,
        // stacked in one 150-point column that matches the right side of the summary.
        PdfPTable nested3 = new PdfPTable(1)
        {
            LockedWidth = true,
            TotalWidth = 150f
        };
        nested3.SetWidths(new float[] { 150f });

        cell2 = NestedCell("Certified that the particulars given above are true and correct for Example Traders Company", fontCells);
        nested3.AddCell(cell2);

        // As in CreateHeader, the image is read from a file mapped through the current HTTP
        // request.
        string imagepath = HttpContext.Current.Server.MapPath("~/Content/upload/images/stamp3.jpg");
        Uri uri = new Uri(imagepath);
        Image gif = Image.GetInstance(uri);
        // These defaults apply only to cells that the table creates itself. The stamp goes in as a
        // ready-made PdfPCell, so its own padding and border settings below apply.
        nested3.DefaultCell.Border = Rectangle.NO_BORDER;
        nested3.DefaultCell.HorizontalAlignment = 1;
        nested3.DefaultCell.VerticalAlignment = 5;
        // The larger left padding (20 against 10 on the right) pushes the stamp slightly right
        // inside the narrow column.
        PdfPCell cell5 = new PdfPCell(gif);

        cell5.PaddingLeft = 20;
        cell5.PaddingRight = 10;
        cell5.PaddingTop = 10;
        cell5.PaddingBottom = 10;
        cell5.BorderColor = BaseColor.LightGray;
        cell2 = cell5;
        nested3.AddCell(cell2);



        cell2 = NestedCell("Authorised Signatory", fontCells);
        nested3.AddCell(cell2);

        // This fourth cell completes the terms and signature row, so the summary ends with no
        // partial row.
        cell = HousingCell(nested3);
        cell.Colspan = 1;
        summaryInvoice.AddCell(cell);

        return summaryInvoice;
    }

    /// <summary>
    /// Builds the closing image block: one borderless 550-point column holding a single picture,
    /// added as the last section of the document.
    /// </summary>
    private PdfPTable CreateFooter(DataTemplate dataTemplate, Font fontHeader, Font fontCells)
    {
        PdfPTable header = new PdfPTable(1);
        header.TotalWidth = 550f;
        header.LockedWidth = true;
        float[] headerwidths = new float[] { 550f };
        header.SetWidths(headerwidths);
        
        // A request-mapped file path, like the header logo, so this needs HttpContext.Current
        // during generation.
        string imagepath = HttpContext.Current.Server.MapPath("~/Content/upload/images/2.png");

        Uri uri = new Uri(imagepath);
        Image gif = Image.GetInstance(uri);
        header.DefaultCell.Border = Rectangle.NO_BORDER;
        // The vertical value 6 is bottom alignment. The settings are made before AddCell(Image) so
        // the cell it creates picks them up.
        header.DefaultCell.HorizontalAlignment = 6;
        header.DefaultCell.VerticalAlignment = 6;

        header.AddCell(gif);


        return header;
    }
    #endregion
    #region Static Helper Methods
    //HeaderCells
    private static PdfPCell HeaderCell(string headerText, Font fontHeader)
    {
        // Title cell with a black background, so callers pass a white font for the text to show.
        // Alignment is left (0) and vertically middle (5); callers often override it to centre
        // (1).
        PdfPCell cell = new PdfPCell(new Phrase(headerText, fontHeader)) { Padding = 3 };
        cell.BorderColor = BaseColor.LightGray;
        cell.BackgroundColor = BaseColor.Black;
        cell.HorizontalAlignment = 0;
        cell.VerticalAlignment = 5;
        return cell;
    }

    //body Cells
    private static PdfPCell BodyCell(string headerText, Font fontCell)
    {
        // Standard bordered cell with a hairline 0.1-point light-grey border. Callers change
        // individual border widths or colours to hide lines between rows.
        PdfPCell cell = new PdfPCell(new Phrase(headerText, fontCell)) { PaddingLeft = 1, PaddingRight = 1, PaddingTop = 3, PaddingBottom = 3 };
        cell.BorderWidth = .1f;
        cell.BorderColor = BaseColor.LightGray;
        return cell;
    }

    //nested Cell
    private static PdfPCell NestedCell(string headerText, Font fontCell)
    {
        // Same padding as BodyCell but without setting BorderWidth, so nested lines keep the
        // cell's default border width, heavier than BodyCell's 0.1-point line.
        PdfPCell cell = new PdfPCell(new Phrase(headerText, fontCell)) { PaddingLeft = 1, PaddingRight = 1, PaddingTop = 3, PaddingBottom = 3 };
        cell.BorderColor = BaseColor.LightGray;
        return cell;
    }

    //HousingCell
    private static PdfPCell HousingCell(PdfPTable pdfPTable)
    {
        // Wraps a nested table in one outer cell with zero padding, so the inner cells reach the
        // outer border and their rows line up with neighbouring cells.
        PdfPCell cell = new PdfPCell(pdfPTable) { Padding = 0 };
        cell.BorderWidth = .1f;
        cell.BorderColor = BaseColor.LightGray;
        return cell;
    }

    /// <summary>
    /// Variant of HousingCell with no visible border and 2 points of padding below the nested
    /// table, which leaves a small gap under it.
    /// </summary>
    private static PdfPCell HousingCellH(PdfPTable pdfPTable)
    {
        PdfPCell cell = new PdfPCell(pdfPTable)
        {
            PaddingBottom = 2,
            PaddingLeft = 0,
            PaddingRight = 0,
            PaddingTop = 0
        };
        cell.BorderWidth = 0;
        cell.BorderColor = BaseColor.White;
        return cell;
    }

    #endregion
}
