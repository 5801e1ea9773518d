/*
 * Declares an ingester's options without its sources, status or run methods; every member here
 * also appears on IIngester, and ShallowCopy returns a concrete Ingester.
 */
using System.ComponentModel;

namespace MCnet.Legacy {
    public interface IIngesterSettings {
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
        string NewExtension { get; set; }
        Ingester ShallowCopy();
        event PropertyChangedEventHandler PropertyChanged;
    }
}
