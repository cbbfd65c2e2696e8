/*
 * A prompt box: a prompt shown on the remote until the user answers it, it times out or the
 * remote closes. PromptBox is the implementation.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// A prompt or notification to show on the remote.
	/// </summary>
	public interface IPromptBox
	{
		/// <summary>
		/// Shows the prompt. A blocking prompt returns the user's answer; a non-blocking one
		/// returns at once.
		/// </summary>
		PromptAnswer Show();
	}
}
