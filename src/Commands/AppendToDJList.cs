/*
 * Adds one track to the end of the play queue. The track from the first parameter is wrapped in a
 * one-item collection and, under the player's lock, appended to both the player and the displayed
 * list.
 */
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.ValueTypes;
using Calbelia.StreamPoint.DeviceEngine;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class AppendToDJList : MediaPlayerCommand
    {
        public static readonly string CommandId = typeof(AppendToDJList).Name;

        public AppendToDJList(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
            : base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true)
        {
        }

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
            Log.MethodEntry();

            // The first parameter must be a MusicTrack; both Require checks run before any state
            // changes.
            Require.IsTrue(m_parameters.Length > 0);
            Require.IsTrue(m_parameters[0] is MusicTrack);

            Calbelia.StreamPoint.Media.MusicTrack aTrack = m_parameters[0] as MusicTrack;
            MusicTrackCollection tracks = new MusicTrackCollection();
            tracks.Add(aTrack);

            lock (m_mediaPlayer.SyncRoot)
            {
                // NB: Keep these lock asymetric, because they are requested by the UserInteractionThread and the MediaPlayerThread
                m_mediaPlayer.Append(tracks);

                this.AppendToDJList(tracks);

                // Re-marking after the append keeps the current-track marker correct on the list
                // that just changed. The status bar is refreshed only while playing.
                this.MarkCurrentTrackInDJList();

                if (m_mediaPlayer.Status == StreamingStatus.Playing)
                {
                    UpdateStatusBarText();
                }
            }

            Log.MethodExit();
        }
    }
}
