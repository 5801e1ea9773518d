using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MCAutoQueue;
using Xunit;

namespace MCAutomationSuite.Tests.MCAutoQueue
{
    public class MCAutoQueueTests
    {
        private static readonly string Media = Path.Combine(Path.GetTempPath(), "mcaq-tests");

        /// <summary>A library whose Utility\MCAutoQueue playlist holds one file per (name, field value); each name is created under Media unless it ends in "missing.ts".</summary>
        private static string Library(params string[] fileAndField)
        {
            Directory.CreateDirectory(Media);
            string files = "", keys = "";
            // Entries come in (name, field) pairs and the key is i + 1, so four pairs get keys 1,
            // 3, 5 and 7.
            for (int i = 0; i < fileAndField.Length; i += 2)
            {
                string path = Path.Combine(Media, fileAndField[i]);
                // Names ending in missing.ts stay off disk so their rows come out File_Missing.
                if (!path.EndsWith("missing.ts"))
                    File.WriteAllText(path, "");
                files += "<File Key=\"" + (i + 1) + "\" Filename=\"" + path + "\"><Field Name=\"MCAQ Process\">" + fileAndField[i + 1] + "</Field></File>";
                keys += "<FileKey>" + (i + 1) + "</FileKey>";
            }
            return MediaCenterLibrary.Write(files + "<Playlist Path=\"Utility\\MCAutoQueue\">" + keys + "</Playlist>");
        }

        private static AQSettings Settings(params ProcessorSetting[] processors)
        {
            var settings = new AQSettings { QueuePlaylistPath = @"Utility\MCAutoQueue", FieldToProcess = "MCAQ Process" };
            foreach (ProcessorSetting processor in processors)
                settings.ProcessorConfigs.Add(processor);
            return settings;
        }

        private static void WaitWhile(QueuedFiles queue, QueuedFiles.QueueStatus status, int seconds)
        {
            // Polls every 100 ms, seconds × 10 times. Running out of time does not fail here; the
            // caller's asserts catch a status that never changed.
            for (int i = 0; i < seconds * 10 && queue.Status == status; i++)
                Thread.Sleep(100);
        }

        private static QueuedFiles Build(AQSettings settings)
        {
            var queue = new QueuedFiles { AQConfig = settings };
            WaitWhile(queue, QueuedFiles.QueueStatus.Initializing, 30);
            return queue;
        }

        [Fact]
        public void BuildQueue_GivesOneRowPerFile_WithTheFirstProcessorOfItsName_AndMissingProcessorAndFileRows()
        {
            // d.ts has an empty field value and is expected to get no row.
            Library("a.ts", "EchoTester", "b.ts", "Unknown", "c-missing.ts", "EchoTester", "d.ts", "");

            QueuedFiles queue = Build(Settings(new ProcessorSetting("EchoTester", Run.Beside("EchoTester.exe")),
                                              new ProcessorSetting("EchoTester", "/nowhere/Other.exe")));

            // One row in error puts the whole queue in Item_Error.
            Assert.Equal(QueuedFiles.QueueStatus.Item_Error, queue.Status);
            Assert.Equal(new[] { "a.ts", "b.ts", "c-missing.ts" }, queue.List.Select(f => Path.GetFileName(f.Filename)));
            Assert.Equal(QueuedFile.QueueFileStatus.Ready, queue.List[0].Status);
            // Of two processors with the same name, the first one listed is used.
            Assert.Equal(Run.Beside("EchoTester.exe"), queue.List[0].ProcessorConfig.Command);
            Assert.Equal(QueuedFile.QueueFileStatus.Processor_Missing, queue.List[1].Status);
            Assert.Equal(QueuedFile.QueueFileStatus.File_Missing, queue.List[2].Status);
            Assert.True(queue.AQConfig.ProcessorConfigs[1].DuplicateNameInList);
            // The duplicate flag follows the current names, so a rename clears it.
            queue.AQConfig.ProcessorConfigs[1].Name = "Other";
            Assert.False(queue.AQConfig.ProcessorConfigs[1].DuplicateNameInList);
        }

