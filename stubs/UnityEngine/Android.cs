// Stand-in for the engine's Android bridge and for the game's Android activity, that is the
// phone's native ad, billing and sign-in SDK, which is not rebuilt here. Each call is printed;
// a reward video reports the ad completed, and a payment always answers unpaid.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("phone: " + methodName + "(" + string.Join(", ", args.Select(a => a is string[] list ? string.Join("|", list) : a)) + ")");
            if (methodName == "showRewardVideo")
            {
                GameObject.Find("SDKManager")?.SendMessage("onAdComplete");
            }
            else if (methodName == "pay")
            {
                GameObject.Find("SDKManager")?.SendMessage("payFailed", "{\"param\":" + args[3] + ",\"msg\":\"not paid\"}");
            }
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) => (T)(object)currentActivity;
    }
}
