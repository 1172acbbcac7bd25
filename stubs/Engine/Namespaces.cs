// Namespaces that the game's scripts only name in `using` lines (vendor SDKs that did not ship); each holds
// a marker type so that the namespace exists in the stand-in assembly.
namespace NetFramework { internal static class Marker { } }
namespace Wb.Res { internal static class Marker { } }
namespace SDK { internal static class Marker { } }
namespace Ninja.Analytics { internal static class Marker { } }
namespace UnityEngine.Video { internal static class Marker { } }
namespace UnityEngine.Android { internal static class Marker { } }
