/*
 * Identifies a menu switch by its parent menu id and group id, together with the branch that is
 * active now. BuildKey joins the two ids with '/' and the constructor splits them again, so Key
 * gives back a well-formed id. The nested classes hold the fixed switch keys and branch ids for
 * DJList, ArtistView, MusicPlaylists and Radio.
 */
using System;
using Calbelia.Collections.Generic;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Class that provides identifiers for menu switches.
	/// See /calbelia/Resources.Calbelia.Apps.MediaRemote.Atlanta/Configuration/MenuSwitches.xml
	/// </summary>
	public partial class MenuSwitch
	{
		/// <summary>
		/// Holds the identifier of menu the switch is in.
		/// </summary>
		private string m_parentMenuId;
		/// <summary>
		/// Holds the Id of the group. 
		/// It is unique within in a parent menu.
		/// </summary>
		private string m_groupId;
		/// <summary>
		/// Holds the identifier of the item that is active.
		/// </summary>
		/// <remarks>
		/// Note: Because branches can also hold groups of switches their id must be unique in the whole switch tree.
		/// </remarks>
		private string m_activeBranch;

		/// <summary>
		/// Creates a new instance of <see cref="MenuSwitch"/>.
		/// </summary>
		/// <param name="id">Specifies the unique identifier consiting of: ParentMenuId / GroupId</param>
		/// <param name="activeBranch">Specifies the currently active branch of the switch.</param>
		public MenuSwitch(string id, string activeBranch)
		{
			// "MyMusic/ArtistView" gives parent "MyMusic" and group "ArtistView". Segments after
			// the second are dropped, so "a/b/c" gives Key "a/b", and an id without '/' throws.
			string[] ids = id.Split('/');
			m_parentMenuId = ids[0];
			m_groupId = ids[1];

			// The branch is stored without being checked against the branch constants below.
			m_activeBranch = activeBranch;
		}

		/// <summary>
		/// Gets <see cref="GetType().Name"/>, <see cref="ParentMenuId"/>, <see cref="GroupId"/>,
		/// <see cref="ActiveBranch"/>
		/// </summary>
		public override String ToString()
		{
			// For example, "[MenuSwitch: ParentMenuId=Home, GroupId=Radio,
			// ActiveBranch=AllRadio]"; a derived class prints its own type name.
			return string.Format("[{0}: ParentMenuId={1}, GroupId={2}, ActiveBranch={3}]",
				GetType().Name, ParentMenuId, GroupId, ActiveBranch);
		}

		/// <summary>
		/// Gets the identifier of the menu that holds the switch.
		/// </summary>
		public string ParentMenuId { get { return m_parentMenuId; } }

		/// <summary>
		/// Gets the id of the switch that is unique within the parent menu.
		/// </summary>
		public string GroupId { get { return m_groupId; } }

		/// <summary>
		/// The key/id that uniquely identifies the switch:
		/// <seealso cref="BuildKey"/>
		/// </summary>
		public string Key { get { return BuildKey(ParentMenuId, GroupId); } }

		/// <summary>
		/// Gets or sets the identifier of the branch that is currently active.
		/// </summary>
		public string ActiveBranch { get { return m_activeBranch; } set { m_activeBranch = value; } }


		/// <summary>
		/// Builds the key that can be used to index that switch <see cref="ApplicationFramework.Client.Atlanta.Menu.AtlantaMenuSwitchCollection"/>
		/// based on the menuId and the groupId ie: menuId + '/' + groupId.
		/// </summary>
		/// <param name="menuId">The unique identifier of menu where the menu switch resides.</param>
		/// <param name="groupId">The identifier of the switch that is unique within menu <paramref name="menuId"/>.</param>
		/// <returns>A menuid and group id joind by a "/" i.e. menuId/groupId</returns>
		internal static string BuildKey(string menuId, string groupId)
		{
			// The reverse of the constructor's split, so BuildKey("Home", "Radio") gives
			// "Home/Radio".
			return string.Format("{0}/{1}", menuId, groupId);
		}

		#region IDs of switches
		/// <summary>
		/// All the menuswitch IDs should be put here.
		/// </summary>
		public sealed class DJList
		{
			#region Switches

			/// <summary>
			/// The Id of the menu switch: DJList/DJList
			/// 0x020D/0x020A
			/// Idx 00001081
			/// </summary>
			public readonly static string Id = BuildKey("DJList", "DJList");

			#region Branches
			/// <summary>
			/// The branches of the switch 'DJList/DJList'
			/// </summary>
			public sealed class Branch
			{
				/// <summary>
				/// Branch of the DJList switch; as a const, its value is copied into every caller
				/// at compile time.
				/// </summary>
				public sealed class Streaming
				{
					/// <summary>
					/// The branch id: Streaming
					/// </summary>
					public const string Id = "Streaming";
				}
				/// <summary>
				/// The other branch of the DJList switch.
				/// </summary>
				public sealed class NotStreaming
				{
					/// <summary>
					/// The branch id: NotStreaming
					/// </summary>
					public const string Id = "NotStreaming";
				}
			}
			#endregion

			#endregion
		}

		/// <summary>
		/// The key "MyMusic/ArtistView" is computed once, through BuildKey, when the type is first
		/// used.
		/// </summary>
		public sealed class ArtistView
		{
			#region Switches

			/// <summary>
			/// The Id of the menu switch: MyMusic/ArtistView
			/// </summary>
			/// <remarks>
			/// Atlanta Menu: 0x0202 / 0x0209
			/// <para/>MenuSwitches.xml: <c><br/>
			///	 &lt;switch id="MyMusic" name="ArtistView"></c>
			/// </remarks>
			public readonly static string Id = BuildKey("MyMusic", "ArtistView");

			#region Branches
			/// <summary>
			/// The branches of the switch 'MyMusic/ArtistView'
			/// </summary>
			/// <remarks>
			/// MenuSwitches.xml: <c><br/>
			///   &lt;branches&gt; <br/>
			///     &lt;branch id="ViewByAlbums">My Music/By Albums&lt;/branch> <br/>
			///     &lt;branch id="ViewBySongs">My Music/By Songs&lt;/branch> <br/>
			///   &lt;/branches></c>
			/// </remarks>
			public sealed class Branch
			{
				/// <summary>
				/// Branch of the ArtistView switch.
				/// </summary>
				public sealed class ViewByAlbums
				{
					/// <summary>
					/// The branch id: ViewByAlbums
					/// </summary>
					public const string Id = "ViewByAlbums";
				}
				/// <summary>
				/// The other branch of the ArtistView switch.
				/// </summary>
				public sealed class ViewBySongs
				{
					/// <summary>
					/// The branch id: ViewBySongs
					/// </summary>
					public const string Id = "ViewBySongs";
				}
			}
			#endregion

			#endregion
		}

		/// <summary>
		/// Shares parent menu "MyMusic" with ArtistView; only the group id tells the two keys
		/// apart.
		/// </summary>
		public sealed class MusicPlaylists
		{
			#region Switches

			/// <summary>
			/// The Id of the menu switch: MyMusic/MusicPlaylists
			/// </summary>
			/// <remarks>
			/// Atlanta Menu: 0x0202 / 0x020D
			/// <para/>MenuSwitches.xml: <c><br/>
			///		&lt;switch id="MyMusic" name="MusicPlaylists"></c>
			/// </remarks>
			public readonly static string Id = BuildKey("MyMusic", "MusicPlaylists");

			#region Branches
			/// <summary>
			/// The branches of the switch 'MyMusic/MusicPlaylists'
			/// </summary>
			/// <remarks>
			/// MenuSwitches.xml: <c><br/>
			///   &lt;branches&gt; <br/>
			///     &lt;branch id="MusicPlaylistsBySource">My Music/By Source&lt;/branch> <br/>
			///     &lt;branch id="AllMusicPlaylists">All&lt;/branch> <br/>
			///   &lt;/branches></c>
			/// </remarks>
			public sealed class Branch
			{
				/// <summary>
				/// Branch of the MusicPlaylists switch.
				/// </summary>
				public sealed class MusicPlaylistsBySource
				{
					/// <summary>
					/// The branch id: MusicPlaylistsBySource
					/// </summary>
					public const string Id = "MusicPlaylistsBySource";
				}
				/// <summary>
				/// The other branch of the MusicPlaylists switch.
				/// </summary>
				public sealed class AllMusicPlaylists
				{
					/// <summary>
					/// The branch id: AllMusicPlaylists
					/// </summary>
					public const string Id = "AllMusicPlaylists";
				}
			}
			#endregion

			#endregion
		}

		/// <summary>
		/// The key for the Radio switch in the "Home" menu is "Home/Radio".
		/// </summary>
		public sealed class Radio
		{
			#region Switches

			/// <summary>
			/// The Id of the menu switch: Home/Radio
			/// </summary>
			/// <remarks>
			/// Atlanta Menu: 0x0305 / 0x0209
			/// <para />MenuSwitches.xml: <c><br/>
			///		&lt;switch id="Home" name="Radio"></c>
			/// </remarks>
			public readonly static string Id = BuildKey("Home", "Radio");

			#region Branches
			/// <summary>
			/// The branches of the switch 'Home/Radio'
			/// </summary>
			/// <remarks>
			/// MenuSwitches.xml: <c><br/>
			///   &lt;branches&gt; <br/>
			///     &lt;branch id="RadioBySource">My Radio/By Source&lt;/branch> <br/>
			///     &lt;branch id="AllRadio">All&lt;/branch> <br/>
			///   &lt;/branches></c>
			/// </remarks>
			public sealed class Branch
			{
				/// <summary>
				/// Branch of the Radio switch.
				/// </summary>
				public sealed class RadioBySource
				{
					/// <summary>
					/// The branch id: RadioBySource
					/// </summary>
					public const string Id = "RadioBySource";
				}
				/// <summary>
				/// The other branch of the Radio switch.
				/// </summary>
				public sealed class AllRadio
				{
					/// <summary>
					/// The branch id: AllRadio
					/// </summary>
					public const string Id = "AllRadio";
				}
			}
			#endregion

			#endregion
		}
			#endregion
	}
}
