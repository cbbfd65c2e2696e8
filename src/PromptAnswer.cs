namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Answer to a prompt. The user's answers are the names of the direct commands bound to the
	/// prompt's items (parsed ignoring case); the others are set by the PC.
	/// </summary>
	public enum PromptAnswer
	{
		/// <summary>No answer yet.</summary>
		NotAnswered,
		Ok,
		Yes,
		No,
		Cancel,
		Retry,
		Skip,
		/// <summary>Leaves the prompt to the previous menu.</summary>
		Back,
		Exit,
		/// <summary>Leaves the prompt to the Home menu.</summary>
		Home,
		/// <summary>Leaves the prompt to the DJ list.</summary>
		List,
		/// <summary>Shows the previous root menu of a navigation prompt.</summary>
		Left,
		/// <summary>Shows the next root menu of a navigation prompt.</summary>
		Right,
		/// <summary>The prompt's timeout expired.</summary>
		AutoTimedOut,
		/// <summary>The PC closed the prompt.</summary>
		AutoAnsweredAsDeviceForcedExit,
		/// <summary>The plug-in shut down.</summary>
		CancelledDueToMediaRemoteClosing
	}
}
