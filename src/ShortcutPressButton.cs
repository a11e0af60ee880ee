/*
 * Every frame, clicks the attached Button when its key goes down. Subclasses can override both the
 * trigger test and the action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShortcutPressButton : MonoBehaviour, IKeyboardReactor {
    public KeyCode key;
    Button button;

    void Awake() {
        button = GetComponent<Button>();
    }

    void Update() {
        if (ShouldActivate())
            Activate();
    }
    
    protected virtual bool ShouldActivate() {
        return Input.GetKeyDown(key);
    }

    protected virtual void Activate() {
        button.onClick.Invoke(); 
    }
}
