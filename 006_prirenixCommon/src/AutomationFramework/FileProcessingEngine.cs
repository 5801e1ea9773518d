/*
 * Turns a file product into a result whose ResultProduct is that product, leaving its other fields
 * at their defaults.
 */
using System.IO;
using NLog;
using JetBrains.Annotations;

namespace prirenix.Common.AutomationFramework {
	public abstract class
		FileProcessingEngine : ProcessorListEngine<IAutomationProduct<FileInfo>> {
		protected override IAutomationProcessorResult<object> GetProcessorResult(IAutomationProduct<FileInfo> product) {
			return new AutomationProcessorResult<FileInfo> { ResultProduct = product };
		}
	}
}
