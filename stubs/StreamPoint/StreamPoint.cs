// Stand-in for the StreamPoint host itself: the host interface a remote driver calls, and a plain host that prints those calls as "[Host] ..." and hands out the data providers.
using System;
using System.Collections.Generic;
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Media;
using Calbelia.StreamPoint.Media.DataProviders;

namespace Calbelia.StreamPoint
{
	/// <summary>The StreamPoint host as seen by a remote driver.</summary>
	public interface IStreamPoint
	{
		/// <summary>The remote leaves PC control; the host shows its own home screen.</summary>
		void ExitPCControlMode();
		/// <summary>The remote leaves PC control; the host shows the menu of this id.</summary>
		void ExitPCControlMode(string menuId);
		/// <summary>The data provider of this qualified name, null when there is none.</summary>
		IDataProvider GetDataProvider(string qualifiedName);
	}

	/// <summary>
	/// The host, played by a stand-in: it prints the calls it gets and gives out the library's data
	/// providers ("Tracks", "Albums", "Artists", "Playlists", "Radios") and "Rooms".
	/// A qualified name may carry a namespace ("X.Y.Albums"); its last part is used.
	/// </summary>
	public class StandInStreamPoint : IStreamPoint
	{
		private readonly Dictionary<string, IDataProvider> m_providers = new Dictionary<string, IDataProvider>(StringComparer.OrdinalIgnoreCase);

		public StandInStreamPoint(MusicRepository repository, StandInSoundController soundController)
		{
			foreach (string name in LibraryDataProvider.Names)
			{
				m_providers[name] = new LibraryDataProvider(name, repository);
			}
			m_providers["Rooms"] = new RoomDataProvider(soundController);
		}

		public void ExitPCControlMode()
		{
			Console.Out.WriteLine("[Host] ExitPCControlMode");
		}

		public void ExitPCControlMode(string menuId)
		{
			Console.Out.WriteLine("[Host] ExitPCControlMode {0}", menuId);
		}

		public IDataProvider GetDataProvider(string qualifiedName)
		{
			IDataProvider provider;
			string name = qualifiedName == null ? string.Empty : qualifiedName.Substring(qualifiedName.LastIndexOf('.') + 1);
			m_providers.TryGetValue(name, out provider);
			Console.Out.WriteLine("[Host] GetDataProvider {0}{1}", qualifiedName, provider == null ? ": none" : string.Empty);
			return provider;
		}
	}
}
