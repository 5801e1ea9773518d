using System.Diagnostics;
using Xunit;

namespace MCAutomationSuite.Tests.EchoTesters
{
    public class EchoTesterTests
    {
        [Fact]
        public void EchoTester_EchoesEachArgumentAndExitsAfterFiveSeconds()
        {
            var watch = Stopwatch.StartNew();
            using (Process p = Run.Start("EchoTester.exe", "first", "second arg"))
            {
                // Reads all output before waiting, so a full pipe cannot stall the child.
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(30000));
                watch.Stop();

                Assert.Equal(0, p.ExitCode);
                Assert.Contains("EchoTester v1.0", output);
                // Carriage returns are dropped so the check holds with either line ending.
                Assert.Contains("Arguments:\nfirst\nsecond arg\n", output.Replace("\r", ""));
                Assert.Contains("Exiting in 5 seconds...", output);
                // Allows half a second below the announced five.
                Assert.True(watch.Elapsed.TotalSeconds >= 4.5, "exited after " + watch.Elapsed);
            }
        }

        [Fact]
        public void EchoTesterLong_EchoesArgumentsAndWaitsOneToFiveMinutes()
        {
            using (Process p = Run.Start("EchoTesterLong.exe", "first", "second arg"))
            {
                string line, output = "";
                // Stops reading at the countdown line, since the process then waits for minutes.
                // The finally kills it even when an assert fails.
                while ((line = p.StandardOutput.ReadLine()) != null && !line.StartsWith("Exiting in "))
                    output += line + "\n";
                try
                {
                    Assert.Contains("Arguments:\nfirst\nsecond arg\n", output);
                    Assert.Matches(@"^Exiting in [1-5] minutes\.\.\.$", line);
                    Assert.False(p.HasExited);
                }
                finally
                {
                    p.Kill();
                }
            }
        }
    }
}
