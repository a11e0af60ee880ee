/*
 * Runs a mobile tutorial as one coroutine. OnStart prepares the scene, then yields each step in a
 * fixed order; each step reveals a UI element, points the tutorial cursor at it, plays a voice
 * clip and waits for the matching player action. HideUIElements and ShowUIElements bracket the run
 * through the shared allUIElements list and the enabled state of every AddNotesOnEmptySpaces.
 * Deactivating the GameObject, at the end or earlier, reaches OnDisable, which restores the
 * interface, stops the console and destroys the tutorial.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Torravan.UI;
using UnityEngine;
using UnityEngine.UI;
using Util;

public class TutorialMobile : Tutorial
{

    public RectTransform uiPanelMetronomo;
    public RectTransform uiBotonMetronomo;
    public RectTransform uiPanelTempo;
    public RectTransform uiBotonTempo;
    public RectTransform uiGrabar;
    public RectTransform uiReproducir;

    public RectTransform uiPanelEdicionNotas;
    public RectTransform uiBorrar;
    public RectTransform uiBotonCambiarLongitudNota;

    public RectTransform uiBotonCerrarLupa;
    public Transform uiPanelLupa;

    public RectTransform uiPanelNavegarPentagrama;
    public RectTransform uiBotonNavegarPentagrama;

    public RectTransform uiTextoNombreObra;
    public RectTransform uiTextoNombreAutor;
    public RectTransform uiBotonDescargar;
    public RectTransform uiPanelDescargar;
    public RectTransform uiBotonCerrarDescargar;
    public RectTransform uiBotonDescargarWAV;
    public RectTransform uiBotonDescargarPDF;
    public RectTransform uiBotonMenu;
    public RectTransform uiPanelMenu;

    public RectTransform uiPanelSeleccionNotasPiano;
    public RectTransform uiSliderCantidadNotasPiano;
    public RectTransform teclaPianoEjemplo;
    /// <summary>
    /// Starts empty, so calling ShowUIElements before HideUIElements only touches uiBorrar, the
    /// note adders and the arrows.
    /// </summary>
    private List<GameObject> allUIElements = new List<GameObject>();

    protected override IEnumerator OnStart()
    {
        // El metrónomo es visualmente tildado, asique evitar el parpadeo.
        DeactivateMetronome();
        // A ver, a diferencia de la versión de escritorio, en esta versión no uso canvasgroups a full, usando awakes y starts.
        HideUIElements();
        // Esconder el cursor por defecto y que solo aparezca sobre los elementos cuando sea necesario.
        HideCursor();
        // Algunas notas para llevar conversación
        DrawSampleNotes();
        // Steps run strictly one after another, and each only activates its own controls, so
        // earlier controls stay visible while later ones remain hidden until reached.
        yield return PresionarTecla();
        yield return ModificarTeclasVisibles();
        yield return Metronomo();
        yield return Tempo();
        yield return Editar();
        yield return Grabar();
        yield return NavegarPentagrama();
        yield return Escuchar();
        yield return Descargar();
        yield return AbrirMenu();
        HideCursor();
        // Deactivating reaches OnDisable, which shows all hidden UI and destroys this object.
        gameObject.SetActive(false);
    }

    private void DeactivateMetronome()
    {
        // Invokes the metronome button's click listeners directly, toggling it as a tap would,
        // before HideUIElements hides its panel.
        Button button = uiBotonMetronomo.GetComponent<Button>();
        button.onClick.Invoke();
    }

    private bool SkipTutorial()
    {
        // True whenever the key is stored, whatever value it holds.
        return PlayerPrefs.HasKey(Tutorial.playerPrefsKey);
    }

    public void Finish()
    {
        IsSkipping = true;
    }

    private void OnDisable()
    {
        // Runs for both a normal end and a disable midway, so the interface is always restored
        // before the object is destroyed.
        IsSkipping = true;
        ShowUIElements();
        // Both stop calls run even if nothing is playing or recording; with no active console
        // there is nothing to stop.
        PlayAndRecordConsole console = FindObjectOfType<PlayAndRecordConsole>();
        if (console != null)
        {
            console.StopPlaying();
            console.StopRecording();
        }
        Destroy(gameObject);
    }

    private void DrawSampleNotes()
    {
        // Every Staff found receives the same sample notes.
        var allStaffs = FindObjectsOfType<Staff>();
        foreach (var staff in allStaffs)
        {
            // Appends a 4/4 block; block index 0 below is this block when the staff had no blocks
            // before.
            staff.AddBlock(new Signature(4, 4), 60);

            staff.SetNote(0, 0, staff.NoteForFirstLine);
            // Two chords, at divisions 0 and 8 of block 0, each get length 4; Editar later targets
            // the one at division 0.
            staff.SetChordLength(0, 0, 4);

            staff.SetNote(0, 8, staff.NoteForFirstLine);
            staff.SetChordLength(0, 8, 4);
        }
    }

    // La dificultad: Teclas on top de un slider.
    protected IEnumerator PresionarTecla()
    {
        ShowCursorOver(teclaPianoEjemplo);
        PlayAudio("VdP M12 Int Piano 26");
        // FindObjectsOfType fills the array once, so only keys present now are watched; OfType
        // re-filters that same array on each check.
        var notasPresionables = FindObjectsOfType<MonoBehaviour>().OfType<IPlayableNote>();
        yield return WaitUntil(() => notasPresionables.Any(n => n.IsPlaying));
    }

    // Solo un ejemplo de interacción con el slider.
    protected IEnumerator ModificarTeclasVisibles()
    {
        uiPanelSeleccionNotasPiano.gameObject.SetActive(true);
        ShowCursorOver(uiSliderCantidadNotasPiano);
        PlayAudio("VdP M12 Int Piano 29");
        Slider notasPianoEnPantalla = uiSliderCantidadNotasPiano.GetComponent<Slider>();
        float initialValue = notasPianoEnPantalla.value;
        // Any change from the starting value ends the step, in either direction.
        yield return WaitUntil(() => notasPianoEnPantalla.value != initialValue);
    }

    protected IEnumerator Metronomo()
    {
        uiPanelMetronomo.gameObject.SetActive(true);
        // Como no uso los CanvasGroups, tengo que modificar la visibilidad de las flechitas.
        ForzarMostradoDeFlechas(uiPanelMetronomo);
        ShowCursorOver(uiBotonMetronomo);
        PlayAudio("VdP M12 Int Piano 7");
        // Waits on the GenericUIElement components under the metronome button itself, whereas
        // Tempo waits on the whole panel.
        yield return WaitUntilAnyUIElementChangesValue(uiBotonMetronomo.GetComponentsInChildren<GenericUIElement>());
        ActualizarMostradoDeFlechas(uiPanelMetronomo);
    }

    private void ForzarMostradoDeFlechas(RectTransform parent)
    {
        // includeInactive reaches arrows that are currently hidden; disabling each component and
        // activating its GameObject shows them all, and ActualizarMostradoDeFlechas must follow to
        // hand control back.
        foreach (var hideOnCursorMiss in parent.gameObject.GetComponentsInChildren<HideWhenCursorIsntInLastPosition>(true))
        {
            hideOnCursorMiss.enabled = false;
            hideOnCursorMiss.gameObject.SetActive(true);
        }
    }

    private void ActualizarMostradoDeFlechas(RectTransform parent)
    {
        // Re-enables each component and has it recompute visibility; ShowUIElements also calls
        // this for both panels.
        foreach (var hideOnCursorMiss in parent.gameObject.GetComponentsInChildren<HideWhenCursorIsntInLastPosition>(true))
        {
            hideOnCursorMiss.enabled = true;
            hideOnCursorMiss.UpdateVisibility();
        }
    }

    protected IEnumerator Tempo()
    {
        uiPanelTempo.gameObject.SetActive(true);
        ForzarMostradoDeFlechas(uiPanelTempo);
        ShowCursorOver(uiBotonTempo);
        PlayAudio("VdP M12 Int Piano 9");
        yield return WaitUntilAnyUIElementChangesValue(uiPanelTempo.GetComponentsInChildren<GenericUIElement>());
        ActualizarMostradoDeFlechas(uiPanelTempo);
    }

    // Acá lo primero es avisar básicamente lo que es el cursor (que no es un cursor real, y se mueve un compás para el otro, nada más que ahora las notas tan en en blanco como las barras de compás). Luego, tutorialear lo que significa las opciones de editar: la X para borrar y el dedito para agrandar o achicar. - Lupa, borrar, interactuar con el dedito, dejar interactuar con el borrar para que vos borres la nota creada, y dejar interactuar nuevamente con la lupa.
    protected IEnumerator Editar()
    {
        uiBotonCerrarLupa.gameObject.SetActive(false);
        StaffCursorHandler cursor = FindObjectOfType<PlayAndRecordConsole>().GetComponentInChildren<StaffCursorHandler>();
        // Steps the cursor back once per frame until it sits at block 0, division 0, where the
        // sample note was drawn.
        while (cursor.CurrentCursor.TimeDivision > 0 || cursor.CurrentCursor.Block > 0)
        {
            cursor.BackCursor();
            yield return null;
        }
        Staff baseStaff = FindObjectOfType<Staff>();

        // Finds the visual of the chord at block 0, position 0 of the first Staff found; it is
        // null if that chord is already gone.
        VisualChordNoteMetadata firstNote = FindObjectsOfType<VisualChordNoteMetadata>()
            .Where(metadata => metadata.staff == baseStaff && metadata.position == 0 && metadata.block == 0)
            .FirstOrDefault();

        if (firstNote != null && !IsSkipping)
        {
            uiBorrar.gameObject.SetActive(false);
            ShowCursorWithAngleOver(-90f, firstNote.GetComponent<RectTransform>());
            PlayAudio("VdP M12 Int Piano 18");
            SelectionManager selectionManager = FindObjectOfType<SelectionManager>();
            // Passes once the selected object contains the visual of a note at position 0.
            yield return WaitUntil(() => selectionManager.selectedObject != null &&
                     selectionManager.selectedObject.GetComponentsInChildren<VisualChordNoteMetadata>().Any(selected => selected.position == 0));
            ShowCursorWithAngleOver(-90f, uiBotonCambiarLongitudNota);
            PlayAudio("Vdp_ Int Piano_Audio nuevo 1");
            // Unity's overloaded == makes this true once the tracked component has been destroyed.
            yield return WaitUntil(() => firstNote == null);
            uiBorrar.gameObject.SetActive(true);
        }

        // Searched again because the earlier reference is destroyed; a chord redrawn at the same
        // position yields a new component to watch.
        firstNote = FindObjectsOfType<VisualChordNoteMetadata>()
            .Where(metadata => metadata.staff == baseStaff && metadata.position == 0 && metadata.block == 0)
            .FirstOrDefault();
        if (firstNote != null && !IsSkipping)
        {
            ShowCursorWithAngleOver(-90f, uiBorrar);
            PlayAudio("VdP M12 Int Piano 19");
            // Ends when this component is destroyed.
            yield return WaitUntil(() => firstNote == null);
        }

        HideCursor();

        // Note adding was disabled in HideUIElements; from here on, playing a key writes into free
        // cursor positions.
        FindObjectsOfType<AddNotesOnEmptySpaces>()
            .ToList()
            .ForEach(comp => comp.enabled = true);

        uiBotonCerrarLupa.gameObject.SetActive(true);
        ShowCursorWithAngleOver(-120f, uiBotonCerrarLupa);
        // The close button is shown only now, and the step waits until the magnifier panel is
        // deactivated.
        yield return WaitUntil(() => !uiPanelLupa.gameObject.activeSelf);
        HideCursor();

        AudioClip clip = PlayAudio("VdP M12 Int Piano 20");
        // Pads the clip's length by one second before the next step.
        yield return WaitForSeconds(clip.length + 1f);
    }

    protected IEnumerator Grabar()
    {
        uiGrabar.gameObject.SetActive(true);
        ShowCursorOver(uiGrabar);
        PlayAudio("VdP M12 Int Piano 14");
        var recorders = FindObjectsOfType<Staff_Recorder>().ToList();
        // The first wait ends when any recorder becomes enabled; the second, after the explanation
        // clip, ends when any recorder is disabled.
        yield return WaitUntil(() => recorders.Any(recorder => recorder.enabled));
        HideCursor();

        var clip = PlayAudio("VdP M12 Int Piano 15");
        yield return WaitForSeconds(clip.length + 1f);

        ShowCursorOver(uiGrabar);
        PlayAudio("VdP M12 Int Piano 16");
        yield return WaitUntil(() => recorders.Any(recorder => !recorder.enabled));
    }

    protected IEnumerator NavegarPentagrama()
    {
        uiPanelNavegarPentagrama.gameObject.SetActive(true);
        StaffCursorHandler cursorHandler = FindObjectOfType<PlayAndRecordConsole>().GetComponentInChildren<StaffCursorHandler>();
        StaffCursor initialCursor = cursorHandler.CurrentCursor;
        ShowCursorOver(uiBotonNavegarPentagrama);
        PlayAudio("Vdp_ Int Piano_Audio nuevo 2");

        // Only TimeDivision is compared, so a move that lands on the same division in another
        // block does not end the step.
        yield return WaitUntil(() => cursorHandler.CurrentCursor.TimeDivision != initialCursor.TimeDivision);
    }

    protected IEnumerator Escuchar()
    {
        uiReproducir.gameObject.SetActive(true);
        ShowCursorOver(uiReproducir);
        PlayAudio("VdP M12 Int Piano 21");
        var players = FindObjectsOfType<StaffPlayer>().ToList();
        // Ends as soon as any StaffPlayer is enabled.
        yield return WaitUntil(() => players.Any(player => player.enabled));
        HideCursor();

        AudioClip clip = PlayAudio("VdP M12 Int Piano 22");
        yield return WaitForSeconds(clip.length + 1f);
    }

    protected IEnumerator Descargar()
    {
        uiBotonCerrarDescargar.gameObject.SetActive(false);
        uiBotonDescargar.gameObject.SetActive(true);
        ShowCursorWithAngleOver(-120f, uiBotonDescargar);
        // The close button stays hidden, so the panel is only tracked until it opens.
        yield return WaitUntil(() => uiPanelDescargar.gameObject.activeSelf);
        yield return EditarMetadatosObra();
        uiBotonDescargarWAV.gameObject.SetActive(true);
        ShowCursorOver(uiBotonDescargarWAV);
        var clip = PlayAudio("Vdp_ Int Piano_Audio nuevo 4");
        yield return WaitForSeconds(clip.length + 2f);
        HideCursor();

        var WAVCanvas = FindObjectOfType<ExporterWAV>().GetComponentInChildren<Canvas>(true);
        // All returns true for a canvas with no children; otherwise every direct child must be
        // inactive.
        yield return WaitUntil(() => WAVCanvas.transform.GetChildren().All(child => !child.gameObject.activeSelf));

        uiBotonDescargarPDF.gameObject.SetActive(true);
        ShowCursorOver(uiBotonDescargarPDF);
        clip = PlayAudio("Vdp_ Int Piano_Audio nuevo 3");
        yield return WaitForSeconds(clip.length + 2f);
        HideCursor();

        var PDFCanvas = FindObjectOfType<PDFExporter>().GetComponentInChildren<Canvas>(true);
        // Waits for the canvas GameObject itself to become inactive, not its children.
        yield return WaitUntil(() => PDFCanvas.gameObject.activeSelf == false);

        uiBotonCerrarDescargar.gameObject.SetActive(true);
        ShowCursorOver(uiBotonCerrarDescargar);
        yield return WaitUntil(() => uiPanelDescargar.gameObject.activeSelf == false);
    }

    protected IEnumerator EditarMetadatosObra()
    {
        var textoObra = uiTextoNombreObra.GetComponentInChildren<GenericUIElement>();
        var textoAutor = uiTextoNombreAutor.GetComponentInChildren<GenericUIElement>();
        ShowCursorWithAngleOver(180f, uiTextoNombreObra);
        PlayAudio("Vdp_ Int Piano_Audio nuevo 8");
        yield return WaitUntilAnyUIElementChangesValue(textoObra);
        // A 3 second pause follows each edit before the next prompt.
        yield return WaitForSeconds(3f);
        ShowCursorWithAngleOver(180f, uiTextoNombreAutor);
        PlayAudio("Vdp_ Int Piano_Audio nuevo 9");
        yield return WaitUntilAnyUIElementChangesValue(textoAutor);
        yield return WaitForSeconds(3f);
    }

    protected IEnumerator AbrirMenu()
    {
        ShowCursorWithAngleOver(120f, uiBotonMenu);
        PlayAudio("Vdp_ Int Piano_Audio nuevo 5");
        yield return WaitUntil(() => uiPanelMenu.gameObject.activeSelf);
        HideCursor();
        AudioClip clip = PlayAudio("Vdp_ Int Piano_Audio nuevo 6");
        // Waits exactly the clip length, without the padding other steps add.
        yield return WaitForSeconds(clip.length);
    }

    protected virtual void HideUIElements()
    {
        allUIElements = new List<GameObject> {
            uiPanelSeleccionNotasPiano.gameObject,
            uiPanelMetronomo.gameObject,
            uiPanelTempo.gameObject,
            uiPanelNavegarPentagrama.gameObject,
            uiGrabar.gameObject,
            uiReproducir.gameObject,
            uiBotonDescargar.gameObject,
            uiBotonDescargarPDF.gameObject,
            uiBotonDescargarWAV.gameObject
        };

        // Disabled so that pressing keys during the early steps places no notes;
        // AddNotesOnEmptySpaces ignores notes while disabled.
        FindObjectsOfType<AddNotesOnEmptySpaces>().ToList().ForEach(comp => comp.enabled = false);
        allUIElements.ForEach(e => e.SetActive(false));
    }

    protected virtual void ShowUIElements()
    {
        allUIElements.ForEach(e => e.SetActive(true));
        // uiBorrar is outside the list and is reactivated separately here, since Editar may have
        // left it hidden.
        uiBorrar.gameObject.SetActive(true);
        FindObjectsOfType<AddNotesOnEmptySpaces>().ToList().ForEach(comp => comp.enabled = true);
        ActualizarMostradoDeFlechas(uiPanelMetronomo);
        ActualizarMostradoDeFlechas(uiPanelTempo);
    }
}
