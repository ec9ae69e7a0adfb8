// Stand-in for third-party namespaces that the game's scripts import but never use (own code):
// DunGen, DataModel, Master Audio, ootii, JsonFx. A namespace reaches the game's build only through a
// type, so each holds one internal marker class and nothing else.
namespace DunGen { static class NamespaceMarker { } }
namespace DataModel { static class NamespaceMarker { } }
namespace DarkTonic.MasterAudio { static class NamespaceMarker { } }
namespace com.ootii.Messages { static class NamespaceMarker { } }
namespace com.ootii.Geometry { static class NamespaceMarker { } }
namespace com.ootii.Cameras { static class NamespaceMarker { } }
namespace com.ootii.Actors.LifeCores { static class NamespaceMarker { } }
namespace Pathfinding.Serialization.JsonFx { static class NamespaceMarker { } }
