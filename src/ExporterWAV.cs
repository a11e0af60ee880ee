/*
 * Records the audio listener while the console plays the staff from its start, then saves the
 * recording to the given file. The coroutine hides the result screens, shows the blocking export
 * screen and disables keyboard note input. It then starts recording, rewinds the cursor and plays.
 * Once the console leaves Playing, it waits half a second of real time, then stops and saves. On
 * success it shows the OK screen with the path; on an exception it restores input and shows the
 * error screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ExporterWAV : MonoBehaviour
{
    public GameObject exportingScreen;
    public GameObject okScreen;
    public Text pathText;
    public GameObject errorScreen;
    public StaffCursorHandler cursorHandler;
    public PlayAndRecordConsole playAndRecordConsole;

    public void Export(string filename)
    {
        // With no blocks, nothing starts and exportingCoroutine keeps its previous value.
        if (playAndRecordConsole.baseStaff.blocks.Count == 0) return;

        exportingCoroutine = StartCoroutine(RecordAndExport(filename));
    }

    Coroutine exportingCoroutine;

    private IEnumerator RecordAndExport(string filename)
    {
        exportingScreen.SetActive(false);
        okScreen.SetActive(false);
        errorScreen.SetActive(false);
        SetRecordingBlockingScreen(true);
        RARE.Instance.StartAudioListenerRecording();
        // The cursor is rewound before StartPlaying, so playback and the recording begin at block
        // 0, position 0.
        cursorHandler.SetCursor(0, 0);
        playAndRecordConsole.StartPlaying();
        yield return new WaitUntil(() => playAndRecordConsole.Status != PlayAndRecordConsole.StateType.Playing);
        // The recording runs on for half a second of real time after playback stops.
        yield return new WaitForSecondsRealtime(.5f);

        try
        {
            StopRecordingAndExport(filename);

            const string androidPrefix = "/storage/emulated/0/";
            // A leading "/storage/emulated/0/" is trimmed only for display; the file is saved
            // under the full filename.
            var path = filename.StartsWith(androidPrefix) ? filename.Replace(androidPrefix, string.Empty) : filename;
            pathText.text = path;

            okScreen.SetActive(true);
        }
        catch
        {
            HideExportingScreen();
            errorScreen.SetActive(true);
        }
    }

    private void SetRecordingBlockingScreen(bool block)
    {
        exportingScreen.SetActive(block);

        var enableNotes = !block;

        foreach (var key in Object.FindObjectsOfType<PlayNoteWithKeyboard>())
        {
            key.enabled = enableNotes;
        }
    }

    private void StopRecordingAndExport(string filenameToSave)
    {
        playAndRecordConsole.StopPlaying();
        RARE.Instance.StopAudioListenerRecording(filenameToSave, null, null);
        HideExportingScreen();
    }

    private void HideExportingScreen()
    {
        SetRecordingBlockingScreen(false);
    }

    public void CancelExport()
    {
        // Stops the coroutine before it reaches its own save, then stops playback and recording
        // with a null filename and unblocks input.
        StopCoroutine(exportingCoroutine);
        StopRecordingAndExport(null);
    }
}
