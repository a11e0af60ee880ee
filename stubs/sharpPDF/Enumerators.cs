// Small working replacement for the sharpPDF library, written from this project's calls; it hands on to PdfSharpCore.
namespace sharpPDF.Enumerators
{
    public enum predefinedFont
    {
        tiTimesBold
    }

    public enum predefinedAlignment
    {
        paCenter
    }

    public enum predefinedColor
    {
        Gray
    }
}
