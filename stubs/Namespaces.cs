// Stand-in for plug-ins whose namespaces the code only imports (DevionGames UI Widgets, Libraries.Tweening): each namespace
// holds one internal marker type, because an empty namespace does not reach the game assembly.
namespace DevionGames.UIWidgets { internal static class NamespaceMarker { } }
namespace Libraries.Tweening { internal static class NamespaceMarker { } }
