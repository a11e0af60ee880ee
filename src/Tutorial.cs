/*
 * Base for a one-time tutorial. At Start it destroys itself if the skip key exists in PlayerPrefs;
 * otherwise it records the key, hides the pointer and runs the subclass coroutine OnStart. Setting
 * IsSkipping suppresses pointer display and voice playback, and it makes every wait helper end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torravan.UI;
using UnityEngine;
/// <summary>
/// Runs this Start after scripts with lower execution order values.
/// </summary>
[DefaultExecutionOrder(9913)]
public abstract class Tutorial : MonoBehaviour
{

    [SerializeField] private RectTransform puntero;
    protected AudioSource audioSource;
    protected bool IsSkipping;

    public static readonly string playerPrefsKey = "skipTutorial";

    private void Start()
    {

        if (ShouldSkipTutorial())
        {
            Destroy(gameObject);
            return;
        }

        // The key is set before the tutorial plays, so it is skipped next time even if left
        // unfinished. Only the key's presence is checked, not its value.
        PlayerPrefs.SetInt(playerPrefsKey, 1);

        audioSource = GetComponent<AudioSource>();

        HideCursor();
        StartCoroutine(OnStart());
    }

    private bool ShouldSkipTutorial()
    {
        return PlayerPrefs.HasKey(playerPrefsKey);
    }

    protected abstract IEnumerator OnStart();
    protected void HideCursor()
    {
        puntero.gameObject.SetActive(false);
    }
    protected void ShowCursorOver(RectTransform element)
    {
        ShowCursorWithAngleOver(0, element);
    }
    public void ShowCursorWithAngleOver(float angle, RectTransform element)
    {
        if (IsSkipping) return;
        puntero.transform.position = getWorldCenter(element);
        // Rotates about the z axis by angle degrees.
        puntero.transform.rotation = Quaternion.Euler(0, 0, angle);
        puntero.gameObject.SetActive(true);
    }
    private Vector2 getWorldCenter(RectTransform element)
    {
        Vector3[] corners = new Vector3[4];
        element.GetWorldCorners(corners);
        // Averaging the four world corners gives the rect's centre, even when it is rotated.
        return new Vector2(
            (corners[0].x + corners[1].x + corners[2].x + corners[3].x) / 4,
            (corners[0].y + corners[1].y + corners[2].y + corners[3].y) / 4);
    }
    protected AudioClip PlayAudio(string name)
    {
        // The clip is assigned even while skipping, and it is returned so callers can use its
        // length.
        AudioClip clip = GetClip(name);
        audioSource.clip = clip;
        if (!IsSkipping) audioSource.Play();
        return clip;
    }
    private AudioClip GetClip(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>("TutorialVoices/" + name);
        return clip;
    }
    protected IEnumerator WaitUntilAnyUIElementChangesValue(params GenericUIElement[] elements)
    {
        List<GenericUIElement> elementsList = elements.ToList();
        // An empty list or a skip returns at once, before any Value is read; otherwise it ends on
        // the first Value change or a skip.
        if (IsSkipping) yield break;
        // Snapshot taken once. Each frame, every element's Value is compared by index against it.
        List<string> initialValues = elements.Select(e => e.Value).ToList();
        while (elementsList.Count > 0 && !IsSkipping)
        {
            for (int i = 0; i < elementsList.Count; i++)
            {
                if (elementsList[i].Value != initialValues[i])
                {
                    yield break;
                }
            }
            yield return null;
        }
    }
    public IEnumerator WaitUntil(System.Func<bool> f)
    {
        yield return new WaitUntil(() => f() || IsSkipping);
    }
    public IEnumerator WaitForSeconds(float s)
    {
        // Uses scaled time: WaitForSeconds(2) started at Time.time 10 ends once Time.time reaches
        // 12.
        float targetTime = Time.time + s;
        yield return WaitUntil(() => Time.time >= targetTime || IsSkipping);
    }
    public IEnumerator WaitForSecondsRealtime(float s)
    {
        // Uses the unscaled clock, so timeScale does not stretch the wait.
        float targetTime = Time.realtimeSinceStartup + s;
        yield return WaitUntil(() => Time.realtimeSinceStartup >= targetTime || IsSkipping);
    }
}
