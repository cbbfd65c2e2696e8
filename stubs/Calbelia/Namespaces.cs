// Stand-in for namespaces of the maker's libraries that src imports but takes no type from (Calbelia.Collections.Generic, Calbelia.Globalization, Calbelia.Logix, Calbelia.IO.Aftershock).
namespace Calbelia.Collections.Generic
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.Globalization
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.Logix
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.IO.Aftershock
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}
