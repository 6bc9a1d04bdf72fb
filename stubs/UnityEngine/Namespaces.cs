// Stands in for the Unity engine: namespaces that the scripts import and take nothing from. A namespace
// exists for another assembly only if it holds a type, so each holds one internal marker.
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.Profiling { internal static class NamespaceMarker { } }
namespace UnityEngine.Scripting { internal static class NamespaceMarker { } }
namespace UnityEngine.Serialization { internal static class NamespaceMarker { } }
namespace UnityEngine.Rendering { internal static class NamespaceMarker { } }
namespace UnityEngine.Assertions { internal static class NamespaceMarker { } }
