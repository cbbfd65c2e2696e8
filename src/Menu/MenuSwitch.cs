/*
 * Models one on/off switch of a menu; its key, parent menu id and active branch come from the
 * other part of this class (MenuSwitch.Identifiers.cs). It holds the memory objects that supply
 * the enabled and disabled text, plus a separate status string. The enabled flag starts false and
 * changes only through Toggle.
 */
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.Menu
{
	/// <summary>
	/// Represents a characteristic of a menu item that determines how the graphic and the text
	/// of a menu item are rendered.
	/// </summary>
	public partial class MenuSwitch : IMenuSwitch
	{
		#region Fields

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

		#region Properties

		/// <summary>
		/// <see cref="IMenuSwitch.Current"/>
		/// </summary>
		public string Current
		{
			get { return m_activeBranch; }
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
