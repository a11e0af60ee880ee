// Small working replacement for the sharpPDF library, written from this project's calls; it hands on to PdfSharpCore.
using System.Collections.Generic;

namespace sharpPDF
{
    /// <summary>
    /// The lines a paragraph was wrapped into.
    /// </summary>
    public class paragraphElement
    {
        public List<paragraphLine> content = new List<paragraphLine>();
    }

    public class paragraphLine
    {
        /// <summary>The line's height: the space from its top to the next line's top.</summary>
        public int _lineTopMargin;
    }
}
