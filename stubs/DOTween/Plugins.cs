// Stand-in for DOTween's plugin namespaces, which the game's scripts import but never use (own code).
// A namespace reaches the game's build only through a type, so each holds one internal marker class.
namespace DG.Tweening.Plugins { static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Core { static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Options { static class NamespaceMarker { } }
