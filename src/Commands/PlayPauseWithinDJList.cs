/*
 * Handles the play/pause key within the play queue. While playing or paused, Pause is called under
 * the player lock. The status read back afterwards, together with whether a track or a radio is
 * current, picks one of four handlers. In any other state the queue restarts: the shared
 * restart-after-pause flag is cleared and the player is stopped and moved with Home and Next. It
 * then plays from that position once the lock is released.
 */
using Calbelia.StreamPoint.DeviceEngine;
using Calbelia.StreamPoint.Media;
using Calbelia.Win32.Helpers;
using Calbelia.Win32.Constants;
using Calbelia.StreamPoint.Media.ValueTypes;
using Calbelia.StreamPoint.BMPServer;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.Diagnostics.DesignByContract;

using Calbelia.LibraryService.Client;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
    internal sealed class PlayPauseWithinDJList : MediaPlayerCommand
    {
        public static readonly string CommandId = typeof(PlayPauseWithinDJList).Name;

        public PlayPauseWithinDJList(AtlantaMediaRemoteDevice mediaRemote, MusicRepository musicRepository, IMediaPlayer mediaPlayer, StreamingNotifier streamingNotifier)
            : base(mediaRemote, musicRepository, mediaPlayer, streamingNotifier, true, false)
        {
        }

        public override string Id
        {
            get { return CommandId; }
        }

        protected override void DoExecute()
        {
            Log.MethodEntry();

            if ((m_mediaPlayer.Status == StreamingStatus.Playing) || (m_mediaPlayer.Status == StreamingStatus.Paused))
            {
                lock (m_mediaPlayer.SyncRoot)
                {
                    m_mediaPlayer.Pause();
                    // Example: a track that was Playing before the call and is Paused after it
                    // runs TrackPaused. If neither a track nor a radio is current, no handler
                    // runs.
                    if ((m_mediaPlayer.Status == StreamingStatus.Playing) && (m_mediaPlayer.CurrentTrack != null))
                    {
                        TrackPlaying();
                    }
                    else if ((m_mediaPlayer.Status == StreamingStatus.Playing) && (m_mediaPlayer.CurrentRadio != null))
                    {
                        RadioPlaying();
                    }
                    else if ((m_mediaPlayer.Status == StreamingStatus.Paused) && (m_mediaPlayer.CurrentTrack != null))
                    {
                        TrackPaused();
                    }
                    else if ((m_mediaPlayer.Status == StreamingStatus.Paused) && (m_mediaPlayer.CurrentRadio != null))
                    {
                        RadioPaused();
                    }
                }
                // Returning here keeps the restart path below from running after a toggle.
                return;
            }

            // The flag is static on MediaPlayerCommand, so clearing it affects every command
            // instance.
            MediaPlayerCommand.m_restartAfterPause = false;

            lock (m_mediaPlayer.SyncRoot)
            {
                // NB: Keep these lock asymetric, because they are requested by the UserInteractionThread and the MediaPlayerThread
                m_mediaPlayer.Stop();
                m_mediaPlayer.Home();
                m_mediaPlayer.Next();
            }

            PlayDJListFromCurrentPosition();

            Log.MethodExit();
        }
    }
}
