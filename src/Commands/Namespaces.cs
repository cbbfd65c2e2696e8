/*
 * Namespaces that some command files name in their using directives and that hold no type of
 * their own in this plug-in.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Transactions
{
}

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Preferences.Media
{
}
