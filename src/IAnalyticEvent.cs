/// <summary>
/// An analytics event: SendEvent reports it to each of its services under EventName.
/// </summary>
public interface IAnalyticEvent
{
    string EventName { get; }

    void SendEvent();
}
