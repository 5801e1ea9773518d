/*
 * Two delegates and an interface for objects that raise one event when a validation error occurs
 * and another when it is cleared, both passing ValidationErrorEventArgs.
 */
using System;

namespace prirenix.Common.Utilities
{
    public delegate void ValidationErrorEventHandler(Object sender, ValidationErrorEventArgs args);

    public delegate void ValidationErrorClearedEventHandler(Object sender, ValidationErrorEventArgs args);

    public interface INotifyValidationError
    {
        event ValidationErrorEventHandler ValidationError;

        event ValidationErrorClearedEventHandler ValidationErrorCleared;
    }
}
