/*
 * Zenject installer that binds the sibling PlayAndRecordConsole's staff and cursor handler, plus a
 * sibling Metronome, for injection.
 */
using UnityEngine;
using Zenject;

public class InstallRECAndPlayConsole : MonoInstaller
{
    public override void InstallBindings()
    {
        var console = GetComponent<PlayAndRecordConsole>();
        Container.Bind<Staff>().FromInstance(console.baseStaff);
        Container.Bind<StaffCursorHandler>().FromInstance(console.cursorHandler);
        Container.Bind<Metronome>().FromComponentSibling();
    }
}
