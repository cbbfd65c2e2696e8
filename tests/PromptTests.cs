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
				remote.Plugin.CreateNotification("Title", "Message", true).Show();
				Remote.WaitFor(() => remote.Plugin.MenuBuildInfoCollection.Contains("NonBlocking"));
				IMenuBase prompt = remote.Plugin.MenuBuildInfoCollection["NonBlocking"].Menu;
				Remote.WaitFor(() => prompt.MemoryObject.IsReserved);

				remote.Send("Ok", prompt.Items[0].MemoryObject.VirtualAddress);
				Remote.WaitFor(() => !prompt.MemoryObject.IsReserved);
			}
		}

		[Fact]
		public void PromptAfterShutDownIsCancelled()
		{
			Remote remote = new Remote();
			remote.Dispose();
			Assert.Equal(PromptAnswer.CancelledDueToMediaRemoteClosing, remote.Plugin.CreateNotification("Title", "Message", true).Show());
		}
	}
}
