// Stand-in for UnityEngine's Java bridge (AndroidJavaClass, AndroidJavaObject). Off Android there is no Java side: statics read as null/default, calls do nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) { return default(T); }
    }
}
