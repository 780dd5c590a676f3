// Stand-in for Unity's UnityEngine.EventSystems and UnityEngine.SocialPlatforms: namespaces the game imports but takes nothing from.
namespace UnityEngine.EventSystems { static class Imported { } }
namespace UnityEngine.SocialPlatforms { static class Imported { } }
