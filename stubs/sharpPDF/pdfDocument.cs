// Small working replacement for the sharpPDF library, written from this project's calls; it hands on to PdfSharpCore.
using System.Collections.Generic;
using PdfSharpCore.Fonts;
using PdfSharpCore.Pdf;

namespace sharpPDF
{
    public class pdfDocument
    {
        private readonly PdfDocument document = new PdfDocument();
        private readonly List<pdfPage> pages = new List<pdfPage>();

        static pdfDocument()
        {
            GlobalFontSettings.FontResolver = new DejaVuFontResolver();
        }

        public pdfDocument(string title, string author)
        {
            document.Info.Title = title;
            document.Info.Author = author;
        }

        public pdfPage addPage()
        {
            var page = new pdfPage(document.AddPage());
            pages.Add(page);
            return page;
        }

        /// <summary>
        /// Writes the document to the file; errors, such as a document without pages, are thrown.
        /// </summary>
        public void createPDF(string file)
        {
            foreach (pdfPage page in pages) page.Close();
            document.Save(file);
        }
    }
}
