// Stand-in for Unity's AndroidJavaClass: answers only java.util.Locale.getDefault().
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (mClassName == "java.util.Locale" && methodName == "getDefault" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(mClassName);
            }
            // Every other call throws here, whereas Unity would call the Java method.
            throw new System.NotSupportedException("No Java here: " + mClassName + "." + methodName);
        }
    }
}
