#region using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using prirenix.Common.Utilities;
#endregion

namespace MCAutoQueue
    {
    public partial class formMain : System.Windows.Forms.Form, INotifyPropertyChanged, INotifyValidationError
        {
        #region implement INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name defaults to the calling property, for example "QFiles". The event fires only
        /// when the default equality comparer sees a change, which for classes means a different
        /// reference. The handler is copied to a local before the null check.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "")
            {
            if (!EqualityComparer<T>.Default.Equals(field, value))
                {
                field = value;
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        #endregion

        #region implement INotifyValidationError
        /// <summary>
        /// Event to be fired when a Validation error occurs.
        /// </summary>
        public event ValidationErrorEventHandler ValidationError;
        /// <summary>
        /// Event to be fired when a Validation error is cleared.
        /// </summary>
        public event ValidationErrorClearedEventHandler ValidationErrorCleared;
        /// <summary>
        /// Internal method to fire the Error event when a problem occurs.
        /// </summary>
        /// <param name="errorMessage">The ErrorMessage to display</param>
        /// <param name="name">Options - leave off to use the caller provided</param>
        protected void OnValidationError(string errorMessage, [CallerMemberName] string name = "")
            {
            // The name is the direct caller's member name. formMain_ValidationError matches it
            // against "ParseCommandLine", so that method must call this itself rather than through
            // a helper.
            ValidationErrorEventHandler handler = ValidationError;
            if (handler != null)
                handler(this, new ValidationErrorEventArgs(name, errorMessage));
            }
        /// <summary>
        /// Internal method to fire the Cleared event when the error has been corrected
        /// </summary>
        /// <param name="name">Options - leave off to use the caller provided</param>
        protected void OnValidationErrorCleared([CallerMemberName] string name = "")
            {
            ValidationErrorClearedEventHandler handler = ValidationErrorCleared;
            if (handler != null)
                handler(this, new ValidationErrorEventArgs(name, String.Empty));
            }
        #endregion

        #region classes/enums
        /// <summary>
        /// HandleQueueStatus maps Failed as well as Complete to the Complete mode.
        /// </summary>
        internal enum ButtonMode
            {
            Error = -2, //The Playlist had an error
            Loading = -1, //The queue is still initializing/loading
            Normal = 0, // Ready for a Process
            Processing = 1, // Running a Process
            Complete = 2 // The Process is Complete
            }
        #endregion
        }
    }
