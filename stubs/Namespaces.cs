// Stand-in for the plug-in whose namespace the code only imports (DevionGames UI Widgets): the namespace holds one
// internal marker type, because an empty namespace does not reach the game assembly.
namespace DevionGames.UIWidgets { internal static class NamespaceMarker { } }
