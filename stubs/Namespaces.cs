// Stand-in for namespaces the game imports but takes no member from.
namespace SimpleJSON { }
namespace SmartLocalization { }
namespace Stores.Facebook { }
namespace Entities { }
namespace Data { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SocialPlatforms { }
