/*
 * Serializable OptionSet holding a bool and an int option, each setter going through
 * SetOptionsProperty so only actual changes raise PropertyChanged.
 */
using System;
using prirenix.Common.Options;

namespace prirenix.Common.Test.Options
{
    [Serializable]
    public class TestOptions2 : OptionSet
    {
        private bool _boolOption2;
        private int _intOption2;
        public bool BoolOption2
        {
            get { return _boolOption2; }
            set { SetOptionsProperty(ref _boolOption2, value); }
        }

        public int IntOption2
        {
            get { return _intOption2; }
            set { SetOptionsProperty(ref _intOption2, value); }
        }
    }
}
