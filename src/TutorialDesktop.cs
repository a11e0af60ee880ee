using DG.Tweening;
using Torravan.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Util;

/// <summary>
/// A tutorial shows a series of UI elements to the user in a specified order with audio instructions.
/// <b>All the required UI references must be initialized through the inspector</b>.
/// </summary>
public class TutorialDesktop : Tutorial {

    /// <summary>
    /// Tutorial starts here (tutorial execution starts with the Start method)
    /// </summary>
    protected override System.Collections.IEnumerator OnStart() {
        DeactivateMetronome();
        HideUIElements();
        HideCursor();
        DrawSampleNotes();

        // Key pressing
        yield return PresionarTecla();

        // Brief explanations of each major part of the app
        yield return Controles();
        yield return Metronomo();
        yield return Tempo();
        yield return Editar();
        yield return Grabar();
        yield return NavegarPentagrama();
        yield return Escuchar();
        yield return EditarMetadatosObra();
        yield return Descargar();
        yield return AbrirMenu();

        // Deactivate the tutorial process
        HideCursor();
        // Deactivating triggers OnDisable, which restores the UI and destroys this object.
        gameObject.SetActive(false);
    }

    private void DeactivateMetronome() {
        Button metronomeButton = uiBotonMetronomo.GetComponent<Button>();
        metronomeButton.onClick.Invoke(); // Deactivate the metronome
    }

    private bool SkipTutorial() {
        // Only the presence of the key is checked, not its value.
        return PlayerPrefs.HasKey(playerPrefsKey);
    }

    public void Finish() {
        IsSkipping = true;
    }

    /// <summary>
    /// This method is called when the tutorial game object is disabled (via tutorial process ending or user skipping the tutorial).
    /// This is the cleanup method.
    /// </summary>
    private void OnDisable() {
        // Setting the flag first stops any pending wait from advancing once the object goes
        // inactive, whether the tour ended normally or was cut short.
        IsSkipping = true;
        // Must run before Destroy, because allUIElements is filled by HideUIElements and every
        // panel hidden there has to be shown again here.
        ShowUIElements();

        // Stop any sound being recorded or played
        PlayAndRecordConsole console = FindObjectOfType<PlayAndRecordConsole>();
        // FindObjectOfType returns null if no PlayAndRecordConsole is active; then nothing is
        // playing or recording.
        if (console != null) {
            console.StopPlaying();
            console.StopRecording();
        }

        Destroy(gameObject); // Destroy the game object at the end of the tutorial, since it's no longer necessary.
    }

    private void DrawSampleNotes() {
        Staff[] allStaffs = FindObjectsOfType<Staff>();

        // Set the states of different elements according to the tutorial specifications
        foreach (Staff staff in allStaffs) {
            // Each staff gets a 4/4 block at 60, then two four-length chords at positions 0 and 8
            // on the first-line note; the editing step later looks for the chord at block 0,
            // position 0.
            staff.AddBlock(new Signature(4, 4), 60);

            staff.SetNote(0, 0, staff.NoteForFirstLine);
            staff.SetChordLength(0, 0, 4);

            staff.SetNote(0, 8, staff.NoteForFirstLine);
            staff.SetChordLength(0, 8, 4);
        }
    }

    protected IEnumerator PresionarTecla() {
        // Show the cursor over a sample key
        ShowCursorOver(teclaPianoEjemplo);

        // Play the message
        PlayAudio("VdP M12 Int Piano 1");

        // Helper IEnumerable to check if any key is being pressed
        IEnumerable<IPlayableNote> notasPresionables = FindObjectsOfType<MonoBehaviour>().OfType<IPlayableNote>();

        // Wait until the user plays the sample note
        yield return WaitUntil(() => notasPresionables.Any(n => n.IsPlaying));
    }

    protected IEnumerator Controles() {
        // Activate the controls' canvas
        uiPanelControles.gameObject.SetActive(true);

        // Change octaves step
        yield return CambiarOctava();

        // Press a key now that the octaves have changed
        yield return PresionarTeclaTrasCambioDeOctava();

        // Changing input modes (and keyboard types, if there are more than one keyboard)
        yield return CambiarTipoControl();
    }

