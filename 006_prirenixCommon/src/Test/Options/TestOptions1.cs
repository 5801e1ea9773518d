/*
 * Serializable OptionSet holding one string and one bool option; each setter goes through
 * SetOptionsProperty, so a real change sets ConfigChanged.
 */
using System;
using prirenix.Common.Options;

namespace prirenix.Common.Test.Options
{
    [Serializable]
    public class TestOptions1 : OptionSet
    {
        private string _stringOption1;
        private bool _boolOption1;
        public string StringOption1
        {
            get { return _stringOption1; }
            // Assigning an equal value raises no event.
            set { SetOptionsProperty(ref _stringOption1, value); }
        }

        public bool BoolOption1
        {
            get { return _boolOption1; }
            set { SetOptionsProperty(ref _boolOption1, value); }
        }
    }
}
