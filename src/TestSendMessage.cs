/*
 * Times calling a method directly against invoking it by name through SendMessage, and reaching a
 * component through the Singleton instance against finding it by the "Sounds" tag. Each test times
 * Counter iterations with a Stopwatch and writes the elapsed ticks into public fields so they can
 * be read in the inspector. Start runs FullTest only.
 */
using UnityEngine;
using System.Diagnostics;

public class TestSendMessage : MonoBehaviour
{
    [Header("Find Object")]
    public float timeFindObjTag;
    public float timeFindInstance;

    [Header("Send Message")]
    public float timeInstance;
    public float timeSendMessage;
    public float timeSendMessageGO;

    [Header("Full Test")]
    public float timeInstanceSetParam;
    public float timeSendMessageSetParam;

    /// <summary>
    /// Iterations per timed loop; a large count makes small per-call differences visible in the
    /// totals.
    /// </summary>
    public int Counter = 100000;

    // Start is called before the first frame update
    void Start()
    {
        FullTest();
    }

    void StartTestFindObjectWithTag()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();
        for (int i = 0; i < Counter; ++i)
        {
            TestSendMessageInstance testSound = Singleton<TestSendMessageInstance>.Instance;
        }
        stopWatch.Stop();
        // ElapsedTicks are raw Stopwatch ticks, not TimeSpan ticks, so divide by
        // Stopwatch.Frequency for seconds; the Reset before each new measurement keeps every field
        // independent.
        timeFindInstance = stopWatch.ElapsedTicks;
        stopWatch.Reset();

        stopWatch.Start();
        for (int i = 0; i < Counter; ++i)
        {
            // Needs the "Sounds" tag defined and an active GameObject with that tag carrying
            // TestSendMessageInstance; if none is found, the find returns null and the
            // GetComponent call throws.
            TestSendMessageInstance testSound = GameObject.FindGameObjectWithTag("Sounds").GetComponent<TestSendMessageInstance>();
        }
        stopWatch.Stop();
        timeFindObjTag = stopWatch.ElapsedTicks;
    }

    void FullTest()
    {
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();
        for (int i = 0; i < Counter; ++i)
        {
            TestSendMessageInstance testSound = Singleton<TestSendMessageInstance>.Instance;
            testSound.TakeSendMessage("qwerty");
        }
        stopWatch.Stop();
        timeInstanceSetParam = stopWatch.ElapsedTicks;
        stopWatch.Reset();

        stopWatch.Start();
        for (int i = 0; i < Counter; ++i)
        {
            TestSendMessageInstance testSound = GameObject.FindGameObjectWithTag("Sounds").GetComponent<TestSendMessageInstance>();
            // Component.SendMessage forwards to its GameObject, which calls TakeSendMessage by
            // name on every MonoBehaviour attached to it.
            testSound.SendMessage("TakeSendMessage", "qwerty");
        }
        stopWatch.Stop();
        timeSendMessageSetParam = stopWatch.ElapsedTicks;
    }

    void StartTestSendMessage()
    {
        TestSendMessageInstance testSound = Singleton<TestSendMessageInstance>.Instance;

        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();
        for (int i = 0; i < Counter; ++i)
        {
            testSound.TakeSendMessage("qwerty");
        }
        stopWatch.Stop();
        timeInstance = stopWatch.ElapsedTicks;
        stopWatch.Reset();

        stopWatch.Start();
        for (int i = 0; i < Counter; ++i)
        {
            testSound.SendMessage("TakeSendMessage", "qwerty");
        }
        stopWatch.Stop();
        timeSendMessage = stopWatch.ElapsedTicks;
        stopWatch.Reset();

        stopWatch.Start();
        // Fetching the GameObject once, before the loop, keeps this measurement to the cost of
        // GameObject.SendMessage alone.
        var go = testSound.gameObject;
        for (int i = 0; i < Counter; ++i)
        {
            go.SendMessage("TakeSendMessage", "qwerty");
        }
        stopWatch.Stop();
        timeSendMessageGO = stopWatch.ElapsedTicks;
    }
}