    protected IEnumerator CambiarOctava() {
        // Show the cursor over the octave-changing button
        ShowCursorOver(uiCambioOctavas);

        // Play the message and wait until the button is pressed
        PlayAudio("VdP M12 Int Piano 2");
        // Snapshot taken after the prompt starts; an octave changed before this point does not
        // count.
        List<KeyBinderOctave> octaveBinders = FindObjectsOfType<KeyBinderOctave>().ToList();
        List<int> initialValues = octaveBinders.Select(ob => ob.CurrentOctave).ToList();

        // Wait until the user changes any octave shift buffer
        while (octaveBinders.Count > 0 && !IsSkipping) {
            // Compares each binder against its own starting octave by index, so both lists must
            // keep the same order and length.
            for (int i = 0; i < octaveBinders.Count; i++) {
                if (octaveBinders[i].CurrentOctave != initialValues[i])
                    yield break;
            }
            yield return null;
        }
    }

    protected IEnumerator PresionarTeclaTrasCambioDeOctava() {
        // Show the cursor over a sample key
        ShowCursorOver(teclaPianoEjemplo);

        // Play the message
        PlayAudio("VdP M12 Int Piano 3");

        // Helper IEnumerable to check if any key is being pressed
        IEnumerable<IPlayableNote> notasPresionables = FindObjectsOfType<MonoBehaviour>().OfType<IPlayableNote>();

        // Wait until the user plays the sample note
        yield return WaitUntil(() => notasPresionables.Any(n => n.IsPlaying));
    }

    protected IEnumerator CambiarTipoControl() {
        // Activate the control-type buttons
        uiTipoControles.gameObject.SetActive(true);

        // Show the cursor over one of the keyboard-type buttons
        ShowCursorOver(uiTipoControles);

        // Play the message
        PlayAudio("VdP M12 Int Piano 4");

        // Wait until the selection changes and play the feedback message
        yield return WaitUntilAnyUIElementChangesValue(uiTipoControles.GetComponentsInChildren<GenericUIElement>());
        // Two value changes are needed: the first triggers the feedback message, the second ends
        // the step.
        PlayAudio("Vdp_ Int Piano_Audio nuevo 7");
        yield return WaitUntilAnyUIElementChangesValue(uiTipoControles.GetComponentsInChildren<GenericUIElement>());
    }

    protected IEnumerator Metronomo() {
        // Activate the panel that contains the metronome controls
        uiPanelMetronomo.gameObject.SetActive(true);

        // Make the panel completely visible
        ForzarMostradoDeFlechas(uiPanelMetronomo);

        // Show the cursor over the metronome on/off key
        ShowCursorOver(uiBotonMetronomo);

        // Play the message and wait until the user changes the metronome
        PlayAudio("VdP M12 Int Piano 7");
        // Given the metronome is switched off in OnStart, this first change turns it back on.
        yield return WaitUntilAnyUIElementChangesValue(uiBotonMetronomo.GetComponentsInChildren<GenericUIElement>()); // Turn on

        // Restore the panel's appearance
        ActualizarMostradoDeFlechas(uiPanelMetronomo);
    }

