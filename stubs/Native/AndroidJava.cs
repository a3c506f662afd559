// Stands in for Unity's Android Java bridge: UnityPlayer.currentActivity hands each Call on to the SDK stand-in (NativeSdk).
namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (FieldType)(object)new AndroidJavaObject();
            throw new System.MissingFieldException(className, fieldName);
        }
    }

    /// The game's activity; its methods are the SDK entry points NativeSdk answers.
    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args) { NativeSdk.Call(methodName, args); }
    }
}
