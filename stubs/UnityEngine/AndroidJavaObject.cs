// Stand-in for Unity's AndroidJavaObject: answers only java.util.Locale's getLanguage(), from the current culture.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string mClassName;

        public AndroidJavaObject(string className)
        {
            mClassName = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (mClassName == "java.util.Locale" && methodName == "getLanguage" && typeof(T) == typeof(string))
            {
                // The language comes from the .NET current culture, not from the Android device
                // locale.
                return (T)(object)System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            }
            throw new System.NotSupportedException("No Java here: " + mClassName + "." + methodName);
        }
    }
}
