/*
 * Sets ExportFilename to the UI song name, then hands GetAutoFilename("wav") to exporterWAV.
 */
using Torravan.UI;

public class ExportWAVWithUIData : Exporter
{
    public GenericUIElement songName;
    public ExporterWAV exporterWAV;

    public override void Export()
    {
        ExportFilename = songName.Value;
        exporterWAV.Export(GetAutoFilename("wav"));
    }
}
