/*
 * Carries a call state change and its message as a serializable event argument; both fields are
 * fixed once constructed.
 */
using System;

namespace common.lanvitia.net
{
    [Serializable]
    public class CallChangedEventArg : EventArg
    {
        public readonly CallChangedState State;
        public readonly string Message;

        public CallChangedEventArg(CallChangedState state, string message)
        {
            this.State = state;
            this.Message = message;
        }
    }
}
