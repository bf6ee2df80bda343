/*
 * Flag values are distinct powers of two, so states can combine bitwise.
 */
using System;

namespace common.lanvitia.net
{
    [Flags]
    public enum CallChangedState
    {
        None = 0,
        Connected = 1,
        Disconnected = 2,
        Success = 4,
        Error = 8
    }
}
