using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace QUATELIXMgr
{
    /// <summary>
    /// Edit > make receipt/invoice: shows the fields of the document for a last look and, on Save,
    /// writes them as a PDF to the file the user picks. Cancel writes nothing.
    /// </summary>
    public partial class FieldsForm : Form
    {
        private DataTable itemsTable;

        public FieldsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The first address is the reseller's when there is one, else the customer's; sold-to is
        /// then the customer's address or Same. customerPo is empty when the order has no PO.
        /// </summary>
        public static void CreatePdf(string title, string firstAddress, string soldToAddress, string orderNumber, string customerPo, DataTable itemsTable)
        {
            using (FieldsForm form = new FieldsForm())
            {
                form.txtTitle.Text = title;
                form.txtOrderNumber.Text = orderNumber;
                form.txtCustomerPo.Text = customerPo;
                form.txtFirstAddress.Text = firstAddress;
                form.txtSoldTo.Text = soldToAddress;
                form.itemsTable = itemsTable;
                form.gridItems.DataSource = itemsTable;
                form.ShowDialog();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            savePdfDlg.Filter = Resources.Messages.PDF_Filter;
            if (savePdfDlg.ShowDialog(this) == DialogResult.OK)
            {
                WritePdf(savePdfDlg.FileName);
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Title, date, order number and PO when present, the two address blocks, then the items
        /// table with the columns and rows it holds.
        /// </summary>
        private void WritePdf(string fileName)
        {
            Document doc = new Document(PageSize.Letter);
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                PdfWriter.GetInstance(doc, stream);
                doc.Open();
                doc.Add(new Paragraph(txtTitle.Text, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 18)));
                doc.Add(new Paragraph(DateTime.Today.ToLongDateString()));
                if (txtOrderNumber.Text.Length > 0)
                    doc.Add(new Paragraph(String.Format(Resources.Messages.PDF_Order_Number, txtOrderNumber.Text)));
                if (txtCustomerPo.Text.Length > 0)
                    doc.Add(new Paragraph(String.Format(Resources.Messages.PDF_Customer_PO, txtCustomerPo.Text)));
                doc.Add(new Paragraph(" "));
                // The address blocks end their lines with \r\n; the PDF needs only the \n.
                doc.Add(new Paragraph(txtFirstAddress.Text.Replace("\r", "")));
                doc.Add(new Paragraph(" "));
                doc.Add(new Paragraph(Resources.Messages.Sold_To, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12)));
                doc.Add(new Paragraph(txtSoldTo.Text.Replace("\r", "")));
                doc.Add(new Paragraph(" "));

                PdfPTable table = new PdfPTable(itemsTable.Columns.Count);
                table.WidthPercentage = 100;
                foreach (DataColumn col in itemsTable.Columns)
                    table.AddCell(new Phrase(col.ColumnName, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10)));
                foreach (DataRow row in itemsTable.Rows)
                {
                    foreach (object value in row.ItemArray)
                        table.AddCell(new Phrase(value.ToString(), FontFactory.GetFont(FontFactory.HELVETICA, 10)));
                }
                doc.Add(table);
                doc.Close();
            }
        }
    }
}
