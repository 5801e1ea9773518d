using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using MCnet.Legacy;
using MCVideoRedoer;
using Xunit;

namespace MCAutomationSuite.Tests.MCVideoRedoer
{
    public class MCVideoRedoerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, which
        /// Dispose removes.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "MCVideoRedoerTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>A recording on disk and a library that holds it with two fields.</summary>
        private string Recording(out string library)
        {
            Directory.CreateDirectory(_folder);
            string source = Path.Combine(_folder, "show.ts");
            // The cyclic byte pattern lets the byte-for-byte checks tell a real copy from an empty
            // or partial output.
            File.WriteAllBytes(source, Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray());
            library = MediaCenterLibrary.Write("<File Key=\"1\" Filename=\"" + source + "\"><Field Name=\"Name\">Show</Field><Field Name=\"Series\">Series X</Field></File>");
            return source;
        }

        private static XElement LibraryFile(string library, string filename)
        {
            // Null when the library has no such file. More than one match throws.
            return XDocument.Load(library).Root.Elements("File").SingleOrDefault(f => (string)f.Attribute("Filename") == filename);
        }

        private static string Field(XElement file, string name)
        {
            return (string)file.Elements("Field").SingleOrDefault(f => (string)f.Attribute("Name") == name);
        }

        /// <summary>
        /// Runs what the code posts back to its thread (BackgroundWorker and VRD.AsyncLoader completions).
        /// Mono's own window context delivers them only on the first thread that used Windows Forms.
        /// </summary>
        private class PumpContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _posted = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _posted.Enqueue(Tuple.Create(d, state));
            }

            public void Run()
            {
                Tuple<SendOrPostCallback, object> work;
                // Also runs callbacks posted while draining, since they join the same queue.
                while (_posted.TryDequeue(out work))
                {
                    work.Item1(work.Item2);
                }
            }
        }

        private static void Pump(Func<bool> done, int seconds)
        {
            var watch = Stopwatch.StartNew();
            // Running out of time does not fail. Callers assert on the state afterwards.
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                ((PumpContext)SynchronizationContext.Current).Run();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static void OnThreadOfItsOwn(ThreadStart body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                // Without this, creating the first control would install the Windows Forms context
                // over PumpContext.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new PumpContext());
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                }
            });
            // Windows Forms windows and COM objects such as VideoReDo's expect a single-threaded
            // apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                // An unhandled exception on the worker thread would end the process. Rethrowing it
                // here, with the original as inner exception, fails just this test.
                throw new TargetInvocationException(error);
            }
        }

        /// <summary>
        /// Opens the main window, types the source as a user does, lets setUp tick options, presses Process
        /// and returns the status the window ends in.
        /// </summary>
        private static string ProcessInWindow(string source, Action<formMain> setUp)
        {
            string status = null;
            OnThreadOfItsOwn(() =>
            {
                var options = (prirenix.Common.LegacyOptions.Options)typeof(formMain).Assembly.GetType("MCVideoRedoer.Program")
                    .GetProperty("Options", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // VideoReDo runs: the program loads it once per process, and an earlier window here quit it.
                Assert.NotNull(VRDnet.VRD.Instance);
                var form = new formMain();
                Func<string, Control> control = name => form.Controls.Find(name, true).Single();
                try
                {
                    form.Show();
                    Pump(() => control("labelStatus").Text == "Ready", 30);
                    Assert.Equal("Ready", control("labelStatus").Text);

                    control("comboSource").Text = source;
                    // Validation normally follows leaving the box; the handler is called directly
                    // with a null sender and null arguments.
                    typeof(formMain).GetMethod("comboSource_Validating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                    setUp(form);
                    // No save-defaults prompt and no auto exit while the test watches the window.
                    options.AutoRunOptions.AutoRun = true;
                    options.AutoRunOptions.AutoExit = false;
                    ((Button)control("buttonProcess")).PerformClick();

                    // Waits up to 90 seconds for either final status.
                    Pump(() => control("labelStatus").Text == "Completed" || control("labelStatus").Text == "Failed", 90);
                    status = control("labelStatus").Text;
                    form.Close();
                }
                finally
                {
                    form.Dispose();
                    // Program.Options is static and shared by every test in the process, so
                    // changed settings are put back here.
                    options.GetType().GetProperty("QsfFirstMode").SetValue(options, false);
                    options.AutoRunOptions.AutoRun = false;
                    options.ConfigChanged = false;
                }
            });
            return status;
        }

        [Fact]
        public void AdScanTickedAndUntickedAgain_SavesWithTheProfilesExtension()
        {
            string library;
            string source = Recording(out library);

            string status = ProcessInWindow(source, form =>
            {
                var adScan = (CheckBox)form.Controls.Find("checkBoxAdScanMode", true).Single();
                adScan.CheckState = CheckState.Checked;
                // Leaving the source box again works out the output name while AdScan is on.
                typeof(formMain).GetMethod("comboSource_Validating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                adScan.CheckState = CheckState.Unchecked;
            });

            Assert.Equal("Completed", status);
            // the first profile, H.264 MP4
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(Path.ChangeExtension(source, ".mp4")));
        }

        [Fact]
        public void AdScanWithTheQsfPassTicked_ScansOnceAndWritesTheProjectFile()
        {
            string library;
            string source = Recording(out library);

            string status = ProcessInWindow(source, form =>
            {
                // As a click does: the QSF box is wired to CheckStateChanged, which Mono raises for this.
                ((CheckBox)form.Controls.Find("checkBoxQsfPassFirst", true).Single()).CheckState = CheckState.Checked;
                ((CheckBox)form.Controls.Find("checkBoxAdScanMode", true).Single()).CheckState = CheckState.Checked;
            });

            Assert.Equal("Completed", status);
            string project = Path.ChangeExtension(source, ".VPrj");
            Assert.Equal(source, (string)XDocument.Load(project).Root.Attribute("Source"));
            Assert.NotNull(XDocument.Load(project).Root.Element("AdScan"));
            // The project file is added to the library carrying the recording's Name field.
            Assert.Equal("Show", Field(LibraryFile(library, project), "Name"));
        }

        [Fact]
        public void OptionChangedBeforeVideoReDoLoads_SavesTheDefaultsAndCloses()
        {
            bool closed = false;
            OnThreadOfItsOwn(() =>
            {
                var form = new formMain();
                form.FormClosed += (s, e) => closed = true;
                // Answers Yes when the window asks to save the defaults.
                var answer = new System.Windows.Forms.Timer { Interval = 200 };
                answer.Tick += (s, e) =>
                {
                    // The prompt is found by its title. The timer ticks every 200 ms on this
                    // thread's message loop, which keeps running while the prompt is open.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Save Defaults?");
                    if (box != null)
                        box.Controls.OfType<Button>().First(b => b.Text.Contains("Yes")).PerformClick();
                };
                try
                {
                    // The VideoReDo load starts when the window shows; its completion is not pumped, so it has not loaded.
                    form.Show();
                    Application.DoEvents();
                    var autoExit = (CheckBox)form.Controls.Find("checkBoxAutoExit", true).Single();
                    // A change, and back: the defaults saved are those loaded.
                    autoExit.Checked = !autoExit.Checked;
                    autoExit.Checked = !autoExit.Checked;
                    // Started just before Close so it can answer the prompt that Close raises.
                    answer.Start();
                    form.Close();
                }
                finally
                {
                    answer.Dispose();
                    form.Dispose();
                }
            });
            Assert.True(closed);
        }

        [Theory]
        [InlineData(IngestFile.IngestTypes.Stack)]
        [InlineData(IngestFile.IngestTypes.Replace)]
        public void Ingester_StackAndReplace_ChangeTheLibraryAsTheirModesSay(IngestFile.IngestTypes type)
        {
            string library;
            string source = Recording(out library);
            string output = Path.ChangeExtension(source, ".mpg");
            // The new file has to exist on disk before the ingest; it is a copy of the recording.
            File.Copy(source, output);

            var ingester = new Ingester { Mode = IngestFile.IngestModes.Standard, IngestType = type, SourceType = Ingester.SourceTypes.Single };
            bool done = false;
            ingester.RunWorkerCompleted += (s, e) => done = true;
            OnThreadOfItsOwn(() =>
            {
                // The Ingester loads in the background once both files are set, then ingests when Ready.
                ingester.SourceString = source;
                ingester.NewString = output;
                Pump(() => ingester.Status == Ingester.Statuses.Ready, 30);
                ingester.IngestAsync();
                // RunWorkerCompleted is posted to PumpContext, so done is set only while pumping.
                Pump(() => done, 30);
            });

            Assert.Equal(Ingester.Statuses.Completed, ingester.Status);
            XElement old = XDocument.Load(library).Root.Elements("File").Single(f => (string)f.Attribute("Key") == "1");
            if (type == IngestFile.IngestTypes.Stack)
            {
                XElement stacked = LibraryFile(library, output);
                Assert.Equal(source, (string)old.Attribute("Filename"));
                Assert.NotNull(stacked);
                // Stacking keeps the old entry and adds the output with the same stack top value.
                Assert.Equal(Field(old, "MCnet-StackTop"), Field(stacked, "MCnet-StackTop"));
            }
            else
            {
                // Replacing repoints the same entry (Key 1) at the output, keeps its fields and
                // adds no second entry.
                Assert.Equal(output, (string)old.Attribute("Filename"));
                Assert.Equal("Show", Field(old, "Name"));
                Assert.Single(XDocument.Load(library).Root.Elements("File"));
            }
        }

        [Fact]
        public void Program_WithSourceProfileAutorunAutoexit_ProcessesIngestsAndExits()
        {
            string library;
            string source = Recording(out library);

            using (System.Diagnostics.Process p = Run.Start("MCVideoRedoer.exe", "-s", source, "-p", "MPEG-2 Program Stream", "--autorun", "--autoexit"))
            {
                // Drains output in the background so a full pipe cannot stall the child during the
                // 120 s wait.
                p.StandardOutput.ReadToEndAsync();
                bool exited = p.WaitForExit(120000);
                if (!exited)
                {
                    p.Kill();
                }
                Assert.True(exited);
                Assert.Equal(0, p.ExitCode);
            }

            string output = Path.ChangeExtension(source, ".mpg");
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(output));
            Assert.Equal("Series X", Field(LibraryFile(library, output), "Series"));
        }
    }
}
