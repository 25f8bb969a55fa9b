/*
 * Builds a vendor purchase-order PDF in memory with iTextSharp and returns it as a byte array.
 * CreateSheet first builds the page-event helper so its footer height can size the bottom margin.
 * It then opens the document and appends the tables in a fixed order: logo, parties block, PO
 * details bar, key/value block, spacer, item table, summary with terms and signature, and a
 * closing image. Shared helpers (HeaderCell, BodyCell, NestedCell, HousingCell) keep borders and
 * padding consistent, and nested one-column tables inside housing cells stack several lines in one
 * column. Every printed value comes as a preformatted string from the nested DataTemplate, Item,
 * GST and InvoiceHeader classes, and the images are resolved through HttpContext.Current, so
 * generation needs a live ASP.NET request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;

/// <summary>
/// Invoice PDF Template Class
/// </summary>
/// 

using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web.UI.WebControls;
using System.Web.Mail;
using System.Collections.Generic;

/// <summary>
/// Stateless generator except for the static ItemColumns list, so one instance can produce any
/// number of sheets; each CreateSheet call builds its own Document, writer and page-event helper.
/// </summary>
public class VendorPOTemplate
{
    public VendorPOTemplate()
    {
    }


    /// <summary>
    /// Returns the finished PDF bytes, or an empty array when dataTemplate is null. Buyer, Vendor,
    /// Shipper and Items must be non-null, because the builder methods dereference them without
    /// checks.
    /// </summary>
    public byte[] CreateSheet(DataTemplate dataTemplate)
    {

        // Starts as an empty stream so the null-template early return yields a zero-length array
        // rather than null.
        MemoryStream mem = new MemoryStream();
        try
        {
            if (dataTemplate == null)
                return mem.ToArray();


            //Create header footer helper class
            HeaderFooterTable pageEventHandler = new HeaderFooterTable(dataTemplate);
            // Margins are left 20, right 10, top 30 plus the helper's header height, and bottom 25
            // plus the measured footer table height. A4 is 595 points wide, so 595 - 20 - 10
            // leaves 565 points, enough for the 550-point locked-width tables used throughout.
            Document document = new Document(PageSize.A4, 20, 10, 30 + pageEventHandler.GetTableHeaderHeight(),
                25 + pageEventHandler.GetTableFooterHeight());

            // Receives the PDF bytes from the writer; it is only read back after document.Close
            // has flushed everything into it.
            MemoryStream outStream = new MemoryStream();
            using (PdfWriter writer = PdfWriter.GetInstance(document, outStream))
            {

                // These four fonts are passed positionally to the builders. Bold 9 is used for
                // section labels, white bold 8 for text on black header cells, bold 8 for key
                // cells in the key/value block, and plain 8 for values.
                Font fontHeaderBold = FontFactory.GetFont("Helvetica", 9, Font.BOLD);

                Font fontHeaderWBold = FontFactory.GetFont("Helvetica", 8, Font.BOLD, BaseColor.White);
                Font fontCellKeys = FontFactory.GetFont("Helvetica", 8, Font.BOLD);

                Font fontCellValue = FontFactory.GetFont("Helvetica", 8);


                // Must be assigned before document.Open, otherwise the helper receives no page
                // events for the first page.
                writer.PageEvent = pageEventHandler;

                document.Open();

                // Tables are added in reading order and flow down the page, so reordering these
                // calls reorders the printed sections.
                PdfPTable table_1 = CreateHeader(dataTemplate, fontHeaderBold, fontCellValue);
                document.Add(table_1);

                PdfPTable table_2 = CreateInvoiceDetailsHeader(dataTemplate, fontHeaderBold, fontHeaderWBold, fontCellValue, fontCellKeys);
                document.Add(table_2);

                PdfPTable table_21 = CreateInvoiceDetailsHeader21(dataTemplate, fontHeaderBold, fontHeaderWBold, fontCellValue, fontCellKeys);
                document.Add(table_21);

                PdfPTable table_3 = CreateInvoiceDetailsHeader2(dataTemplate, fontHeaderBold, fontCellValue, fontCellKeys);
                document.Add(table_3);

                PdfPTable table_31 = CreateInvoiceDetailsHeader31(dataTemplate, fontHeaderBold, fontHeaderWBold, fontCellValue, fontCellKeys);
                document.Add(table_31);
                
                PdfPTable table_4 = CreateItemTable(dataTemplate, fontHeaderBold, fontHeaderWBold, fontCellValue);
                document.Add(table_4);

                PdfPTable table_5 = CreateInvoiceSummary(dataTemplate, fontHeaderBold, fontCellValue);
                document.Add(table_5);

                PdfPTable table_6 = CreateFooter(dataTemplate, fontHeaderBold, fontCellValue);
                document.Add(table_6);

                // Closing the document writes the trailer and closes the writer's output. It has
                // to happen before outStream is read, or the byte array would hold an incomplete
                // PDF.
                document.Close();
            }

            // Redirects the return value to the stream the writer filled. MemoryStream.ToArray
            // still works after the stream has been closed.
            mem = outStream;

        }
        catch (Exception ex)
        {
            throw ex;
        }

        return mem.ToArray();

    
        
    }

    /// <summary>
    /// Produces a one-column, 550-point table that holds only the logo image loaded from the site's
    /// content folder. Its font and cell parameters are not used for output.
    /// </summary>
    private PdfPTable CreateHeader(DataTemplate dataTemplate, Font fontHeader, Font fontCells)
    {
        Font headerFont = FontFactory.GetFont("Helvetica", 11);
        Font fontDebtorHeader1 = FontFactory.GetFont("Helvetica", 9, Font.BOLD);
        Font headerFontBold = FontFactory.GetFont("Helvetica", 12, Font.UNDERLINE);
        PdfPTable headerTable = new PdfPTable(1);
        headerTable.TotalWidth = 550f;
        headerTable.LockedWidth = true;

        float[] headerTableWidths = new float[] { 550f };
        headerTable.SetWidths(headerTableWidths);

        // MapPath turns the virtual path into a physical file path on the server. It needs
        // HttpContext.Current, which is null outside a request and would make this line throw.
        string imageURL = HttpContext.Current.Server.MapPath("~/Content/upload/images/1.png");
        // An absolute physical path parses as a file URI, which Image.GetInstance can load.
        Uri uri = new Uri(imageURL);
        iTextSharp.text.Image image1 = iTextSharp.text.Image.GetInstance(uri);

        // AddCell(Image) copies DefaultCell, so the border and padding settings must be made
        // before the image is added.
        headerTable.DefaultCell.Border = 0;
        headerTable.DefaultCell.PaddingTop = 0;
        headerTable.DefaultCell.HorizontalAlignment = Element.ALIGN_TOP;
        headerTable.DefaultCell.VerticalAlignment = Element.ALIGN_TOP;
        headerTable.AddCell(image1);

        PdfPTable cellTable = new PdfPTable(2);


        return headerTable;
    }
    /// <summary>
    /// This method creates the invoice details headers i.e Client Data/Invoice Data
    /// and Shipping address.
    /// </summary>
    /// <param name="dataTemplate"></param>
    /// <param name="fontHeader"></param>
    /// <returns></returns>
    private PdfPTable CreateInvoiceDetailsHeader(DataTemplate dataTemplate, Font fontHeader, Font fontWHeader, Font fontCells, Font fontHCells)
    {

        int colsCount = 5;

        PdfPTable table = new PdfPTable(colsCount)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };

        // Widths 175 + 10 + 175 + 10 + 180 add up to the 550-point locked width. The 10-point
        // columns are the invisible gutters between the boxes.
        table.SetWidths(new float[] { 175f, 10f, 175f, 10f, 180f });



        // This row of black title cells is the table's single header row (HeaderRows = 1), so it
        // repeats if the block splits across a page.
        PdfPCell cell = HeaderCell("Our Details", fontWHeader);
        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;

        cell.BorderColorBottom = BaseColor.White;
        cell.BorderColorTop = BaseColor.White;
        table.AddCell(cell);

        // Gutter cell: zero border width keeps the gap between boxes unpainted. Each later gutter
        // repeats this pattern.
        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = HeaderCell("Vendor Details", fontWHeader);
        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderColorTop = BaseColor.White;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = HeaderCell("Shipping Details", fontWHeader);
        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderColorTop = BaseColor.White;
        table.AddCell(cell);

        // Second row: only the middle box gets content (the vendor code), while the buyer and
        // shipper boxes receive blanks to keep the five-cell rhythm.
        cell = BodyCell("", fontCells);
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderColorTop = BaseColor.White;
        // Body cells in the boxes drop their top and bottom borders, so consecutive rows merge
        // into one tall box with only side borders visible.
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("Vendor Code - " + dataTemplate.Vendor.VCode, fontCells);
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderColorTop = BaseColor.White;
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderColorTop = BaseColor.White;
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        // From here each row prints the same field for buyer, vendor and shipper, in that column
        // order. Concatenating a null field such as City gives just the label, for example "City -
        // ".
        cell = BodyCell(dataTemplate.Buyer.Name, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell(dataTemplate.Vendor.Name, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell(dataTemplate.Shipper.Name, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell(dataTemplate.Buyer.Address, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell(dataTemplate.Vendor.Address, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell(dataTemplate.Shipper.Address, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("City - " + dataTemplate.Buyer.City, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("City - " + dataTemplate.Vendor.City, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("City - " + dataTemplate.Shipper.City, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("State - " + dataTemplate.Buyer.State, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("State - " + dataTemplate.Vendor.State, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("State - " + dataTemplate.Shipper.State, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("Pincode - " + dataTemplate.Buyer.Pin, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("Pincode - " + dataTemplate.Vendor.Pin, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("Pincode - " + dataTemplate.Shipper.Pin, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("GST No. - " + dataTemplate.Buyer.GSTIN, fontCells); 
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("GST No. - " + dataTemplate.Vendor.GSTIN, fontCells); 
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("GST No. - " + dataTemplate.Shipper.GSTIN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("PAN No. - " + dataTemplate.Buyer.PAN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("PAN No. - " + dataTemplate.Vendor.PAN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("PAN No. - " + dataTemplate.Shipper.PAN, fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        Font fontHeaderBold1 = FontFactory.GetFont("Helvetica", 9, Font.BOLD);

        Font veryHeaderFont = FontFactory.GetFont("Helvetica", 9, Font.BOLD);

        // The account manager label sits only in the first box on a light-gray band. The other two
        // boxes get empty cells to finish the row.
        cell = BodyCell("Your Account Manager", fontHeaderBold1);
        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
        cell.BackgroundColor = BaseColor.LightGray;
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderWidthBottom = 0;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        // Last row: these cells keep their bottom border (only the top is removed), which closes
        // off the bottom edge of each of the three boxes.
        cell = BodyCell(dataTemplate.POAssignTo, veryHeaderFont);
        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderColorTop = BaseColor.White;
        cell.BorderColorBottom = BaseColor.White;
        cell.BorderWidth = 0;
        table.AddCell(cell);

        cell = BodyCell("", fontCells);
        cell.BorderWidthTop = 0;
        table.AddCell(cell);

        return table;
    }
     
    /// <summary>
    /// Builds the "PO Details" title bar. A one-column, 550-point table holds an empty black header
    /// cell, then a borderless blank row for spacing, then the black bar with white centered text.
    /// </summary>
    private PdfPTable CreateInvoiceDetailsHeader21(DataTemplate dataTemplate, Font fontHeader, Font FontWHeader, Font fontCells, Font fontHCells)
    {

        int colsCount = 1;

        PdfPTable table = new PdfPTable(colsCount)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };

        table.SetWidths(new float[] { 550f });

        PdfPCell cell = HeaderCell("", fontHeader);
       
        table.AddCell(cell);

        // Single-space phrase with 1-point padding gives a short blank row. The zero border width
        // with a white color keeps it invisible.
        cell = new PdfPCell(new Phrase(" ", fontCells))
        {
            PaddingLeft = 1,
            PaddingRight = 1,
            PaddingTop = 1,
            PaddingBottom = 1
        };
        cell.BorderWidth = 0;
        cell.BorderColor = BaseColor.White;
        cell.Colspan = 2;
        table.AddCell(cell);

        cell = new PdfPCell(new Phrase("PO Details", FontWHeader))
        {
            PaddingLeft = 1,
            PaddingRight = 1,
            PaddingTop = 3,
            PaddingBottom = 3
        };
        // Black background with the white bold font passed in as FontWHeader produces the inverted
        // title bar.
        cell.BorderWidth = 0.1f;
        
        cell.BackgroundColor = BaseColor.Black;
        
        cell.BorderColor = BaseColor.LightGray;
        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
        cell.Colspan = 2;
        table.AddCell(cell);
        return table;
    }
    
    /// <summary>
    /// Builds the PO key/value grid as two pairs per row: bold key, value, bold key, value. Widths
    /// 90 + 230 + 90 + 140 equal the 550-point table width, and cells must be added in multiples of
    /// four to complete rows.
    /// </summary>
    private PdfPTable CreateInvoiceDetailsHeader2(DataTemplate dataTemplate, Font fontHeader, Font fontCells, Font fontHCells)
    {

        int colsCount = 4;

        PdfPTable table = new PdfPTable(colsCount)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };

        table.SetWidths(new float[] { 90f, 230f, 90f,140f });

        // Row one pairs the PO number with its validity. Row two pairs the PO date with the
        // payment terms.
        PdfPCell cell = BodyCell("PO No.", fontHCells);
        table.AddCell(cell);
        cell = BodyCell(dataTemplate.PONo, fontCells);
        table.AddCell(cell);
   
        cell = BodyCell("PO Validity", fontHCells);
        table.AddCell(cell);
        cell = BodyCell(dataTemplate.ValidityOfPO, fontCells);
        table.AddCell(cell);

        cell = BodyCell("PO Date", fontHCells);
        table.AddCell(cell);
        cell = BodyCell(dataTemplate.PODate, fontCells);
        table.AddCell(cell);
 
        cell = BodyCell("Payment Terms", fontHCells);
        table.AddCell(cell);
        cell = BodyCell(dataTemplate.PaymentTerms, fontCells);
        table.AddCell(cell);
 
        // "Your Ref." and "Enquiry Date" rows print their labels with empty values. Three blank
        // cells pad each of those rows to four columns.
        cell = BodyCell("Your Ref.", fontHCells);
        table.AddCell(cell);
        cell = BodyCell("", fontCells);
        table.AddCell(cell);
    
        cell = BodyCell("", fontHCells);
        table.AddCell(cell);
        cell = BodyCell("", fontHCells);
        table.AddCell(cell);
  
        cell = BodyCell("Enquiry Date", fontHCells);
        table.AddCell(cell);
        cell = BodyCell("", fontCells);
        table.AddCell(cell);
 
        cell = BodyCell("", fontHCells);
        table.AddCell(cell);
        cell = BodyCell("", fontHCells);
        table.AddCell(cell);
        return table;
    }
    /// <summary>
    /// Creates the blank spacer table placed before the item table
    /// </summary>
    /// <param name="dataTemplate"></param>
    /// <param name="fontHeader"></param>
    /// <param name="fontCells"></param>
    /// <param name="fontHCells"></param>
    /// <returns></returns>
    private PdfPTable CreateInvoiceDetailsHeader31(DataTemplate dataTemplate, Font fontHeader, Font FontWHeader, Font fontCells, Font fontHCells)
    {

        // Same layout as the PO Details bar builder without the title: a thin empty black header
        // bar followed by a blank spacer row above the item table.
        int colsCount = 1;

        PdfPTable table = new PdfPTable(colsCount)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 1
        };

        table.SetWidths(new float[] {550f});

        PdfPCell cell = HeaderCell("", fontHeader);
       
        table.AddCell(cell);

        cell = new PdfPCell(new Phrase(" ", fontCells))
        {
            PaddingLeft = 1,
            PaddingRight = 1,
            PaddingTop = 1,
            PaddingBottom = 1
        };
        cell.BorderWidth = 0;
        cell.BorderColor = BaseColor.White;
        cell.Colspan = 2;
        table.AddCell(cell);
       
        return table;
    }
    /// <summary>
    /// Builds the line-item grid: one header row from ItemColumns, then nine cells per item,
    /// several of them nested one-column tables so one column can stack two or more lines. A
    /// different number of cells per item would shift later items out of their columns.
    /// </summary>
    private PdfPTable CreateItemTable(DataTemplate dataTemplate, Font fontHeader, Font FontWHeader, Font fontCells)
    {
        int colsCount = 9;
        PdfPTable table = new PdfPTable(colsCount);

        table.TotalWidth = 550f;

        table.LockedWidth = true;

        // Column widths 30 + 120 + 45 + 60 + 45 + 40 + 60 + 100 + 50 = 550 points. The 100-point
        // eighth column matches the locked width of the per-item GST table below.
        float[] widths = new float[] { 30f, 120f, 45f, 60f, 45f, 40f, 60f,100f,50f};

        table.SetWidths(widths);


        // ItemColumns has nine entries, which fills exactly one row of this nine-column table.
        foreach (var headerItem in ItemColumns)
        {
            PdfPCell cell = HeaderCell(headerItem, FontWHeader);
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            table.AddCell(cell);
        }


        // Items must not be null. An empty list produces a table with only the column titles.
        foreach (var item in dataTemplate.Items)
        {

            PdfPCell cell = BodyCell(item.SNo, fontCells);

         
                table.AddCell(cell);

          
            // Description column: product description and make are added for every item, and the
            // later lines are conditional.
            PdfPTable cellTable = new PdfPTable(1)
            {
                WidthPercentage = 100,
                HeaderRows = 0
            };

            PdfPCell remarkcell = NestedCell(item.ProductDesc, fontCells);
            cellTable.AddCell(remarkcell);

             remarkcell = NestedCell("Make: " + item.Make, fontCells);
            cellTable.AddCell(remarkcell);

            // Comparison is with "", so a null MNo, Spc or IndLeadTime still adds its line with
            // only the label. Only an exact empty string omits it.
            if (item.MNo!="")
            {
                remarkcell = NestedCell("M.no: " + item.MNo, fontCells);
                cellTable.AddCell(remarkcell);
            }


            if (item.Spc != "")
            {
                remarkcell = NestedCell("Spc: " + item.Spc, fontCells);
                cellTable.AddCell(remarkcell);
            }

            if (item.IndLeadTime != "")
            {
                remarkcell = NestedCell("Lead Time: " + item.IndLeadTime, fontCells);
                cellTable.AddCell(remarkcell);
            }
            
           
            // Zero padding lets the nested table fill the outer cell edge to edge.
            cell = new PdfPCell(cellTable)
            {
                Padding = 0,

            };
            cell.BorderWidth = 0.1f;

            cell.BorderColor = BaseColor.LightGray;

            table.AddCell(cell);

            // UOM column stacks the unit of measure above the HSN code.
            PdfPTable siteCodeTable = new PdfPTable(1)
            {
                WidthPercentage = 100,
                HeaderRows = 0
            };

            PdfPCell siteCodeCell = NestedCell(item.UOM, fontCells);
            siteCodeTable.AddCell(siteCodeCell);

            siteCodeCell = NestedCell("HSN: " + item.HSN, fontCells);
            siteCodeTable.AddCell(siteCodeCell);

            cell =  HousingCell(siteCodeTable);
            table.AddCell(cell);

            cell = BodyCell(item.ListPrice, fontCells );
            table.AddCell(cell);
            // Qty column shows the quantity above the "Discount:" label. The Unit Price column
            // beside it shows the unit price above the discount percentage, so the label and its
            // value line up across the two columns.
            PdfPTable unitPriceTable = new PdfPTable(1)
            {
                WidthPercentage = 100,
                HeaderRows = 0
            };

            PdfPCell priceCell = NestedCell(item.Qty, fontCells);
            unitPriceTable.AddCell(priceCell);

            priceCell = NestedCell("Discount:", fontCells);
            unitPriceTable.AddCell(priceCell);

             cell =  HousingCell(unitPriceTable);
             table.AddCell(cell);

            PdfPTable unitQty = new PdfPTable(1)
            {
                WidthPercentage = 100,
                HeaderRows = 0
            };

            PdfPCell qtyCell = NestedCell(item.UnitPrice, fontCells);
            unitQty.AddCell(qtyCell);

            // The discount string is printed as given with " %" appended. For example "5" becomes
            // "5 %".
            qtyCell = NestedCell(item.Discount+ " %", fontCells);
            unitQty.AddCell(qtyCell);

             cell =  HousingCell(unitQty);
            table.AddCell(cell);

            cell = BodyCell(item.Amount, fontCells);
            table.AddCell(cell);

            // Three rows of label, percentage and value for CGST, SGST and IGST. Relative widths
            // 30/30/40 over the locked 100 points give 30, 30 and 40 points.
            PdfPTable gstTable = new PdfPTable(3)
            {
                HeaderRows = 0,
                LockedWidth = true,
                TotalWidth = 100f
            };
            gstTable.SetWidths(new float[] { 30f, 30f, 40f });

            PdfPCell gstCell = NestedCell("CGST", fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell(item.CGST.Percentage, fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell(item.CGST.Value, fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell("SGST", fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell(item.SGST.Percentage, fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell(item.SGST.Value, fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell("IGST", fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell(item.IGST.Percentage, fontCells);
            gstTable.AddCell(gstCell);

            gstCell = NestedCell(item.IGST.Value, fontCells);
            gstTable.AddCell(gstCell);

             cell =  HousingCell(gstTable);
            table.AddCell(cell);

            cell = BodyCell(item.Total, fontCells );
            table.AddCell(cell);

        }
        // Set after the rows are added, it still marks the first row (the column titles) as the
        // header that iText repeats when the table breaks across pages.
        table.HeaderRows = 1;

        return table;
    }
    /// <summary>
    /// Creates the final invoice summary
    /// </summary>
    /// <param name="dataTemplate"></param>
    /// <param name="fontHeader"></param>
    /// <param name="fontCells"></param>
    /// <returns></returns>
    private PdfPTable CreateInvoiceSummary(DataTemplate dataTemplate, Font fontHeader, Font fontCells)
    {
        int colSpacing = 2;

        PdfPTable table = new PdfPTable(colSpacing)
        {
            TotalWidth = 550f,
            LockedWidth = true,
            HeaderRows = 0
        };

        table.SetWidths(new float[] { 400f,150f });

        // Blank 400-point cell that leaves the area to the left of the first totals table empty.
        PdfPCell cell = BodyCell("", fontCells);
      
        table.AddCell(cell);

        // Both totals tables lock to 150 points, matching the right column. Widths 100/50 split it
        // into a label and a value.
        PdfPTable revenureTable = new PdfPTable(2)
        {
            HeaderRows = 0,
            LockedWidth = true,
            TotalWidth = 150f
        };
        revenureTable.SetWidths(new float[] { 100f, 50f });

        PdfPCell revCell = NestedCell("Total Amount Before Tax", fontHeader);
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.TotalAmountBeforeTax, fontCells);
        revenureTable.AddCell(revCell);

        revCell = NestedCell("PNF Amount", fontHeader);
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.PNFAmount, fontCells);
        revenureTable.AddCell(revCell);

        revCell = NestedCell("Freight Amount", fontHeader);
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.FreightAmount, fontCells);
        revenureTable.AddCell(revCell);

        revCell = NestedCell("ADD CGST", fontHeader);
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.AddCGST, fontCells);
        revenureTable.AddCell(revCell);

        revCell = NestedCell("ADD SGST", fontHeader);
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.AddSGST, fontCells);
        revenureTable.AddCell(revCell);

        cell =  HousingCell(revenureTable);
        table.AddCell(cell);

        cell = BodyCell("Amount In Words : " + dataTemplate.AmountInWords, fontCells);
        table.AddCell(cell);


        // Second totals table: IGST and the GST tax amount, then the after-tax total on a black
        // band with white bold text.
        revenureTable = new PdfPTable(2)
        {
            HeaderRows = 0,
            LockedWidth = true,
            TotalWidth = 150f
        };
        revenureTable.SetWidths(new float[] { 100f, 50f });

        revCell = NestedCell("ADD IGST", fontHeader);
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.AddIGST, fontCells);
        revenureTable.AddCell(revCell);


        revCell = NestedCell("Tax Amount GST", fontHeader);
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.TaxAmountGST, fontCells);
        revenureTable.AddCell(revCell);

        Font fontCellStyle = FontFactory.GetFont("Helvetica", 8, Font.BOLD, BaseColor.White);
        revCell = NestedCell("Total Amount After Tax", fontCellStyle);
        revCell.BackgroundColor = BaseColor.Black;
        revenureTable.AddCell(revCell);

        revCell = NestedCell(dataTemplate.TotalAmountAfterTax, fontCellStyle);
        revCell.BackgroundColor = BaseColor.Black;
        revenureTable.AddCell(revCell);

        cell =  HousingCell(revenureTable);
        table.AddCell(cell);

        // Colspan equal to colSpacing (2) makes the remarks span the full 550-point width on a row
        // of its own.
        cell = new PdfPCell(new Phrase("Remarks: "+dataTemplate.Remarks, fontCells))
        {
            PaddingLeft = 1,
            PaddingRight = 1,
            PaddingTop = 2,
            PaddingBottom = 2
        };
        cell.BorderWidth = 0.1f;

        cell.BorderColor = BaseColor.LightGray;

        cell.Colspan = colSpacing;
        table.AddCell(cell);
        // Locked to 400 points to match the left column. Widths 20/190/190 give a narrow number
        // column, a label column and a value column.
        PdfPTable termsTable = new PdfPTable(3)
        {
            LockedWidth = true,
            TotalWidth = 400f
        };
        termsTable.SetWidths(new float[] { 20f, 190f, 190f });

        // The title cell spans all three columns, so it occupies a whole row before the numbered
        // terms begin.
        PdfPCell termsCell = new PdfPCell(new Phrase("Terms and Conditions", fontCellStyle))
        {
            PaddingLeft = 1,
            PaddingRight = 1,
            PaddingTop = 2,
            PaddingBottom = 2
        };
        termsCell.BorderColor = BaseColor.LightGray;
        termsCell.BackgroundColor = BaseColor.Black;
        termsCell.Colspan = 3;
        PdfPCell TermCell = termsCell;
        termsTable.AddCell(TermCell);

        // Each term is three borderless cells: number, label, value. Adding or removing a term
        // means adding or removing all three cells to keep the rows aligned.
        TermCell = NestedCell("1.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Inco Terms: ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.IncoTerms, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("2.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Packaging and forwarding charge: ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.PackagingCharges, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("3.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Freight: ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.Freight, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("4.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Mode of transport: ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.ModeOfTransport, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("5.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Warranty: ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.Warranty, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("6.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Lead Time (days): ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.LeadTime, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("7.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("In Stock: ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.InStock, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("8.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Payment Terms: ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.PaymentTerms, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell("9.", fontCells);
        TermCell.BorderWidth = 0f;

        termsTable.AddCell(TermCell);

        TermCell = NestedCell("Validity of purchase order (days): ", fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        TermCell = NestedCell(dataTemplate.ValidityOfPO, fontCells);
        TermCell.BorderWidth = 0f;
        termsTable.AddCell(TermCell);

        cell = HousingCell(termsTable);
        table.AddCell(cell);



        // Signature column, locked to 150 points to sit beside the terms table. It stacks the
        // certification text, the stamp image and the signatory caption.
        PdfPTable authorizedTable = new PdfPTable(1)
        {
            LockedWidth = true,
            TotalWidth = 150f
        };
        authorizedTable.SetWidths(new float[] { 150f });

        PdfPCell autheCell = NestedCell("Certified that the particulars given above are true and correct for Zenrino Online Pvt.Ltd.", fontCells);
        authorizedTable.AddCell(autheCell);

        // Same MapPath-to-file-URI loading as the logo, so it also needs a live request and the
        // stamp file present on disk.
        string imageURL1 = HttpContext.Current.Server.MapPath("~/Content/upload/images/stamp3.jpg");
        Uri uri = new Uri(imageURL1);
        iTextSharp.text.Image image1 = iTextSharp.text.Image.GetInstance(uri);

        authorizedTable.DefaultCell.Border = 0;
        authorizedTable.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
        authorizedTable.DefaultCell.VerticalAlignment = Element.ALIGN_MIDDLE;
        // The image is wrapped in an explicit cell with padding, so the DefaultCell settings above
        // do not style it.
        PdfPCell autheCell2 = new PdfPCell(image1)
        {
           
            PaddingLeft = 20,
            PaddingRight = 10,
            PaddingTop = 10,
            PaddingBottom = 10
        };
        autheCell2.BorderColor = BaseColor.LightGray;
        autheCell = autheCell2;
       
        authorizedTable.AddCell(autheCell);

        autheCell = NestedCell( "Authorised Signatory", fontCells);
        authorizedTable.AddCell(autheCell);

        cell = HousingCell(authorizedTable);
        cell.Colspan = 1;
        table.AddCell(cell);

        return table;
    }
    /// <summary>
    /// Creates the footer image table
    /// </summary>
    /// <param name="dataTemplate"></param>
    /// <param name="fontHeader"></param>
    /// <param name="fontCells"></param>
    /// <returns></returns>
    private PdfPTable CreateFooter(DataTemplate dataTemplate, Font fontHeader, Font fontCells)
    {
        Font headerFont = FontFactory.GetFont("Helvetica", 11);
        Font fontDebtorHeader1 = FontFactory.GetFont("Helvetica", 9, Font.BOLD);
        Font headerFontBold = FontFactory.GetFont("Helvetica", 12, Font.UNDERLINE);

        PdfPTable headerTable = new PdfPTable(1);
        headerTable.TotalWidth = 550f;
        headerTable.LockedWidth = true;

        float[] headerTableWidths = new float[] { 550f };
        headerTable.SetWidths(headerTableWidths);

        string imageURL = HttpContext.Current.Server.MapPath("~/Content/upload/images/2.png");
        Uri uri = new Uri(imageURL);
        iTextSharp.text.Image image1 = iTextSharp.text.Image.GetInstance(uri);

        headerTable.DefaultCell.Border = 0;
    
        
        headerTable.DefaultCell.HorizontalAlignment = Element.ALIGN_BOTTOM;
        headerTable.DefaultCell.VerticalAlignment = Element.ALIGN_BOTTOM;
        headerTable.AddCell(image1);
         

        return headerTable;
    }

    /// <summary>
    /// Black-background cell with 3-point padding and light-gray borders. It is paired with the
    /// white bold font so the text stays readable on the black fill.
    /// </summary>
    private static PdfPCell HeaderCell(string headerText, Font fontHeader)
    {
        PdfPCell cell = new PdfPCell(new Phrase(headerText, fontHeader))
        {
            Padding = 3
        };
        cell.BorderColor = iTextSharp.text.BaseColor.LightGray;
        cell.BackgroundColor = iTextSharp.text.BaseColor.Black;
        cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
        cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
      
        return cell;
    }
    /// <summary>
    /// Standard grid cell: 0.1-point light-gray border with 1-point side and 3-point vertical
    /// padding. Callers often override single border widths or colors afterwards.
    /// </summary>
    private static PdfPCell BodyCell(string headerText, Font fontCell)
    {
        PdfPCell cell = new PdfPCell(new Phrase(headerText, fontCell))
        {
            PaddingLeft = 1,
            PaddingRight = 1,
            PaddingTop = 3,
            PaddingBottom = 3
        };
        cell.BorderWidth = 0.1f;

        cell.BorderColor = BaseColor.LightGray;
      
        return cell;
    }
    /// <summary>
    /// Same padding as BodyCell but without setting a border width, so cells inside nested tables
    /// keep iText's default width with a light-gray color.
    /// </summary>
    private static PdfPCell NestedCell(string headerText, Font fontCell)
    {
        PdfPCell cell = new PdfPCell(new Phrase(headerText, fontCell))
        {
            PaddingLeft = 1,
            PaddingRight = 1,
            PaddingTop = 3,
            PaddingBottom = 3
        };

         cell.BorderColor = BaseColor.LightGray;
      
        return cell;
    }
    /// <summary>
    /// Wraps a nested table in a zero-padding cell with a thin light-gray border, so the inner
    /// table fills the outer column exactly.
    /// </summary>
    private static PdfPCell HousingCell(PdfPTable pdfPTable)
    {
        PdfPCell cell = new PdfPCell(pdfPTable)
        {
            Padding = 0
        };
        cell.BorderWidth = 0.1f;

        cell.BorderColor = BaseColor.LightGray;
       
        return cell;
    }
    /// <summary>
    /// Variant of HousingCell with no visible border and 2 points of bottom padding.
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
        cell.BorderWidth = 0f;

        cell.BorderColor = BaseColor.White;
      
        return cell;
    }
    /// <summary>
    /// Column titles for the item table, in the same order as the cells CreateItemTable adds for
    /// each item. Its nine entries must stay equal to that table's column count.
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

    #region Data Template
    /// <summary>
    /// Input for one purchase order. Every value is a preformatted string and is printed as is;
    /// nothing here does arithmetic or number formatting. Buyer fills the "Our Details" box, Vendor
    /// the middle box and Shipper the right box.
    /// </summary>
    public class DataTemplate
    {

        public string Title { get; set; }

        public string PONo { get; set; }

        public string EnquiryId { get; set; }

        public string POAssignTo { get; set; }

        /// <summary>
        /// Printed unchanged in the PO key/value grid, so the caller chooses the date format.
        /// </summary>
        public string PODate { get; set; }

        public InvoiceHeader Buyer { get; set; }
        public InvoiceHeader Shipper { get; set; }
        public InvoiceHeader   Vendor { get; set; }

        /// <summary>
        /// Must be non-null. Each entry becomes one row of the item table, in list order.
        /// </summary>
        public List<Item> Items { get; set; }

        public string  BankDetails { get; set; }

        public string AmountInWords { get; set; }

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

        /// <summary>
        /// Printed twice: in the PO key/value grid and as term 8.
        /// </summary>
        public string PaymentTerms { get; set; }

        /// <summary>
        /// Printed twice: next to "PO Validity" in the key/value grid and as term 9.
        /// </summary>
        public string ValidityOfPO { get; set; }

        public string Disclaimer { get; set; }


    }
    /// <summary>
    /// One item row. SNo, ListPrice, Amount and Total fill single cells, while the other fields are
    /// stacked into the nested cells of the description, UOM, Qty, Unit Price and GST columns.
    /// </summary>
    public class Item
    {
        public string SNo { get; set; }

        public string ProductDesc { get; set; }

        public string Make { get; set; }
        /// <summary>
        /// An empty string omits this line from the description cell; any other value, null
        /// included, adds a labelled line.
        /// </summary>
        public string MNo { get; set; }
        public string Spc { get; set; }
        public string IndLeadTime { get; set; }
        public string UOM { get; set; }
        public string HSN { get; set; }
        public string ListPrice { get; set; }
        public string Qty { get; set; }
        public string Discount { get; set; }
        public string UnitPrice { get; set; }
        public string Amount { get; set; }
        /// <summary>
        /// The CGST, SGST and IGST objects must be non-null, because the GST column reads their
        /// Percentage and Value directly.
        /// </summary>
        public GST CGST { get; set; }
        public GST IGST { get; set; }
        public GST SGST { get; set; }
        public string Total { get; set; }
       

    }
    /// <summary>
    /// Percentage and Value fill the second and third cells of one GST row in the item table.
    /// </summary>
    public class GST
    {
        public string Percentage { get; set; }
        public string Value { get; set; }
        
    }
    /// <summary>
    /// Party details for the three boxes. VCode is printed only for the vendor, in the second row
    /// of the parties table.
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

    #endregion
    #region HeaderFooter
    /// <summary>
    /// iTextSharp HeaderFooter PageHelper to provide this generator the Header Footer Events..
    /// </summary>
    private class HeaderFooterTable : PdfPageEventHelper
    {
        /// <summary>
        /// Built once in the constructor. Its measured height feeds the bottom margin of the
        /// document.
        /// </summary>
        protected PdfPTable footerTable;
        protected Phrase footer;
        protected float tableHeaderHeight;
        protected float tableFooterHeight;
        private Font footerFont_Small = FontFactory.GetFont("Helvetica", 5);

        public HeaderFooterTable(DataTemplate dataTemplate)
        {
            //Create the footer table
            footerTable = new PdfPTable(1)
            {

                TotalWidth = 550f,
                LockedWidth = true
            };
            footerTable.DefaultCell.Border = 0;
            footerTable.AddCell(new Phrase("You have any query about this purchase order please contact , 0000-000000,sales@company.example \\n --------------------* this is a system gener ated purchase order. *---------------", footerFont_Small));
            // TotalHeight can be computed here because the table has a locked 550-point width.
            // That measurement drives the bottom margin in CreateSheet, so taller footer text
            // increases the margin.
            this.tableFooterHeight = footerTable.TotalHeight;

        }

        /// <summary>
        /// The constructor assigns only tableFooterHeight, so this returns whatever
        /// tableHeaderHeight currently holds, and CreateSheet adds that to the 30-point top margin.
        /// </summary>
        public float GetTableHeaderHeight()
        {
            return tableHeaderHeight;
        }

        public float GetTableFooterHeight()
        {
            return tableFooterHeight;
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
           
        }
    }
    #endregion
}
