/*
 * Central store of fixed names and small values: the XML element and attribute names of the menu
 * definition, the names of the device dictionaries the action handler looks up, glyph byte codes,
 * and a few numeric offsets and indexes. Nested classes group these values by use. Only the XPath
 * strings are computed, once, when that class is first used.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	public class Constants
	{
		#region Public constants

		/// <summary>
		/// The four offsets are distinct and rise in the order DJList, Rooms, Prompt, NowPlaying.
		/// </summary>
		internal sealed class MenuPriorityOffset
		{
			public const int DJList = 10;
			public const int Rooms = 20;
			public const int Prompt = 30;
			public const int NowPlaying = 40;
		}

		/// <summary>
		/// Represents a builtin glyph by default in some fonts of a Atlanta device, so that it can be
		/// passed as character to some <see cref="System.Windows.Forms.Control"/>.
		/// </summary>
		internal sealed class Icons
		{
			/// <summary>
			/// These are static readonly instead of const, so callers read the bytes at run time
			/// instead of having them copied into their own code.
			/// </summary>
			public static readonly byte None = 27;

			public static readonly byte Tabulation = 28;

			public static readonly byte Play = 29;

			public static readonly byte Arrow = 30;

			public static readonly byte Lozenge = 31;
		}

		public sealed class Xml
		{
			public const string InnerText = "#text";

			public sealed class Elements
			{
				public const string MenuItem = "MenuItem";
				public const string Attribute = "Attribute";
				public const string AttributeList = "AttributeList";
				public const string BindingLists = "BindingLists";
				public const string Binding = "Binding";
				public const string BindingList = "BindingList";
				public const string Character = "Character";
				public const string CharacterMaps = "CharacterMaps";
				public const string CharacterMap = "CharacterMap";
				public const string Source = "Source";
				public const string Dictionaries = "Dictionaries";
				public const string Dictionary = "Dictionary";
				/// <summary>
				/// The element for a dictionary entry is named Entry, not DictionaryEntry.
				/// </summary>
				public const string DictionaryEntry = "Entry";
				public const string Action = "Action";
				public const string Stencils = "Stencils";
				public const string Stencil = "Stencil";
				public const string RowCount = "RowCount";
				public const string RootMenu = "RootMenu";
				public const string Prompts = "Prompts";
				public const string Controls = "Controls";
				public const string Control = "Control";
				public const string Icons = "Icons";
				public const string Icon = "Icon";
				public const string Font = "Font";
				/// <summary>
				/// The Font prefix is not part of these element names: FontName is the element
				/// Name, and likewise for size and style.
				/// </summary>
				public const string FontName = "Name";
				public const string FontSizeInPixels = "SizeInPixels";
				public const string FontStyle = "Style";
				public const string WaitingScreen = "WaitingScreen";
				public const string Delay = "Delay";
				public const string Resource = "Resource";
				public const string Params = "Params";
				public const string Property = "Property";
				public const string Query = "Query";
				public const string Sort = "Sort";
				public const string Text = "Text";
				public const string AsciiOffset = "AsciiOffset";
				public const string CharacterCount = "CharacterCount";
				public const string LeftMargin = "LeftMargin";
				public const string RightMargin = "RightMargin";
			}

			public sealed class Attributes
			{
				public const string  Enabled = "enabled";

				public const string Current = "current";

				public const string CharacterMap = "characterMap";

				public const string HardwareEvent = "hardwareEvent";

				public const string DataProvider = "dataProvider";

				public const string Reference = "ref";

				public const string Identifier = "id";

				/// <summary>
				/// ActionHandler reads this attribute on a menu node to pick the memory builder
				/// that rebuilds the menu after an open failure.
				/// </summary>
				public const string Builder = "builder";

				public const string BuildDepth = "buildDepth";

				public const string BuildStaticOnly = "buildStaticOnly";

				public const string Include = "include";
				
				public const string MenuId = "menuId";

				public const string SwitchBranch = "switchBranch";

				public const string ResourceName = "resourceName";

				public const string UpdateParentCardinal = "updateParentCardinal";

				public const string Selected = "selected";

				public const string Sequence = "sequence";

				public const string Checkable = "checkable";
			}

			internal static class XPath
			{
				/// <summary>
				/// Computed at type initialization: Children is "MenuItem", GrandChildren is
				/// "MenuItem/MenuItem", LastChildSourceNode is "MenuItem[last()]/Source" and
				/// ChildSourceNodes is "MenuItem/Source".
				/// </summary>
				public static readonly String Children = String.Format("{0}", Elements.MenuItem);

				public static readonly String GrandChildren = String.Format("{0}/{1}", Children, Children);

				public static readonly String LastChildSourceNode = String.Format("{0}[last()]/{1}", 
					Elements.MenuItem, Elements.Source);

				public static readonly String ChildSourceNodes = 
					String.Format("{0}/{1}", Elements.MenuItem, Elements.Source);
			}
		}

		internal sealed class MonitorImageIndexes
		{
			public const int MenuItem = 1;
			public const int CharacterMap = 2;
			public const int Binding = 3;
			public const int Attribute = 4;
		}

		public static class Dictionaries
		{
			/// <summary>
			/// ActionHandler looks up these two names in the device dictionaries and keys each
			/// entry by its first byte, which maps button codes to command ids.
			/// </summary>
			public const string RoutedCommands = "RoutedCommands";

			public const string DirectCommands = "DirectCommands";

			public const string Attributes = "Attributes";

			public const string HardwareEvents = "HardwareEvents";

			public const string Actions = "Actions";

			public const string CharacterMaps = "CharacterMaps";

			public const string Stencils = "Stencils";
		}
		
		#endregion
	}
}