    /// <summary>
    /// Turns off the auto-hide logic and forces each arrow visible, including inactive ones, so the
    /// panel is fully shown while it is pointed at.
    /// </summary>
    private void ForzarMostradoDeFlechas(RectTransform parent) {
        foreach (HideWhenCursorIsntInLastPosition h in parent.gameObject.GetComponentsInChildren<HideWhenCursorIsntInLastPosition>(true)) {
            h.enabled = false;
            h.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Re-enables auto-hide and asks each arrow to recompute its visibility rather than leaving it
    /// forced on.
    /// </summary>
    private void ActualizarMostradoDeFlechas(RectTransform parent) {
        foreach (HideWhenCursorIsntInLastPosition h in parent.gameObject.GetComponentsInChildren<HideWhenCursorIsntInLastPosition>(true)) {
            h.enabled = true;
            h.UpdateVisibility();
        }
    }

    protected IEnumerator Tempo() {
        // Activate the panel that contains the tempo control
        uiPanelTempo.gameObject.SetActive(true);

        ForzarMostradoDeFlechas(uiPanelTempo);

        // Show the cursor over the tempo control
        ShowCursorOver(uiBotonTempo);

        // Play the message and wait until the user changes the tempo
        PlayAudio("VdP M12 Int Piano 9");
        yield return WaitUntilAnyUIElementChangesValue(uiPanelTempo.GetComponentsInChildren<GenericUIElement>());

        ActualizarMostradoDeFlechas(uiPanelTempo);
    }

    protected IEnumerator Editar() {
        // Move the keyboard's staff cursor back until it reaches the beginning
        StaffCursorHandler cursor = FindObjectOfType<PlayAndRecordConsole>().GetComponentInChildren<StaffCursorHandler>();
        // Steps back one position per frame until both the time division and the block are zero,
        // so the note at block 0, position 0 can be selected next.
        while (cursor.CurrentCursor.TimeDivision > 0 || cursor.CurrentCursor.Block > 0) {
            cursor.BackCursor();
            yield return null;
        }

        // Search for the first chord
        Staff baseStaff = FindObjectOfType<Staff>();
        // Picks the chord drawn by DrawSampleNotes at block 0, position 0 on the first Staff
        // found; FirstOrDefault gives null if the user already removed it, which skips the
        // selection step.
        VisualChordNoteMetadata firstNote = FindObjectsOfType<VisualChordNoteMetadata>().Where(metadata => metadata.staff == baseStaff && metadata.position == 0 && metadata.block == 0).FirstOrDefault();

        if (firstNote != null && !IsSkipping) {
            // Show the cursor over the note and wait until it is selected
            ShowCursorOver(firstNote.GetComponent<RectTransform>());
            PlayAudio("VdP M12 Int Piano 18");
            var selectionManager = FindObjectOfType<SelectionManager>();
            yield return WaitUntil(() => selectionManager.selectedObject != null && selectionManager.selectedObject.GetComponentsInChildren<VisualChordNoteMetadata>().Any(selected => selected.position == 0));

            // Show that a note can be re-played and wait until a part of the chord is removed
            uiBorrar.gameObject.SetActive(false);
            ShowCursorOver(uiBotonCambiarLongitudNota);
            PlayAudio("Vdp_ Int Piano_Audio nuevo 1");
            // Relies on Unity's destroyed-object equality, where a destroyed component compares
            // equal to null, so this waits until the note's visual is removed.
            yield return WaitUntil(() => firstNote == null);
            uiBorrar.gameObject.SetActive(true);
        }

        // Notify that the note must be deleted and wait until the process has finished
        firstNote = FindObjectsOfType<VisualChordNoteMetadata>().Where(metadata => metadata.staff == baseStaff && metadata.position == 0 && metadata.block == 0).FirstOrDefault();
        if (firstNote != null && !IsSkipping) {
            ShowCursorOver(uiBorrar);
            PlayAudio("VdP M12 Int Piano 19");
            yield return WaitUntil(() => firstNote == null);
        }

        HideCursor();
        // Adding notes on empty spaces stays off from HideUIElements until now, so early clicks on
        // the staff cannot add notes during the editing steps.
        FindObjectsOfType<AddNotesOnEmptySpaces>().ToList().ForEach(comp => comp.enabled = true);

        // Notify that it's possible to put new notes and wait until the X seconds pass
        AudioClip clip = PlayAudio("VdP M12 Int Piano 20");
        // Waits for the clip plus one second of slack; a 4.5 s clip gives a 5.5 s pause.
        yield return WaitForSeconds(clip.length + 1);
    }

    protected IEnumerator Grabar() {
        // Activate the recording button and show the cursor over it
        uiGrabar.gameObject.SetActive(true);
        ShowCursorOver(uiGrabar);

        // Play the message and wait until the recording starts
        PlayAudio("VdP M12 Int Piano 14");
        var recorders = FindObjectsOfType<Staff_Recorder>().ToList();
        // A recorder being enabled is taken to mean recording has started; stopping is detected
        // when any recorder is disabled.
        yield return WaitUntil(() => recorders.Any(recorder => recorder.enabled));

        HideCursor();

        // Wait for some notes while the message plays
        AudioClip clip = PlayAudio("VdP M12 Int Piano 15");
        yield return WaitForSeconds(clip.length + 1);

        // Play the message and wait until the recording finishes
        ShowCursorOver(uiGrabar);
        PlayAudio("VdP M12 Int Piano 16");
        // Ends as soon as any recorder is disabled, including one that never started.
        yield return WaitUntil(() => recorders.Any(recorder => !recorder.enabled));
    }

    protected IEnumerator NavegarPentagrama() {
        // Activate the pentagram navigation controls
        uiPanelNavegarPentagrama.gameObject.SetActive(true);
        var console = FindObjectOfType<PlayAndRecordConsole>();
        StaffCursorHandler cursorHandler = console.GetComponentInChildren<StaffCursorHandler>();
        StaffCursor initialCursor = cursorHandler.CurrentCursor;
        ShowCursorOver(uiBotonNavegarPentagrama);

        // Play the message and wait until the cursor has been changed
        PlayAudio("Vdp_ Int Piano_Audio nuevo 2");
        // Compares only TimeDivision, so moving to another block at the same division does not end
        // this step.
        yield return WaitUntil(() => cursorHandler.CurrentCursor.TimeDivision != initialCursor.TimeDivision);
    }

    protected IEnumerator Escuchar() {
        // Activate the listening button and show the cursor over it
        uiReproducir.gameObject.SetActive(true);
        ShowCursorOver(uiReproducir);

        // Play the message and wait until the playback starts
        PlayAudio("VdP M12 Int Piano 21");
        var players = FindObjectsOfType<StaffPlayer>().ToList();
        // A player being enabled is taken to mean playback has started.
        yield return WaitUntil(() => players.Any(player => player.enabled));

        HideCursor();
        AudioClip clip = PlayAudio("VdP M12 Int Piano 22");
        yield return WaitForSeconds(clip.length + 1);
    }

    protected IEnumerator EditarMetadatosObra() {
        // Get the textual fields and notify that they're also editable
        GenericUIElement textoObra = uiTextoNombreObra.GetComponentInChildren<GenericUIElement>();
        GenericUIElement textoAutor = uiTextoNombreAutor.GetComponentInChildren<GenericUIElement>();

        // Notify that the title should be changed and wait until the value is changed
        ShowCursorWithAngleOver(180, uiTextoNombreObra);
        PlayAudio("Vdp_ Int Piano_Audio nuevo 8");
        yield return WaitUntilAnyUIElementChangesValue(textoObra);
        // Three seconds pass after the title changes before the author prompt so the first message
        // is not cut short.
        yield return WaitForSeconds(3); // Leave the previous notification time to read the message

        // Notify that the author should be changed and wait until the value is changed
        ShowCursorWithAngleOver(180, uiTextoNombreAutor);
        PlayAudio("Vdp_ Int Piano_Audio nuevo 9");
        yield return WaitUntilAnyUIElementChangesValue(textoAutor);
        yield return WaitForSeconds(3); // Leave the previous notification time to read the message
    }

    protected IEnumerator Descargar() {
        // Activate the .WAV download button and show the cursor over it
        uiBotonDescargarWAV.gameObject.SetActive(true);
        ShowCursorWithAngleOver(-120, uiBotonDescargarWAV);

        // Play the message and wait until it finishes
        AudioClip clip = PlayAudio("Vdp_ Int Piano_Audio nuevo 4");
        // Uses real time, unaffected by Time.timeScale, plus two seconds, so a 6 s clip waits 8 s
        // even if the export pauses game time.
        yield return WaitForSecondsRealtime(clip.length + 2);

        // Hide the cursor and wait until the WAV menu is completely closed
        HideCursor();
        Canvas WAVCanvas = FindObjectOfType<ExporterWAV>().GetComponentInChildren<Canvas>(true);
        // Waits until every child of the export canvas is inactive, meaning all of its menus are
        // closed, before moving on to PDF export.
        yield return WaitUntil(() => WAVCanvas.transform.GetChildren().All(child => !child.gameObject.activeSelf));

        // Activate the .PDF download button and show the cursor over it
        uiBotonDescargarPDF.gameObject.SetActive(true);
        ShowCursorWithAngleOver(-120, uiBotonDescargarPDF);

        // Play the message and wait until it finishes
        clip = PlayAudio("Vdp_ Int Piano_Audio nuevo 3");
        yield return WaitForSecondsRealtime(clip.length + 2);

        // Hide the cursor and wait until the PDF menu is completely closed
        HideCursor();
        Canvas PDFCanvas = FindObjectOfType<PDFExporter>().GetComponentInChildren<Canvas>(true);
        // Unlike the WAV check, this waits for the whole PDF canvas object to become inactive.
        yield return WaitUntil(() => !PDFCanvas.gameObject.activeSelf);
    }

    protected IEnumerator AbrirMenu() {
        // Show a cursor over the "Opciones" button
        ShowCursorWithAngleOver(120, uiBotonMenu);

        // Play the message and wait until the menu has been opened
        PlayAudio("Vdp_ Int Piano_Audio nuevo 5");
        yield return WaitUntil(() => uiPanelMenu.gameObject.activeSelf);

        // Play the last message and wait until it finishes
        HideCursor();
        AudioClip clip = PlayAudio("Vdp_ Int Piano_Audio nuevo 6");
        // Only the clip length is awaited here, with no slack, before the tour ends.
        yield return WaitForSeconds(clip.length);
    }

    protected virtual void HideUIElements() {
        // Rebuilt on every call; ShowUIElements shows only what this list holds, so a panel left
        // out stays hidden after the tour.
        allUIElements = new List<GameObject>() {
            uiPanelMetronomo.gameObject,
            uiPanelTempo.gameObject,
            uiPanelControles.gameObject,
            uiTipoControles.gameObject,

            uiGrabar.gameObject,
            uiReproducir.gameObject,
            uiPanelNavegarPentagrama.gameObject,
            uiPanelEdicionNotas.gameObject,

            uiBotonDescargarPDF.gameObject,
            uiBotonDescargarWAV.gameObject
        };

        // Disabled before the panels are hidden so empty-space clicks cannot add notes while the
        // tour runs.
        FindObjectsOfType<AddNotesOnEmptySpaces>().ToList().ForEach(comp => comp.enabled = false);

        // UI
        allUIElements.ForEach(e => e.SetActive(false));
    }

    protected virtual void ShowUIElements() {
        // UI
        allUIElements.ForEach(e => e.SetActive(true));
        uiBorrar.gameObject.SetActive(true);

        // Services
        FindObjectsOfType<AddNotesOnEmptySpaces>().ToList().ForEach(comp => comp.enabled = true);

        // Arrow visibility is recomputed because skipping mid-step may leave the arrows forced on.
        ActualizarMostradoDeFlechas(uiPanelMetronomo);
        ActualizarMostradoDeFlechas(uiPanelTempo);
    }

    List<GameObject> allUIElements = new List<GameObject>();

    // UI elements (working)
    public RectTransform uiPanelMetronomo;
    public RectTransform uiBotonMetronomo;
    public RectTransform uiPanelTempo;
    public RectTransform uiBotonTempo;
    public RectTransform uiPanelControles;
    public RectTransform uiCambioOctavas;
    public RectTransform uiTipoControles;
    public RectTransform uiGrabar;
    public RectTransform uiReproducir;
    public RectTransform uiPanelEdicionNotas;
    public RectTransform uiBorrar;
    public RectTransform uiBotonCambiarLongitudNota;
    public RectTransform uiPanelNavegarPentagrama;
    public RectTransform uiBotonNavegarPentagrama;
    public RectTransform uiTextoNombreObra;
    public RectTransform uiTextoNombreAutor;
    public RectTransform uiBotonDescargarWAV;
    public RectTransform uiBotonDescargarPDF;
    public RectTransform uiBotonMenu;
    public RectTransform uiPanelMenu;
    public RectTransform teclaPianoEjemplo;
}
