/*
 * Zenject installer that binds the Staff, IDigitalInstrument and VisualStaff found in the
 * hierarchy, inactive objects included. It also binds the cursorGetter field cast to
 * IStaffCursorGetter, which throws during install if the component doesn't implement it.
 */
using UnityEngine;
using Zenject;

public class InstallSide : MonoInstaller
{
    public MonoBehaviour cursorGetter;

    public override void InstallBindings()
    {
        Container.Bind<Staff>().FromComponentInHierarchy(true);
        Container.Bind<IDigitalInstrument>().FromComponentInHierarchy(true);
        Container.Bind<Visualization.VisualStaff.VisualStaff>().FromComponentInHierarchy(true);
        Container.Bind<IStaffCursorGetter>().FromInstance((IStaffCursorGetter)cursorGetter);
    }
}
