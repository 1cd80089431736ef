// Stand-in for Unity's small enums and attributes: TouchPhase, KeyCode, RuntimePlatform, NetworkReachability, HideInInspector, RequireComponent.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { UpArrow = 273, DownArrow = 274, LeftArrow = 276 }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public sealed class HideInInspector : Attribute { }

    // AddComponent adds the required component first when the object lacks it.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
