using System.ComponentModel;
using JetBrains.Annotations;
using prirenix.Common.Logging;

namespace prirenix.Common.AutomationFramework
{
    /// <summary>
    /// The exposed public interface for an AutomationProcessor
    /// </summary>
    /// <typeparam name="TSource">The type of the source.</typeparam>
    /// <typeparam name="TResult">The type of the result.</typeparam>
    [PublicAPI]
    public interface IAutomationProcessor<TSource, out TResult> : IAutomationProcessor, INotifyPropertyChanged
        where TSource : IAutomationProduct<object> where TResult : IAutomationProduct<object>
    {
        /// <summary>
        /// Gets a value to determine if this processor can initialize the Result property through the given Source property
        /// </summary>
        [DefaultValue(true)]
        bool SourceInitializes { get; }

        /// <summary>
        /// Gets a value indicating that this Automation Processor requires that the Product Source's (TSource) Exists property to be true.
        /// Defaults to False, since some Automation Processors can create products given null items.
        /// </summary>
        [DefaultValue(false)]
        bool RequireSourceExists { get; }

        /// <summary>
        /// Gets or sets the Source product if the processor requires it for input.
        /// </summary>
        TSource Source { get; set; }

        /// <summary>
        /// Gets the Result product from the Automation Processor
        /// </summary>
        TResult Result { get; }

        /// <summary>
        /// Gets a value indicating that this Automation Processor requires that the target Product (TResult) Exists Property to be true, for the Job to be successful.
        /// Defaults to True, since most Automation Processors will fail if the result does not exist.
        /// </summary>
        [DefaultValue(true)]
        bool RequireResultExists { get; }
    }
}
