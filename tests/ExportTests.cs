/*
 * Drives WAV and PDF export through the UI the way a user would: it fills the staff through Host,
 * clicks the export buttons, runs EngineLoop until an ok or error screen appears, then inspects
 * the written file. WAV checks read samples with NAudio and compare peak loudness inside time
 * windows. PDF checks inflate FlateDecode content streams by hand with regular expressions to
 * count image draws and rebuild the shown text, and use PdfSharpCore for metadata and page count.
 * Files land in Host.Desktop, which every Host.Start empties, so numbered names begin at -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NAudio.Wave;
using PdfSharpCore.Pdf.IO;
using UnityEngine;
using Xunit;

public class ExportTests
{
    /// <summary>
    /// Each entry adds a 4/4 block at tempo 120 holding a C4 chord of length 4 at position 4. The
    /// block is then stretched so its last position is the given length minus one; for example, 32
    /// gives positions 0 to 31. A single Step lets the scene react to the new blocks.
    /// </summary>
    private static void WriteNotes(params int[] blockLengths)
    {
        for (int b = 0; b < blockLengths.Length; b++)
        {
            Host.Staff.AddBlock(new Signature(4, 4), 120);
            Host.Staff.SetNote(b, 4, new Note(Note.NoteName.C, 4));
            Host.Staff.SetChordLength(b, 4, 4);
            Host.Staff.SetBlockLastEmptyPosition(b, blockLengths[b] - 1);
        }
        EngineLoop.Step();
    }

    /// <summary>
    /// Writes one second of a 44100 Hz mono float sine wave as C4.wav in a temp folder and points
    /// EngineLoop at that folder. This gives the export a real clip to render for the only note the
    /// staff holds.
    /// </summary>
    private static void ToneResources()
    {
        string folder = Path.Combine(Path.GetTempPath(), "piano-tone");
        Directory.CreateDirectory(Path.Combine(folder, "WAV"));
        using (var writer = new WaveFileWriter(Path.Combine(folder, "WAV", "C4.wav"), WaveFormat.CreateIeeeFloatWaveFormat(44100, 1)))
        {
            writer.WriteSamples(Enumerable.Range(0, 44100).Select(i => 0.8f * MathF.Sin(i * 0.06f)).ToArray(), 0, 44100);
        }
        EngineLoop.ResourcesFolder = folder;
    }

    /// <summary>
    /// Asserts the dialog and the exporting screen in turn, then lets the loop run for at most 10
    /// seconds. Returns the shown path on the ok screen, or null when the error screen came up
    /// instead.
    /// </summary>
    private static string ExportWAV()
    {
        Host.Click("ExportWAVButton");
        Assert.NotNull(Host.Find("WAVDialog"));
        Host.Click("WAVDialogOkButton");
        Assert.NotNull(Host.Find("WAVExportingScreen"));
        Assert.True(EngineLoop.RunUntil(() => Host.Find("WAVOkScreen") != null || Host.Find("WAVErrorScreen") != null, 10));
        return Host.Find("WAVOkScreen") != null ? Host.Text("WAVPathText") : null;
    }

    private static string ExportPDF()
    {
        Host.Click("ExportPDFButton");
        Host.Click("ExportPDFButton");
        Host.Click("PDFDialogOkButton");
        Assert.True(EngineLoop.RunUntil(() => Host.Find("PDFOkScreen") != null || Host.Find("PDFErrorScreen") != null, 10));
        return Host.Find("PDFOkScreen") != null ? Host.Text("PDFPathText") : null;
    }

    /// <summary>
    /// Decoding as Latin1 maps each byte to one char, so a match index equals a byte offset in the
    /// file. For every dictionary naming FlateDecode that is followed by "stream" and a newline,
    /// exactly /Length bytes after the match are inflated with zlib.
    /// </summary>
    private static List<string> Streams(string path)
    {
        byte[] bytes = File.ReadAllBytes(path);
        string pdf = Encoding.Latin1.GetString(bytes);
        return Regex.Matches(pdf, @"<<([^>]*FlateDecode[^>]*)>>\s*stream\r?\n").Select(m =>
        {
            int length = int.Parse(Regex.Match(m.Groups[1].Value, @"/Length (\d+)").Groups[1].Value);
            using var inflated = new StreamReader(new ZLibStream(new MemoryStream(bytes, m.Index + m.Length, length), CompressionMode.Decompress), Encoding.Latin1);
            return inflated.ReadToEnd();
        }).ToList();
    }

    /// <summary>
    /// Builds a glyph map from ToUnicode range entries whose start and end glyph are the same,
    /// keyed by the four-hex glyph id. Each hex string shown with Tj is then decoded through that
    /// map into one line of text. A glyph missing from the map throws KeyNotFoundException.
    /// </summary>
    private static string PdfText(string path)
    {
        var streams = Streams(path);
        var glyphs = streams.SelectMany(s => Regex.Matches(s, @"<(\w{4})><\1><(\w{4})>")).ToDictionary(m => m.Groups[1].Value, m => (char)Convert.ToInt32(m.Groups[2].Value, 16));
        return string.Concat(streams.SelectMany(s => Regex.Matches(s, @"<([\w\s]+)> Tj")).Select(m =>
            string.Concat(Regex.Matches(m.Groups[1].Value, @"\w{4}").Select(g => glyphs[g.Value])) + "\n"));
    }

    /// <summary>
    /// Treats 88200 samples as one second, so 0.6 to 0.9 s reads samples 52920 to 79380. Max throws
    /// if the window is empty.
    /// </summary>
    private static float Loudest(float[] samples, float from, float to) =>
        samples.Skip((int)(from * 88200)).Take((int)((to - from) * 88200)).Max(Math.Abs);

    [Fact]
    public void WAVExportRecordsThePlayedStaffUnderNumberedNames()
    {
        Host.Start();
        WriteNotes(32);
        // The cursor is left at position 20, which the export is expected to ignore and then leave
        // in a usable state.
        Host.Cursor.SetCursor(0, 20);
        ToneResources();
        Host.Type("SongNameField", "my song!");

        string path = ExportWAV();

        // "my song!" is turned into the file name my_song.
        Assert.Equal(Path.Combine(Host.Desktop, "my_song-1.wav"), Path.GetFullPath(path));
        float[] samples;
        using (var reader = new WaveFileReader(path))
        {
            ISampleProvider provider = reader.ToSampleProvider();
            samples = new float[reader.SampleCount * 2];
            provider.Read(samples, 0, samples.Length);
        }
        // Expected shape: silence up to 0.4 s, a loud note between 0.6 and 0.9 s, then silence
        // again by 1.3 s.
        Assert.True(Loudest(samples, 0, 0.4f) < 0.01f);
        Assert.True(Loudest(samples, 0.6f, 0.9f) > 0.3f);
        Assert.True(Loudest(samples, 1.3f, 1.5f) < 0.01f);
        // The first file still exists, so a second export takes the next number.
        Assert.EndsWith("my_song-2.wav", ExportWAV());
        // The C4 key must be enabled again once the export has finished.
        Assert.True(Host.Get<PlayNoteWithKeyboard>("C4").enabled);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void WAVExportShowsTheErrorScreenOrStopsOnCancel()
    {
        Host.Start();
        WriteNotes(8);
        // A directory already sits at pentagrama-1.wav, the default name, so writing there fails
        // and the error screen appears.
        Directory.CreateDirectory(Path.Combine(Host.Desktop, "pentagrama-1.wav"));

        Assert.Null(ExportWAV());
        Assert.Null(Host.Find("WAVExportingScreen"));

        // Cancelling mid-export must close every screen, write no file and return the console to
        // None. The blocking directory does not count as a file.
        Host.Click("ExportWAVButton");
        Host.Click("WAVDialogOkButton");
        Host.Click("WAVCancelButton");
        EngineLoop.Run(3);
        Assert.Null(Host.Find("WAVExportingScreen"));
        Assert.Null(Host.Find("WAVOkScreen"));
        Assert.Empty(Directory.GetFiles(Host.Desktop));
        Assert.Equal(PlayAndRecordConsole.StateType.None, Host.Get<PlayAndRecordConsole>("Console").Status);
    }

    [Fact]
    public void PDFExportWritesAStripPerTwoMeasuresOfEachBlock()
    {
        Host.Start();
        // In 4/4 a measure is 16 positions, so 48, 48 and 16 positions make 3, 3 and 1 measures.
        // At one strip per two measures that is 2 + 2 + 1 = 5 images and 5 draws.
        WriteNotes(48, 48, 16);
        Host.Type("SongNameField", "Sonata");
        Host.Type("AuthorField", "Ana");

        string path = ExportPDF();

        Assert.Equal(Path.Combine(Host.Desktop, "Sonata-1.pdf"), Path.GetFullPath(path));
        string bytes = Encoding.Latin1.GetString(File.ReadAllBytes(path));
        Assert.StartsWith("%PDF", bytes);
        Assert.Equal(5, Regex.Matches(bytes, @"/Subtype\s*/Image").Count);
        Match image = Regex.Match(bytes, @"/Width (\d+)\s*/Height (\d+)");
        var draws = Streams(path).SelectMany(s => Regex.Matches(s, @"q (\d+) 0 0 (\d+) \S+ \S+ cm /I")).ToList();
        Assert.Equal(5, draws.Count);
        // Each draw's cm matrix keeps the image's aspect ratio: drawn height = drawn width × image
        // height / image width, using integer division.
        Assert.All(draws, draw => Assert.Equal(int.Parse(draw.Groups[1].Value) * int.Parse(image.Groups[2].Value) / int.Parse(image.Groups[1].Value), int.Parse(draw.Groups[2].Value)));
        string text = PdfText(path);
        // Title, author and the generated-by line come first. The generated-by line appears twice,
        // once per page, matching the page count of 2.
        Assert.StartsWith("Sonata\nAna\nPartitura generada por el Piano Digital", text);
        Assert.Equal(2, Regex.Matches(text, "Partitura generada").Count);
        var document = PdfReader.Open(path, PdfDocumentOpenMode.Import);
        Assert.Equal("Sonata", document.Info.Title);
        Assert.Equal("Ana", document.Info.Author);
        Assert.Equal(2, document.PageCount);
        Assert.Single(Directory.GetFiles(Host.Desktop));
        // Closing the ok screen must hide the whole PDF canvas.
        Host.Click("PDFOkButton");
        Assert.Null(Host.Find("PDFCanvas"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PDFExportShowsTheErrorScreen()
    {
        Host.Start();
        WriteNotes(16);
        Directory.CreateDirectory(Path.Combine(Host.Desktop, "pentagrama-1.pdf"));

        Assert.Null(ExportPDF());
        Assert.Null(Host.Find("PDFExportingScreen"));
        // The C4 key must be usable again after a failed export.
        Assert.True(Host.Get<PlayNoteWithKeyboard>("C4").enabled);
    }

    [Fact]
    public void FileNamesAreCleanedKeptAndNumbered()
    {
        Host.Start();
        var exporter = Host.Get<ExportPDFWithUIData>("ExportPDFButton");
        Assert.Equal("pentagrama", exporter.ExportFilename);
        exporter.ExportFilename = "a  b?c";
        Assert.Equal("a_bc", exporter.ExportFilename);
        exporter.ExportFilename = "";
        exporter.ExportFilename = "?!*";
        Assert.Equal("a_bc", exporter.ExportFilename);

        WriteNotes(16);
        // An empty song name leaves the name "a_bc" set above. Because a_bc-1.pdf already exists,
        // the export becomes a_bc-2.pdf.
        Host.Type("SongNameField", "");
        File.WriteAllText(Path.Combine(Host.Desktop, "a_bc-1.pdf"), "");
        Assert.EndsWith("a_bc-2.pdf", ExportPDF());
    }

    [Fact]
    public void MobileExportsGoToPersistentData()
    {
        // A random name is used because Application.persistentDataPath is not cleared by
        // Host.Start. The file is deleted at the end for the same reason.
        Host.Start(mobile: true);
        WriteNotes(16);
        string name = "m" + Guid.NewGuid().ToString("N");
        Host.Click("DownloadButton");
        Host.Type("SongNameField", name);

        string path = ExportPDF();
        Assert.Equal(Path.Combine(Application.persistentDataPath, name + "-1.pdf"), Path.GetFullPath(path));
        Assert.Empty(Directory.GetFiles(Host.Desktop));
        File.Delete(path);
    }

    [Fact]
    public void AnEmptyStaffExportsNothing()
    {
        // With no blocks, neither export may write a file or open any of its screens.
        Host.Start();
        Host.Click("ExportWAVButton");
        Host.Click("WAVDialogOkButton");
        Host.Click("ExportPDFButton");
        Host.Click("PDFDialogOkButton");
        EngineLoop.Run(1);

        Assert.Empty(Directory.GetFileSystemEntries(Host.Desktop));
        foreach (string screen in new[] { "WAVExportingScreen", "WAVOkScreen", "WAVErrorScreen", "PDFExportingScreen", "PDFOkScreen", "PDFErrorScreen" })
        {
            Assert.Null(Host.Find(screen));
        }
        Assert.Empty(EngineLoop.Exceptions);
    }
}
