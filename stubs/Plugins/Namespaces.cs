// Stand-in for the namespaces of two plug-ins the game only names in `using` lines: Game Data Editor
// (GameDataEditor) and ULib. No type of theirs is used; each holds one empty marker so the namespace exists.
namespace GameDataEditor { internal static class Marker { } }
namespace ULib { internal static class Marker { } }
