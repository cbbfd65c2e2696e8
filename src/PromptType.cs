namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Kind of a prompt.
	/// </summary>
	public enum PromptType
	{
		/// <summary>The asker waits for the answer.</summary>
		Blocking,
		/// <summary>A notification: the asker goes on, the answer arrives later.</summary>
		NonBlocking,
		/// <summary>The remote is under PC control; an answer leaves that mode.</summary>
		PCConfirm
	}

	/// <summary>
	/// Urgency of a prompt.
	/// </summary>
	public enum PromptSubType
	{
		Normal
	}
}
