/*
 * Sets ExportFilename to the UI song name, then passes GetAutoFilename("pdf") with the song and
 * author names to pdfExporter.
 */
using Torravan.UI;

public class ExportPDFWithUIData : Exporter
{
    public GenericUIElement songName;
    public GenericUIElement authorName;
    public PDFExporter pdfExporter;

    public override void Export()
    {
        ExportFilename = songName.Value;
        pdfExporter.Export(GetAutoFilename("pdf"), songName.Value, authorName.Value);
    }
}
