/*
 * Clicking the Button moves one KeyBinderOctave to the next octave in its MinOctave to MaxOctave
 * range that no other KeyBinderOctave in the scene holds. The CurrentOctave setter unbinds and
 * rebinds keys, and BindCurrentOctave then runs once more.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChangeActiveOctaveOnButtonPress : MonoBehaviour
{
    [SerializeField]
    public KeyBinderOctave octaveBinder;
    private Button button;

    // Use this for initialization
    void Awake ()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClickHandler);
	}

    private void OnClickHandler()
    {
        octaveBinder.CurrentOctave = GetNextAvailableOctave();
        octaveBinder.BindCurrentOctave();
    }

    private int GetNextAvailableOctave()
    {
        IEnumerable<KeyBinderOctave> others = FindObjectsOfType<KeyBinderOctave>().Where((binder) => binder != octaveBinder);
        int numberOfOctaves = octaveBinder.MaxOctave - octaveBinder.MinOctave + 1;
        int candidateOctave = octaveBinder.CurrentOctave;
        while(true)
        {
            // Steps up one octave and wraps around. With MinOctave 2 and MaxOctave 5 there are 4
            // octaves, so 3 becomes 4 and 5 becomes 2.
            candidateOctave = (candidateOctave - octaveBinder.MinOctave + 1) % numberOfOctaves + octaveBinder.MinOctave;
            bool isAnyOtherUsingOctave = others.Any((otherBinder) => otherBinder.CurrentOctave == candidateOctave);
            // Coming back to the starting octave ends the loop, so if every other octave is taken
            // the current one is kept.
            if (!isAnyOtherUsingOctave || candidateOctave == octaveBinder.CurrentOctave) break;
        }
        
        return candidateOctave;
    }
}
