/*
 * Serializable option set holding one bool, one int and one string value, each setter routed
 * through SetOptionsProperty so changes pass through the OptionSet base.
 */
using System;
using prirenix.Common.Options;

namespace prirenix.Common.AutomationFramework {
	[Serializable]
	public class DemoFileProcessorOptions : OptionSet {
		private bool _boolOption2;
		private int _intOption2;
		private string _stringOption;

		public bool BoolOption {
			get { return _boolOption2; }
			set { SetOptionsProperty(ref _boolOption2, value); }
		}
		public int IntOption {
			get { return _intOption2; }
			set { SetOptionsProperty(ref _intOption2, value); }
		}
		public string StringOption {
			get { return _stringOption; }
			set { SetOptionsProperty(ref _stringOption, value); }
		}
	}
}
