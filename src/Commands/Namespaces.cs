/*
 * Namespaces that some files name in their using directives and that hold no type of their own
 * in this plug-in.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Transactions
{
}

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Preferences.Media
{
}

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Queries
{
}

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MediaComparers
{
}

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.SearchResources
{
}

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.Attributes
{
}

namespace Calbelia.StreamPoint.MediaRemote.Resources
{
}
