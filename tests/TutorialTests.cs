/*
 * Walks the tutorial overlay through the test host and engine loop. At each step it checks that an
 * object named TutorialPointer sits over the step's target, and that steps advance on clicks, a
 * typed tempo and a slider change. AssertPointerOver compares the pointer with the midpoint of the
 * target's RectTransform. Most actions are followed by EngineLoop.Step before the next check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    private static Vector3 Center(string name)
    {
        var corners = new Vector3[4];
        ((RectTransform)Host.Find(name).transform).GetWorldCorners(corners);
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so averaging
        // corners 0 and 2 gives the center; corners (0,0) and (100,40) give (50,20).
        return (corners[0] + corners[2]) * 0.5f;
    }

    private static void AssertPointerOver(string name)
    {
        GameObject pointer = Host.Find("TutorialPointer");
        Assert.NotNull(pointer);
        Assert.Equal(Center(name).x, pointer.transform.position.x, 3);
        Assert.Equal(Center(name).y, pointer.transform.position.y, 3);
    }

    /// <summary>
    /// True when no entry in EngineLoop.AllObjects carries the name, so a destroyed object and one
    /// never created both count as gone.
    /// </summary>
    private static bool Gone(string name) => EngineLoop.AllObjects.All(o => o.name != name);

    private static void Reload()
    {
        Host.Click("MenuButton");
        Host.Click("ReloadSceneButton");
        EngineLoop.Step(2);
    }

    [Fact]
    public void DesktopTourSkipsAndComesBackAfterReset()
    {
        Host.Start(tutorial: true);
        EngineLoop.Step();

        AssertPointerOver("C4");
        Assert.Null(Host.Find("RecordButton"));
        Assert.Single(Host.Staff.blocks);
        Assert.Contains("VdP M12 Int Piano 1", Host.Sounded());
        Host.Click("C4");
        EngineLoop.Step();
        AssertPointerOver("OctaveButton");
        Host.Click("OctaveButton");
        EngineLoop.Step();
        Host.Click("C4");
        EngineLoop.Step();
        AssertPointerOver("ControlTypePanel");
        Host.Click("SwitchControlsButton");
        EngineLoop.Step();
        // After switching controls, the sounded list must contain the other clip name for 7 and
        // must not contain the M12 name for 7.
        Assert.Contains("Vdp_ Int Piano_Audio nuevo 7", Host.Sounded());
        Assert.DoesNotContain("VdP M12 Int Piano 7", Host.Sounded());
        Host.Click("SwitchControlsButton");
        EngineLoop.Step();
        AssertPointerOver("MetronomeToggle");
        Host.Click("MetronomeToggle");
        EngineLoop.Step();
        Host.Type("TempoField", "100");
        // RunUntil repeats until the condition holds or the limit of 1 runs out, and its result is
        // asserted, so a timeout fails the test.
        Assert.True(EngineLoop.RunUntil(() => Host.Sounded().Contains("VdP M12 Int Piano 18"), 1));
        Host.Click("0: E4");
        EngineLoop.Step();
        AssertPointerOver("LengthenButton");
        Assert.Null(Host.Find("ShortenButton"));

        // Deactivating the Tutorial object is expected to end the tour: the object disappears and
        // the record button and shorten button become available.
        Host.Find("Tutorial").SetActive(false);
        EngineLoop.Step();
        Assert.True(Gone("Tutorial"));
        Assert.NotNull(Host.Find("RecordButton"));
        Host.Click("8: E4");
        Assert.NotNull(Host.Find("ShortenButton"));

        Reload();
        Assert.True(Gone("Tutorial"));
        Assert.Empty(Host.Staff.blocks);

        Host.Click("MenuButton");
        Host.Click("ResetTutorialButton");
        // The reset is only observed after a reload, where the tour starts again at C4 and
        // SkipTutorial removes it within the limit.
        Reload();
        AssertPointerOver("C4");
        Host.Click("SkipTutorial");
        Assert.True(EngineLoop.RunUntil(() => Gone("Tutorial"), 1));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void MobileTourMovesFromTheKeyToTheZoomSlider()
    {
        Host.Start(mobile: true, tutorial: true);
        EngineLoop.Step();

        // On mobile the Tutorial component must be a TutorialMobile, whose step after C4 points at
        // the keyboard slider.
        Assert.IsType<TutorialMobile>(Host.Get<Tutorial>("Tutorial"));
        AssertPointerOver("C4");
        Host.Click("C4");
        EngineLoop.Step();
        AssertPointerOver("KeyboardSlider");
        Host.Get<UnityEngine.UI.Slider>("KeyboardSlider").value = 3;
        EngineLoop.Step(2);
        AssertPointerOver("MetronomeToggle");

        Host.Click("SkipTutorial");
        Assert.True(EngineLoop.RunUntil(() => Gone("Tutorial"), 1));
        Assert.NotNull(Host.Find("RecordButton"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PlayLoadsTheScenePickedByPlatform()
    {
        Host.Start();
        // Play reads Application.isMobilePlatform: true loads the scene with Mobile and
        // KeyboardSlider, false the one with Main.
        Application.isMobilePlatform = true;
        Host.Get<SceneLoader>("MenuPanel").Play();
        EngineLoop.Step(2);
        Assert.NotNull(Host.Find("Mobile"));
        Assert.NotNull(Host.Find("KeyboardSlider"));

        Application.isMobilePlatform = false;
        Host.Get<SceneLoader>("MenuPanel").Play();
        EngineLoop.Step(2);
        Assert.Null(Host.Find("Mobile"));
        Assert.NotNull(Host.Find("Main"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
