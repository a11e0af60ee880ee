/*
 * Exports the staves as a PDF. Each block, two measures at a time, is shown in the export
 * navigator, captured from the screen after rendering and scaled down. ExportSheetFile then lays
 * the images out on pages. While exporting, an overlay is shown and keyboard playing is turned
 * off. Afterwards an OK screen with the path or an error screen appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Visualization.VisualStaff;
using Debug = UnityEngine.Debug;

public class PDFExporter : MonoBehaviour
{
    private VisualStaffExportNavigator navigator;
    public List<VisualStaff> VisualStaves;
    public RectTransform sizeReference;

    private ExportSheetFile currentExportableFile;
    public GameObject exportingScreen, okScreen, errorScreen;
    public Text pathText;

    void Start()
    {
        navigator = GetComponentInChildren<VisualStaffExportNavigator>(true);
    }

    public void Export(string filename, string songName, string authorName)
    {
        // The first staff sets the block count for all staves, so an empty first staff means
        // nothing is exported.
        if (VisualStaves[0].staff.blocks.Count == 0) return;
        StartCoroutine(ExportRoutine(filename, songName, authorName));
    }

    IEnumerator ExportRoutine(string filename, string songName, string authorName)
    {
        okScreen.SetActive(false);
        errorScreen.SetActive(false);
        exportingScreen.SetActive(true);
        BlockKeyboard(true);
        // Waiting one frame lets the exporting overlay render before the heavier capture work
        // begins.
        yield return new WaitForEndOfFrame();
        navigator.gameObject.SetActive(true);

        currentExportableFile = new ExportSheetFile();
        int numberOfBlocks = VisualStaves[0].staff.blocks.Count;
        for (int i = 0; i < numberOfBlocks; i++)
        {
            // Yielding the nested enumerator runs each block's capture to completion before the
            // next block starts.
            yield return ExportBlock(i);
        }

        try
        {
            currentExportableFile.Write(filename, songName, authorName);
            // Android's shared-storage root is removed for display, so
            // "/storage/emulated/0/Music/a.pdf" is shown as "Music/a.pdf".
            string showFilename = filename.StartsWith("/storage/emulated/0/") ? filename.Replace("/storage/emulated/0/", string.Empty) : filename;
            pathText.text = showFilename;
            okScreen.SetActive(true);
        }
        catch
        {
            // Any exception from writing the file lands here. The finally block still hides the
            // overlay and turns playing back on.
            errorScreen.SetActive(true);
        }
        finally
        {
            exportingScreen.SetActive(false);
            BlockKeyboard(false);
        }
    }

    private void BlockKeyboard(bool block)
    {
        exportingScreen.SetActive(block);
        bool unblock = !block;
        foreach (PlayNoteWithKeyboard play in FindObjectsOfType<PlayNoteWithKeyboard>())
        {
            play.enabled = unblock;
        }
    }


    private IEnumerator ExportBlock(int blockNumber)
    {
        // The index of the block's last measure sets how many captures are needed.
        MeasureInfo lastMeasure = VisualStaves[0].staff.blocks[blockNumber].GetMeasureInfoForPosition(VisualStaves[0].staff.blocks[blockNumber].GetLastPosition());
        int lastMeasureIndex = lastMeasure.index;

        // Each staff gives a new copy of its VisualBlock at this index, so all staves show the
        // same block together.
        navigator.SetCurrentBlocks(VisualStaves.Select((VisualStaff staff) => GetVisualBlock(staff, blockNumber)).ToList());
        // Every capture covers two measures. A last measure index of 5 captures at 0, 2 and 4.
        for (int i = 0; i <= lastMeasureIndex; i += 2)
        {
            navigator.Measure = i;
            // ReadPixels reads the rendered frame, so it has to wait until the navigator's new
            // measure has been drawn.
            yield return new WaitForEndOfFrame();
            CaptureAndAddToFile();
        }
    }

    private VisualBlock GetVisualBlock(VisualStaff staff, int blockNumber)
    {
        VisualBlock[] childrenBlocks = staff.GetComponentsInChildren<VisualBlock>();
        VisualBlock copiedBlock = Instantiate(childrenBlocks[blockNumber], childrenBlocks[blockNumber].transform.parent);
        return copiedBlock;
    }

    private void CaptureAndAddToFile()
    {
        Vector3[] corners = new Vector3[4];
        sizeReference.GetWorldCorners(corners);
        Vector3 bottomLeft = corners[0];
        Vector3 topRight = corners[2];

        // The capture spans the full screen width and the height of sizeReference. Its world
        // corner y values are used directly as pixel rows.
        Texture2D tempTexture = new Texture2D(Screen.width, (int)(topRight.y - bottomLeft.y));
        tempTexture.ReadPixels(new Rect(0, bottomLeft.y, Screen.width, (topRight.y - bottomLeft.y)), 0, 0, true);
        tempTexture.Apply();

        // A 1088-pixel-wide screen gives 612 / 1088 / 0.75 = 0.75, so the capture is scaled to 816
        // wide.
        float textureScale = 612f / Screen.width / 0.75f;
        TextureScale.Bilinear(tempTexture, (int)(tempTexture.width * textureScale), (int)(tempTexture.height * textureScale));
        currentExportableFile.AddImage(tempTexture);
    }
}

/// <summary>
/// Collects captured textures and writes them into a PDF through sharpPDF. The first page carries
/// the song name and author and has one image slot fewer.
/// </summary>
public class ExportSheetFile
{
    private List<Texture2D> images = new List<Texture2D>();
    /// <summary>
    /// Each page has this many equal vertical slots inside the margins.
    /// </summary>
    private int imagesPerPage = 5;

    public void AddImage(Texture2D image)
    {
        images.Add(image);
    }

    public void Write(string filename, string songName, string authorName)
    {
        //Variables de generación
        int imagesWrote = 0;
        int marginTop = 50;
        int marginBottom = 50;
        bool isFirstPage = true;

        //Generando documento
        sharpPDF.pdfDocument document = new sharpPDF.pdfDocument(songName, authorName);
        // One pass per page until every image is placed. With 12 images, pages hold 4, 5 and 3.
        while (imagesWrote < images.Count)
        {
            int pageImagesIndex = 0;
            sharpPDF.pdfPage page = document.addPage();

            //Agregando texto sobre la primera página
            if (isFirstPage)
            {
                sharpPDF.paragraphElement title = page.addParagraph(songName, 0, page.height - marginTop, sharpPDF.Enumerators.predefinedFont.tiTimesBold, 24, page.width, 28, sharpPDF.Enumerators.predefinedAlignment.paCenter);
                // The title's height is the sum of its lines' top margins, so a title that wraps
                // pushes the author line further down.
                int titleHeight = title.content.Sum((sharpPDF.paragraphLine line) => line._lineTopMargin);
                page.addParagraph(authorName, 0, page.height - marginTop - titleHeight - 18, sharpPDF.Enumerators.predefinedFont.tiTimesBold, 18, page.width, 22, sharpPDF.Enumerators.predefinedAlignment.paCenter);
                // Slot 0 of the first page is taken by the title and author, so images there start
                // in slot 1.
                pageImagesIndex = 1;
                isFirstPage = false;
            }

            // Paso a través de las imágenes
            for (; pageImagesIndex < imagesPerPage && imagesWrote < images.Count; imagesWrote++, pageImagesIndex++)
            {
                int drawWidth = Mathf.RoundToInt(page.width * 0.9f);
                // Integer division truncates before rounding: an 816x127 image drawn 551 wide gives 85.
                int drawHeight = Mathf.RoundToInt(drawWidth * images[imagesWrote].height / images[imagesWrote].width);
                int xPosition = GetImageXPosition(drawWidth, page.width);
                int yPosition = GetImageYPosition(pageImagesIndex, marginTop, marginBottom, drawHeight, page.height);
                
                // Each image is embedded as a JPEG at quality 75 and drawn at the computed size
                // rather than its pixel size.
                page.addImage(images[imagesWrote].EncodeToJPG(75), xPosition, yPosition, images[imagesWrote].height, images[imagesWrote].width, drawHeight, drawWidth);
            }

            //Marca de agua
            page.addParagraph("Partitura generada por el Piano Digital de Sonata Libre, Estrategia de apoyo a la formación musical.\nConoce más en www.sonatalibre.example.", 
                0, 48, sharpPDF.Enumerators.predefinedFont.tiTimesBold, 10, page.width, 14, sharpPDF.Enumerators.predefinedAlignment.paCenter, sharpPDF.Enumerators.predefinedColor.Gray);
        }

        // Every image is encoded by now, so the captured textures are released.
        foreach (Texture2D image in images)
            UnityEngine.Object.Destroy(image);

        document.createPDF(filename);
    }

    private int GetImageXPosition(int drawWidth, int pageWidth)
    {
        int freeSpace = pageWidth - drawWidth;
        // Centres horizontally. On a page 612 wide, drawWidth is 551, free space is 61, and the
        // integer halving gives x = 30.
        return Mathf.RoundToInt(freeSpace / 2);
    }

    private int GetImageYPosition(int index, int marginTop, int marginBottom, int imageHeight, int pageHeight)
    {
        int totalVerticalSpace = pageHeight - marginTop - marginBottom;
        // The slot height times the index, plus the image's own height. On a page 792 high, slots
        // are 692 / 5 = 138. Slot 1 with an 85-high image gives 223, so y = 792 − 50 − 223 = 519.
        int heightOccupiedsByThis = totalVerticalSpace / imagesPerPage * index + imageHeight;
        return pageHeight - marginTop - heightOccupiedsByThis;
    }
}
