// Small working replacement for the sharpPDF library, written from this project's calls; it hands on to PdfSharpCore.
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using sharpPDF.Enumerators;

namespace sharpPDF
{
    /// <summary>
    /// A letter page, 612 by 792 points; the coordinates it takes count from the bottom left.
    /// </summary>
    public class pdfPage
    {
        private static readonly Dictionary<predefinedFont, XFontStyle> fontStyles = new Dictionary<predefinedFont, XFontStyle>
        {
            [predefinedFont.tiTimesBold] = XFontStyle.Bold,
        };
        private static readonly Dictionary<predefinedColor, XBrush> brushes = new Dictionary<predefinedColor, XBrush>
        {
            [predefinedColor.Gray] = XBrushes.Gray,
        };

        private readonly XGraphics graphics;

        public int width => 612;
        public int height => 792;

        internal pdfPage(PdfPage page)
        {
            page.Width = XUnit.FromPoint(width);
            page.Height = XUnit.FromPoint(height);
            graphics = XGraphics.FromPdfPage(page);
        }

        public paragraphElement addParagraph(string text, int x, int y, predefinedFont font, int fontSize, int width, int lineHeight, predefinedAlignment alignment)
        {
            return AddParagraph(text, x, y, font, fontSize, width, lineHeight, alignment, XBrushes.Black);
        }

        public paragraphElement addParagraph(string text, int x, int y, predefinedFont font, int fontSize, int width, int lineHeight, predefinedAlignment alignment, predefinedColor color)
        {
            return AddParagraph(text, x, y, font, fontSize, width, lineHeight, alignment, brushes[color]);
        }

        /// <summary>
        /// Draws the text wrapped within width, its first line's top at y, each line lineHeight below the last.
        /// </summary>
        private paragraphElement AddParagraph(string text, int x, int y, predefinedFont font, int fontSize, int width, int lineHeight, predefinedAlignment alignment, XBrush brush)
        {
            var xFont = new XFont("Times", fontSize, fontStyles[font]);
            var paragraph = new paragraphElement();
            foreach (string line in Wrap(text, xFont, width))
            {
                double lineWidth = graphics.MeasureString(line, xFont).Width;
                double left = alignment == predefinedAlignment.paCenter ? x + (width - lineWidth) / 2 : x;
                double top = height - y + paragraph.content.Count * lineHeight;
                if (line.Length > 0) graphics.DrawString(line, xFont, brush, new XPoint(left, top), XStringFormats.TopLeft);
                paragraph.content.Add(new paragraphLine { _lineTopMargin = lineHeight });
            }
            return paragraph;
        }

        private List<string> Wrap(string text, XFont font, int width)
        {
            var lines = new List<string>();
            foreach (string part in text.Split('\n'))
            {
                string line = "";
                foreach (string word in part.Split(' '))
                {
                    string longer = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && graphics.MeasureString(longer, font).Width > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = longer;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Draws the JPEG scaled to newWidth by newHeight, its bottom left at (x, y).
        /// </summary>
        public void addImage(byte[] jpeg, int x, int y, int originalHeight, int originalWidth, int newHeight, int newWidth)
        {
            XImage image = XImage.FromStream(() => new MemoryStream(jpeg));
            graphics.DrawImage(image, x, height - y - newHeight, newWidth, newHeight);
        }

        internal void Close()
        {
            graphics.Dispose();
        }
    }
}
