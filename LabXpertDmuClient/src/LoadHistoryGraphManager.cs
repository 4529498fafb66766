
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
  /// <summary>
  /// Single shared cache of analysis graphs keyed by SampleTestIdentifier.
  /// </summary>
  public class LoadHistoryGraphManager
  {
    /// <summary>
    /// Gets the current instance of the history graph manager.
    /// </summary>
    /// <value>The instance of the history graph manager.</value>
    public static LoadHistoryGraphManager Instance
    {
      get
      {
        if (LoadHistoryGraphManager.instance == null)
        {
          LoadHistoryGraphManager.instance = new LoadHistoryGraphManager();
        }

        return LoadHistoryGraphManager.instance;
      }
    }

    /// <summary>
    /// Gets the LRU cache buffer pool.
    /// </summary>
    /// <value>The buffer pool to manage the LRU cache.</value>
    protected LruCache BufferPool
    {
      get;
      set;
    }

    private static LoadHistoryGraphManager instance;
    private LoadHistoryGraphManager()
    {
      // Presizes for 50 entries and keeps at most 50 graphs strongly held.
      BufferPool = new LruCache(50, 50);
    }

    public AnalyzeGraphDto GetSampleGraph(SampleTestIdentifier id)
    {
      // Lookup relies on value equality of the identifier. On a miss, the graph is fetched from
      // the sample service.
      return (AnalyzeGraphDto)this.BufferPool.GetObject(id, new BuildObjectHandler(this.QueryGraph));
    }

    public void RemoveGraph(SampleTestIdentifier id)
    {
      // Also drops the weak reference, so the next request always fetches again.
      this.BufferPool.RemoveObject(id);
    }

    private AnalyzeGraphDto QueryGraph(object id)
    {
      SampleTestIdentifier identifierParam = id as SampleTestIdentifier;
      // Incomplete identifiers yield null without a service call. Null is not cached, so this
      // check repeats on each request.
      if (null == identifierParam || string.IsNullOrEmpty(identifierParam.SampleIdentifier) || string.IsNullOrEmpty(identifierParam.TestIdentifier))
      {
        return null;
      }

      return ClientServiceOP.Instance.SampleManagerService.GetSampleGraph(identifierParam.SampleIdentifier, identifierParam.TestIdentifier);

    }
  }
}
