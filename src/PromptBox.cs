/*
 * Runs one prompt on the remote's display from creation to completion. It talks to the prompt
 * manager directly or, when Prompt.PutAProxyToPromptManager is set, to the object in the manager's
 * MUT property. Show creates the prompt, waits until no other prompt is displayed, and then
 * displays it. For a blocking prompt it waits for the answer on the calling thread; for a
 * non-blocking one it waits on an asynchronous call. WaitPromptAnswered clears the displayed
 * status, tells the device about user answers, removes the prompt, may reopen the parent menu and
 * reports completion. ClosePromptIfDisplayed forces an answer to end that wait and depends on
 * m_prompt and m_promptManagerProxy, which Show sets.
 */
using System;
using System.Threading;

using Calbelia.StreamPoint;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Commands;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;
using Calbelia.Win32.Constants;
using Calbelia.Xml;

using TraceEventType = System.Diagnostics.TraceEventType;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal sealed class PromptBox : IPromptBox
    {
        /// <summary>
        /// Tracks whether this box's prompt is on screen. Show sets it to Displayed after the
        /// device displays the prompt, and WaitPromptAnswered sets it back once an answer arrives.
        /// </summary>
        enum PromptStatus
        {
			NotDisplayed,
			Displayed
        }
        #region private members
        private string m_message;
        private bool m_inlineMessage;
        private string m_title;
        private int m_timeout;
        private PromptType m_promptType;
        private PromptSubType m_promptSubType;
        private IPrompt m_prompt;
        private bool m_isInterruptible;
        private AtlantaMediaRemoteDevice m_mediaRemote;
        private PromptStatus m_status;
        private IPromptManager m_promptManager;
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Set on each Show call and used for every later manager call, including those made by
        /// ClosePromptIfDisplayed and the timeout wait.
        /// </summary>
        private IPromptManager m_promptManagerProxy;
        #endregion
        #region constructor
        public PromptBox(AtlantaMediaRemoteDevice mediaRemote, IPromptManager promptManager, PromptType promptType, PromptSubType promptSubType, string title, string message, int timeout, bool isInterruptible, bool inlineMessage)
        {
            m_mediaRemote = mediaRemote;
            m_promptManager = promptManager;
            m_promptType = promptType;
            m_promptSubType = promptSubType;
            m_title = title;
            m_message = message;
            m_timeout = timeout;
            m_isInterruptible = isInterruptible;
            m_inlineMessage = inlineMessage;
            m_status = PromptStatus.NotDisplayed;
        }
        #endregion
        #region public methods and properties

        /// <summary>
        /// Does nothing unless the prompt is displayed. Otherwise it answers with
        /// AutoAnsweredAsDeviceForcedExit, which releases the wait in WaitPromptAnswered without
        /// telling the device that the user answered. Passing true keeps the parent menu from being
        /// reopened.
        /// </summary>
        public void ClosePromptIfDisplayed(bool dontGoBackToNavigationMenu)
        {
            if (m_status == PromptStatus.Displayed)
            {
                m_prompt.Answer = PromptAnswer.AutoAnsweredAsDeviceForcedExit;
                m_prompt.DontGoBackToNavigationMenu = dontGoBackToNavigationMenu;
                m_promptManagerProxy.NotifyPromptAnswered(m_prompt);
            }
        }

        public void ClosePromptIfDisplayed()
        {
            // Passing false leaves the parent menu to be reopened under the DJ list rule in
            // WaitPromptAnswered.
            ClosePromptIfDisplayed(false);
        }

        public PromptAnswer Show()
        {
            Log.MethodEntry();
            m_mediaRemote.HideWaitingScreen();

            m_promptManagerProxy = Prompt.PutAProxyToPromptManager ? m_promptManager.MUT as IPromptManager : m_promptManager;

            // The termination check reads the real manager, not the proxy, and returns before any
            // prompt is created.
            if (m_promptManager.IsTerminated == true)
            {
                return PromptAnswer.CancelledDueToMediaRemoteClosing;
            }

			IPrompt prompt = null;
			// The lock makes creating the prompt and storing it in m_prompt one step for any other
			// code that locks this instance.
			lock (this)
			{
				prompt = m_promptManagerProxy.CreatePrompt(m_promptType, m_promptSubType, m_title, m_message, m_timeout, m_isInterruptible, m_inlineMessage);
				m_prompt = prompt;
				Log.Info("Prompt created ; index = " + prompt.Index);
			}
			// The answer can be set while waiting here, so the two checks below handle a prompt
			// that ends before it is ever displayed.
			m_promptManagerProxy.WaitUntilNoPromptDisplayed(prompt);

            // A cancellation returns without reporting completion.
            if (prompt.Answer == PromptAnswer.CancelledDueToMediaRemoteClosing)
            {
                return PromptAnswer.CancelledDueToMediaRemoteClosing;
            }

            // A forced exit before display reports completion here, because WaitPromptAnswered
            // never runs for this prompt.
            if (prompt.Answer == PromptAnswer.AutoAnsweredAsDeviceForcedExit)
            {
                m_promptManagerProxy.NotifyCompletionOfPrompt(prompt);
                return PromptAnswer.AutoAnsweredAsDeviceForcedExit;
            }

            m_mediaRemote.CreateAndDisplayPrompt(prompt);
			
            // Set only after display, so ClosePromptIfDisplayed has no effect before this point.
            m_status = PromptStatus.Displayed;

			// A blocking prompt returns the final answer. A non-blocking prompt returns at once
			// with whatever Answer holds at that moment.
			if (prompt.IsBlocking == true)
			{
				Log.Info("Blocking prompt");
				WaitPromptAnswered(prompt);
            }
			else
			{
				Log.Info("Non-blocking prompt");
				Delegates.AsyncInvoke(new Delegates.ObjectHandler(WaitPromptAnswered), prompt);
            }

            Log.MethodExit();
            return prompt.Answer;
        }

        #endregion
        #region internal methods


        private void WaitPromptAnswered(object promptObject)
        {
            Log.MethodEntry();

            Log.MethodEntry(promptObject);

            IPrompt prompt = promptObject as IPrompt;

			// Only non-blocking prompts with a non-zero Timeout get a timer; a Timeout of 0 means
			// the prompt never times out on its own.
			if (prompt.IsBlocking == false && prompt.Timeout != 0)
			{
				Delegates.AsyncInvoke(new Delegates.ObjectHandler(WaitTimeoutExpiration), prompt);
            }

            m_promptManagerProxy.WaitPromptAnswered(prompt);
            // The status is cleared before anything else, so a later ClosePromptIfDisplayed does
            // nothing.
            m_status = PromptStatus.NotDisplayed;

            if (prompt.Answer == PromptAnswer.CancelledDueToMediaRemoteClosing)
            {
                m_promptManagerProxy.NotifyCompletionOfPrompt(prompt);
                return;
            }

            // Timed-out answers also reach the device here; only forced exits are kept out.
            if (prompt.IsBlocking == false && prompt.Answer != PromptAnswer.AutoAnsweredAsDeviceForcedExit)
            {
                m_mediaRemote.NotifyNonBlockingPromptBoxAnsweredByTheUser(this, prompt.Type);
            }

            m_mediaRemote.RemovePromptFromMemory(prompt);
            // When the user is in the DJ list, only a prompt whose parent menu is "DJList" reopens
            // it. For example, UserIsInDJList true with parent "Home" opens nothing.
            if (!prompt.DontGoBackToNavigationMenu)
            {
                if (!m_mediaRemote.UserIsInDJList || prompt.ParentMenu.Id == "DJList")
                {
                    m_mediaRemote.OpenItem(prompt.ParentMenu.MemoryObject.VirtualAddress);
                }
            }

            m_promptManagerProxy.NotifyCompletionOfPrompt(prompt);
            Log.MethodExit();
        }

		/// <summary>
		/// Sleeps Timeout milliseconds on its own asynchronous call, then, if the prompt is still
		/// displayed, sets AutoTimedOut and reports it as the answer.
		/// </summary>
		private void WaitTimeoutExpiration(object promptObject)
		{
			Log.MethodEntry(promptObject);

			IPrompt prompt = promptObject as IPrompt;

			Thread.Sleep(prompt.Timeout);
			if (m_status == PromptStatus.Displayed)
			{
				prompt.Answer = PromptAnswer.AutoTimedOut;
				m_promptManagerProxy.NotifyPromptAnswered(prompt);
			}

			Log.MethodExit();
		}
		#endregion
	}
}
