/*
 * Switches the keyboard between groups of key binders. Start hands the same PlayNoteWithKeyboard
 * set to every IKeyBinder in every container, then selects container 0. Setting
 * ActiveBinderContainerIndex clears all keys, lets only the chosen container's binders bind, then
 * raises OnActiveBinderChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class KeyBindingsSwitcher : MonoBehaviour
{
    public GameObject KeysContainer;
    private IEnumerable<PlayNoteWithKeyboard> keysToBind;

    public List<GameObject> KeyBinderContainers;

    private int _activeBinderContainerIndex;

    public event Action OnActiveBinderChanged;

    // Use this for initialization
    void Start ()
    {
        // Collects the keys once, and every binder shares this same enumerable.
        keysToBind = KeysContainer.GetComponentsInChildren<MonoBehaviour>().OfType<PlayNoteWithKeyboard>();
        foreach(GameObject container in KeyBinderContainers)
        {
            SetKeysForContainer(container);
        }
        ActiveBinderContainerIndex = 0;
	}

    private void SetKeysForContainer(GameObject keyBinderContainer)
    {
        IEnumerable<IKeyBinder> inputContainers = keyBinderContainer.GetComponentsInChildren<IKeyBinder>();
        foreach (IKeyBinder binder in inputContainers) binder.KeysToBind = keysToBind;
    }

    public int ActiveBinderContainerIndex
    {
        get { return _activeBinderContainerIndex; }
        set
        {
            // The value is wrapped with Mod over the container count before use, so it stays
            // within KeyBinderContainers.
            _activeBinderContainerIndex = value.Mod(KeyBinderContainers.Count);
            BindKeys();
            OnActiveBinderChanged.SafeInvoke();
        }
    }

    public void BindKeys()
    {
        // Every key is stopped and unbound first. Bindings from the previous container therefore
        // cannot linger, and the binders that follow see empty keys.
        foreach (PlayNoteWithKeyboard key in keysToBind)
        {
            key.PlayableNote.Stop();
            key.Bind(string.Empty, RequiredCaseType.Any);
        }

        BindKeysOnContainer(KeyBinderContainers[ActiveBinderContainerIndex]);
    }

    private void BindKeysOnContainer(GameObject keyBinderContainer)
    {
        IEnumerable<IKeyBinder> keyBinders = keyBinderContainer.GetComponentsInChildren<IKeyBinder>();
        foreach (IKeyBinder childbinder in keyBinders) childbinder.BindKeys();
    }
}
