/*
 * Holds a stencil's id, index and row count, set once by the public constructor and only read
 * afterward; ToString shows the id and row count but not the index.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	internal class Stencil : IStencil
	{
		private string m_id;
		private int m_index;
		private int m_rowCount;

		private Stencil()
		{
		}

		public Stencil( string id, int index, int rowCount ) : this()
		{
			m_id = id;
			m_index = index;
			m_rowCount = rowCount;
		}

		public override string ToString()
		{
			// For example, id "List" with 3 rows formats as "[Stencil: Id=List, RowCount=3]".
			return string.Format( "[{0}: Id={1}, RowCount={2}]", typeof( Stencil ).Name, Id, RowCount );
		}

		#region IStencil Members

		public string Id
		{
			get { return m_id; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public int RowCount
		{
			get { return m_rowCount; }
		}

		#endregion IStencil Members
	}
}
