namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Defines all the priority for the Atlanta device
	/// </summary>
	public class Priority
	{		
		/// <summary>
		/// Priority for the indexer thread
		/// </summary>
		public const int IndexTable = 0;
		
		/// <summary>
		/// Priority for the root menu
		/// </summary>
		public const int RootMenu = 0;

		/// <summary>
		/// Priority for the character map
		/// </summary>
		public const int CharacterMap = 0;
	}
}
