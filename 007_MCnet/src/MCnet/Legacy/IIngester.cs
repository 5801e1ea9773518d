/*
 * Declares an ingester's contract: settings that shape how files are taken in, a source list and
 * read-only status, a run that returns the final status, an asynchronous run that can be
 * cancelled, and events for validation, progress and completion.
 */
using System;
using System.Collections.Generic;
using MCnet;

namespace MCnet.Legacy {
    public interface IIngester {
        bool BackupFirst { get; set; }
        IngestFile.IngestModes Mode { get; set; }
        IngestFile.IngestTypes IngestType { get; set; }
        bool StackClone { get; set; }
        bool CloneOnlyStats { get; set; }
        IngesterExceptionFields UserExceptionFields { get; }
        bool AddAsStackTop { get; set; }
        bool DeleteSource { get; set; }
        bool OverrideTypeMatching { get; set; }
        Ingester.SourceTypes SourceType { get; set; }
        string SourceString { get; set; }
        string NewString { get; set; }
        string NewExtension { get; set; }
        Ingester.Statuses Status { get; }
        List<Ingester.SourceItem> Sources { get; }
        bool LoadIngester(bool hideErrors = false);
        Ingester.Statuses Ingest();
        /// <summary>
        /// Returns nothing, so callers who need the outcome must rely on the events declared below,
        /// such as RunWorkerCompleted.
        /// </summary>
        void IngestAsync();
        Ingester ShallowCopy();
        void CancelIngestAsync();
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        event System.EventHandler<Ingester.IngesterValidatedEventArgs> IngesterValidated;
        event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;
        event System.ComponentModel.RunWorkerCompletedEventHandler RunWorkerCompleted;
    }
}
