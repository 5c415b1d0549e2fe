// Replacement for the gk framework's gkDelegateUtility, written from this project's callers.
using System;

public static class gkDelegateUtility
{
    public static bool HasFunctionAlreadyBeenAddedToDelegate(Action a_oDelegate, Action a_oFunction)
    {
        return a_oDelegate != null && Array.IndexOf(a_oDelegate.GetInvocationList(), a_oFunction) >= 0;
    }
}
