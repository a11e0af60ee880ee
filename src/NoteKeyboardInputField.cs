/*
 * Looks up the InputField on this GameObject afresh on each access.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteKeyboardInputField : MonoBehaviour
{
    public InputField InputField
    {
        get
        {
            return GetComponent<InputField>();
        }
    }
}
