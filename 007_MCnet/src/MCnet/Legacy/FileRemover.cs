using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MediaCenter;
using MCnet.COM;
using prirenix.Common.Utilities;
using prirenix.Common.Logging;
using System.Threading;
using System.Security;

namespace MCnet.Legacy
{
    public class FileRemover
    {
        #region Properties

        /// <summary>
        /// Get the current status of the remover operation
        /// </summary>
        public Statuses Status { get; private set; }

        /// <summary>
        /// Get or set the playlist path for which any files will be removed
        /// </summary>
        public string PlaylistPath { get; set; }

        /// <summary>
        /// Gets or sets the flag to remove files that are found on disk (default false)
        /// If false, files will only be removed if they are not found on disk (orphaned)
        /// </summary>
        public bool RemoveFilesThatExist { get; set; }

        private bool _deleteFilesFromDisk;
        /// <summary>
        /// If true (default false), will delete the file from the disk. 
        /// Setting this value also sets RemoveFilesThatExist to the same value.
        /// </summary>
        public bool DeleteFilesFromDisk
        {
            get { return _deleteFilesFromDisk; }
            set
            {
                if (value)
                {
                    RemoveFilesThatExist = true;
                    _deleteFilesFromDisk = true;
                }
                else
                {
                    RemoveFilesThatExist = false;
                    _deleteFilesFromDisk = false;
                }
            }
        }

        /// <summary>
        /// If true, will ignore the internal 20-count limit on files removed in a single run.
        /// Default is false
        /// </summary>
        public bool OverrideLimits { get; set; }

        /// <summary>
        /// If true, sidecars (based on name (_mpg_JRSidecar) will also be deleted.  Default is false.
        /// </summary>
        public bool DeleteSidecars { get; set; }

        /// <summary>
        /// Returns the playlist to process, per the PlaylistPath (throws exceptions if problems occur)
        /// </summary>
        /// <seealso cref="MCCore.GetPlaylist"/>
        public IMJPlaylistAutomation Playlist
        {
            get { return MCCore.GetPlaylist(PlaylistPath); }
        }

        /// <summary>
        /// Returns the number of files in the provided playlist
        /// </summary>
        public int FilesInList
        {
            get { return Playlist.GetFiles().GetNumberFiles(); }
        }

        /// <summary>
        /// Get the number of files previously processed in this run
        /// </summary>
        public int FilesProcessed { get; private set; }

        /// <summary>
        /// Get the number of files successfully skipped (not removed) in this run
        /// </summary>
        public int FilesSkipped { get; private set; }

        /// <summary>
        /// Get the number of files that failed to be removed in this run
        /// </summary>
        public int FilesFailed { get; private set; }

        /// <summary>
        /// Get the maximum number of files that are allowed to be deleted at one time
        /// </summary>
        // ReSharper disable InconsistentNaming
        public int MaxFilesToRemove
        {
            get { return 20; }
        }
        // ReSharper restore InconsistentNaming


        /// <summary>
        /// Status of the File Removal processing operation
        /// </summary>
        public enum Statuses
        {
            /// <summary>
            /// Operation did not successfully complete
            /// </summary>
            Failed = -1,

            /// <summary>
            /// File Removal was not attempted.  Either precondition conditions were not met or not yet run.
            /// </summary>
            Unprocessed = 0,

            /// <summary>
            /// File Removal process has completed successfully
            /// </summary>
            Completed = 1
        }
        #endregion

        #region Wrapping Methods

