// Stand-in for the devtodev analytics SDK: reports each call as a log line.
using System.Collections.Generic;

namespace DevToDev
{
    public enum SocialNetwork
    {
        Facebook,
        Vk,
        GoogleMail
    }

    // Sent through Tutorial(int) in place of a step, so negative: a state never reads as a step.
    public enum TutorialState
    {
        Start = -1,
        Finish = -2
    }

    public class CustomEventParams
    {
        internal readonly List<KeyValuePair<string, object>> m_params = new List<KeyValuePair<string, object>>();

        public void AddParam(string key, string value)
        {
            m_params.Add(new KeyValuePair<string, object>(key, value));
        }

        public void AddParam(string key, int value)
        {
            m_params.Add(new KeyValuePair<string, object>(key, value));
        }
    }

    public static class Analytics
    {
        public static void CustomEvent(string eventName, CustomEventParams eventParams)
        {
            Report.Line("devtodev", "CustomEvent", eventName + " " + Report.Params(eventParams.m_params));
        }

        public static void SocialNetworkConnect(SocialNetwork socialNetwork)
        {
            Report.Line("devtodev", "SocialNetworkConnect", socialNetwork.ToString());
        }

        public static void SocialNetworkPost(SocialNetwork socialNetwork, string reason)
        {
            Report.Line("devtodev", "SocialNetworkPost", socialNetwork + " reason=" + reason);
        }

        public static void Tutorial(int step)
        {
            Report.Line("devtodev", "Tutorial", "step=" + step);
        }
    }
}
