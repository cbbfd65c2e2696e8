/*
 * Carries the prompt box that was answered and its prompt type. Both are set once in the public
 * constructor and are read-only afterwards.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	#region PromptBoxAnsweredEventArgs
	[Serializable]
	internal class PromptBoxAnsweredEventArgs : EventArgs
	{
		// Declarations
		private readonly IPromptBox m_promptBox;
		private readonly PromptType m_type;

		#region Constructors
		/// <summary>
		/// The private constructor leaves both fields at their defaults.
		/// </summary>
		private PromptBoxAnsweredEventArgs() { ; }

		public PromptBoxAnsweredEventArgs( IPromptBox promptBox, PromptType type )
		{
			m_promptBox = promptBox;
			m_type = type;
		}
		#endregion

		#region Properties

		public IPromptBox PromptBox
		{
			get { return m_promptBox; }
		}

		public PromptType PromptType
		{
			get { return m_type; }
		}
		#endregion
	}
	#endregion
}
