using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace prirenix.Common.Base {
	/// <summary>
	/// Simple base class for Notify Property Changed, including smart properties.
	/// </summary>
	public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Sets a propert and raises the NotifyPropertyChanged event if its value changes.
		/// </summary>
		/// <typeparam name="T">the Type of the property</typeparam>
		/// <param name="field">the property being set</param>
		/// <param name="value">the value to set it to</param>
		/// <param name="name"> If not set, determined automatically by compiler </param>
		[NotifyPropertyChangedInvocator]
		protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string name = "") {
			// Equal values raise no event, so handlers never see a no-op set; the default comparer
			// is used, so reference types compare by their own Equals.
			if(!EqualityComparer<T>.Default.Equals(field, value)) {
				field = value;
				// Copying the delegate first keeps a handler removed on another thread from
				// leaving a null between the check and the call.
				PropertyChangedEventHandler handler = PropertyChanged;
				if(handler != null)
					handler(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Handle propagation of events received from children implementing PropertyChanged.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Forwards the child's event with the child as sender, so listeners can tell the
			// source from this object's own changes.
			PropertyChangedEventHandler handler = PropertyChanged;
			if(handler != null)
				handler(sender, e);
		}
	}
}
