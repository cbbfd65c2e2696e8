/*
 * Tests prompts on the remote. Notifications and blocking prompt boxes appear as menus under the
 * ids NonBlocking and Blocking, and they are answered by sending a command on one of their items.
 * A blocking Show waits for its answer, so it runs on a task while the test answers it. Shutting
 * down ends a waiting prompt and cancels any prompt shown afterwards.
 */
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Xunit;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	public class PromptTests
	{
		[Fact]
		public void NotificationIsShownThenAnsweredOnTheRemoteAndRemoved()
		{
			using (Remote remote = new Remote())
			{
				// A notification's Show does not wait for an answer, so the test then waits for
				// its menu to appear.
				remote.Plugin.CreateNotification("Title", "Message", true).Show();
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection.Contains("NonBlocking"));
				IMenuBase prompt = remote.Plugin.MenuBuildInfoCollection["NonBlocking"].Menu;
				Remote.WaitFor(() => prompt.MemoryObject.IsReserved);

				// Answering Ok on the first item must remove the prompt and release its memory.
				remote.Send("Ok", prompt.Items[0].MemoryObject.VirtualAddress);
				Remote.WaitFor(() => !prompt.MemoryObject.IsReserved);

				// A prompt whose index has no predecessor in the queue is shown all the same.
				Prompt.Reset();
				remote.Plugin.CreateNotification("Title", "Again", true).Show();
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection["NonBlocking"].Menu.MemoryObject.IsReserved);
			}
		}

		[Fact]
		public void BlockingPromptReturnsTheAnswerChosenOnTheRemote()
		{
			using (Remote remote = new Remote())
			{
				System.Threading.Tasks.Task<PromptAnswer> answer = System.Threading.Tasks.Task.Run(() =>
					remote.Plugin.CreatePromptBox(PromptType.Blocking, "Title", "Delete?", false).Show());
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection.Contains("Blocking"));
				IMenuBase prompt = remote.Plugin.MenuBuildInfoCollection["Blocking"].Menu;
				Remote.WaitFor(() => prompt.MemoryObject.IsReserved);
				// The answer must stay pending while the prompt is on screen.
				Assert.False(answer.IsCompleted);

				// Sending No on the second item must complete Show with No within five seconds.
				remote.Send("No", prompt.Items[1].MemoryObject.VirtualAddress);
				Assert.True(answer.Wait(5000));
				Assert.Equal(PromptAnswer.No, answer.Result);
			}
		}

		[Fact]
		public void ShutDownWithAPromptShownSendsNothingAfterDroppingThePages()
		{
			// There is no using block, because the test disposes the remote itself while the
			// prompt waits.
			Remote remote = new Remote();
			System.Threading.Tasks.Task<PromptAnswer> answer = System.Threading.Tasks.Task.Run(() =>
				remote.Plugin.CreatePromptBox(PromptType.Blocking, "Title", "Delete?", false).Show());
			Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection.Contains("Blocking") &&
				remote.Plugin.MenuBuildInfoCollection["Blocking"].Menu.MemoryObject.IsReserved);

			remote.Dispose();
			Assert.True(answer.Wait(5000));
			// Shutting down must end the waiting Show with Exit.
			Assert.Equal(PromptAnswer.Exit, answer.Result);
			// Invalidating all pages must be the last thing sent to the device.
			Assert.Equal("invalidate all pages", remote.Device.Calls[remote.Device.Calls.Length - 1]);
		}

		[Fact]
		public void PromptAfterShutDownIsCancelled()
		{
			Remote remote = new Remote();
			remote.Dispose();
			// After shutdown, Show returns at once with the cancelled answer instead of waiting.
			Assert.Equal(PromptAnswer.CancelledDueToMediaRemoteClosing, remote.Plugin.CreateNotification("Title", "Message", true).Show());
		}
	}
}
