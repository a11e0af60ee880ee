/*
 * Tests single UI components one at a time, after Host.Start has built the scene and camera. Each
 * test creates its own objects and wires private fields by reflection through SetField. It then
 * steps or runs the engine loop and checks the resulting state. Objects made with Inactive are
 * configured first and activated last, so the components start with their setup complete. Counter
 * is an ITickable that only counts its Tick calls, which lets the pulse test observe
 * notifications. Several tests end by asserting EngineLoop.Exceptions is empty, so nothing thrown
 * during the frames goes unnoticed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using SixLabors.ImageSharp;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Image = UnityEngine.UI.Image;
using Object = UnityEngine.Object;

public class UiTests
{
    private class Counter : MonoBehaviour, ITickable
    {
        public int ticks;

        public void Tick() => ticks++;
    }

    /// <summary>
    /// Only private instance fields are searched; a misspelt name makes GetField return null and
    /// the SetValue call throw NullReferenceException.
    /// </summary>
    private static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The RectTransform is added at creation and the object starts inactive, so components added
    /// afterwards do not run until the caller activates it.
    /// </summary>
    private static GameObject Inactive(string name)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The InputField text is set before the adapter is added; tests step once before relying on
    /// the value read through the adapter.
    /// </summary>
    private static UIGenericInputFieldAdapter Field(string text)
    {
        var go = new GameObject("Field");
        go.AddComponent<InputField>().text = text;
        return go.AddComponent<UIGenericInputFieldAdapter>();
    }

    /// <summary>
    /// BoxCollider.size is the full extent, so a size of 10 spans from -5 to 5 around the position.
    /// </summary>
    private static BoxCollider Box(string name, Vector3 position, Vector3 size)
    {
        var box = new GameObject(name).AddComponent<BoxCollider>();
        box.transform.position = position;
        box.size = size;
        return box;
    }

    [Fact]
    public void SkinButtonCyclesSkinsAndSwapsSprites()
    {
        Host.Start();
        // The temporary skin folder holds one skin, solar, with only a WhiteKey image; pointing
        // ResourcesFolder at it lets Resources.Load find that sprite.
        string folder = Path.Combine(Path.GetTempPath(), "piano-skins");
        Directory.CreateDirectory(Path.Combine(folder, "skins", "solar"));
        new Image<SixLabors.ImageSharp.PixelFormats.Rgba32>(2, 2).SaveAsPng(Path.Combine(folder, "skins", "solar", "WhiteKey.png"));
        EngineLoop.ResourcesFolder = folder;
        Image white = Host.Get<Image>("C4"), black = Host.Get<Image>("Cs4");
        Sprite whiteSprite = white.sprite, blackSprite = black.sprite;
        GlobalSkin skin = Singleton<GlobalSkin>.Instance;

        Host.Click("SkinButton");
        // Solar replaces the white key's sprite, while the black key keeps its original because
        // solar provides only a WhiteKey image.
        Assert.Equal("solar", skin.Skin);
        Assert.Same(Resources.Load<Sprite>("skins/solar/WhiteKey"), white.sprite);
        Assert.Same(blackSprite, black.sprite);
        Host.Click("SkinButton");
        // Skins cycle solar, espacial, then the empty name, and the empty name restores the
        // original white sprite.
        Assert.Equal("espacial", skin.Skin);
        Host.Click("SkinButton");
        Assert.Equal("", skin.Skin);
        Assert.Same(whiteSprite, white.sprite);
        Assert.Empty(EngineLoop.Exceptions);

        // The fourth click wraps back to solar. After the canvas is destroyed, resetting the skin
        // must leave the detached image with the solar sprite.
        Host.Click("SkinButton");
        Object.DestroyImmediate(Host.Find("Canvas"));
        skin.Skin = "";
        Assert.Same(Resources.Load<Sprite>("skins/solar/WhiteKey"), white.sprite);
    }

    [Fact]
    public void InstrumentFieldPicksTheGuitarClips()
    {
        Host.Start();
        // Instrument value 2 makes tapping q play the guitar C4 clip, checked as the most recent
        // entry in HeardSounds.
        Host.Type("InstrumentField", "2");
        Host.Tap("q");

        Assert.Same(Resources.Load<AudioClip>("WAV/Guitarra/C4"), EngineLoop.HeardSounds.Last().clip);
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>
    /// Corner 0 is bottom-left and corner 2 top-right, so 0 gives the key's left world x and 2 its
    /// right.
    /// </summary>
    private static float Edge(string key, int corner)
    {
        var corners = new Vector3[4];
        ((RectTransform)Host.Find(key).transform).GetWorldCorners(corners);
        return corners[corner].x;
    }

    [Fact]
    public void MobileKeyboardZoomsAndScrolls()
    {
        Host.Start(mobile: true);
        EngineLoop.Step(2);
        var keyboard = (RectTransform)Host.Find("Keyboard").transform;
        var slider = Host.Get<Slider>("KeyboardSlider");

        // Mobile starts zoomed at 1.7, and the slider handle is scaled by the inverse, 1/1.7 =
        // 10/17 ≈ 0.588.
        Assert.Equal(1.7f, keyboard.localScale.x, 3);
        Assert.Equal(10f / 17, Host.Find("KeyboardSliderHandle").transform.localScale.x, 3);
        // The keyboard starts at a positive anchored x, with C3's left edge at -340 and E4's right
        // edge at 340.
        float half = keyboard.anchoredPosition.x;
        Assert.True(half > 0);
        Assert.Equal((-340, 340), (Edge("C3", 0), Edge("E4", 2)));
        // Setting 17 reads back as 8. The keyboard then moves to the mirrored position -half, so
        // the ±340 window now runs from C4 to E5.
        slider.value = 17;
        EngineLoop.Step(2);
        Assert.Equal(8, slider.value);
        Assert.Equal(-half, keyboard.anchoredPosition.x, 2);
        Assert.Equal((-340, 340), (Edge("C4", 0), Edge("E5", 2)));
        // Showing 17 notes removes the zoom: scale returns to 1 and the keyboard recentres at x 0.
        Host.Type("NotesToShowField", "17");
        EngineLoop.Step(2);
        Assert.Equal(1, keyboard.localScale.x, 3);
        Assert.Equal(0, keyboard.anchoredPosition.x, 2);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ZoomedKeyboardKeepsItsFirstKeyUnderAScaledCanvas()
    {
        Host.Start();
        // The canvas is scaled by 0.5, so the expected world x of the first key's left edge
        // includes that halving as well as the zoom from showing 1 of 2 white notes.
        GameObject canvas = Inactive("ScaledCanvas");
        canvas.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        var keyboard = new GameObject("Keys", typeof(RectTransform));
        keyboard.transform.SetParent(canvas.transform, false);
        foreach (float x in new[] { -100f, 0f })
        {
            var key = (RectTransform)new GameObject("Key", typeof(RectTransform)).transform;
            key.SetParent(keyboard.transform, false);
            key.sizeDelta = new Vector2(100, 40);
            key.anchoredPosition = new Vector2(x, 0);
        }
        var adaptable = keyboard.AddComponent<AdaptableKeyboard>();
        adaptable.numberOfWhiteNotes = 2;
        adaptable.numberOfNotesToShow = 1;
        adaptable.firstWhiteNote = (RectTransform)keyboard.transform.GetChild(0);
        adaptable.lastWhiteNote = (RectTransform)keyboard.transform.GetChild(1);
        canvas.SetActive(true);
        EngineLoop.Step();

        var corners = new Vector3[4];
        adaptable.firstWhiteNote.GetWorldCorners(corners);
        Assert.Equal(-50, corners[0].x, 3);
    }

    [Fact]
    public void ConfirmScreenRunsTheChosenActionAndHides()
    {
        Host.Start();
        var screen = new GameObject("Confirm");
        var confirm = screen.AddComponent<ConfirmScreen>();
        Button yes = new GameObject("Yes").AddComponent<Button>(), no = new GameObject("No").AddComponent<Button>();
        yes.transform.SetParent(screen.transform);
        no.transform.SetParent(screen.transform);
        SetField(confirm, "confirmButton", yes);
        SetField(confirm, "cancelButton", no);
        // The first step is expected to hide the screen, so only Prompt makes it visible.
        EngineLoop.Step();
        Assert.False(screen.activeSelf);

        string said = "";
        // Each Prompt shows the screen and arms one pair of actions: yes runs the first, no the
        // second. Prompt(null, null) followed by yes must add nothing and throw nothing, leaving
        // "yesno".
        confirm.Prompt(() => said += "yes", () => said += "no");
        Assert.True(screen.activeSelf);
        EngineLoop.Click(yes.gameObject);
        confirm.Prompt(() => said += "yes", () => said += "no");
        EngineLoop.Click(no.gameObject);
        confirm.Prompt(null, null);
        EngineLoop.Click(yes.gameObject);
        Assert.Equal("yesno", said);
        Assert.False(screen.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void CallActionOnDisableCallsOnHideAndDestroy()
    {
        Host.Start();
        var go = new GameObject("Dialog");
        var call = go.AddComponent<CallActionOnDisable>();
        call.action = new UnityEvent();
        int calls = 0;
        call.action.AddListener(() => calls++);

        // Deactivating fires the action once. Object.Destroy is deferred to the end of the frame,
        // so the second call from destroying the active object is only counted after a step.
        go.SetActive(false);
        Assert.Equal(1, calls);
        go.SetActive(true);
        Object.Destroy(go);
        EngineLoop.Step();
        Assert.Equal(2, calls);
    }

    [Fact]
    public void ToggleIActivablesEnablesFromTheFieldValue()
    {
        Host.Start();
        UIGenericInputFieldAdapter field = Field("true");
        var target = new GameObject("Target").AddComponent<AudioSource>();
        target.enabled = false;
        // The listed Behaviour is enabled once a step has read "true", and is disabled right away
        // when "false" is typed.
        field.gameObject.AddComponent<ToggleIActivables>().Components = new List<Behaviour> { target };
        EngineLoop.Step();
        Assert.True(target.enabled);

        EngineLoop.Type(field.gameObject, "false");
        Assert.False(target.enabled);
    }

    [Fact]
    public void SetActiveFromUIValueShowsOnlyOnTheExactValue()
    {
        Host.Start();
        UIGenericInputFieldAdapter field = Field("1");
        var shown = new GameObject("Shown").AddComponent<SetActiveFromUIValue>();
        shown.uiElement = field;
        // The match is on exact text: "2 " with a trailing space does not equal "2", so the object
        // hides again.
        shown.valueForActive = "2";
        EngineLoop.Step();
        Assert.False(shown.gameObject.activeSelf);

        EngineLoop.Type(field.gameObject, "2");
        Assert.True(shown.gameObject.activeSelf);
        EngineLoop.Type(field.gameObject, "2 ");
        Assert.False(shown.gameObject.activeSelf);
    }

    [Fact]
    public void AppearBasedOnElementPositionFadesWithTheElement()
    {
        Host.Start();
        // A 4/4 block is added so the cursor buttons have positions to move through.
        Host.Staff.AddBlock(new Signature(4, 4), 120);
        var go = new GameObject("Appear");
        var group = go.AddComponent<CanvasGroup>();
        var appear = go.AddComponent<AppearBasedOnElementPosition>();
        appear.element = (RectTransform)new GameObject("Element", typeof(RectTransform)).transform;
        appear.element.anchoredPosition = new Vector2(-50, 0);
        appear.cursorGetter = Host.Cursor;
        EngineLoop.Step();
        // Alpha follows the element's x together with the cursor: at -50 it is 0.5, at 10 after
        // moving right it is 0, and at -200 after moving left it is 1.
        Assert.Equal(0.5f, group.alpha, 3);

        appear.element.anchoredPosition = new Vector2(10, 0);
        Host.Click("CursorRightButton");
        Assert.Equal(0, group.alpha);
        appear.element.anchoredPosition = new Vector2(-200, 0);
        Host.Click("CursorLeftButton");
        Assert.Equal(1, group.alpha);
    }

    [Fact]
    public void PlayableNoteGraphicTakesTheSpriteAndItsSize()
    {
        Host.Start();
        var key = Host.Get<Image>("C4");
        // The key image is not a raycast target. SetGraphic copies the sprite and uses its 60 by
        // 300 size as the sizeDelta.
        Assert.False(key.raycastTarget);

        Host.Get<PlayableNoteGraphic>("C4").SetGraphic(Sprite.Create("Wide", 60, 300));
        Assert.Equal("Wide", key.sprite.name);
        Assert.Equal(new Vector2(60, 300), ((RectTransform)key.transform).sizeDelta);
    }

    [Fact]
    public void AddOctaveToNotesSetsItsKeysOctave()
    {
        Host.Start();
        GameObject octave = Inactive("Octave");
        // The private octave is set to 2 before activation, so the child key keeps its name and
        // becomes A2, while the scene's C3 key stays at octave 3.
        SetField(octave.AddComponent<AddOctaveToNotes>(), "octave", 2);
        var key = new GameObject("Key").AddComponent<PlayableNote>();
        key.transform.SetParent(octave.transform);
        key.Note = new Note(Note.NoteName.A, 4);
        octave.SetActive(true);
        EngineLoop.Step();

        Assert.Equal("A2", key.Note.ToString());
        Assert.Equal(3, Host.Get<PlayableNote>("C3").Note.octave);
    }

    [Fact]
    public void DynamicEventCameraSwitchesTheCanvasCamera()
    {
        Host.Start();
        var canvas = Host.Get<Canvas>("Canvas");
        GameObject go = Inactive("Dynamic");
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.SetParent(go.transform);
        go.AddComponent<DynamicEventCamera>().targets = new List<Canvas> { canvas };
        go.SetActive(true);
        EngineLoop.Step();
        // On its first step the component deactivates itself and the canvas stays on Camera.main.
        // Enabling it later switches the canvas to the child camera, and disabling switches it
        // back.
        Assert.False(go.activeSelf);
        Assert.Same(Camera.main, canvas.worldCamera);

        go.SetActive(true);
        Assert.Same(camera, canvas.worldCamera);
        go.SetActive(false);
        Assert.Same(Camera.main, canvas.worldCamera);
    }

    [Fact]
    public void ViewportSizeFollowsTheUIElement()
    {
        Host.Start();
        GameObject go = Inactive("View");
        var camera = go.AddComponent<Camera>();
        var view = go.AddComponent<ViewportSizeFromUIElement>();
        view.UIElement = (RectTransform)new GameObject("Area", typeof(RectTransform)).transform;
        // With an area of 80/9 by 5, the camera rect is expected to be 0.5 for x, y, width and
        // height after rounding to three decimals. The component is then expected to disable
        // itself.
        view.UIElement.sizeDelta = new Vector2(80f / 9, 5);
        go.SetActive(true);
        EngineLoop.Step();

        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }.Select(v => MathF.Round(v, 3)));
        Assert.False(view.enabled);
    }

    [Fact]
    public void VirtualScreenPassesHitsToTheScreenCamera()
    {
        Host.Start();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        // TV is a 10 by 10 box at the origin in front of the main camera; Target sits at x 104, in
        // front of the screen camera at x 100.
        Box("TV", Vector3.zero, new Vector3(10, 10, 1));
        Box("Target", new Vector3(104, 0, 0), new Vector3(2, 2, 1));
        var screen = new GameObject("VirtualScreen").AddComponent<VirtualScreen>();
        screen.screenCamera = new GameObject("ScreenCamera").AddComponent<Camera>();
        screen.screenCamera.transform.position = new Vector3(100, 0, -10);
        var hits = new List<RaycastResult>();

        // Four pointer positions along y 540 add to the same list. Only one must pass through the
        // TV to Target, and that hit is reported with the VirtualScreen as its module.
        foreach (float x in new[] { 960f, 1200f, 1400f, 1900f })
        {
            screen.Raycast(new PointerEventData(EventSystem.current) { position = new Vector2(x, 540) }, hits);
        }
        Assert.Equal("Target", hits.Single().gameObject.name);
        Assert.Same(screen, hits[0].module);
    }

    [Fact]
    public void DOSpiralMovesAlongASpiralUntilItsDuration()
    {
        Host.Start();
        Transform t = new GameObject("Spiral").transform;
        Vector3 start = new Vector3(1, 2, 3);
        t.localPosition = start;
        // The first argument is the duration of 1. Over 30 steps every position must differ from
        // the others and stay 0.001 to 1.5 from the start. After Run(1) the tween completes near
        // start + (0,0,2) and no longer moves.
        Tween tween = t.DOSpiral(1, Vector3.forward, SpiralMode.ExpandThenContract, depth: 2);
        var seen = new List<Vector3>();
        for (int i = 0; i < 30; i++)
        {
            EngineLoop.Step();
            seen.Add(t.localPosition);
        }
        Assert.Equal(30, seen.Distinct().Count());
        Assert.All(seen, p => Assert.InRange((p - start).magnitude, 0.001f, 1.5f));
        Assert.False(tween.IsComplete());

        EngineLoop.Run(1);
        Assert.True(tween.IsComplete());
        Vector3 end = t.localPosition;
        Assert.True((end - new Vector3(1, 2, 5)).magnitude < 0.01f);
        EngineLoop.Step(5);
        Assert.Equal(end, t.localPosition);
    }

    [Fact]
    public void TimedPulseGeneratorPulsesUntilDeactivated()
    {
        Host.Start();
        GameObject go = Inactive("Pulses");
        var counter = go.AddComponent<Counter>();
        var pulses = go.AddComponent<TimedPulseGenerator>();
        // With a 0.5 interval, the first step gives one tick and Run(1.05f) adds two more for 3.
        // After deactivation, a further second adds none.
        pulses.secondsBetweenPulses = 0.5f;
        pulses.TickablesToNotify = new List<Component> { counter };
        go.SetActive(true);
        EngineLoop.Step();
        Assert.Equal(1, counter.ticks);

        EngineLoop.Run(1.05f);
        Assert.Equal(3, counter.ticks);
        go.SetActive(false);
        EngineLoop.Run(1);
        Assert.Equal(3, counter.ticks);
    }

    [Fact]
    public void ClipLoadersFindTheirClips()
    {
        Host.Start();
        var go = new GameObject("Loaders");
        // Both loader types are found by name in AudioClipLoader's assembly and added as
        // components, then cast to the base type.
        var cache = (AudioClipLoader)go.AddComponent(typeof(AudioClipLoader).Assembly.GetType("AudioClipLoaderCache"));
        var resources = (AudioClipLoader)go.AddComponent(typeof(AudioClipLoader).Assembly.GetType("AudioClipLoaderResources"));
        EngineLoop.Step();

        Assert.Same(Resources.Load<AudioClip>("WAV/E5"), cache.GetClip("E5"));
        // A missing clip differs by loader: the cache throws KeyNotFoundException for F5, while
        // the resources loader returns null for C9.
        Assert.Throws<KeyNotFoundException>(() => cache.GetClip("F5"));
        Assert.Same(Resources.Load<AudioClip>("WAV/C4"), resources.GetClip("C4"));
        Assert.Null(resources.GetClip("C9"));
        var instrument = Host.Get<AudioClipLoaderInstrument>("ClipLoader");
        // Instrument 1 reads from the Guitarra folder and instrument 0 from the base WAV folder,
        // for the same note C4.
        instrument.SetInstrument(1);
        Assert.Same(Resources.Load<AudioClip>("WAV/Guitarra/C4"), instrument.GetClip("C4"));
        instrument.SetInstrument(0);
        Assert.Same(Resources.Load<AudioClip>("WAV/C4"), instrument.GetClip("C4"));
    }
}
