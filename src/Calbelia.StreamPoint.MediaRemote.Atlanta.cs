/*
 * Keeps the PC-side image of the remote's memory. It defines one-byte object keys, where bit 5
 * separates master keys from continuation keys. An IndexTable owns an IndexTableMemoryObject, and
 * each time that object writes, frees or is monitored it looks up the table's current root menu,
 * character map and first permanent binding. Text resources are cut down to fit one page when
 * their size is asked for. Stencils are built from XML and get their index from a shared
 * name-to-bytes dictionary. The file also has a leaf menu item, a volume-raising command, device
 * enums, and the interfaces that menus, bindings, prompts and memory objects implement.
 */
using System;
using System.Collections;
using System.Text;

using Calbelia.Diagnostics.DesignByContract;

using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{

		/// <summary>
		/// Helper data structure to manipulate object keys within virtual memory more easily. Continuation keys and non-continuation keys
		/// are intentionally different enumeration ranges, the Vmm expects each key to uniquely identify a type of object.
		/// A givent key may appear several times within a resource definition so we need to make it unique. We use a non-continuation key
		/// as a master resource, mainly based on the salient norms of the given resource, and sequential keys for each succession of
		/// pages to which the resource must extend.  These are continuation keys.  Matches are based on the salient norm (upper 3
		/// bits).  Thus all keys are unique (even within a page) and can be easily matched to the appropriate string resource.
		/// </summary>
		public sealed class Key
		{
			/// <summary>
			/// Keys for object types occupy 1 byte in memory
			/// </summary>
			public const int Size = 1;

			/// <summary>
			/// Bit that identifies non-continuation keys
			/// </summary>
			private const byte NonContinuationBit  = 32;

			/// <summary>
			/// Bit-mask that clears the non-continuation bit of a key
			/// </summary>
			private const byte ContinuationMask    = 223;


			//////////////////////////////////////////////////////
			private Key()
			{
			}

			#region Public methods
			//////////////////////////////////////////////////////

			/// <summary>
			/// Tells us whether a given key is a non-continuation key or a continuation key
			/// </summary>
			/// <param name="key">The key we intend to inquire about.</param>
			/// <returns>A boolean, true if the specified key is a non-continuation key, false otherwise.</returns>
			public static bool CheckIsNonContinuationKey(byte key)
			{
				// Ignore all other bits and look only at bit 5, which is set for all non-continuation keys.
				return (NonContinuationBit == (byte) (key & NonContinuationBit));
			}

			/// <summary>
			/// Standardizes the bits of all continuation keys to the norm, used by the pointer to match against a continuation key.  We
			/// can't, obviously, remove the key itself (no way of knowing what the right key is) so this is the way we accomplish the match
			/// that is required.
			/// </summary>
			/// <param name="key">The continuation key to make standard (based on the norm).</param>
			/// <returns>An equivalent byte, with the non-continuation bit cleared.</returns>
			public static byte ConvertToContinuationKey(byte key)
			{
				// Clears bit 5 and keeps every other bit, so each master resource key becomes its
				// continuation form. StringResource 224 (1110 0000) & 223 (1101 1111) gives 192,
				// DataResource 229 gives 197, and ContinuationResource 255 gives 223, which are
				// the ContinuationType values. A key without bit 5 comes back unchanged, for
				// example MenuItem 1. The & of a byte with a byte constant is an int from 0 to
				// 255, so Convert.ToByte cannot overflow here.
				return System.Convert.ToByte(key & ContinuationMask);
			}
			#endregion



			#region Key data types
			/// <summary>
			/// The types of non-continuation keys that are available.
			/// </summary>
			public sealed class NonContinuationType
			{
				/// <summary>Type that identifies the absence of a key</summary>
				public const byte None                    = 0;

				/// <summary>Type that represents a MenuItem</summary>
				public const byte MenuItem                = 1;

				/// <summary>Type that represents a LeafMenuItem</summary>
				public const byte LeafMenuItem            = 2;

				/// <summary>Type that represents a text-resource</summary>
				public const byte StringResource          = 224;

				/// <summary>Type that represents a Data Resource</summary>
				public const byte DataResource            = 229;

				/// <summary>Type that represents a Resource Continuation</summary>
				public const byte ContinuationResource    = 255;
			}

			/// <summary>
			/// The master table of continuation key types we support.
			/// </summary>
			public sealed class ContinuationType
			{
				/// <summary>Type that identifies the absense of a key</summary>
				public const byte None                    = 0;

				/// <summary>Type that represents a text-resource</summary>
				public const byte StringResource          = 192;

				/// <summary>Type that represents a Data Resource</summary>
				public const byte DataResource            = 197;

				/// <summary>Type that represents a Resource Continuation</summary>
				public const byte ContinuationResource    = 223;
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
		/// <summary>
		/// Holds the three roots the device reaches from its main index table: a root menu, an
		/// optional character map and an optional permanent binding list. Each property is a plain
		/// field get/set with no checks, so any of them stays null until a caller sets it.
		/// </summary>
		public class IndexTable : IIndexTable
		{
			/// <summary>
			/// Read again by IndexTableMemoryObject on every Write, Free and monitor pass, so
			/// replacing it changes which menu the next Write points at.
			/// </summary>
			private Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IRootMenu   m_rootMenu;
			/// <summary>
			/// Only element 0's memory object is written into the table. A null or empty list puts
			/// Pointer.Null in the slot at offset 6.
			/// </summary>
			private IBindingList                      m_permanentBindings;
			/// <summary>
			/// May stay null. The memory object then writes Pointer.Null at offset 3 and skips
			/// freeing a map.
			/// </summary>
			private ICharacterMapResource             m_characterMap;
			/// <summary>
			/// Created once in the constructor and never reassigned, so MemoryObject always returns
			/// the same instance for this table.
			/// </summary>
			private IIndexTableMemoryObject           m_memoryObject;

			//////////////////////////////////////////////////////
			public IndexTable()
			{
				// Passing this ties the memory object to this table, so it reads the table's
				// current properties instead of copies taken now. It is created before any
				// property is set, which is why its character map and bindings getters accept
				// nulls.
				m_memoryObject = new IndexTableMemoryObject(this);
			}

			#region Public properties
			//////////////////////////////////////////////////////
			public Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IRootMenu RootMenu
			{
				get
				{
					return m_rootMenu;
				}
				set
				{
					// A root menu must be set before the memory object writes, frees or is
					// monitored, because those paths dereference it without a null check.
					m_rootMenu = value;
				}
			}

			public IBindingList PermanentBindings
			{
				get
				{
					return m_permanentBindings;
				}
				set
				{
					// Replacing the list only changes which binding the next Write points at. This
					// setter does not free the previous binding's memory object.
					m_permanentBindings = value;
				}
			}

			public ICharacterMapResource CharacterMap
			{
				get
				{
					return m_characterMap;
				}
				set
				{
					// Takes effect at the next Write. The memory object frees whatever map is
					// current at Free time, not the map set earlier.
					m_characterMap = value;
				}
			}

			public IIndexTableMemoryObject MemoryObject
			{
				get
				{
					return m_memoryObject;
				}
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
		/// <summary>
		/// Describes one device action: a name, a one-byte code, parameter bytes and a sequence
		/// string. All four are fixed at construction, since no member changes them afterwards.
		/// </summary>
		public sealed class Action : IAction
		{
			/// <summary>
			/// Named sequence marker. None of the constructors here substitute it; the overloads
			/// without a sequence store String.Empty instead.
			/// </summary>
			public const string NoSequence = "None";

			private string  m_name;
			private byte    m_code;
			/// <summary>
			/// Kept by reference as passed in. Only the Parameters getter makes a copy.
			/// </summary>
			private byte[]  m_parameters;
			/// <summary>
			/// String.Empty when built through the overloads that take no sequence argument.
			/// </summary>
			private string  m_sequence;

			//////////////////////////////////////////////////////
			private Action()
			{
			}

			#region Construction
			//////////////////////////////////////////////////////
			public Action(string name, byte code, byte[] parameters, string sequence) : this()
			{
				// Stores each argument as given, with no null checks. The private parameterless
				// constructor runs first and does nothing.
				m_name = name;
				m_code = code;
				m_parameters = parameters;
				m_sequence = sequence;
			}

			/// <summary>
			/// Defaults the sequence to String.Empty and keeps the caller's parameter array.
			/// </summary>
			public Action(string name, byte code, byte[] parameters) : this(name, code, parameters, String.Empty)
			{
			}

			/// <summary>
			/// Supplies an empty array instead of null, so Parameters has an array to clone and
			/// callers get a zero-length result.
			/// </summary>
			public Action(string name, byte code) : this(name, code, new byte[0], String.Empty)
			{
			}

		    /// <summary>
		    /// Sequence-only overload, again with an empty parameter array so Parameters returns
		    /// zero bytes.
		    /// </summary>
		    public Action(string name, byte code, string sequence) : this(name, code, new byte[0], sequence)
		    {
		    }
			#endregion

			#region Public properties
			//////////////////////////////////////////////////////
			public string Name
			{
				get
				{
					return m_name;
				}
			}

			public byte Code
			{
				get
				{
					return m_code;
				}
			}

			public byte[] Parameters
			{
				get
				{
					// Returns a fresh copy on every read, so a caller that changes the returned
					// bytes cannot change the action. Because the elements are bytes, the shallow
					// Clone is a full copy. For example, an action built with {5} returns a new
					// {5} array each time.
					return m_parameters.Clone() as byte[];
				}
			}

			public string Sequence
			{
				get { return m_sequence; }
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
		/// <summary>
		/// Because the internals of the device call certain elements directly and some that we use to nudge elements into memory,
		/// we should have a direct line of control to several of the page faults that occur because some operations are done without
		/// the builders even trying. This VmmManager reuses all of the internals and allow us to override the handling of a
		/// single page fault -- the one that occurs when we need to overwrite a page.
		/// </summary>
		internal sealed class VirtualMemoryManager : Calbelia.StreamPoint.Vmm.VirtualMemoryManager
		{
			/// <summary>
			/// Decides every page replacement for this manager. It is set once in the constructor.
			/// </summary>
			private IVirtualMemoryControl m_virtualMemoryControl;

			/// <summary>
			/// Passes physical memory, page count and page size unchanged to the base manager and
			/// keeps only the control object for itself.
			/// </summary>
			public VirtualMemoryManager(IPhysicalMemory physicalMemory, int pageMaxCount, int pageSize, IVirtualMemoryControl virtualMemoryControl) : base(physicalMemory, pageMaxCount, pageSize)
			{
				m_virtualMemoryControl = virtualMemoryControl;
			}

			/// <summary>
			/// Overrides the way pages are chosen for overwriting.
			/// </summary>
			/// <returns>The page chosen by the virtual memory control, possibly null.</returns>
			protected override IMemoryPage GetPageToOverwrite()
			{
				// Hands the whole choice of which page to overwrite to the control, including a
				// null result. What the manager then does with null is decided by the base class.
				return m_virtualMemoryControl.GetPageToOverwrite();
			}
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
		/// <summary>
		/// Stores text as bytes in the system default ANSI code page under key 224,
		/// NonContinuationType.StringResource. When its size is asked for, it shortens itself to
		/// what one page and the firmware allow.
		/// </summary>
		[MonitorNode("ANSI String Resource")]
		internal sealed class StringResourceMemoryObject : DataResourceMemoryObject, IStringResourceMemoryObject
		{
			/// <summary>
			/// Upper bound on stored text bytes whatever the page size; a small page lowers it
			/// further.
			/// </summary>
			private const int    FirmwareMaxTextLength = 64;
			/// <summary>
			/// Byte written into the last kept position when text is cut, so the display shows that
			/// the string was shortened.
			/// </summary>
			private const byte   HorizontalEllipsisAnsiCharacterCode = 0x85;
			//////////////////////////////////////////////////////
			private StringResourceMemoryObject()
			{
			}
			#region Construction
			//////////////////////////////////////////////////////
			public StringResourceMemoryObject(string ansiString) : base(Calbelia.StreamPoint.MediaRemote.Atlanta.Key.NonContinuationType.StringResource, Encoding.Default.GetBytes(ansiString))
			{
			}
			#endregion

			#region Public methods
			//////////////////////////////////////////////////////
			public override int GetMinSizeToAllocate(IVirtualMemoryManagement virtualMemory)
			{
				// Two bytes beyond the payload are counted in every allocation (see both returns),
				// so the payload may use PageSize minus 2, capped at 64. With 256-byte pages the
				// limit is 64; with 40-byte pages it is 38.
				int length = Math.Min(FirmwareMaxTextLength, virtualMemory.PageSize - 2);

				// The test is strictly greater than, so a payload exactly at the limit is kept
				// whole and gets no ellipsis.
				if (Payload.Length > length)
				{
					// A new, shorter array is built because an array's length cannot change in
					// place.
					byte[] newPayload = new byte[length];
					Array.Copy(Payload, 0, newPayload, 0, length);

					// Overwrites the last kept byte, so the visible text loses one more character.
					// For example, a 100-byte title with a 64-byte limit keeps bytes 0 to 62 plus
					// the ellipsis byte.
					newPayload[length - 1] = HorizontalEllipsisAnsiCharacterCode;

					// The size query has a side effect: the payload is replaced for good, so later
					// writes and AsciiString see the shortened text. A second call finds the
					// length equal to the limit and changes nothing.
					Payload = newPayload;

					// For example, with the 64-byte limit this returns 66.
					return 2 + length;
				}
				else
				{
					// For example, a 10-byte string returns 12 and an empty string returns 2.
					return 2 + Payload.Length;
				}
			}
			#endregion

			#region Public properties
			//////////////////////////////////////////////////////
			[MonitorProperty("Misc.", "ANSI String", false)]
			public string AsciiString
			{
				get
				{
					// Decodes with the same default encoding used to encode, and shows any
					// truncation and ellipsis already applied by a size query.
					return Encoding.Default.GetString(Payload);
				}
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
		/// <summary>
		/// Memory image of the main index table: nine bytes holding pointers to the root menu, the
		/// character map and the first permanent binding. It must sit at the very start of virtual
		/// memory.
		/// </summary>
		[MonitorNode("Index Table")]
		internal sealed class IndexTableMemoryObject : MemoryBlock, IIndexTableMemoryObject
		{
			/// <summary>
			/// Back-reference to the owning table. Every memory-object property below is looked up
			/// through it when needed, never cached.
			/// </summary>
			private IIndexTable m_indexTable;

			//////////////////////////////////////////////////////
			private IndexTableMemoryObject()
			{
			}

			#region Construction
			//////////////////////////////////////////////////////
			public IndexTableMemoryObject(IIndexTable indexTable)
			{
				// Only stores the table. Nothing is reserved or written until Reserve and Write
				// are called.
				m_indexTable = indexTable;
			}
			#endregion

			#region Public properties
			//////////////////////////////////////////////////////
			public override int Size
			{
				get
				{
					// Nine bytes: three pointer slots at offsets 0, 3 and 6, matching the offsets
					// used in Write.
					return 9;
				}
			}
			#endregion

			#region Public methods
			//////////////////////////////////////////////////////
			public override void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
			{
				// The base reservation places the block, so the position check can only run after
				// it.
				base.Reserve(virtualMemory, priority);

				// Contract check that the table landed at virtual base address 0, offset 0 of its
				// page. Any other placement is rejected here instead of being written.
				Require.IsTrue(Pointer.Page.VirtualBaseAddress == 0 && 0 == Pointer.Offset, "Main index table should be at index 0 in page 0.");
			}

			public override void Write()
			{
				// Slot at offset 0: the root menu's pointer, written with no null test. A root
				// menu with a collection memory object must therefore exist before Write.
				Pointer.Page.Write(this, 0, RootMenuMemoryObject.Pointer);

				// Slot at offset 3: the character map pointer, or Pointer.Null when the table has
				// none.
				Pointer.Page.Write(this, 3, (CharacterMapMemoryObject == null) ? Pointer.Null : CharacterMapMemoryObject.Pointer);

				// Slot at offset 6: the first permanent binding, or Pointer.Null when the list is
				// null or empty. Only the first binding is referenced from this table.
				Pointer.Page.Write(this, 6, (PermanentBindingsMemoryObject == null) ? Pointer.Null : PermanentBindingsMemoryObject.Pointer);
			}


			public override void Free()
			{
				// Frees the referenced objects before the table itself. The root menu has no null
				// guard, the same as in Write.
				this.RootMenuMemoryObject.Free();

				if (CharacterMapMemoryObject != null)
					CharacterMapMemoryObject.Free();

				if (PermanentBindingsMemoryObject != null)
					PermanentBindingsMemoryObject.Free();

				// Releases the table's own nine bytes last, after everything it points to.
				base.Free ();
			}
			#endregion

			#region Public properties
			//////////////////////////////////////////////////////
			public IIndexTable IndexTable
			{
				get
				{
					return m_indexTable;
				}
			}

			[MonitorProperty("Misc.", "Root Menu", false)]
			[System.ComponentModel.ReadOnlyAttribute(true)]
			public IMenuItemCollectionMemoryObject RootMenuMemoryObject
			{
				get
				{
					// The 'as' cast gives null when the root menu's memory object is some other
					// kind of block instead of a menu item collection.
					return this.IndexTable.RootMenu.MemoryObject as IMenuItemCollectionMemoryObject;
				}
			}

			[MonitorProperty("Misc.", "Character Map Resource", false)]
			[System.ComponentModel.ReadOnlyAttribute(true)]
			public IResourceMemoryObject CharacterMapMemoryObject
			{
				get
				{
					// Having no character map is a valid state. It yields null, which Write turns
					// into Pointer.Null and Free skips.
					if (null == this.IndexTable.CharacterMap)
					{
						return null;
					}

					return this.IndexTable.CharacterMap.MemoryObject;
				}
			}

			[MonitorProperty("Misc.", "Permanent Bindings", false)]
			[System.ComponentModel.ReadOnlyAttribute(true)]
			public IMemoryBlock PermanentBindingsMemoryObject
			{
				get
				{
					// Null and empty lists give the same result. The short-circuit || keeps Count
					// from being read on a null list.
					if (null == this.IndexTable.PermanentBindings || this.IndexTable.PermanentBindings.Count <= 0)
					{
						return null;
					}
					else
					{
						// Only the first binding is exposed. With three bindings in the list,
						// element 0's memory object is returned.
						return this.IndexTable.PermanentBindings[0].MemoryObject;
					}
				}
			}
			#endregion

			#region Monitoring
			//////////////////////////////////////////////////////
			[MonitorNodeCollection("Attached Objects")]
			private IMemoryBlock[] AttachedObjects
			{
				get
				{
					// Always three entries for the monitor, in the order root menu, character map,
					// bindings; the last two may be null.
					IMemoryBlock[] result = new IMemoryBlock[3];
					result[0] = this.RootMenuMemoryObject;
					result[1] = CharacterMapMemoryObject;
					result[2] = PermanentBindingsMemoryObject;
					return result;
				}
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
		/// <summary>
		/// Turns a stencil's XML specification into a Stencil. The index comes from the shared
		/// 'Stencils' name-to-bytes dictionary, not from the XML.
		/// </summary>
		internal sealed class StencilMemoryBuilder : MemoryBuilder
		{
			/// <summary>
			/// Blocks construction without a device and an object set for the base builder.
			/// </summary>
			private StencilMemoryBuilder()
			{
			}

			#region Construction
			//////////////////////////////////////////////////////
			public StencilMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects) : base(mediaRemote, mediaRemoteObjects)
			{
			}
			#endregion

			#region Public methods
			//////////////////////////////////////////////////////
			public override object Build(System.Xml.XmlNode specificationNode)
			{
				// Reads the id attribute through the handle. The same string is both the
				// dictionary key and the stencil's Id.
				string id =  new Calbelia.Xml.XmlNodeHandle(specificationNode.Attributes["id"]).GetString();
				// Fetches the byte array stored for this id in the 'Stencils' dictionary and uses
				// its first byte as the index, so indexes run from 0 to 255 and any further bytes
				// are ignored. For example, an entry of {3, 9} gives index 3.
				int index = Convert.ToInt32((m_mediaRemoteObjects.Dictionaries["Stencils"] as INameByteArrayCollection)[id][0]);

				// Reads the RowCount child element as an integer, with 0 passed as the default
				// value.
				int rowCount = new Calbelia.Xml.XmlNodeHandle(specificationNode.SelectSingleNode("RowCount")).GetInteger(0);

				// The new stencil is returned but not added to any list; the caller decides where
				// it goes.
				return new Stencil(id, index, rowCount);
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
		using System.Collections;

		/// <summary>
		/// Keeps stencils in a Hashtable keyed by Id. Lookups by id are direct, and two stencils
		/// with the same id cannot be stored together.
		/// </summary>
		internal class StencilList : IStencilList
		{
			private Hashtable m_stencils;

			//////////////////////////////////////////////////////
			public StencilList()
			{
				m_stencils = new Hashtable();
			}
			#region IEnumerable interface
			//////////////////////////////////////////////////////
			public IEnumerator GetEnumerator()
			{
				// Enumerates the stencils, not their ids, in whatever order the Hashtable holds
				// them. That order need not match insertion order.
				return m_stencils.Values.GetEnumerator();
			}
			#endregion

			#region ICollection interface
			//////////////////////////////////////////////////////
			public int Count
			{
				get
				{
					return m_stencils.Count;
				}
			}
			#endregion

			#region IStencilList interface
			//////////////////////////////////////////////////////
			public bool Contains(string stencilId)
			{
				// Matches the id with the default string comparison of Hashtable keys, which is
				// ordinal and case-sensitive.
				return m_stencils.Contains(stencilId);
			}

			public IStencil this[string stencilId]
			{
				get
				{
					// Returns null for an unknown id, because a Hashtable indexer yields null for
					// a missing key.
					return (m_stencils[stencilId] as IStencil);
				}
			}

			public bool Contains(IStencil stencil)
			{
				// Compares by id only, so a different stencil object with the same id counts as
				// contained.
				return Contains(stencil.Id);
			}

			public void Add(IStencil stencil)
			{
				// Hashtable.Add throws ArgumentException when the id is already present, so a
				// duplicate id is rejected, not replaced. A null stencil fails when its Id is
				// read.
				m_stencils.Add(stencil.Id, stencil);
			}

			public void Remove(IStencil stencil)
			{
				// Removes whatever entry has this stencil's id, even if it is a different
				// instance. An unknown id is ignored.
				m_stencils.Remove(stencil.Id);
			}

			public void Clear()
			{
				m_stencils.Clear();
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
		/// <summary>
		/// A menu item with no children: it reports no items, is never a parent and is the ancestor
		/// of nothing. It carries a memory object made for leaves.
		/// </summary>
		internal class LeafMenuItem : MenuItem, ILeafMenuItem
		{
			#region Construction
			//////////////////////////////////////////////////////
			public LeafMenuItem(MenuComponents components) : base(components)
			{
				// Runs after the base constructor, so the leaf memory object is assigned last and
				// is the one kept.
				MemoryObject = new LeafMenuItemMemoryObject(this);
			}
			#endregion

			#region Public methods
			//////////////////////////////////////////////////////
			public override string ToString()
			{
				// Uses the runtime type name, so a subclass prints its own name, for example
				// '[LeafMenuItem: Level=2, Index=5]'.
				return string.Format("[{0}: Level={1}, Index={2}]", this.GetType().Name, Level, Index);
			}
			#endregion

			#region Public properties
			//////////////////////////////////////////////////////
			public override IMenuItemCollection Items
			{
				get
				{
					// Null, not an empty collection, so callers must check IsParent or test for
					// null before iterating.
					return null;
				}
			}
			#endregion
			public override bool IsParent
			{
				get
				{
					return false; // leaf menu items have no children
				}
			}

			/// <summary>
			/// Returns false without looking at the argument, even for null or for this item
			/// itself.
			/// </summary>
			public override bool IsAncestorOf(IMenuItem menuItem)
			{
				return false; // leaf menu items have no children
			}

		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Commands
{
		/// <summary>
		/// Raises the volume of the audio output passed as the first execution parameter by one
		/// step of the remote's volume scale.
		/// </summary>
		internal class ItemVolumeUp : AudioCommand
		{
			/// <summary>
			/// Evaluates to the class name 'ItemVolumeUp', so renaming the class changes the id
			/// this command reports.
			/// </summary>
			public static readonly string CommandId = typeof(ItemVolumeUp).Name;

			#region Construction
			//////////////////////////////////////////////////////
			public ItemVolumeUp(AtlantaMediaRemoteDevice mediaRemote) : base(mediaRemote, false)
			{
			}
			#endregion

			#region Public properties
			//////////////////////////////////////////////////////
			public override string Id
			{
				get
				{
					// Every instance reports the same static id.
					return CommandId;
				}
			}
			#endregion

			#region Protected methods
			//////////////////////////////////////////////////////
			protected override void DoExecute()
			{
				CommandBase.Log.MethodEntry();
				// Expects parameter 0 to be an IAudioOutput. The 'as' cast gives null for anything
				// else, and the next line then dereferences it.
				Calbelia.StreamPoint.Audio.IAudioOutput audioLine = m_parameters[0] as Calbelia.StreamPoint.Audio.IAudioOutput;
				// Acts on the volume of the output's sink, not on the output object itself.
				Calbelia.IO.Audio.IVolume volume = audioLine.AudioSink.Volume;
				// Reads the current level and lets AtlantaMediaRemoteVolume compute the next one,
				// so the step size and any ceiling are decided there, not here.
				float newVolumeLevel = AtlantaMediaRemoteVolume.IncrementLevelScalar(volume.LevelScalar);
				// Writes the new level back with Guid.Empty as the second argument. Reading and
				// writing are separate calls, so a change made between them by someone else is
				// overwritten.
				volume.SetLevelScalar(newVolumeLevel, Guid.Empty);
				// Exit is logged only when nothing above threw.
				CommandBase.Log.MethodExit();
			}
			#endregion
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{

		/// <summary>
		/// The view mode of the 'ARTIST' menu.
		/// </summary>
		public enum ArtistView
		{
			ViewByAlbums, //Under 'Artist', you will see a list of 'Album' submenus. Under each 'Album' submenu, you will see all the songs of the album.
			ViewBySongs
		}

		/// <summary>
		/// Named contrast levels whose values fall from High 0x19 to Low 0x0F, so a larger value
		/// belongs to a higher name.
		/// </summary>
		public enum Contrast
		{
			High = 0x19,
			MediumHigh = 0x17,
			Medium = 0x14,
			MediumLow = 0x11,
			Low = 0x0F
		}

		/// <summary>
		/// Enumeration of logic directions of keypad keys (internal to StreamPoint).
		/// </summary>
		internal enum Direction
		{
			/// <summary>Up.</summary>
			Up,
			/// <summary>Down.</summary>
			Down,
			/// <summary>Backward.</summary>
			Back,
			/// <summary>Forward. Note that this direction is only used for commands and
			/// not outputed by the keypad control.</summary>
			Forward,
			/// <summary>This direction is the walk-around for the DJ to report direct
			/// index to jump to. It doesn't have anything in the firmware.</summary>
			Jump,
			/// <summary>No direction. It is never outputed when a keyup is received.</summary>
			None
		}

		/// <summary>
		/// Action descriptor
		/// </summary>
		public interface IAction
		{
			/// <summary>
			/// Code for specified action
			/// </summary>
			byte Code
			{
				// One byte. Action returns it exactly as given to its constructor.
				get;
			}
			/// <summary>
			/// List of parameters for the action
			/// </summary>
			byte[] Parameters
			{
				// Action returns a new copy on each read, so changing the result has no effect on
				// the action.
				get;
			}

			/// <summary>
			/// The string representing a command sequence which must be sent relative to this action
			/// </summary>
			string Sequence
			{
				// Action returns String.Empty when no sequence was given.
				get;
			}
		}

		/// <summary>Attribute of a media item (e.g. cover, genre, artist, etc.)</summary>
		public interface IAttribute
		{
			/// <summary>Attribute memory object.</summary>
			IAttributeMemoryObject MemoryObject
			{
				get;
			}
			/// <summary>Attribute key.</summary>
			byte Key
			{
				// One byte, the same width as the object keys defined in Key.
				get;
			}
			/// <summary>Attribute value.</summary>
			object Value
			{
				get;
			}
		}

		/// <summary>Collection of attributes.</summary>
		public interface IAttributeList : IEnumerable
		{
			/// <summary>Attribute memory object collection.</summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IMemoryObjectCollection MemoryObjects
			{
				get;
			}
			/// <summary>Number of attributes in the list.</summary>
			int Count
			{
				get;
			}
			/// <summary>Returns the attribute at index i.</summary>
			IAttribute this[int index]
			{
				// Position-based access; GetFromKey below looks an attribute up by key instead.
				get;
			}
			/// <summary>Returns the attribute corresponding to the specified key.</summary>
			/// <param name="key">Attribute key.</param>
			/// <returns>The attribute corresponding to the specified key, e.g. cover.</returns>
			IAttribute GetFromKey(byte key);
			/// <summary>Returns the list of attributes as an array.</summary>
			IAttribute[] ToArray();
			/// <summary>Returns true, if the specified attribute is contained in the list, false otherwise.</summary>
			bool Contains(IAttribute attribute);
			/// <summary>Returns true, if an attribute with the specified key is contained in the list, false otherwise.</summary>
			bool Contains(byte key);
			/// <summary>Returns the index of the specified attribute in the list or -1 if not contained in list.</summary>
			int IndexOf(IAttribute attribute);
			/// <summary>Adds the specified attribute to the end of the list.</summary>
			/// <param name="attribute">Attribute to be added.</param>
			/// <returns>Index of the added attribute.</returns>
			/// <remarks>If the list already contains same key, this method will replace existing one.</remarks>
			int Add(IAttribute attribute);
			/// <summary>Adds specified attributes to the end of the list.</summary>
			/// <param name="attributes">Array of attributes to be added.</param>
			/// <remarks>If the list already contains same key, this method will replace existing one.</remarks>
			void AddRange(IAttribute[] attributes);
			/// <summary>Inserts the specified attribute at index i, and moves all subsequent ones.</summary>
			/// <param name="index">Index at which to insert attribute.</param>
			/// <param name="attribute">Attribute to be inserted.</param>
			void Insert(int index, IAttribute attribute);
			/// <summary>Removes the specified attribute from the list.</summary>
			/// <param name="attribute">Attribute to be removed.</param>
			void Remove(IAttribute attribute);
			/// <summary>Removes the attribute at specified index.</summary>
			/// <remarks>If index is out of bounds of list, nothing happens.</remarks>
			void RemoveAt(int index);
			/// <summary>Empties the list.</summary>
			void Clear();
		}

		/// <summary>A media attribute which can have a cardinality (e.g. year, duration, etc.)</summary>
		public interface IAttributeWithCardinal : IAttribute
		{
			/// <summary>Cardinality format.</summary>
			string Format {
				get;
			}
			/// <summary>Cardinal associated to the attribute (e.g. xxx_CardinalRightTop, xxx_CardinalLeftTop, etc.)</summary>
			int Cardinal {
				get;
			}
		}

		/// <summary>Binding that attachs actions to a specific key.</summary>
		public interface IBinding
		{
			/// <summary>Binding memory object.</summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IBindingMemoryObject MemoryObject
			{
				get;
			}
			/// <summary>Key code.</summary>
			byte HardwareEvent
			{
				get;
			}
			/// <summary>List of actions corresponding to the specified key.</summary>
			IAction[] Actions
			{
				// An array, so one hardware event can carry several actions.
				get;
			}
		}

		/// <summary>Collection of bindings.</summary>
		public interface IBindingList : IEnumerable
		{
			/// <summary>Binding memory object collection.</summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IMemoryObjectCollection MemoryObjects
			{
				get;
			}
			/// <summary>Number of bindings in the collection.</summary>
			int Count
			{
				get;
			}
			/// <summary>Returns the binding at index i.</summary>
			IBinding this[int index]
			{
				// IndexTableMemoryObject reads element 0 of the permanent list to fill its third
				// pointer slot.
				get;
			}
			/// <summary>Returns the list of bindings as an array.</summary>
			IBinding[] ToArray();
			/// <summary>Returns true, if the specified binding is contained in the collection, false otherwise.</summary>
			bool Contains(IBinding binding);
			/// <summary>Returns the index of the specified binding in the list or -1 if not contained in list.</summary>
			int IndexOf(IBinding binding);
			/// <summary>Adds the specified binding to the end of the collection.</summary>
			/// <param name="binding">Binding to be added.</param>
			void Add(IBinding binding);
			/// <summary>Adds specified bindings to the end of the collection.</summary>
			/// <param name="bindings">Array of bindings to be added.</param>
			void AddRange(IBinding[] bindings);
			/// <summary>Inserts the specified binding at index i, and moves all subsequent ones.</summary>
			/// <param name="index">Index at which to insert binding.</param>
			/// <param name="binding">Binding to be inserted.</param>
			void Insert(int index, IBinding binding);
			/// <summary>Removes the specified binding from the collection.</summary>
			/// <param name="binding">Binding to be removed.</param>
			void Remove(IBinding binding);
			/// <summary>Removes the binding at specified index.</summary>
			/// <remarks>If index is out of bounds of collection, nothing happens.</remarks>
			void RemoveAt(int index);
			/// <summary>Empties the collection.</summary>
			void Clear();
			/// <summary>Indicates whether the collection can be shared between different items or not</summary>
			bool IsPrivate
			{
				get;
			}
			/// <summary>Return the next and possibly different binding list that should be used if current bindings are not enough</summary>
			IBindingList NextBindingList
			{
				get;
			}
			/// <summary>Return the first not empty binding list, starting with 'this' and behavior is the same as the one from MenuComponent</summary>
			IBindingList FirstNotEmptyBindingList
			{
				get;
			}
		}

		/// <summary>
		/// Character map list.
		/// </summary>
		public interface ICharacterMapList : IEnumerable
		{
			/// <summary>
			/// Number of character maps in the list.
			/// </summary>
			int Count{get;}

			/// <summary>
			/// Determines if the character map with the specified id is contained in the list.
			/// </summary>
			/// <param name="characterMapId">Identifier of character map.</param>
			/// <returns>True, if character map is contained in the list, false otherwise.</returns>
			bool Contains(string characterMapId);

			/// <summary>
			/// Returns the character map with the specified id.
			/// </summary>
			/// <param name="characterMapId">Identifier of the character map to be returned.</param>
			/// <returns>Character map with specified id.</returns>
			/// <remarks>Null is returned, if specified character map is not contained in the list.</remarks>
			ICharacterMapResource this[string characterMapId]{get;}

			/// <summary>
			/// Determines if the specified character map is contained in the list.
			/// </summary>
			/// <param name="characterMap">Character-map to be checked.</param>
			/// <returns>True, if character map is contained in the list, false otherwise.</returns>
			bool Contains(ICharacterMapResource characterMap);

			/// <summary>
			/// Adds the specified character map to the list.
			/// </summary>
			/// <param name="characterMap">Character map to be added.</param>
			void Add(ICharacterMapResource characterMap);

			/// <summary>
			/// Removes the specified character map from the list.
			/// </summary>
			/// <param name="characterMap">Character map to be removed.</param>
			void Remove(ICharacterMapResource characterMap);

			/// <summary>
			/// Empties the list.
			/// </summary>
			void Clear();
		}

		/// <summary>
		/// Character map.
		/// </summary>
		public interface ICharacterMapResource
		{

			/// <summary>
			/// Identifier of character map.
			/// </summary>
			String Id{get;}

			/// <summary>
			/// Zero-based index of character map in index table.
			/// </summary>
			int Index{get;}

			/// <summary>
			/// .Net font used to create the character map.
			/// </summary>
			System.Drawing.Font Font{get;}

			/// <summary>
			/// Height of .Net font in pixels.
			/// </summary>
			int FontHeightInPixels{get;}

			/// <summary>
			/// Offset of ASCII codes, usually 32 (0x20)
			/// </summary>
			int AsciiOffset{get;}

			/// <summary>
			/// Number of ASCII codes, usually 95 (0x5F)
			/// </summary>
			int AsciiCharCount{get;}

			/// <summary>
			/// List of bitmaps for ASCII characters.
			/// </summary>
			System.Drawing.Bitmap[] CharacterBitmaps{get;}

			/// <summary>
			/// List of bitmaps used as icons.
			/// </summary>
			System.Drawing.Bitmap[] IconBitmaps{get;}

			/// <summary>
			/// List of identifiers of bitmaps (for namesakes see Stencil IDs).
			/// </summary>
			string[] ControlIds{get;}

			/// <summary>
			/// Left margin.
			/// </summary>
			int LeftMargin{get;}

			/// <summary>
			/// Right margin.
			/// </summary>
			int RightMargin{get;}

			/// <summary>
			/// Width of specified character in pixels.
			/// </summary>
			/// <param name="c">Character to be measured.</param>
			/// <returns>Width of specified character in pixels.</returns>
			int GetWidthInPixels(char c);

			/// <summary>
			/// Width of specified string in pixels.
			/// </summary>
			/// <param name="s">String to be measured.</param>
			/// <returns>Width of specified string in pixels.</returns>
			int GetWidthInPixels(string s);

			/// <summary>
			/// Character map resource memory object.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.ICharacterMapResourceMemoryObject MemoryObject{get;}
		}

		/// <summary>
		/// Main index table.
		/// </summary>
		public interface IIndexTable
		{
			/// <summary>
			/// Root menu.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IRootMenu RootMenu{get; set;}

			/// <summary>
			/// Initial set of bindings.
			/// </summary>
			IBindingList PermanentBindings{get; set;}

			/// <summary>
			/// Character map.
			/// </summary>
			ICharacterMapResource CharacterMap{get; set;}

			/// <summary>
			/// Index table memory object.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IIndexTableMemoryObject MemoryObject{get;}
		}

		/// <summary>
		/// Contract for device commands. They are disposable and carry a settable Manager
		/// reference, which queuing through Execute relies on, so Manager must be set before
		/// Execute is called.
		/// </summary>
		public interface IMediaRemoteCommand : System.IDisposable
		{
			/// <summary>
			/// Command ID, useful for logging purpose only.
			/// </summary>
			string Id
			{
				// ItemVolumeUp, for example, returns its class name here.
				get;
			}

			/// <summary>
			/// Reference to the manager invoking the command.
			/// </summary>
			IMediaRemoteCommandManager Manager
			{
				get;
				set;
			}

			/// <summary>
			/// Does this command accept being pushed on the stack when using 'ExecuteOnStack'.
			/// </summary>
			/// <example>false for ExitMenuCommand</example>
			bool Stackable
			{
				get;
			}

			/// <summary>
			/// Executes the command.  First the parameters are checked.  Then the command is queued for execution
			/// through the Manager's GetCommand proxy method. The underlying DoExecute is run at some later time.
			/// </summary>
			/// <param name="parameters">Parameters which may be used by command implementation.</param>
			void Execute(params object[] parameters);

			/// <summary>
			/// Overload to execute a command with no parameters.
			/// </summary>
			void Execute();

			/// <summary>
			/// Execute a command synchronously, not through the queues of ProcessCommand.  Rarely used as it violates the underlying design
			/// intent of the commands and subcommands, but is required for certain useful operations.
			/// </summary>
			void Commit();

			/// <summary>
			/// Rollback any pending effects of a command.  If commit has been run it is too late to rollback, as the commands have already
			/// been committed to memory and the pointers have meaning as notified to the device.  Otherwise, this will undo any parameters passed.
			/// </summary>
			void Rollback();

		}

		/// <summary>
		/// Command manager is saving all commands to be executed on DJ. It is in charge of real time execution
		/// of these commands and quit them as soon as possible when it is no more needed.
		/// </summary>
		public interface IMediaRemoteCommandManager : System.IDisposable
		{

			//////////////////////////////////////////////////////
			/// <summary>
			/// Add the specified command to the list of commands.
			/// </summary>
			/// <param name="id">Unique Id.</param>
			/// <param name="command">MediaRemote command created for an specified command.</param>
			void Add(string id, IMediaRemoteCommand command);

			/// <summary>
			/// List of available commands.
			/// </summary>
			IMediaRemoteCommand[] Commands{get;}

			/// <summary>
			/// Return an instance of a command from its unique string identifier.
			/// </summary>
			/// <param name="id">Id of the command to be returned.</param>
			/// <returns>Instance of the specified command.</returns>
			IMediaRemoteCommand GetCommand(string id);

			/// <summary>
			/// Process the real time execution of each command in the waiting fifo list. It is guaranteeing that previous command are completed (sometimes time-wait),
			/// and cancels all previously-queued 'Ongoing -stacked' commands (all of them can be queued in the 'not-ongoing' fifo)
			/// </summary>
			/// <param name="command">Command to process.</param>
			void ProcessCommand(IMediaRemoteCommand command);

			/// <summary>
			/// Stop the two fifos handling command management and clean all gracefully. A clean shutdown must be performed in case
			/// new commands are passed after 'cancellation'.
			/// </summary>
			void CancelPendingCommands();

			/// <summary>
			/// Shutdown all pending commands and prepare to be destroyed.
			/// </summary>
			void ShutDown();

			/// <summary>
			/// Generic event sent when any command has been processed.
			/// </summary>
			event System.EventHandler CommandProcessed;

		}

		/// <summary>Represents a media remote device.</summary>
		public interface IMediaRemoteDevice
		{
			/// <summary>Returns the data provider corresponding to the qualified name.</summary>
			/// <param name="qualifiedName">The qualified name of the data provider.</param>
			/// <returns>The data procvider corresponding to the qualified name.</returns>
			IDataProvider GetDataProvider(string qualifiedName);

			/// <summary>The Dj memory (instance of DeviceMessageId.Dj).</summary>
			Calbelia.StreamPoint.IO.IAtlantaMediaRemote AtlantaMediaRemote
			{
				get;
			}
			/// <summary>Media Remote configuration.</summary>
			MediaRemoteConfiguration Configuration
			{
				get;
			}
			/// <summary>Virtual Memory Manager.</summary>
			IVirtualMemoryManagement VirtualMemoryManager
			{
				get;
			}
			/// <summary>Physical Memory Manager.</summary>
			IPhysicalMemory PhysicalMemoryManager
			{
				get;
			}

			/// <summary>Signals a page fault has already been processed (by another instance).</summary>
			event PageFaultAlreadyProcessedDelegate PageFaultAlreadyProcessed;
			/// <summary>Signals a selection has changed for prefetching.</summary>
			event SelectedItemChangedDelegate SelectedItemChanged;
			/// <summary>Signals the prefetching has started.</summary>
			event PrefetchDelegate PrefetchStarted;
			/// <summary>Signals the prefetching is done.</summary>
			event PrefetchDelegate PrefetchDone;

		}

		/// <summary>Set of root objects of the media remote.  This corresponds to all of the "valid" objects in the firmware  In practice we primarily use the Main Index Table pointer, the shared bindings list and the stencils, but other capabilities are supported in the firmware.</summary>
		public interface IMediaRemoteObjects
		{
			/// <summary>Main Index Table pointer</summary>
			IIndexTable MainIndexTable
			{
				// The table whose memory object must sit at virtual address 0.
				get;
			}

			/// <summary>Memory builders for the 'Builders' concept.</summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders.MemoryBuilderSet MemoryBuilders
			{
				get;
			}

			/// <summary>List of Binding Lists</summary>
			ISharedBindingListSet SharedBindingLists
			{
				get;
			}

			/// <summary>List of pointer to tables (dictionaries) that reference all resources (via pointer) that has been allocated</summary>
			System.Collections.Hashtable Dictionaries
			{
				// Hashtable keyed by name. StencilMemoryBuilder reads its 'Stencils' entry as an
				// INameByteArrayCollection.
				get;
			}

			/// <summary>List of stencils</summary>
			IStencilList Stencils
			{
				// StencilList is one implementation, keyed by stencil id.
				get;
			}

			/// <summary>List of character maps</summary>
			ICharacterMapList CharacterMaps
			{
				get;
			}

			/// <summary>
			/// List of menu switches.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuSwitchList MenuSwitches
			{
				get;
			}

			/// <summary>List of all menu instances</summary>
			IMenuBuildInfoCollection MenuBuildInfoCollection
			{
				get;
			}
		}

		/// <summary>Media remote menu build information (used to record all the menus built).</summary>
		public interface IMenuBuildInfo
		{
			/// <summary>Id of the menu.</summary>
			string Id
			{
				get;
			}

			/// <summary>The menu which was built from its xml description.</summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuBase Menu
			{
				get;
			}

			/// <summary>The XML node used to build the menu</summary>
			System.Xml.XmlNode Node
			{
				get;
			}
		}

		/// <summary>Collection of menu build informations (one for each menu being built).</summary>
		public interface IMenuBuildInfoCollection : System.Collections.IEnumerable
		{
			/// <summary>Determines if the specified id is contained in the collection.</summary>
			bool Contains(string id);
			/// <summary>Returns the menu build information corresponding to the specified id. Null if not contained.</summary>
			IMenuBuildInfo this[string id] {get; set;}

			/// <summary>Removes the element with the specified id from the collection, if it exists.</summary>
			void Remove(string id);

			/// <summary>Empties the collection.</summary>
			void Clear();
		}

		/// <summary>Data structure that organizes a list of names of entities and their byte array values.  Generalized implementation for
		/// stencils and character map IDs.</summary>
		public interface INameByteArrayCollection
		{
			/// <summary>Number of named entities.</summary>
			int Count
			{
				get;
			}
			/// <summary>List of entity names.</summary>
			ICollection Names
			{
				get;
			}

			/// <summary>Return true of the named entity exists in the collection</summary>
			/// <param name="name">The string name of the entity whose byte array you want.</param>
			/// <returns>A boolean indicating whether there are array values, true if yes, false if not</returns>
			bool Contains(string name);
			/// <summary>Return a named byte array if one exists</summary>
			/// <param name="name">The string name of the entity whose byte array you want.</param>
			byte[] this[string name]
			{
				// StencilMemoryBuilder uses byte 0 of the returned array as a stencil index.
				get;
			}
			/// <summary>Add a named thing to the collection</summary>
			/// <param name="name">Name to associate with the provided byte array.</param>
			/// <param name="bytes">Array of bytes that the name should represent.</param>
			void Add(string name, byte[] bytes);
		}

		/// <summary>
		/// Prompt.
		/// </summary>
		public interface IPrompt
		{
			/// <summary>
			/// The text of the prompt.  No need to support newlines, that should be handled at driver level.
			/// </summary>
			string Message
			{
				get;set;
			}

			/// <summary>
			/// The title of the main menu as we will display it.
			/// </summary>
			string Title
			{
				get;
			}

			/// <summary>
			/// List of root menus that can be proposed in the prompt (only used for navigation menus)
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IRootMenuCollection RootMenus
			{
				get;
			}

			/// <summary>
			/// Index of root menu to be displayed in the list (only used for navigation menus)
			/// </summary>
			int CurrentRootMenuIndex
			{
				get; set;
			}

			/// <summary>
			/// Parent of the currently displayed root menu (only used for navigation menus)
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuBase ParentMenu
			{
				get; set;
			}

			/// <summary>
			/// Since there is two default return menus, this flag allows a switch to the other one during execution.
			/// </summary>
			bool DontGoBackToNavigationMenu
			{
				get; set;
			}

			/// <summary>
			/// Is that a message, confirmation prompt or navigation prompt ?
			/// </summary>
			PromptType Type
			{
				get;
			}

			/// <summary>
			/// Is that an urgent, error, recording prompt ?
			/// </summary>
			PromptSubType SubType
			{
				get;
			}

			/// <summary>
			/// True means the DJ will not recover while we don't answer the prompt (no possibility of continuing), false means it's possible (useful for example if we always want a reply)
			/// </summary>
			bool IsBlocking
			{
				get;
			}

			/// <summary>
			/// Amount of milliseconds the device must swait when displaying the prompt. Use -1 for "infinite" timeout
			/// </summary>
			int Timeout
			{
				get;
			}

			/// <summary>
			/// This is the basic mode, if false it means it can never be interrupted by a navigation prompt !!!
			/// </summary>
			bool IsInterruptible
			{
				get;
			}

			/// <summary>
			/// Only useful with prompts from navigation menu, if false the prompt will clear the screen, if true it will send its text on a new
			/// line and keep the menu current item title. Is generally irrelevant except for selection menus to give them a more fluid look and feel
			/// </summary>
			bool InlineMessage
			{
				get;
			}

			/// <summary>
			/// The user's answer to this prompt.  It is not possible to see negative answers because they are not generated by device (no created on timeout !)
			/// </summary>
			PromptAnswer Answer
			{
				get; set;
			}

			/// <summary>
			/// An index, used mostly by prompt manager to track prompts, and possibly dissuade answering "too old prompts"
			/// </summary>
			int Index
			{
				get;
			}

			/// <summary>
			/// AutoResetEvent that is set when the prompt has been, eh, answered.
			/// </summary>
			System.Threading.AutoResetEvent PromptAnsweredEvent
			{
				get;
			}

			/// <summary>
			/// AutoResetEvent that is set when the prompt is displayed. Call WaitUntilNoPromptDisplayed to know if the prompt has been
			/// displayed or is obsolete.
			/// </summary>
			System.Threading.AutoResetEvent PromptDisplayedEvent
			{
				get;
			}
		}

		/// <summary>
		/// A permanent prompt singleton used for status, augmented with a few prompt-management methods
		/// </summary>
		public interface IPromptManager : IRecord
		{
			/// <summary>
			/// Return the current prompt from DJ. A prompt is current if it has not already been answered.
			/// </summary>
			IPrompt CurrentPrompt
			{
				get;
			}

			/// <summary>
			/// Create a new prompt of the given type.
			/// </summary>
			/// <param name="timeout">Amount of milliseconds the device must swait when displaying the prompt.
			/// Use -1 for "infinite" timeout.</param>
			/// <param name="isInterruptible">This is the basic mode, if false, it means it can never be interrupted
			/// by a navigation prompt.</param>
			IPrompt CreatePrompt(PromptType promptType, PromptSubType promptSubType, string title, string message, int timeout, bool isInterruptible, bool inlineMessage);

			//////////////////////////////////////////////////////
			/// <summary>
			/// This method will wait until the specified prompt has really been displayed in the DJ, or return because it's obsolete or replaced
			/// by another prompt. Don't use it in the physical thread, it's preferrable to use it in a command.
			/// </summary>
			/// <param name="prompt"></param>
			void WaitUntilNoPromptDisplayed(IPrompt prompt);

			/// <summary>
			/// This method waits until the specified prompt is answered by the user or the DJ moves away.
			/// </summary>
			/// <param name="prompt">The prompt to wait for until answer.</param>
			void WaitPromptAnswered(IPrompt prompt);

			/// <summary>
			/// Tell prompt manager that DJ has answered to the prompt (called via Vmm when some zeros are written in a special pointer)
			/// </summary>
			/// <param name="prompt">The prompt which was answered.</param>
			void NotifyPromptAnswered(IPrompt prompt);

			/// <summary>
			/// Tell prompt manager that the prompt is dead and nobody used it, we need to cleanup it from prompt history, or it will be stucked for ever
			/// </summary>
			/// <param name="prompt">The prompt which has completed.</param>
			void NotifyCompletionOfPrompt(IPrompt prompt);

			/// <summary>
			/// Process the answer passed by a device and notify command queue complete (the driver, when tired of waiting the answer)
			/// </summary>
			/// <param name="prompt">The prompt which has been answered.</param>
			/// <param name="answer">The prompt answer.</param>
			void ProcessPromptAnswer(IPrompt prompt, string answer);

			/// <summary>
			/// Indicate we can't do anything anymore with prompts because the device has been disposed
			/// </summary>
			bool IsTerminated
			{
				get;
			}

			/// <summary>
			/// Obsolete. Use IMediaRemoteCommandManager.ShutDown instead.
			/// </summary>
			void ShutDown();

		}

		/// <summary>
		/// Data structure that knows how to reproduce whatever records it has in memory into firmware memory.  Useful for some forms
		/// of "wipe-and-repaint" record production logic that is required for some memory records (ie commands and prompts).
		/// </summary>
		public interface IRecord
		{
			/// <summary>Synchronization object for recording.</summary>
			object MUT
			{
				get;
			}
			/// <summary>
			/// Starts the recording of anything that can be recorded (commands and prompts).
			/// </summary>
			void StartRecording();

			/// <summary>
			/// Stops the recording of anything that can be recorded (commands and prompts).
			/// </summary>
			void StopRecording();
		}

		/// <summary>
		/// A binding list that can be reached by Id through an ISharedBindingListSet.
		/// </summary>
		public interface ISharedBindingList : IBindingList
		{
			/// <summary>
			/// Identifier of the binding list.
			/// </summary>
			string Id
			{
				get;
			}
		}

		/// <summary>
		/// Stencil descriptor
		/// </summary>
		public interface IStencil
		{
			/// <summary>
			/// Stencil ID
			/// </summary>
			string Id
			{
				// StencilList uses this as its Hashtable key, so it must be unique within one list
				// and must not change while the stencil is stored.
				get;
			}

			/// <summary>
			/// Zero-based index of stencil in index table.
			/// </summary>
			int Index
			{
				// StencilMemoryBuilder sets this from byte 0 of the stencil's 'Stencils'
				// dictionary entry, so it stays within 0 to 255.
				get;
			}

			/// <summary>
			/// Number of rows of the stencil.
			/// </summary>
			int RowCount
			{
				// StencilMemoryBuilder reads it from the RowCount XML element, passing 0 as the
				// default.
				get;
			}
		}

		/// <summary>
		/// Stencil list.
		/// </summary>
		public interface IStencilList : IEnumerable
		{
			/// <summary>
			/// Number of stencils in the list.
			/// </summary>
			int Count{get;}

			/// <summary>
			/// Determines if the stencil with the specified id is contained in the list.
			/// </summary>
			/// <param name="stencilId">Identifier of stencils.</param>
			/// <returns>True, if stencil is contained in the list, false otherwise.</returns>
			bool Contains(string stencilId);

			/// <summary>
			/// STencil with specified id or null if not found
			/// </summary>
			/// <param name="stencilId">ID of wanted stencil</param>
			IStencil this[string stencilId]{get;}

			/// <summary>
			/// Determines if the specified stencil is contained in the list.
			/// </summary>
			/// <param name="stencil">Stencil to be checked.</param>
			/// <returns>True, if stencil is contained in the list, false otherwise.</returns>
			bool Contains(IStencil stencil);

			/// <summary>
			/// Adds the specified stencil to the list.
			/// </summary>
			/// <param name="stencil">Stencil to be added.</param>
			void Add(IStencil stencil);

			/// <summary>
			/// Removes the specified stencil from the list.
			/// </summary>
			/// <param name="stencil">Stencil to be removed.</param>
			void Remove(IStencil stencil);

			/// <summary>
			/// Empties the list.
			/// </summary>
			void Clear();
		}

		/// <summary>Allows the page manager to call a custom version of GetPageToOverwrite.
		/// </summary>
		internal interface IVirtualMemoryControl
		{
			/// <summary>Replaces the default GetPageToOverwrite with a custom version.</summary>
			/// <returns>An IMemoryPage, possibly null, that is the next page we can use in a page fault.</returns>
			IMemoryPage GetPageToOverwrite();

		}

		/// <summary>Backlight timeout</summary>
		public enum KeypadBacklight
		{
			NeverOn = 0, // Never on
			/// <summary>
			/// Values other than 0 and 255 equal the timeout in minutes, for example FiveMinutes is
			/// 5.
			/// </summary>
			OneMinute = 1,
			TwoMinutes = 2,
			FiveMinutes = 5,
			/// <summary>
			/// 255 is the largest one-byte value and stands for always on.
			/// </summary>
			AlwaysOn = 255 // 0xFF
		}

		/// <summary>
		/// Each value equals its duration in minutes, for example TwentyMinutes is 20, and 255
		/// means always on as in KeypadBacklight. No member is zero, so a default-initialized field
		/// holds no named value.
		/// </summary>
		public enum LcdDisplayLightDuration
		{
			OneMinute = 1,
			TwoMinutes = 2,
			FiveMinutes = 5,
			TenMinutes = 10,
			TwentyMinutes = 20,
			AlwaysOn = 255 // 0xFF
		}

		/// <summary>
		/// Behavior of sorting of integrated menus.  There are three basic sorting behaviors, starting near the top when positioned at the first, starting
		/// at the first element and settling it in above then below and finally starting at the end then going to the middle.  Further, the ascending and
		/// descending are defined by the Sort object.  In the 3 item basis we have:
		///
		///     NearestItemFirst will start at the first item in a list and put that above itself and the next lowest item below.
		///     AscendingNearestItemFirst will start at the first item in a list and put the item that is ordered below itself above itself then put the item that is above the first item, below it.
		///     DescendingNearestItemFirst will do the opposite.
		///     NearestItemLast will put first in the middle, last in the bottom then missing one above.
		///
		/// These are super-interesting presentations and different behaviors are likely to be associated with different menus for different reasons.  The default strategy is to use
		/// NearestItemFirst because it produces the closest positioning of selected ID3 tags to the user's real location.
		///
		/// </summary>
	    public enum MenuItemSortOrder
	    {
	        /// <summary>
	        /// Zero, and so the value of an unset field of this type. The following members take 1,
	        /// 2 and 3.
	        /// </summary>
	        NearestItemFirst = 0,
	        AscendingNearestItemFirst,
	        DescendingNearestItemFirst,
	        NearestItemLast,
	    };

		public enum OpenTrackAction
		{
			/// <summary>
			/// Zero, so an unset field of this type means Beep.
			/// </summary>
			Beep = 0,
			ReplaceDJListAndPlay = 1,
		}

	    /// <summary>Delegate method declaration</summary>
	    public delegate void PrefetchDelegate(Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuItem menuItem, int lowIndex, int mediumIndex, int highIndex, int lowUsefulIndex, int highUsefulIndex);

		/// <summary>
		/// Event handling for Prompt Box feature.
		/// </summary>
		internal delegate void PromptBoxAnsweredEventHandler(object sender, PromptBoxAnsweredEventArgs e);

        /// <summary>
        /// Declaration order gives Up 0, None 1 and Down 2, so Up is the default value of an
        /// unset field.
        /// </summary>
        internal enum ScrollingDirection
        {
            /// <summary>Scrolling up/off.</summary>
            Up,
            /// <summary>Not scrolling (paused).</summary>
            None,
            /// <summary>Scrolling down/off.</summary>
            Down
        };

	    /// <summary>Delegate method declaration</summary>
	    public delegate void SelectedItemChangedDelegate(Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuItem menuItem, int wheelSpeed);

		/// <summary>
		/// Sleep timeout
		/// </summary>
		public enum SleepTimeout
		{
			/// <summary>
			/// Each value equals minutes, for example ThirtyMinutes is 30, and 255 keeps the device
			/// on.
			/// </summary>
			TenMinutes = 10,
			TwentyMinutes = 20,
			ThirtyMinutes = 30,
			SixtyMinutes = 60,
			AlwaysOn = 255 // 0xFF
		}

		/// <summary>
		/// Event handler for user preferences.
		/// </summary>
		public delegate void UserPreferencesEventHandler(object sender, UserPreferencesEventArgs e);

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
		/// <summary>
		/// Builds a media item from XML specification.
		/// </summary>
		public interface IMediaItemMemoryBuilder
		{
			/// <summary>
			/// Builds the media item specified by the media item specification and fills in its attributes from source item.
			/// </summary>
			object Build(System.Xml.XmlNode specificationNode, MediaItem sourceItem);
		}

		/// <summary>
		/// Builder interface of memory builders.
		/// </summary>
		public interface IMemoryBuilder
		{
			/// <summary>
			/// Builds an object from a specification option (i.e. XML node).
			/// </summary>
			/// <param name="specificationNode">Specification of an object to be built like a menu or a media item.</param>
			/// <returns>Menu</returns>
			object Build(System.Xml.XmlNode specificationNode);
		}

		/// <summary>
		/// Menu builder interface for parent menu memory builders like rootmenu or submenu.
		/// </summary>
		public interface IMenuMemoryBuilder
		{
			/// <summary>
			/// Builds a menu from its specification and fills in content items from specified source item.
			/// </summary>
			/// <param name="specificationNode">Specification of the menu to be build.</param>
			/// <param name="sourceItem">Source media item used to fill in the menu.</param>
			/// <param name="menuDepth">Depth of the menu to be build.
			/// 0 is root, sub-menu depth starts from 1 for the item menus traversed by up/back key.</param>
			/// <param name="nbMenuLevelsToBuild">Number of levels to build from the menu to be build.</param>

			/// <param name="cancelable">Indicates if the menu can be canceled or not (not prefetched or always present in memory).
			/// This flag is set to true for all childs.</param>
			/// <param name="buildStaticOnly">Indicates that only static menu items need to be built (this is a subset of all items of a menu, namely non-dynamic items)</param>
			/// <returns>Menu</returns>
			object Build(System.Xml.XmlNode specificationNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable, bool buildStaticOnly);

			/// <summary>
			/// Builds a menu from its specification and fills in content items from specified source item.
			/// </summary>
			/// <param name="specificationNode">Specification of the menu to be build.</param>
			/// <param name="sourceItem">Source media item used to fill in the menu.</param>
			/// <param name="menuDepth">Depth of the menu to be build.
			/// 0 is root, sub-menu depth starts from 1 for the item menus traversed by up/back key.</param>
			/// <param name="nbMenuLevelsToBuild">Number of levels to build from the menu to be build.</param>

			/// <param name="cancelable">Indicates if the menu can be canceled or not (not prefetched or always present in memory).
			/// This flag is set to true for all childs.</param>
			/// <returns>Menu</returns>
			object Build(System.Xml.XmlNode specificationNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable);



			/// <summary>
			/// Builds a menu from its specification and fills in content items from specified source item.
			/// </summary>
			/// <param name="specificationNode">Specification of the menu to be build.</param>
			/// <param name="sourceItem">Source media item used to fill in the menu.</param>
			/// <param name="menuDepth">Depth of the menu to be build.
			/// 0 is root, sub-menu depth starts from 1 for the item menus traversed by up/back key.</param>
			/// <param name="nbMenuLevelsToBuild">Number of levels to build from the menu to be build.</param>
			/// <returns>Menu</returns>
			object Build(System.Xml.XmlNode specificationNode, MediaItem sourceItem, int menuDepth, int nbMenuLevelsToBuild);






			/// <summary>
			/// Builds a menu from its specification.
			/// </summary>
			/// <param name="specificationNode">Specification of the menu to be build.</param>
			/// <param name="menuDepth">Depth of the menu to be build.
			/// 0 is root, sub-menu depth starts from 1 for the item menus traversed by up/back key.</param>
			/// <param name="nbMenuLevelsToBuild">Number of levels to build from the menu to be build.</param>

			/// <param name="cancelable">Indicates if the menu can be canceled or not (not prefetched or always present in memory).
			/// This flag is set to true for all childs.</param>
			/// <param name="buildStaticOnly">Indicates that only static menu items need to be built (this is a subset of all items of a menu, namely non-dynamic items)</param>
			/// <returns>Menu</returns>
			object Build(System.Xml.XmlNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable, bool buildStaticOnly);


			/// <summary>
			/// Builds a menu from its specification.
			/// </summary>
			/// <param name="specificationNode">Specification of the menu to be build.</param>
			/// <param name="menuDepth">Depth of the menu to be build.
			/// 0 is root, sub-menu depth starts from 1 for the item menus traversed by up/back key.</param>
			/// <param name="nbMenuLevelsToBuild">Number of levels to build from the menu to be build.</param>

			/// <param name="cancelable">Indicates if the menu can be canceled or not (not prefetched or always present in memory).
			/// This flag is set to true for all childs.</param>
			/// <returns>Menu</returns>
			object Build(System.Xml.XmlNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable);



			/// <summary>
			/// Builds a menu from its specification.
			/// </summary>
			/// <param name="specificationNode">Specification of the menu to be build.</param>
			/// <param name="menuDepth">Depth of the menu to be build.
			/// 0 is root, sub-menu depth starts from 1 for the item menus traversed by up/back key.</param>
			/// <param name="nbMenuLevelsToBuild">Number of levels to build from the menu to be build.</param>
			/// <returns>Menu</returns>
			object Build(System.Xml.XmlNode specificationNode, int menuDepth, int nbMenuLevelsToBuild);
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
		/// <summary>
		/// Attribute memory object
		/// </summary>
		public interface IAttributeMemoryObject : Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Reference to an attribute.
			/// </summary>
			IAttribute Attribute
			{
				get;
			}

			/// <summary>
			/// Reference to the next attribute memory object.
			/// </summary>
			IAttributeMemoryObject NextMemoryObject
			{
				get;
				// Settable so attribute memory objects can be linked into a chain after
				// construction.
				set;
			}

			/// <summary>
			/// Reference to the attribute value that is stored in memory. Used to release memory and get virtual address.
			/// </summary>
			IResourceMemoryObject ResourceMemoryObject
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Binding memory object.
		/// </summary>
		public interface IBindingMemoryObject : Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Binding.
			/// </summary>
			IBinding Binding
			{
				get;
			}
			/// <summary>
			/// Reference to next binding memory object.
			/// </summary>
			IBindingMemoryObject NextMemoryObject
			{
				get;
				// Settable so binding memory objects can be chained. The index table points only
				// at the head of this chain.
				set;
			}
		}

		/// <summary>
		/// Character map memory object.
		/// </summary>
		public interface ICharacterMapResourceMemoryObject : Calbelia.StreamPoint.Vmm.IMemoryBlock, Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IResourceMemoryObject
		{
			/// <summary>
			/// Character map resource.
			/// </summary>
			ICharacterMapResource CharacterMapResource
			{
				get;
			}
		}

		/// <summary>
		/// In-memory representatino of the main index table which provides access to all other memory structures and
		/// makes up the first page in the device.
		/// </summary>
		public interface IIndexTableMemoryObject : Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Memory object of the root menu.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IMenuItemCollectionMemoryObject RootMenuMemoryObject
			{
				get;
			}
			/// <summary>
			/// Memory object of character map.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IResourceMemoryObject CharacterMapMemoryObject
			{
				// IndexTableMemoryObject returns null here when the table has no character map.
				get;
			}
			/// <summary>
			/// Memory object of the initial binding list
			/// </summary>
			Calbelia.StreamPoint.Vmm.IMemoryBlock PermanentBindingsMemoryObject
			{
				// IndexTableMemoryObject returns null here when the permanent list is null or
				// empty.
				get;
			}

			/// <summary>
			/// Associated index table object.
			/// </summary>
			IIndexTable IndexTable
			{
				get;
			}
		}

		/// <summary>
		/// Leaf menu item memory object.
		/// </summary>
		public interface ILeafMenuItemMemoryObject : IMenuItemMemoryObject, IMenuMemoryObject, Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Memory object of the first binding of the the linked list of bindings.
			/// </summary>
			IBindingMemoryObject FirstBindingMemoryObject
			{
				get;
			}

			/// <summary>
			/// Memory object of the first attribute of the linked list of attributes.
			/// </summary>
			IAttributeMemoryObject FirstAttributeMemoryObject
			{
				get;
			}
		}

		/// <summary>Collection of memory objects of the same type (e.g. bindings) which are allocated to virtual memory.</summary>
		public interface IMemoryObjectCollection : IEnumerable
		{
			/// <summary>Number of memory objects of the same type in the collection.</summary>
			int Count
			{
				get;
			}
			/// <summary>Indicates if memory objects are reserved or not.</summary>
			bool IsReserved
			{
				get;
			}
			/// <summary>Pointer to location of first object of collection.</summary>
			Calbelia.StreamPoint.Vmm.Pointer Pointer
			{
				get;
			}
			/// <summary>Pages to which objects in the collection belong to.</summary>
			Calbelia.Collections.Set Pages
			{
				get;
			}

			/// <summary>Reserves all objects in the collection.</summary>
			/// <param name="virtualMemory">Memory (pages) to be reserved from.</param>
			/// <param name="priority">Priority of memory management.</param>
			void Reserve(Calbelia.StreamPoint.Vmm.IVirtualMemoryManagement virtualMemory, int priority);

			/// <summary>
			/// Frees all objects in the collection.
			/// </summary>
			void Free();
		}

		/// <summary>
		/// Menu item collection memory object.
		/// </summary>
		public interface IMenuItemCollectionMemoryObject : IMenuItemMemoryObject, IMenuMemoryObject, Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Memory object of the first binding.
			/// </summary>
			IBindingMemoryObject FirstBindingMemoryObject
			{
				get;
			}

			/// <summary>
			/// Memory object of the first attribute.
			/// </summary>
			IAttributeMemoryObject FirstAttributeMemoryObject
			{
				get;
			}

			/// <summary>Sets the currently selected child item of this collection.</summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuItem SelectedChildItem
			{
				get;set;
			}

			///<summary>Resets the selected child item as default. Used by builder to re-use pre-built memory object.</summary>
			void ResetSelectedChildItem();
			/// <summary>Returns the memory object of the currently selected child.</summary>
			IMenuMemoryObject SelectedChildItemMemoryObject
			{
				get;
			}
			/// <summary>Virtual address of currently selected child.</summary>
			int SelectedChildItemMemoryObjectVirtualAddress
			{
				get;
			}
			/// <summary>Returns the index of the selected row or if collection is a browse collection the negated index of the top item.</summary>
			int SelectedRowOffset
			{
				get; set;
			}
			/// <summary>Virtual address of currently selected row.</summary>
			int SelectedRowOffsetVirtualAddress
			{
				get;
			}
			/// <summary>Count of children in menu item collection.</summary>
			ushort ChildrenMenuItemsCount
			{
				// A ushort, so one collection counts at most 65535 children.
				get; set;
			}
		}

		/// <summary>
		/// Menu item memory object interface.
		/// </summary>
		public interface IMenuItemMemoryObject : Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IMenuMemoryObject, Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Memory object of parent menu.
			/// </summary>
			IMenuMemoryObject ParentMenuMemoryObject
			{
				get;
			}

			/// <summary>
			/// Zero-based index of display stencil.
			/// </summary>
			byte StencilId
			{
				get;
			}

			/// <summary>
			/// Zero-based menu-item specific index.
			/// </summary>
			ushort MenuIndex
			{
				set;
				// A ushort, so indexes run from 0 to 65535.
				get;
			}

			/// <summary>
			/// Virtual address of menu index.
			/// </summary>
			int MenuIndexVirtualAddress
			{
				get;
			}
		}

		/// <summary>
		/// Base interface for all menu memory pointer.
		/// </summary>
		public interface IMenuMemoryObject : Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Menu component associated with menu memory object.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuBase MenuComponent
			{
				get;
			}

			/// <summary>
			/// Previous item before previous button was pressed.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuItem PreviousItem
			{
				get;
			}

			/// <summary>
			/// Memory object of previous menu item as read from memory.
			/// </summary>
			IMenuMemoryObject PreviousItemMemoryObject
			{
				get;
			}

			/// <summary>
			/// Memory object of previous menu item as overriden for wraparound/empty-row specifications.
			/// Mainly corresponds to Input Back on top.
			/// </summary>
			IMenuMemoryObject OverridenPreviousItemMemoryObject
			{
				get;
				set;
			}

			/// <summary>
			/// Virtual address of pointer to previous item.
			/// </summary>
			int PreviousItemPointerVirtualAddress
			{
				get;
			}

			/// <summary>
			/// Next menu item defined by next button.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.Menu.IMenuItem NextItem
			{
				get;
			}

			/// <summary>
			/// Memory object of next menu item as read from memory.
			/// </summary>
			IMenuMemoryObject NextItemMemoryObject
			{
				get;
			}

			/// <summary>
			/// Memory object of next menu item as overriden for wraparound specifications.
			/// </summary>
			IMenuMemoryObject OverridenNextItemMemoryObject
			{
				get;
				set;
			}

			/// <summary>
			/// Virtual address of pointer to next item.
			/// </summary>
			int NextItemPointerVirtualAddress
			{
				get;
			}
			/// <summary>
			/// First attribute virtual address
			/// </summary>
			int Attribute0VirtualAddress
			{
				get;
			}
		}

		/// <summary>
		/// Memory representation of resource (font, character-bitmap, icon bitmap, etc.) or any other type of non-continuable object not inherently decodable at the device.
		/// </summary>
		public interface IResourceMemoryObject : Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// Application-level key (1-byte) of object.
			/// </summary>
			byte Key
			{
				// StringResourceMemoryObject passes NonContinuationType.StringResource, 224, for
				// this key.
				get;
			}
			/// <summary>
			/// Bytes which are the resource memory object's payload.
			/// </summary>
			byte[] Payload
			{
				// For a string resource, GetMinSizeToAllocate may replace this with a shortened
				// copy ending in an ellipsis byte.
				get;
			}
			/// <summary>
			/// Whether the resource memory object can be broken to respect the memory size limits.
			/// </summary>
			bool IsSplitable
			{
				get;
			}
			/// <summary>
			/// For "splittable" resources, which can be broken to respect the data size limits per page, the memory object holding the continuation.
			/// </summary>
			Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects.IResourceMemoryObject ContinuationMemoryObject
			{
				get;
			}
		}

		/// <summary>
		/// String resource memory object.
		/// </summary>
		public interface IStringResourceMemoryObject : IResourceMemoryObject, Calbelia.StreamPoint.Vmm.IMemoryBlock
		{
			/// <summary>
			/// ANSI string.
			/// </summary>
			string AsciiString
			{
				// StringResourceMemoryObject decodes this from Payload with the default ANSI
				// encoding.
				get;
			}
		}

}
namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
		/// <summary>
		/// Collection types.
		/// </summary>
		public enum CollectionId
		{
			/// <summary>
			/// Zero, so it is the default value; Fast follows as 1.
			/// </summary>
			Normal  = 0,
			Fast
		}

}
