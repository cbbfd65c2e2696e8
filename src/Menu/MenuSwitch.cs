/*
 * Models one on/off switch of a menu, keyed by a dotted name whose first part names the owning
 * menu. It holds the memory objects that supply the enabled and disabled text, plus a separate
 * status string. The enabled flag starts false and changes only through Toggle.
 */
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Represents a characteristic of a menu item that determines how the graphic and the text
	/// of a menu item are rendered.
	/// </summary>
	internal class MenuSwitch : IMenuSwitch
	{
		#region Fields

		/// <summary>
		/// Holds <see cref="Key"/>.
		/// </summary>
		private string m_key = null;

		/// <summary>
		/// Holds <see cref="Current"/>.
		/// </summary>
		private string m_current = null;

		/// <summary>
		/// Holds <see cref="Enabled"/> as a string eg."disabled" or "enabled".
		/// </summary>
		private string m_status = null;

		/// <summary>
		/// Holds the virtual block that defines the value to take when <see cref="Enabled"/> is enabled.
		/// </summary>
		private IMemoryObject m_enabledString = null;
		
		/// <summary>
		/// Holds the virtual block that defines the value to take when <see cref="Enabled"/> is disabled.
		/// </summary>
		private IMemoryObject m_disabledString = null;

		/// <summary>
		/// Holds the default status each time this switch is enabled or its parent opened.
		/// </summary>
		private bool m_enabled = false;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key"><see cref="Key"/></param>
		/// <param name="currentValue"><see cref="Current"/></param>
		public MenuSwitch(string key, string currentValue)
		{
			m_key = key;
			m_current = currentValue;
		}

		#region Properties

		/// <summary>
		/// <see cref="IMenuSwitch.Key"/>
		/// </summary>
		public string Key
		{
			get { return m_key; }
		}

		/// <summary>
		/// <see cref="IMenuSwitch.ParentMenuId"/>.
		/// </summary>
		public string ParentMenuId
		{
			get
			{
				// The key must contain a dot. The part before the first dot is the menu id, so
				// "Settings.Shuffle" gives "Settings"; a key without a dot makes Substring(0, -1)
				// throw.
				return Key.Substring(0, Key.IndexOf('.'));
			}
		}

		/// <summary>
		/// <see cref="IMenuSwitch.Current"/>
		/// </summary>
		public string Current
		{
			get { return m_current; }
		}

		/// <summary>
		/// <see cref="IMenuSwitch.Enabled"/>
		/// </summary>
		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
		}

		/// <summary>
		/// <see cref="IMenuAttributes.Status"/>
		/// </summary>
		public string Status
		{
			get { return m_status; }
			// The status string is stored exactly as given, and Toggle does not update it.
			set { m_status = value; }
		}

		/// <summary>
		/// <see cref="IMenuSwitch.EnabledString"/>
		/// </summary>
		public IMemoryObject EnabledString
		{
			get { return m_enabledString; }
			set { m_enabledString = value; }
		}

		/// <summary>
		/// <see cref="IMenuSwitch.DisabledString"/>
		/// </summary>
		public IMemoryObject DisabledString
		{
			get { return m_disabledString; }
			set { m_disabledString = value; }
		}

		/// <summary>
		/// <see cref="IMenuSwitch.Toggle"/>
		/// </summary>
		public void Toggle()
		{
			// Flips only the flag; Status, Current and the stored text objects stay as they are.
			m_enabled = !m_enabled;
		}
		#endregion
	}
}
