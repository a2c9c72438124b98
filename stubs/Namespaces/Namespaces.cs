// Stand-in for outside namespaces the game only imports (DOTween, PoolManager, EasyTouch, In-game Debug Console, UniTask, MsgPack, Unity Jobs): no type of theirs is used.
// A namespace reaches another assembly only through a type in it, hence one internal marker class in each.
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace PathologicalGames { internal static class NamespaceMarker { } }
namespace HedgehogTeam.EasyTouch { internal static class NamespaceMarker { } }
namespace IngameDebugConsole { internal static class NamespaceMarker { } }
namespace Cysharp.Threading.Tasks { internal static class NamespaceMarker { } }
namespace MsgPack { internal static class NamespaceMarker { } }
namespace MsgPack.Serialization { internal static class NamespaceMarker { } }
namespace Unity.Jobs { internal static class NamespaceMarker { } }
