// Stand-in for the maker's Calbelia.Resources library: lookup of an assembly's embedded resources (string tables, images, files).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;

namespace Calbelia.Resources
{
	/// <summary>Resources by id.</summary>
	public interface IResourceTable : IDisposable
	{
		/// <summary>The resource with the given id, or null when there is none.</summary>
		object GetObject(string id);

		/// <summary>The string with the given id, or null when there is none.</summary>
		string GetString(string id);
	}
}

namespace Calbelia.Resources.Assembly
{
	using Calbelia.Resources;

	/// <summary>
	/// The manifest resources of one assembly. GetObject(id) gives the string of that id from a
	/// *.resources string table if one holds it; else the manifest resource named id, as a Bitmap
	/// for an image file (.png, .bmp, .gif, .ico) or as a Stream otherwise; else null.
	/// </summary>
	public class AssemblyResourceTable : IResourceTable
	{
		private static readonly string[] ImageExtensions = { ".png", ".bmp", ".gif", ".ico" };
		private readonly System.Reflection.Assembly m_assembly;
		private readonly Dictionary<string, string> m_strings = new Dictionary<string, string>();

		public AssemblyResourceTable(System.Reflection.Assembly assembly)
		{
			m_assembly = assembly;
			foreach (string name in assembly.GetManifestResourceNames())
			{
				if (!name.EndsWith(".resources", StringComparison.OrdinalIgnoreCase)) continue;
				using (ResourceReader reader = new ResourceReader(assembly.GetManifestResourceStream(name)))
				{
					var entries = reader.GetEnumerator();
					while (entries.MoveNext())
					{
						if (entries.Value is string text && !m_strings.ContainsKey((string)entries.Key)) m_strings[(string)entries.Key] = text;
					}
				}
			}
		}

		public object GetObject(string id)
		{
			string text;
			if (m_strings.TryGetValue(id, out text)) return text;
			Stream stream = m_assembly.GetManifestResourceStream(id);
			if (stream == null) return null;
			if (Array.IndexOf(ImageExtensions, Path.GetExtension(id).ToLowerInvariant()) < 0) return stream;
			using (stream)
			{
				// A copy, so the bitmap does not depend on the stream it was read from.
				using (Bitmap bitmap = new Bitmap(stream)) return new Bitmap(bitmap);
			}
		}

		public string GetString(string id)
		{
			string text;
			return m_strings.TryGetValue(id, out text) ? text : null;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// The resources of an assembly, looked up first in its satellite assemblies for the current UI
	/// culture and its parent cultures (when asked for), then in the assembly itself (the base table).
	/// </summary>
	public class ResourceStack : IResourceTable
	{
		private readonly List<IResourceTable> m_tables = new List<IResourceTable>();

		public ResourceStack(System.Reflection.Assembly assembly, bool useSatellites)
		{
			if (useSatellites)
			{
				for (CultureInfo culture = CultureInfo.CurrentUICulture; !Equals(culture, CultureInfo.InvariantCulture); culture = culture.Parent)
				{
					try { m_tables.Add(new AssemblyResourceTable(assembly.GetSatelliteAssembly(culture))); }
					catch (FileNotFoundException) { }
					catch (FileLoadException) { }
				}
			}
			BaseTable = new AssemblyResourceTable(assembly);
			m_tables.Add(BaseTable);
		}

		/// <summary>The table of the assembly itself.</summary>
		public IResourceTable BaseTable { get; private set; }

		public object GetObject(string id)
		{
			foreach (IResourceTable table in m_tables)
			{
				object value = table.GetObject(id);
				if (value != null) return value;
			}
			return null;
		}

		public string GetString(string id)
		{
			foreach (IResourceTable table in m_tables)
			{
				string value = table.GetString(id);
				if (value != null) return value;
			}
			return null;
		}

		public void Dispose()
		{
			foreach (IResourceTable table in m_tables) table.Dispose();
			m_tables.Clear();
		}
	}
}
