// Stand-in for the maker's Calbelia base library: the Disposable base class and ICancelable.
using System;

namespace Calbelia
{
	/// <summary>
	/// Base class for the dispose pattern: Dispose() calls Dispose(true) once, the finalizer calls
	/// Dispose(false).
	/// </summary>
	public abstract class Disposable : IDisposable
	{
		private bool m_disposed;

		~Disposable()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			if (m_disposed) return;
			m_disposed = true;
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected abstract void Dispose(bool disposing);
	}

	/// <summary>Something whose work can be asked to stop.</summary>
	public interface ICancelable
	{
		bool CancelRequested { set; }
	}
}
