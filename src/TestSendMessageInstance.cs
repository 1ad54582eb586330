using UnityEngine;

public class TestSendMessageInstance : Singleton<TestSendMessageInstance>
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Target for both direct calls and SendMessage by name. The empty body means the timings
    /// measure dispatch cost only.
    /// </summary>
    public void TakeSendMessage(string strname)
    {
    }
}
