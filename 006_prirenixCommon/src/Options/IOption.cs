/*
 * IOptionSet adds load and save to core options; IOption pairs a Type key with a settable
 * option-set value and raises change notifications.
 */
using System;
using System.ComponentModel;

namespace prirenix.Common.Options
{
    public interface IOptionSet : ICoreOptions
    {
        void LoadSettings();

        void SaveSettings();
    }

    /// <summary>
    /// TValue must be a reference type that implements IOptionSet.
    /// </summary>
    public interface IOption<TValue> : INotifyPropertyChanged where TValue : class, IOptionSet
    {
        Type Key { get; }

        TValue Value { get; set; }
    }
}
