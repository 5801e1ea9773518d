/*
 * Implements ILogger by writing each log message it receives as one line to the console's standard
 * output.
 */
using System;

namespace Utilities
{
  class ConsoleLogger : ILogger
  {
    public ConsoleLogger()
    {
    }

    public void ProcessLogMessage(string logMessage)
    {
      Console.WriteLine(logMessage);
    }
  }
}
