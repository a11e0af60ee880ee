/*
 * Moves this UI element horizontally whenever the staff's visual width changes; Zenject supplies
 * the dependencies.
 */
using Visualization.VisualStaff;
using UnityEngine;
using Zenject;

public class MoveToStaffFinal : MonoBehaviour
{
    private Staff staff;
    private VisualStaff visualStaff;
    private RectTransform rect;

    [Inject]
    public void Inject(Staff staff, VisualStaff visualStaff)
    {
        this.staff = staff;
        this.visualStaff = visualStaff;
        visualStaff.OnWidthChanged += WidthChangedHandler;
    }

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    private void WidthChangedHandler()
    {
        // The new x is the staff width minus this element's width, so a width of 800 and a
        // 100-wide element give 700; y stays unchanged.
        float targetPosition = visualStaff.Width - rect.sizeDelta.x;
        rect.anchoredPosition = new Vector2(targetPosition, rect.anchoredPosition.y);
    }
}
