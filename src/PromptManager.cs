/*
 * Shows prompts on the remote one after another and passes the user's answers back to the threads
 * that raised them. Before showing its prompt, a thread calls WaitUntilNoPromptDisplayed. That
 * call queues the prompt in m_pendingPrompts by Index and blocks on the previous prompt's
 * PromptDisplayedEvent until NotifyCompletionOfPrompt sets it. Answers arrive through
 * ProcessPromptAnswer, which changes the menu shown on the remote, leaves PC Control Mode, or sets
 * PromptAnsweredEvent to release the thread blocked in WaitPromptAnswered. ShutDown answers every
 * prompt with Exit and releases all waiters.
 */
using System;
using System.Collections;
using Calbelia.Diagnostics.Log;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	#region Type PromptManager
	// This class is responsible for managing all the prompts prompted latest
	internal sealed class PromptManager : MarshalByRefObject, IPromptManager, IRecord
	{
		#region Declarations
		[NonSerialized] static private Log Log = new Log();
		IStreamPoint m_streamPoint;
		AtlantaMediaRemoteDevice m_mediaRemote;

		/// <summary>
		/// Prompts keyed by their Index; the table is also the lock for every access to the queue.
		/// A prompt's entry stays until the thread of the following prompt removes it.
		/// </summary>
		Hashtable m_pendingPrompts;
		/// <summary>
		/// Set once a prompt has passed WaitUntilNoPromptDisplayed and cleared by
		/// NotifyCompletionOfPrompt; it is read and written outside the lock.
		/// </summary>
		IPrompt m_currentPrompt;

		/// <summary>
		/// Set only by ShutDown and never reset.
		/// </summary>
		bool m_isTerminated;
		PromptManagerRecordDynamicProxy m_proxy;
		#endregion

		#region Constructors
		public PromptManager( IStreamPoint streamPoint, AtlantaMediaRemoteDevice mediaRemote )
		{
			m_streamPoint = streamPoint;
			m_mediaRemote = mediaRemote;

			m_pendingPrompts = new Hashtable();
			m_isTerminated = false;
			// The IRecord members below are all forwarded to this proxy, which is built around
			// this instance.
			m_proxy = new PromptManagerRecordDynamicProxy( this );
		}
		#endregion

		#region Properties
		public IPrompt CurrentPrompt
		{
			get { return m_currentPrompt; }
		}
		#endregion

		#region IPromptManager Members
		public IPrompt CreatePrompt(
			PromptType promptType,
			PromptSubType promptSubType,
			string title,
			string message,
			int timeout,
			bool isInterruptible,
			bool inlineMessage )
		{
			return new Prompt( promptType, promptSubType, title, message, timeout, isInterruptible, inlineMessage );
		}

		/// <summary>
		/// Blocks until NotifyPromptAnswered sets the event, whether that comes from a real answer,
		/// a forced interruption or ShutDown.
		/// </summary>
		public void WaitPromptAnswered( IPrompt prompt )
		{
			Log.MethodEntry( prompt );

			Log.Info( "Wait till prompt has been answered" );
			prompt.PromptAnsweredEvent.WaitOne();
			Log.Info( "Prompt has been answered" );

			Log.MethodExit();
		}

		public void NotifyPromptAnswered( IPrompt prompt )
		{
			Log.MethodEntry( prompt );

			Log.Info( "Notify prompt has been answered" );
			prompt.PromptAnsweredEvent.Set();

			Log.MethodExit();
		}

		public void WaitUntilNoPromptDisplayed( IPrompt prompt )
		{
			Log.MethodEntry( prompt );

			int nCount;
			lock( m_pendingPrompts )
			{
				nCount = m_pendingPrompts.Count;
				// Added under the same lock as the count is read, so of two prompts arriving at
				// once the second finds the first queued.
				// Hashtable.Add throws ArgumentException if a prompt with the same Index is
				// already queued.
				m_pendingPrompts.Add( prompt.Index, prompt ); // Add prompt to the end of list
			}

			if( nCount > 0 ) // Are there pending prompts to be displayed on Atlanta ?
			{
				// Yes, then wait until previous prompt completes
				// Example: Age verification then Explicit stream

				IPrompt previousPrompt = null;
				lock( m_pendingPrompts )
				{
					Log.Info( string.Format( "Queue of prompts is not empty - Add prompt of index {0} in the queue", prompt.Index ) );
					// The predecessor is found by arithmetic on Index, so prompt 7 waits on the
					// entry keyed 6; with no such entry the prompt waits on none.
					previousPrompt = (IPrompt) m_pendingPrompts[ prompt.Index - 1 ];
				}

				// If previous prompt is interruptible, then interrupts it
				if( previousPrompt != null && previousPrompt.IsInterruptible )
				{
					// forcefully interrupts old prompt
					Log.Info( string.Format( "Forced interruption of prompt of index {0}", prompt.Index - 1 ) );
					// Answers the previous prompt with Back, which releases its owner's
					// WaitPromptAnswered; this thread still waits below for that prompt to
					// complete.
					NotifyPromptInterrupted( previousPrompt );
				}

				// Wait until previous prompt has been answered
				Log.Info( string.Format( "Wait till prompt of index {0} is over", prompt.Index - 1 ) );
				if( previousPrompt != null )
				{
					previousPrompt.PromptDisplayedEvent.WaitOne();
				}

				// Remove prompt from list since it is over
				lock( m_pendingPrompts )
				{
					Log.Info( string.Format( "Remove prompt of index {0} from the queue", prompt.Index - 1 ) );
					// This is the only place a finished prompt leaves the queue, and its
					// successor's thread removes it.
					m_pendingPrompts.Remove( prompt.Index - 1 );
				}
			}
			else
			{
				// No prompt displayed, so nobody will awake this thread later.
				Log.Info( string.Format( "Queue of prompts is empty - Add prompt of index {0} in the queue", prompt.Index ) );
				// The first prompt goes straight through; its entry stays so that the next
				// prompt can find it and wait on it.
			}

			m_currentPrompt = prompt;
			Log.MethodExit();
		}

		/// <summary>
		/// Wakes the thread waiting on this prompt in WaitUntilNoPromptDisplayed but leaves the
		/// entry queued. The prompt must still be stored under its Index, because the lookup
		/// returns null for an unknown key.
		/// </summary>
		public void NotifyCompletionOfPrompt( IPrompt prompt )
		{
			Log.MethodEntry( prompt );
			lock( m_pendingPrompts )
			{
				m_currentPrompt = null;
				Log.Info( string.Format( "Notify completion of prompt of index {0}", prompt.Index ) );
				( (IPrompt) m_pendingPrompts[ prompt.Index ] ).PromptDisplayedEvent.Set();
			}
			Log.MethodExit();
		}

		public void ProcessPromptAnswer( IPrompt prompt, string answer )
		{
			Log.MethodEntry();

			Log.Info( string.Format( "User has answered {0}", answer ) );

			// Parsing ignores case, so "left" gives PromptAnswer.Left; a name that matches no
			// member makes Enum.Parse throw ArgumentException before anything is stored.
			prompt.Answer = (PromptAnswer) Enum.Parse( typeof(PromptAnswer), answer, true );

			switch( prompt.Answer )
			{
			case PromptAnswer.Left:
				{
					if( prompt.Type == PromptType.PCConfirm )
					{
						throw new NotSupportedException( "this answer is not supported for PC Control Mode" );
					}

					// Left and Right only step between root menus and redraw, so the prompt stays
					// unanswered and its owner keeps waiting.
					prompt.CurrentRootMenuIndex--;

					// Change menu displayed on MediaRemote
					OpenItem( prompt.RootMenus[ prompt.CurrentRootMenuIndex ].MemoryObject.VirtualAddress );

					break; // No call to NotifyPromptAnswered
				}

			case PromptAnswer.Right:
				{
					if( prompt.Type == PromptType.PCConfirm )
					{
						throw new NotSupportedException( "this answer is not supported for PC Control Mode" );
					}

					prompt.CurrentRootMenuIndex++;

					// Change menu displayed on MediaRemote
					OpenItem( prompt.RootMenus[ prompt.CurrentRootMenuIndex ].MemoryObject.VirtualAddress );
					break; // No call to NotifyPromptAnswered
				}
			case PromptAnswer.Home:
				{
					// Exit PC Control Mode or go directly to Home
					if( prompt.Type == PromptType.PCConfirm )
					{
						ExitPCControlMode( "Home" );
					}
					else
					{
						// The flag is set before the event, so the woken thread already sees it.
						prompt.DontGoBackToNavigationMenu = true;
						NotifyPromptAnswered( prompt );
					}
					break;
				}
			case PromptAnswer.List:
				// Exit PC Control Mode or go directly to DJ List
				{
					if( prompt.Type == PromptType.PCConfirm )
					{
						ExitPCControlMode( "DJList" );
					}
					else
					{
						prompt.DontGoBackToNavigationMenu = true;
						NotifyPromptAnswered( prompt );
					}
					break;
				}
			default:
				// Notify answer
				{
					if( prompt.Type == PromptType.PCConfirm )
					{
						// Any other answer to a PC Control Mode prompt leaves the mode with no
						// target menu and sets no PromptAnsweredEvent here.
						ExitPCControlMode();
					}
					else
					{
						NotifyPromptAnswered( prompt );
					}
					break;
				}
			}

			Log.MethodExit();
		}

		public bool IsTerminated
		{
			get { return m_isTerminated; }
		}

		/// <summary>
		/// Marks the manager terminated and frees the displayed prompt's waiter with Exit. It then
		/// gives each other queued prompt Exit and signals its completion, so threads blocked in
		/// WaitUntilNoPromptDisplayed wake up.
		/// </summary>
		public void ShutDown()
		{
			Log.MethodEntry();

			m_isTerminated = true;

			IPrompt promptDisplayed = m_currentPrompt;

			if( promptDisplayed != null )
			{
				promptDisplayed.Answer = PromptAnswer.Exit;
				NotifyPromptAnswered( promptDisplayed );
			}

			lock( m_pendingPrompts )
			{
				foreach( IPrompt pendingPrompt in m_pendingPrompts.Values )
				{
					// Skip the displayed prompt since we treated it firstly.
					if( pendingPrompt != promptDisplayed )
					{
						pendingPrompt.Answer = PromptAnswer.Exit;
						// This takes the same lock again, which does not block because C# locks
						// are re-entrant for the owning thread; each call also clears
						// m_currentPrompt.
						NotifyCompletionOfPrompt( pendingPrompt );
					}
				}
			}

			Log.MethodExit();
		}
		#endregion

		#region IRecord Members
		public object MUT
		{
			get { return m_proxy.MUT; }
		}

		public void StartRecording()
		{
			m_proxy.StartRecording();
		}

		public void StopRecording()
		{
			m_proxy.StopRecording();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// A forced interruption counts as a Back answer that must not return to the navigation
		/// menu.
		/// </summary>
		void NotifyPromptInterrupted( IPrompt prompt )
		{
			Log.MethodEntry( prompt );

			prompt.Answer = PromptAnswer.Back;
			prompt.DontGoBackToNavigationMenu = true;
			NotifyPromptAnswered( prompt );

			Log.MethodExit();
		}

		void ExitPCControlMode()
		{
			// Call streamPoint.ExitPCControlMode
			m_streamPoint.ExitPCControlMode();
		}

		void ExitPCControlMode( string menuId )
		{
			// Call streamPoint.ExitPCControlMode( menuId )
			m_streamPoint.ExitPCControlMode( menuId );
		}

		void OpenItem( int virtualAddress )
		{
			m_mediaRemote.OpenItem( virtualAddress );
		}
		#endregion
	}
	#endregion
}
