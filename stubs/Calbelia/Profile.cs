// Stand-in for the maker's Calbelia.Profile library: settings stored per section and entry in XML files, so they are read back at the next start.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Calbelia.Profile
{
	/// <summary>Settings by section and entry; a missing entry reads as the given default.</summary>
	public interface IProfile
	{
		string GetValue(string section, string entry, string defaultValue);
		int GetValue(string section, string entry, int defaultValue);
		bool GetValue(string section, string entry, bool defaultValue);
		void SetValue(string section, string entry, string value);
	}

	/// <summary>The settings of one section of a profile.</summary>
	public interface ISingleSectionProfile
	{
		int GetValue(string entry, int defaultValue);
		bool GetValue(string entry, bool defaultValue);
	}

	/// <summary>Names a product, and the folder that holds its profile files.</summary>
	public sealed class ProductId
	{
		public ProductId(string name, string folder) { Folder = folder; }

		/// <summary>A product whose files are in the user's application data folder, under its name.</summary>
		public ProductId(string name)
			: this(name, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name)) { }

		public string Folder { get; private set; }

		/// <summary>The running product; by default named after the entry assembly. A host sets it before any profile is read.</summary>
		public static ProductId Current { get; set; } =
			new ProductId((Assembly.GetEntryAssembly() ?? typeof(ProductId).Assembly).GetName().Name);
	}

	/// <summary>
	/// A profile kept in an XML file: &lt;Profile&gt;&lt;Section name=".."&gt;&lt;Entry name=".."&gt;value&lt;/Entry&gt;..
	/// The file is read when the profile is created and written on each SetValue.
	/// </summary>
	public class XmlFileProfile : IProfile
	{
		private readonly string m_path;
		private readonly XmlDocument m_document = new XmlDocument();

		public XmlFileProfile(string path)
		{
			m_path = path;
			if (File.Exists(path)) m_document.Load(path);
			else m_document.AppendChild(m_document.CreateElement("Profile"));
		}

		public string GetValue(string section, string entry, string defaultValue)
		{
			lock (m_document)
			{
				XmlElement element = Find(section, entry, false);
				return element == null ? defaultValue : element.InnerText;
			}
		}

		public int GetValue(string section, string entry, int defaultValue)
		{
			int value;
			return int.TryParse(GetValue(section, entry, (string)null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public bool GetValue(string section, string entry, bool defaultValue)
		{
			bool value;
			return bool.TryParse(GetValue(section, entry, (string)null), out value) ? value : defaultValue;
		}

		public void SetValue(string section, string entry, string value)
		{
			lock (m_document)
			{
				Find(section, entry, true).InnerText = value;
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_path)));
				m_document.Save(m_path);
			}
		}

		private XmlElement Find(string section, string entry, bool create)
		{
			XmlElement sectionElement = Child(m_document.DocumentElement, "Section", section, create);
			return sectionElement == null ? null : Child(sectionElement, "Entry", entry, create);
		}

		private static XmlElement Child(XmlElement parent, string tag, string name, bool create)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null && element.Name == tag && element.GetAttribute("name") == name) return element;
			}
			if (!create) return null;
			XmlElement child = parent.OwnerDocument.CreateElement(tag);
			child.SetAttribute("name", name);
			return (XmlElement)parent.AppendChild(child);
		}
	}

	/// <summary>The per-user settings of a product (no registry here: an XML file "CurrentUser.xml" in the product's folder).</summary>
	public static class RegistryProfile
	{
		public static IProfile GetCurrentUser(ProductId product)
		{
			return new XmlFileProfile(Path.Combine(product.Folder, "CurrentUser.xml"));
		}
	}

	/// <summary>The settings of the running product: the XML file "Product.xml" in its folder.</summary>
	public static class ProfileRepository
	{
		private static IProfile s_currentProduct;

		public static IProfile CurrentProduct
		{
			get
			{
				lock (typeof(ProfileRepository))
				{
					return s_currentProduct ?? (s_currentProduct = new XmlFileProfile(Path.Combine(ProductId.Current.Folder, "Product.xml")));
				}
			}
		}
	}

	/// <summary>One section of a profile.</summary>
	public class SingleSectionProfile : ISingleSectionProfile
	{
		private readonly IProfile m_profile;
		private readonly string m_section;

		public SingleSectionProfile(IProfile profile, string section) { m_profile = profile; m_section = section; }

		public int GetValue(string entry, int defaultValue) { return m_profile.GetValue(m_section, entry, defaultValue); }

		public bool GetValue(string entry, bool defaultValue) { return m_profile.GetValue(m_section, entry, defaultValue); }
	}
}

namespace Calbelia.Profile
{
	/// <summary>The product's settings that apply to the calling thread.</summary>
	public static class ProductSettings
	{
		/// <summary>Gives the calling thread the user's interface language (the system's, here).</summary>
		public static void SetCurrentUICulture()
		{
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InstalledUICulture;
		}
	}
}
