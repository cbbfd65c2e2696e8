using Calbelia.StreamPoint.Media;
using Xunit;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Tests
{
	public class CommandTests
	{
		[Fact]
		public void PlaybackCommandsDriveThePlayer()
		{
			using (Remote remote = new Remote())
			{
				int item = remote.Address("NowPlaying");
				remote.Send("ReplaceDJListWithAllTracksAndPlay", item);
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Playing);
				Assert.Equal(remote.Library.FindTracks(null).Count, remote.Player.Tracks.Count);

				remote.Send("PlayPause", item);
				Remote.WaitFor(() => remote.Player.Status == StreamingStatus.Paused);
			}
		}
	}
}
