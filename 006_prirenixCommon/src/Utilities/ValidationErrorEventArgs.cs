using System;

namespace prirenix.Common.Utilities
{
    /// <summary>
    /// Carries the member that failed validation and the error message.
    /// </summary>
    public class ValidationErrorEventArgs : EventArgs
    {
        public ValidationErrorEventArgs(string callerMemberName, string errorMessage)
        {
            CallerMemberName = callerMemberName;
            ErrorMessage = errorMessage;
        }

        public string CallerMemberName { get; }

        public string ErrorMessage { get; }
    }
}
