/*
 * Extends IAction with NotifySave, which reports a bool.
 */
using System;

namespace renteBex.Actions
{
    public interface IAction2 : IAction, IDisposable
    {
        bool NotifySave();
    }
}