        [Fact]
        public void ProcessQueue_RunsTheProcessorWithTheQuotedArgument_ClearsTheField_AndSetsFailedAfterATimeout()
        {
            string library = Library("with space.ts", "EchoTester", "long.ts", "EchoTesterLong");
            // Timeout 0: no timeout
            QueuedFiles queue = Build(Settings(new ProcessorSetting("EchoTester", Run.Beside("EchoTester.exe"), "[Filename]", false, 0),
                                              new ProcessorSetting("EchoTesterLong", Run.Beside("EchoTesterLong.exe"), "[Filename]", false, 1)));
            Assert.Equal(QueuedFiles.QueueStatus.Ready, queue.Status);
            // A path containing a space is passed quoted.
            Assert.Equal("\"" + Path.Combine(Media, "with space.ts") + "\"", queue.List[0].Argument);
            // The timeout is set in whole minutes; the test shortens the one minute it was given
            typeof(Processor).GetProperty("Timeout").SetValue(queue.List[1].Processor, TimeSpan.FromSeconds(2));

            queue.ProcessQueue();
            WaitWhile(queue, QueuedFiles.QueueStatus.Processing, 60);

            // One failed item leaves the queue Failed. A completed file's field is emptied and a
            // failed file's field reads Failed.
            Assert.Equal(QueuedFiles.QueueStatus.Failed, queue.Status);
            Assert.Equal(new[] { QueuedFile.QueueFileStatus.Complete, QueuedFile.QueueFileStatus.Failed }, queue.List.Select(f => f.Status).ToArray());
            string text = File.ReadAllText(library);
            Assert.Contains("<Field Name=\"MCAQ Process\"></Field>", text);
            Assert.Contains("<Field Name=\"MCAQ Process\">Failed</Field>", text);
        }

        [Fact]
        public void AQConfig_SavedAndLoadedAgain_GivesTheSameSettings()
        {
            AQSettings settings = Settings(new ProcessorSetting("One", "/bin/one", "[Name] x", true, 7, false),
                                           new ProcessorSetting("Two", "/bin/two"));
            settings.MinimizeProcessors = true;
            settings.DisableProcessorTimeouts = true;
            string file = Path.Combine(Media, "saved.aqconfig");

            AQSettings.SaveSettingsToFile(settings, file);
            AQSettings loaded = AQSettings.LoadSettingsFromFile(new FileInfo(file));

            Assert.Equal(new object[] { @"Utility\MCAutoQueue", "MCAQ Process", true, true },
                         new object[] { loaded.QueuePlaylistPath, loaded.FieldToProcess, loaded.MinimizeProcessors, loaded.DisableProcessorTimeouts });
            // One string per processor, so the whole list compares in one assert. The second
            // processor carries the constructor's defaults.
            Func<ProcessorSetting, string> row = p => string.Join("|", p.Name, p.Command, p.Argument, p.MCStyle, p.Timeout, p.UpdateField);
            Assert.Equal(settings.ProcessorConfigs.Select(row), loaded.ProcessorConfigs.Select(row));
        }

        [Fact]
        public void AutoRunAutoExit_ProcessesTheQueueAndExitsNormally()
        {
            string library = Library("auto.ts", "EchoTester");
            string config = Path.Combine(Media, "auto.aqconfig");
            AQSettings.SaveSettingsToFile(Settings(new ProcessorSetting("EchoTester", Run.Beside("EchoTester.exe"))), config);

            // Points --config at the file saved above. The 90 s wait ends in Kill so a hung
            // process cannot outlive the test.
            using (Process app = Run.Start("MCAutoQueue.exe", "--autorun", "--autoexit", "--config=" + config))
            {
                bool exited = app.WaitForExit(90000);
                if (!exited)
                    app.Kill();
                Assert.True(exited);
                Assert.Equal(0, app.ExitCode);
            }
            Assert.Contains("<Field Name=\"MCAQ Process\"></Field>", File.ReadAllText(library));
        }
    }
}
