// Small working replacement for the sharpPDF library, written from this project's calls; it hands on to PdfSharpCore.
using System.IO;
using PdfSharpCore.Fonts;

namespace sharpPDF
{
    /// <summary>
    /// Gives PdfSharpCore the DejaVu serif faces for every family asked for.
    /// </summary>
    internal class DejaVuFontResolver : IFontResolver
    {
        private const string Folder = "/usr/share/fonts/truetype/dejavu/";

        public string DefaultFontName => "DejaVu Serif";

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(isBold ? "DejaVuSerif-Bold" : "DejaVuSerif");
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Folder + faceName + ".ttf");
        }
    }
}
