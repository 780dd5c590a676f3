// Stand-in for namespaces the game imports but takes no member from; each holds a hidden class so that it exists outside this assembly.
namespace SimpleJSON { static class Imported { } }
namespace SmartLocalization { static class Imported { } }
namespace Stores.Facebook { static class Imported { } }
namespace Entities { static class Imported { } }
namespace Data { static class Imported { } }
