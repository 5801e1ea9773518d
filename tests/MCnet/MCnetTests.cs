using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MCnet.COM;
using MCnet.Legacy;
using MediaCenter;
using MediaCenterStandIn;
using Xunit;

namespace MCAutomationSuite.Tests.MCnet
{
    public class MCnetTests
    {
        private static void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < 30)
            {
                Thread.Sleep(20);
            }
        }

        /// <summary>A folder with show.ts and other.ts on disk and in the library, and the library's path.</summary>
        private static string Recordings(out string folder)
        {
            folder = Path.Combine(Path.GetTempPath(), "MCnetTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "show.ts"), "show");
            File.WriteAllText(Path.Combine(folder, "other.ts"), "other");
            return MediaCenterLibrary.Write(
                "<File Key=\"1\" Filename=\"" + Path.Combine(folder, "show.ts") + "\" />" +
                "<File Key=\"2\" Filename=\"" + Path.Combine(folder, "other.ts") + "\" />");
        }

        [Fact]
        public void MCComConnect_ReachesTheStandInThroughMCComConnector()
        {
            MediaCenterLibrary.Write("");

            Assert.True(new MCCom().Connect());
            Assert.IsType<MediaJukebox>(MCCore.Instance);
        }

        [Fact]
        public void MCCore_ListsAPlaylistsFilesAndFields()
        {
            MediaCenterLibrary.Write(
                "<File Key=\"1\" Filename=\"/media/show.ts\"><Field Name=\"Name\">Show</Field><Field Name=\"MCAQ Process\">EchoTester</Field></File>" +
                "<File Key=\"2\" Filename=\"/media/other.ts\"><Field Name=\"Name\">Other</Field></File>" +
                "<Playlist Path=\"Utility\\MCAutoQueue\"><FileKey>1</FileKey></Playlist>");

            IMJFileAutomation file = Assert.Single(MCCore.GetMCFileList(MCCore.GetPlaylist(@"Utility\MCAutoQueue").GetFiles()));
            Assert.Equal("/media/show.ts", file.Filename);
            Assert.Equal("EchoTester", file.Get("MCAQ Process", true));
            Assert.Contains("MCAQ Process", MCCore.GetAllFields());
            Assert.Equal(new[] { @"Utility\MCAutoQueue" }, MCCore.GetMCPlaylistNames());
            Assert.Null(MCCore.GetPlaylist(@"Utility\Missing"));
            Assert.Null(MCCore.GetPlaylist("MCAutoQueue"));
        }

        [Fact]
        public void MCCore_AddFileToStackAsTop_GivesEveryFileOfTheStackTheNewTop()
        {
            string newTop = Path.GetTempFileName();
            MediaCenterLibrary.Write(string.Concat(new[] { 1, 2, 3 }.Select(key =>
                "<File Key=\"" + key + "\" Filename=\"/media/" + key + ".ts\"><Field Name=\"MCnet-StackTop\">1</Field></File>")));

            int topKey = MCCore.AddFileToStack(MCCore.Instance.GetFile("/media/2.ts"), newTop, true).GetKey();

            Assert.All(new[] { "/media/1.ts", "/media/2.ts", "/media/3.ts", newTop },
                name => Assert.Equal(topKey, MCCore.GetStackTop(MCCore.Instance.GetFile(name)).GetKey()));
            File.Delete(newTop);
        }

        [Fact]
        public void Ingester_Ingest_LoadsAnIngesterStillInSetup_AndKeepsItsResult()
        {
            string folder;
            Recordings(out folder);
            string output = Path.Combine(folder, "show.mpg");

            // The output does not exist yet, so the settings do not validate and it stays in Setup.
            var ingester = new Ingester { SourceString = Path.Combine(folder, "show.ts"), NewString = output };
            Assert.Equal(Ingester.Statuses.Setup, ingester.Status);
            File.WriteAllText(output, "mpg");

            Assert.Equal(Ingester.Statuses.Completed, ingester.Ingest());
            Assert.Equal(Ingester.Statuses.Completed, ingester.Status);
            Assert.True(MCCore.IsFileImported(output));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Ingester_IngestAsync_IngestsASourceChangedOnceReady_AndBacksUpTheLibraryFirst()
        {
            string folder;
            string library = Recordings(out folder);
            string output = Path.Combine(folder, "other.mpg");
            File.WriteAllText(output, "mpg");

            var ingester = new Ingester { BackupFirst = true, SourceString = Path.Combine(folder, "show.ts"), NewString = output };
            WaitFor(() => ingester.Status == Ingester.Statuses.Ready);
            ingester.SourceString = Path.Combine(folder, "other.ts");
            WaitFor(() => ingester.Status == Ingester.Statuses.Ready);
            ingester.IngestAsync();
            WaitFor(() => ingester.Status == Ingester.Statuses.Completed);

            Assert.Equal(Path.Combine(folder, "other.ts"), Assert.Single(ingester.Sources).SourceFilename);
            string backup = Assert.Single(Directory.GetFiles(Path.GetDirectoryName(library), Path.GetFileName(library) + ".*.bak"));
            File.Delete(backup);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FileRemover_RemovesAPlaylistsOrphanedFiles_AndKeepsThePresentOnes()
        {
            string present = Path.GetTempFileName();
            string orphan = present + ".gone.ts";
            MediaCenterLibrary.Write(
                "<File Key=\"1\" Filename=\"" + present + "\" /><File Key=\"2\" Filename=\"" + orphan + "\" />" +
                "<Playlist Path=\"Utility\\Orphans\"><FileKey>1</FileKey><FileKey>2</FileKey></Playlist>");

            var remover = new FileRemover { PlaylistPath = @"Utility\Orphans" };
            Assert.Equal(FileRemover.Statuses.Completed, remover.Run());

            Assert.Equal(1, remover.FilesProcessed);
            Assert.Equal(1, remover.FilesSkipped);
            Assert.True(MCCore.IsFileImported(present));
            Assert.False(MCCore.IsFileImported(orphan));
            Assert.True(File.Exists(present));
            File.Delete(present);
        }
    }
}
