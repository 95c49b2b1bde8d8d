// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity engine): Java objects
// exist only in an Android player; this is a Windows player, so making one fails as the engine
// does off Android.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new UnityException("AndroidJavaObject is not supported on this platform (" + className + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new UnityException("AndroidJavaObject is not supported on this platform");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new UnityException("AndroidJavaObject is not supported on this platform");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