        /// <summary>
        /// Runs the file removal process for the files in the playlist.
        /// 
        /// A file missing from the disk (e.g. orphaned) is removed from the MC Library.
        /// A file found on disk is only removed from the MC Library if RemoveFilesThatExist is set,
        /// and is also deleted from the disk if DeleteFilesFromDisk is set.
        /// </summary>
        public Statuses Run() 
        {
            // Status is stored so a later Run returns this result instead of processing the
            // playlist again.
            Status = RemoveFiles(Playlist);
            return Status;
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Processes each file in the queue to decide to remove or not remove and then perform the delete
        /// </summary>
        /// <param name="playlist">Playlist from which to delete files.</param>
        private FileRemover.Statuses RemoveFiles(IMJPlaylistAutomation playlist)
        {
            // A remover runs once; any stored result, including Unprocessed returned after hitting
            // the limit, is not kept in Status by this method, so only Run's assignment blocks
            // reruns.
            if (Status != Statuses.Unprocessed)
            {
                return Status;
            }

            // Library removal and disk deletion are refused against a network library.
            if (MCCore.IsNetworkLibrary())
            {
                throw new InvalidOperationException("Media Center is using a Network Library.  This operation requires a local library.");
            }

            if (Playlist == null)
            {
                throw new ArgumentException("Playlist provided is invalid or does not exist in Media Center: " + PlaylistPath, "playlist");
            }

            // An empty playlist counts as Completed, not Unprocessed, so callers see success with
            // zero counts.
            if (FilesInList < 1)
            {
                SimpleLogger.Instance.Info("There are no files to process.");
                return Statuses.Completed;
            }

            Statuses finalResults = Statuses.Unprocessed;

            IEnumerable<IMJFileAutomation> mcFileEnumerable = MCCore.GetMCFileList(playlist.GetFiles());

            foreach (var mcFile in mcFileEnumerable)
            {
                // Only completed removals count toward the cap; skipped and failed files do not,
                // so up to 20 removals can happen even with many skips. Hitting the cap returns
                // Unprocessed even if some files failed.
                if (FilesProcessed >= MaxFilesToRemove && !OverrideLimits)
                {
                    SimpleLogger.Instance.Warn("Max Files to Remove reached: " + FilesProcessed + ".  Aborting remainder of queue.");
                    return Statuses.Unprocessed;
                }

                Statuses fileResults = RemoveFile(mcFile);

                if (fileResults == Statuses.Completed)
                {
                    FilesProcessed++;
                }
                else if (fileResults == Statuses.Unprocessed)
                {
                    FilesSkipped++;
                }
                else
                {
                    FilesFailed++;
                    // One failure marks the whole run Failed, but the loop keeps going through the
                    // remaining files.
                    finalResults = Statuses.Failed;
                }

                //Pause after disk removal
                if (RemoveFilesThatExist || DeleteFilesFromDisk)
                {
                    // The pause applies to every file once removal of existing files is enabled,
                    // skipped or not.
                    Thread.Sleep(300);
                }

            }

            // Unprocessed at this point means nothing failed; it becomes Completed only if at
            // least one file was removed, so a run that skipped everything stays Unprocessed.
            if ((finalResults == Statuses.Unprocessed) && (FilesProcessed > 0))
                return Statuses.Completed;
            else
                return finalResults;
        }

        /// <summary>
        /// Evaluates the file against the criteria and removes from the system if match
        /// </summary>
        /// <param name="mcFile">File to evaluate and remove</param>
        private Statuses RemoveFile(IMJFileAutomation mcFile)
        {
            SimpleLogger.Instance.Info("Removing file: " + mcFile.GetAvailableFilename());
            FileInfo fileOnDisk;

            try
            {
                // FileInfo rejects malformed or inaccessible paths; those are reported as a
                // per-file failure, and any other exception propagates and ends the run.
                fileOnDisk = new FileInfo(mcFile.GetAvailableFilename());
            }
            catch (Exception e)
            {
                if (e is UnauthorizedAccessException || e is SecurityException || e is PathTooLongException ||
                    e is ArgumentNullException || e is ArgumentException || e is NotSupportedException)
                {
                    SimpleLogger.Instance.Error("  File removal failed due to filesystem error: " + e.Message);
                    return Statuses.Failed;
                }
                throw;
            }

            // Refresh forces a fresh disk check so Exists is not a cached value.
            fileOnDisk.Refresh();
            if (fileOnDisk.Exists)
            {
                SimpleLogger.Instance.Info("  File exists on disk.  Remove Existing flag is: " + RemoveFilesThatExist);
                //If RemoveFilesThatExist is false, then don't delete this file and continue gracefully
                if (RemoveFilesThatExist)
                {
                    // The library entry is removed before the disk file, so a failed library
                    // removal leaves the disk untouched.
                    if (mcFile.SilentDeleteFile())
                    {
                        SimpleLogger.Instance.Info("  File removed.");
                    } 
                    else
                    {
                        SimpleLogger.Instance.Error("  MC failed to remove the file.");
                        return Statuses.Failed;
                    }
                    
                    // A disk deletion failure is reported as Failed even though the library entry
                    // is already gone.
                    if (DeleteFilesFromDisk)
                    {
                        //File is now out of Library, so delete from the disk
                        return DeleteFiles(fileOnDisk);
                    }
                    return Statuses.Completed;

                }
                SimpleLogger.Instance.Info("  File skipped.");
                return Statuses.Unprocessed;
            }

            //continue to delete file from the library if the file is missing
            if (mcFile.SilentDeleteFile())
            {
                SimpleLogger.Instance.Info("  File removed.");
                return Statuses.Completed;
            } 
            else
            {
                SimpleLogger.Instance.Error("  MC failed to remove the file.");
                return Statuses.Failed;
            }
        }

        /// <summary>
        /// Removes the file and its accompanying sidecars from the system.
        /// </summary>
        /// <param name="file">Original file that was already removed
        /// from the MC library and needs to be deleted from the disk</param>
        private Statuses DeleteFiles(FileInfo file)
        {
            if (file == null) throw new ArgumentNullException("file");
            SimpleLogger.Instance.Info("  Deleting file from disk (flag is: " + DeleteFilesFromDisk + ")");
            List <FileInfo> deleteFiles = new List<FileInfo>();

            if (DeleteSidecars)
            {
                // Sidecar names are built from the base name, so "show.ts" yields show.jpg,
                // show.nfo, show_ts_JRSidecar.xml, show_mpg_JRSidecar.xml and show.ts.properties.
                string targetFileWithoutExt = Path.GetFileNameWithoutExtension(file.FullName);
                if (string.IsNullOrEmpty(targetFileWithoutExt))
                {
                    throw new ArgumentException("Invalid file provided (no filename): " + file.FullName, "file");
                }
                List<string> validSidecarNames = new List<string>
                {
                    targetFileWithoutExt + ".jpg",
                    targetFileWithoutExt + ".nfo",
                    targetFileWithoutExt + "_" + FilesystemUtilities.FileExtensionWithoutDot(file.Extension) + "_JRSidecar.xml",
                    targetFileWithoutExt + "_ts" + "_JRSidecar.xml",
                    targetFileWithoutExt + "_mpg" + "_JRSidecar.xml",
                    file.Name + ".properties"
                };

                if (!string.IsNullOrEmpty(file.DirectoryName))
                {
                    DirectoryInfo dir = new DirectoryInfo(file.DirectoryName);
                    // The wildcard only narrows the listing; the exact name list below decides
                    // what is deleted, so other files sharing the prefix stay.
                    FileInfo[] filesToDelete = dir.GetFiles(Path.GetFileNameWithoutExtension(file.FullName)+"*", SearchOption.TopDirectoryOnly);

                    deleteFiles.AddRange(filesToDelete.Where(matchFile => validSidecarNames.Contains(matchFile.Name)));

                }
                else
                {
                    throw new ArgumentException("File directory cannot be null or empty. Source filename: " + file.FullName, "file");
                }
            }
            // The main file is added last so sidecars are deleted first.
            deleteFiles.Add(file);
            foreach (FileInfo deleteFile in deleteFiles)
            {
                SimpleLogger.Instance.Info("   * Deleting: " + deleteFile.Name);
                try
                {
                    // Deleting a file that no longer exists does not throw, so a file vanishing
                    // meanwhile is not a failure.
                    deleteFile.Delete();
                    SimpleLogger.Instance.Info("   File Deleted.");
                }
                catch (Exception e)
                {
                    // A permission failure stops at this file, so files later in the list stay on
                    // disk; other exceptions propagate out of the run.
                    if (e is SecurityException || e is UnauthorizedAccessException)
                    {
                        SimpleLogger.Instance.Error("   File Deletion failed: " + e.Message);
                        return Statuses.Failed;
                    }
                    throw;

                }

            }
            return Statuses.Completed;

        }

        #endregion
    }
}
