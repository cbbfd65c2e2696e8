// Stand-in for the host's device engine libraries (Calbelia.StreamPoint.DeviceEngine and .Client): src imports these namespaces but uses none of their types.
namespace Calbelia.StreamPoint.DeviceEngine
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor
	{
	}
}

namespace Calbelia.StreamPoint.DeviceEngine.Client
{
	/// <summary>Keeps the namespace in the stub assembly; it has no use of its own.</summary>
	internal static class NamespaceAnchor
	{
	}
}
