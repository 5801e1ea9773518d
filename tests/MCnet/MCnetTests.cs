using System.IO;
using System.Linq;
using MCnet.COM;
using MCnet.Legacy;
using MediaCenter;
using MediaCenterStandIn;
using Xunit;

namespace MCAutomationSuite.Tests.MCnet
{
    public class MCnetTests
    {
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
