/*
 * Builds a list of button bindings from a specification node. If the node has no Binding children,
 * the shared list named by its ref attribute is returned as is. Otherwise a private list is
 * created, seeded from the shared list when one exists, and filled from the node's bindings.
 * FillBindingList turns each binding into a hardware event byte and actions decoded from the
 * HardwareEvents and Actions dictionaries.
 */
using System;
using System.Xml;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Globalization;
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	#region Type BindingListMemoryBuilder
	internal sealed class BindingListMemoryBuilder : MemoryBuilder
	{
		#region Constructors
		private BindingListMemoryBuilder() { ; }

		public BindingListMemoryBuilder( IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects )
			: base( mediaRemote, mediaRemoteObjects )
		{ ; }
		#endregion

		#region Methods
		public override object Build( XmlNode specificationNode )
		{
			string uid = new XmlNodeHandle( specificationNode.Attributes[ "ref" ] ).GetString();
			IBindingList sharedBindingList = m_mediaRemoteObjects.SharedBindingLists[ uid ];

			IBindingList bindingList;

			// With no Binding children the shared instance itself is returned, not a copy.
			if( specificationNode.SelectNodes( "Binding" ).Count == 0 )
			{
				bindingList = sharedBindingList;
			}
			else
			{
				if( sharedBindingList == null )
				{
					bindingList = new PrivateBindingList();
				}
				else
				{
					bindingList = new PrivateBindingList( sharedBindingList );
				}

				FillBindingList(
					m_mediaRemoteObjects.Dictionaries[ "HardwareEvents" ] as INameByteArrayCollection,
					m_mediaRemoteObjects.Dictionaries[ "Actions" ] as INameByteArrayCollection,
					specificationNode,
					bindingList );
			}

			return bindingList;
		}

		public static void FillBindingList( INameByteArrayCollection hardwareEventDictionary, INameByteArrayCollection actionDictionary, XmlNode bindingListNode, IBindingList bindingList )
		{
			// The given list is cleared first, then one Binding is added per Binding node, in
			// document order.
			bindingList.Clear();

			foreach( XmlNode bindingNode in bindingListNode.SelectNodes( "Binding" ) )
			{
				string hardwareEventUID = new XmlNodeHandle( bindingNode.Attributes[ "hardwareEvent" ] ).GetString();
				// Only the first byte of the hardware event's dictionary entry is used.
				byte hardwareEvent = hardwareEventDictionary[ hardwareEventUID ][ 0 ];

				System.Collections.ArrayList actions = new System.Collections.ArrayList();
				foreach( XmlNode actionNode in bindingNode.SelectNodes( "Action" ) )
				{
					string actionUID = new XmlNodeHandle( actionNode.Attributes[ "ref" ] ).GetString();
					byte actionType = 0;
					bool hasSubType = false;
					byte[] content = actionDictionary[ actionUID ];
					byte actionId = content[ 0 ];
					// An entry of exactly two bytes carries a sub-type in its second byte; any
					// other length is treated as having no sub-type.
					if( content.Length == 2 )
					{
						hasSubType = true;
						actionType = content[ 1 ];
					}

					XmlNode parameterNode = actionNode.SelectSingleNode( "Params" );

					string[] parameters;

					if( parameterNode == null )
					{
						parameters = new string[ 0 ];
					}
					else
					{
						// Params are comma-separated hex bytes. For example "0A,FF" gives 0x0A and
						// 0xFF, and with sub-type 3 the array becomes [3, 0x0A, 0xFF]. A value
						// above FF or with non-hex characters makes Convert.ToByte throw.
						parameters = parameterNode.InnerText.Split( ',' );
					}

					Action action;
					if( hasSubType )
					{
						byte[] parameterBytes = new byte[ parameters.Length + 1 ];
						parameterBytes[ 0 ] = actionType;
						for( int i = 0; i < parameters.Length; i++ )
						{
							parameterBytes[ i + 1 ] = Convert.ToByte( parameters[ i ], 16 );
						}

						// The sequence attribute is read only for sub-typed actions; a missing or
						// empty one selects the constructor without a sequence.
						XmlNode sequenceNode = actionNode.Attributes[ "sequence" ];
						string sequence = sequenceNode != null ? sequenceNode.InnerText : String.Empty;

						action = sequence.Length == 0 ? new Action( actionUID, actionId, parameterBytes ) : new Action( actionUID, actionId, parameterBytes, sequence );
					}
					else
					{
						byte[] parameterBytes = new byte[ parameters.Length ];
						for( int i = 0; i < parameters.Length; i++ )
						{
							parameterBytes[ i ] = Convert.ToByte( parameters[ i ], 16 );
						}

						action = new Action( actionUID, actionId, parameterBytes );
					}
					actions.Add( action );
				}

				// ToArray(typeof(Action)) yields an Action[], which is then used as the binding's
				// IAction array.
				bindingList.Add( new Binding( hardwareEvent, actions.ToArray( typeof( Action ) ) as IAction[] ) );
			}
		}
		#endregion
	}
	#endregion
}
