// Stand-in for namespaces of the StreamPoint host and the maker's library service that src imports but takes no type from (Calbelia.StreamPoint.Radio, Calbelia.StreamPoint.MediaPlayer.Core, Calbelia.StreamPoint.BMPServer, Calbelia.StreamPoint.Network.Client, Calbelia.StreamPoint.TemplateEngine, Calbelia.StreamPoint.Tracing, Calbelia.StreamPoint.Media.ValueTypes, Calbelia.StreamPoint.Media.SortAndFilter, Calbelia.StreamPoint.Media.Datastore, Calbelia.LibraryService.Client).
namespace Calbelia.StreamPoint.Radio
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.MediaPlayer.Core
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.BMPServer
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.Network.Client
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.TemplateEngine
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.Tracing
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.Media.ValueTypes
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.Media.SortAndFilter
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.StreamPoint.Media.Datastore
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}

namespace Calbelia.LibraryService.Client
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor { }
}
