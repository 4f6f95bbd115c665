// Plain stand-in for the sync runtime (Microsoft.Synchronization and Microsoft.Synchronization.Data),
// which no registry serves: the scope, table and column descriptions, and an orchestrator that only
// hands the changes of one provider to the other and counts them. Finding, applying and remembering
// changes is the providers' own work.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace Microsoft.Synchronization.Data
{
  public class DbSyncScopeDescription
  {
    readonly Collection<DbSyncTableDescription> tables = new Collection<DbSyncTableDescription>();

    public DbSyncScopeDescription(string scopeName)
    {
      ScopeName = scopeName;
    }

    public string ScopeName { get; set; }
    public Collection<DbSyncTableDescription> Tables { get { return tables; } }
  }

  public class DbSyncTableDescription
  {
    readonly Collection<DbSyncColumnDescription> columns = new Collection<DbSyncColumnDescription>();

    public DbSyncTableDescription(string localName)
    {
      LocalName = localName;
    }

    public string LocalName { get; set; }
    public Collection<DbSyncColumnDescription> Columns { get { return columns; } }
  }

  public class DbSyncColumnDescription
  {
    public string UnquotedName { get; set; }
    public string Type { get; set; }
    public string Size { get; set; }
    public int Precision { get; set; }
    public int Scale { get; set; }
    public bool IsNullable { get; set; }
    public bool IsPrimaryKey { get; set; }
  }
}

namespace Microsoft.Synchronization
{
  public enum SyncDirectionOrder
  {
    Upload,
    Download,
    UploadAndDownload,
    DownloadAndUpload
  }

  /// <summary>What a replica has received: the last timestamp of each source replica.</summary>
  public class SyncKnowledge
  {
    public SyncKnowledge(string replicaId, IDictionary<string, long> received)
    {
      ReplicaId = replicaId;
      Received = received;
    }

    public string ReplicaId { get; private set; }
    public IDictionary<string, long> Received { get; private set; }
  }

  /// <summary>The changes a source hands a destination: a table each, and the source's timestamp after them.</summary>
  public class ChangeBatch
  {
    public ChangeBatch(string sourceReplicaId, long timestamp, DataSet changes)
    {
      SourceReplicaId = sourceReplicaId;
      Timestamp = timestamp;
      Changes = changes;
    }

    public string SourceReplicaId { get; private set; }
    public long Timestamp { get; private set; }
    public DataSet Changes { get; private set; }

    public int ChangeCount
    {
      get
      {
        int count = 0;
        foreach (DataTable table in Changes.Tables)
          count += table.Rows.Count;
        return count;
      }
    }
  }

  public abstract class SyncProvider
  {
    public abstract SyncKnowledge GetKnowledge();
    public abstract ChangeBatch GetChanges(SyncKnowledge destinationKnowledge);
    public abstract void ApplyChanges(ChangeBatch changes);
  }

  /// <summary>
  /// Only the two totals are kept here, each the row count of one transferred batch. The Sync
  /// Framework's statistics also report applied and failed changes for each direction, and the
  /// start and end times.
  /// </summary>
  public class SyncOperationStatistics
  {
    public int UploadChangesTotal { get; set; }
    public int DownloadChangesTotal { get; set; }
  }

  public class SyncOrchestrator
  {
    public SyncProvider LocalProvider { get; set; }
    public SyncProvider RemoteProvider { get; set; }
    public SyncDirectionOrder Direction { get; set; }

    public SyncOperationStatistics Synchronize()
    {
      SyncOperationStatistics statistics = new SyncOperationStatistics();
      if (Direction == SyncDirectionOrder.Download || Direction == SyncDirectionOrder.DownloadAndUpload)
        statistics.DownloadChangesTotal = Transfer(RemoteProvider, LocalProvider);
      if (Direction != SyncDirectionOrder.Download)
        statistics.UploadChangesTotal = Transfer(LocalProvider, RemoteProvider);
      if (Direction == SyncDirectionOrder.UploadAndDownload)
        statistics.DownloadChangesTotal = Transfer(RemoteProvider, LocalProvider);
      return statistics;
    }

    static int Transfer(SyncProvider source, SyncProvider destination)
    {
      ChangeBatch changes = source.GetChanges(destination.GetKnowledge());
      destination.ApplyChanges(changes);
      return changes.ChangeCount;
    }
  }
}
