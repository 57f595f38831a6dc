// Stand-in for CommunityToolkit.Maui (not served here): namespaces the app imports without using a type from them.
// A namespace exists only through a type, so each holds one empty internal marker.
namespace CommunityToolkit.Maui.Alerts { static class NamespaceMarker; }
namespace CommunityToolkit.Maui.Core.Views { static class NamespaceMarker; }
namespace CommunityToolkit.Maui.Core.Extensions { static class NamespaceMarker; }
