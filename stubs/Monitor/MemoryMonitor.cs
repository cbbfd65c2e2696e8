// Stand-in for the maker's memory monitor, the debugging window that shows the remote's memory
// image as a tree of nodes (plain stand-in: it prints instead of drawing). Handed the running
// plug-in, it shows one object from its Monitor* attributes and runs one of its actions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Calbelia.StreamPoint.Vmm.Monitoring
{
	/// <summary>The memory monitor, holding the running plug-in.</summary>
	public sealed class MemoryMonitor
	{
		private const BindingFlags DeclaredMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private readonly object m_plugIn;
		private readonly TextWriter m_output;

		public MemoryMonitor(object plugIn, TextWriter output)
		{
			m_plugIn = plugIn;
			m_output = output;
		}

		/// <summary>Prints a node: its name, its properties, its child nodes and its actions.</summary>
		public void Show(object node)
		{
			MonitorNodeAttribute nodeAttribute = First<MonitorNodeAttribute>(node.GetType());
			m_output.WriteLine("{0}: {1}", nodeAttribute != null ? nodeAttribute.Name : node.GetType().Name, Describe(node));

			foreach (PropertyInfo property in MonitorMembers<PropertyInfo>(node.GetType()))
			{
				MonitorPropertyAttribute propertyAttribute = First<MonitorPropertyAttribute>(property);
				if (propertyAttribute != null)
				{
					m_output.WriteLine("  {0} / {1}: {2}", propertyAttribute.Category, propertyAttribute.Name ?? property.Name, Describe(property.GetValue(node, null)));
				}
			}
			foreach (PropertyInfo property in MonitorMembers<PropertyInfo>(node.GetType()))
			{
				MonitorNodeCollectionAttribute collectionAttribute = First<MonitorNodeCollectionAttribute>(property);
				MonitorNodeAttribute childAttribute = First<MonitorNodeAttribute>(property);
				if (collectionAttribute != null)
				{
					m_output.WriteLine("  [{0}]", collectionAttribute.Name);
					foreach (object child in (IEnumerable)property.GetValue(node, null))
					{
						m_output.WriteLine("    {0}", Describe(child));
					}
				}
				else if (childAttribute != null)
				{
					m_output.WriteLine("  [{0}] {1}", childAttribute.Name, Describe(property.GetValue(node, null)));
				}
			}
			foreach (MonitorActionAttribute action in Attribute.GetCustomAttributes(node.GetType(), typeof(MonitorActionAttribute)))
			{
				m_output.WriteLine("  Action \"{0}\": {1}", action.Text, action.MethodName);
			}
		}

		/// <summary>
		/// Runs the action of a node that its method name names, and prints what it returns. The
		/// method gets the plug-in for a parameter of the plug-in's type, and the value for the
		/// others (what an action whose text ends with "..." asks for).
		/// </summary>
		public void Run(object node, string methodName, string value)
		{
			MonitorActionAttribute action = null;
			foreach (MonitorActionAttribute candidate in Attribute.GetCustomAttributes(node.GetType(), typeof(MonitorActionAttribute)))
			{
				if (candidate.MethodName == methodName)
				{
					action = candidate;
				}
			}
			MethodInfo method = action == null ? null : MonitorMembers<MethodInfo>(node.GetType()).Find(m => m.Name == methodName);
			if (method == null)
			{
				m_output.WriteLine("No action {0} on {1}", methodName, Describe(node));
				return;
			}
			if (action.Text.EndsWith("...") && value == null)
			{
				m_output.WriteLine("{0} asks for a value", action.Text);
				return;
			}

			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				arguments[i] = parameters[i].ParameterType.IsInstanceOfType(m_plugIn) ? m_plugIn : value;
			}
			try
			{
				object result = method.Invoke(node, arguments);
				m_output.WriteLine(result ?? action.Text + ": done");
			}
			catch (TargetInvocationException exception)
			{
				m_output.WriteLine("{0}: {1}", action.Text, exception.InnerException.Message);
			}
		}

		/// <summary>The members of a type and its base types, the most derived first, each name once.</summary>
		private static List<T> MonitorMembers<T>(Type type) where T : MemberInfo
		{
			List<T> members = new List<T>();
			for (; type != null; type = type.BaseType)
			{
				foreach (MemberInfo member in type.GetMembers(DeclaredMembers))
				{
					if (member is T && !members.Exists(m => m.Name == member.Name))
					{
						members.Add((T)member);
					}
				}
			}
			return members;
		}

		/// <summary>The attribute of a member, the most derived class's where several stand, or null.</summary>
		private static T First<T>(MemberInfo member) where T : Attribute
		{
			Attribute[] attributes = Attribute.GetCustomAttributes(member, typeof(T));
			return attributes.Length == 0 ? null : (T)attributes[0];
		}

		/// <summary>An object as the tree shows it: its virtual address when it has one, and its text.</summary>
		private static string Describe(object value)
		{
			IMemoryBlock block = value as IMemoryBlock;
			if (block != null && block.IsMapped)
			{
				return string.Format("0x{0:X06} {1}", block.VirtualAddress, block);
			}
			return value == null ? "(none)" : value.ToString();
		}
	}
}
