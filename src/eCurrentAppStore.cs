/// <summary>
/// Picks one of three app stores, each member named after its store.
/// </summary>
public enum eCurrentAppStore
{
    GooglePlay,
    AmazonApps,
    SamsungApps
}
