/*
 * Exposes a read-only current staff cursor, plus events for cursor changes and for blocked change
 * attempts.
 */
using System;

public interface IStaffCursorGetter
{
    StaffCursor CurrentCursor { get; }

    event Action OnCursorChanged;
    event Action OnCursorChangeBlocked;
}
