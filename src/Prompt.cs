/*
 * Holds the data of one prompt: text, timeout, type, answer, two auto-reset events for answered
 * and displayed, root menus and parent menu. Each instance takes the next value of a static
 * counter as its Index. The static PutAProxyToPromptManager flag is read by PromptBox.Show to
 * choose which manager to call. PromptItem wraps a prompt so that it can be handled as a
 * MediaItem.
 */
using System;
using System.Threading;

using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	public sealed class Prompt : IPrompt
	{
		#region private members
		private PromptType m_type;
		private PromptSubType m_subType;
		private int m_index;
		private string m_title;
		private string m_msg;
		private int m_timeout;
		private PromptAnswer m_answer;
		private AutoResetEvent m_promptAnsweredEvent;
		private AutoResetEvent m_promptDisplayedEvent;
		private IRootMenuCollection m_rootMenus;
		private IMenuBase m_parentMenu;
		private bool m_inlineMessage;
		private bool m_isBlocking;
		private bool m_isInterruptible;
		private int m_currentRootMenuIndex;
		private bool m_dontGoBackToNavigationMenu;

		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
		/// <summary>
		/// Shared by all instances and starting at -1, so the first prompt gets index 0.
		/// </summary>
		private static int m_lastIndex = -1;
		private static bool m_putAProxyToPromptManager = false;
		#endregion

		#region constructor
		public Prompt(PromptType type, PromptSubType subType, string title, string message, int timeout, bool isInterruptible, bool inlineMessage)
		{
			m_type = type;
			m_subType = subType;
			m_title = title;
			m_msg = message;
			m_timeout = timeout;
			m_isInterruptible = isInterruptible;
			m_inlineMessage = inlineMessage;
			m_answer = PromptAnswer.NotAnswered;

			// Wraps instead of overflowing. After a prompt takes int.MaxValue, the counter goes
			// back to -1 and the next prompt gets 0.
			if (m_lastIndex == int.MaxValue)
			{
				m_lastIndex = -1;
			}
			m_lastIndex++;
			m_index = m_lastIndex;

			m_promptAnsweredEvent = new AutoResetEvent(false);
			m_promptDisplayedEvent = new AutoResetEvent(false);
			m_rootMenus = new RootMenuCollection();
			m_currentRootMenuIndex = 0;
			m_dontGoBackToNavigationMenu = false;
			// Blocking is decided only by Type, once, at construction.
			m_isBlocking = m_type == PromptType.Blocking;
		}
		#endregion

		#region public methods and properties
		public override bool Equals(object obj)
		{
			return Equals(obj as IPrompt);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Equality covers title, message, timeout, index, blocking, interruptible and the
		/// navigation flag, but not Type, SubType or Answer. Because indexes differ between
		/// instances, two prompts created separately differ unless the counter has wrapped or been
		/// reset.
		/// </summary>
		public bool Equals(IPrompt prompt)
		{
			if (object.ReferenceEquals(prompt, null))
			{
				return false;
			}

			return prompt.Title.Equals(Title)
				&& prompt.Message.Equals(Message)
				&& prompt.Timeout.Equals(Timeout)
				&& prompt.Index.Equals(Index)
				&& prompt.IsBlocking.Equals(IsBlocking)
				&& prompt.IsInterruptible.Equals(IsInterruptible)
				&& prompt.DontGoBackToNavigationMenu.Equals(DontGoBackToNavigationMenu);
		}

		public PromptType Type { get { return m_type; } }

		public PromptSubType SubType { get { return m_subType; } }

		public string Title { get { return m_title; } }

		public int Timeout { get { return m_timeout; } }

		public int Index { get { return m_index; } }

		public AutoResetEvent PromptAnsweredEvent { get { return m_promptAnsweredEvent; } }

		public AutoResetEvent PromptDisplayedEvent { get { return m_promptDisplayedEvent; } }

		public bool IsBlocking { get { return m_isBlocking; } }

		public bool IsInterruptible { get { return m_isInterruptible; } }

		public IRootMenuCollection RootMenus { get { return m_rootMenus; } }

		public bool InlineMessage { get { return m_inlineMessage; } }

		public string Message { get { return m_msg; } set { m_msg = value; } }

		public PromptAnswer Answer { get { return m_answer; } set { m_answer = value; } }

		public bool DontGoBackToNavigationMenu { get { return m_dontGoBackToNavigationMenu; } set { m_dontGoBackToNavigationMenu = value; } }

		public IMenuBase ParentMenu { get { return m_parentMenu; } set { m_parentMenu = value; } }

		public int CurrentRootMenuIndex { get { return m_currentRootMenuIndex; } set { m_currentRootMenuIndex = value; } }

		/// <summary>
		/// After this call the next prompt created gets index 0 again.
		/// </summary>
		public static void Reset()
		{
			m_lastIndex = -1;
		}

		/// <summary>
		/// Defaults to false. When true, PromptBox.Show routes its calls through the prompt
		/// manager's MUT object.
		/// </summary>
		public static bool PutAProxyToPromptManager
		{
			get { return m_putAProxyToPromptManager; }
			set { m_putAProxyToPromptManager = value; }
		}
		#endregion
	}

	public class PromptItem : MediaItem
	{
		public IPrompt m_prompt;

		public PromptItem(IPrompt prompt)
		{
			m_prompt = prompt;
		}

		public IPrompt Prompt
		{
			get
			{
				return m_prompt;
			}
		}
	}
}
