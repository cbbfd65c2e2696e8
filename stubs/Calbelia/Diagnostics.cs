// Stand-in for the maker's Calbelia.Diagnostics library: design-by-contract checks and a small logger.
using System;
using System.Diagnostics;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>Thrown when a precondition fails and no other exception type was asked for.</summary>
	public class PreconditionException : Exception
	{
		public PreconditionException(string message) : base(message) { }
	}

	/// <summary>Precondition checks: each throws when its condition does not hold.</summary>
	public class Require
	{
		protected Require() { }

		public static void IsTrue(bool condition)
		{
			IsTrue(condition, "Precondition failed.");
		}

		public static void IsTrue(bool condition, string message)
		{
			if (!condition) throw new PreconditionException(message);
		}

		public static void IsTrue(bool condition, string message, Type exceptionType)
		{
			if (!condition) throw Create(exceptionType, null, message);
		}

		public static void IsNotNull(object value)
		{
			IsNotNull(value, "value");
		}

		public static void IsNotNull(object value, string name)
		{
			if (value == null) throw new ArgumentNullException(name);
		}

		public static void IsNotEmpty(string value, string name, string message, Type exceptionType)
		{
			if (string.IsNullOrEmpty(value)) throw Create(exceptionType, name, message);
		}

		/// <summary>Builds an exception of the given type; argument exceptions also get the parameter name.</summary>
		private static Exception Create(Type exceptionType, string name, string message)
		{
			if (exceptionType == null) return new PreconditionException(message);
			if (typeof(ArgumentOutOfRangeException).IsAssignableFrom(exceptionType) || typeof(ArgumentNullException).IsAssignableFrom(exceptionType))
				return (Exception)Activator.CreateInstance(exceptionType, name, message);
			if (typeof(ArgumentException).IsAssignableFrom(exceptionType))
				return (Exception)Activator.CreateInstance(exceptionType, message, name);
			return (Exception)Activator.CreateInstance(exceptionType, message);
		}
	}
}

namespace Calbelia
{
	/// <summary>
	/// Lets code that imports only Calbelia.Diagnostics write DesignByContract.Require (a using
	/// directive does not import the nested DesignByContract namespace).
	/// </summary>
	public static class DesignByContract
	{
		public class Require : Calbelia.Diagnostics.DesignByContract.Require { }
	}
}

namespace Calbelia.Diagnostics.Log
{
	/// <summary>
	/// Writes log lines to Console.Error, prefixed by the calling method. Lines below Level are
	/// dropped; method entry and exit lines are Verbose.
	/// </summary>
	public class Log
	{
		/// <summary>The lowest level written; Warning by default.</summary>
		public static TraceEventType Level = TraceEventType.Warning;

		public void MethodEntry(params object[] args) { Write(TraceEventType.Verbose, "Enter", Join(args)); }

		public void MethodExit(params object[] results) { Write(TraceEventType.Verbose, "Exit", Join(results)); }

		public void MethodEntryId(object id, params object[] args) { Write(TraceEventType.Verbose, "Enter [" + id + "]", Join(args)); }

		public void MethodExitId(object id) { Write(TraceEventType.Verbose, "Exit [" + id + "]", ""); }

		public void LogMethodEntry(params object[] args) { Write(TraceEventType.Verbose, "Enter", Join(args)); }

		public void LogMethodExit(params object[] results) { Write(TraceEventType.Verbose, "Exit", Join(results)); }

		public void Info(string format, params object[] args) { Write(TraceEventType.Information, "", Format(format, args)); }

		public void Warning(string format, params object[] args) { Write(TraceEventType.Warning, "", Format(format, args)); }

		public void LogWarning(Exception exception) { Write(TraceEventType.Warning, "", exception.ToString()); }

		public void Error(string format, params object[] args) { Write(TraceEventType.Error, "", Format(format, args)); }

		public void Error(Exception exception) { Write(TraceEventType.Error, "", exception.ToString()); }

		private static string Format(string format, object[] args)
		{
			return args == null || args.Length == 0 ? format : string.Format(format, args);
		}

		private static string Join(object[] values)
		{
			return values == null ? "null" : string.Join(", ", Array.ConvertAll(values, v => v == null ? "null" : v.ToString()));
		}

		private static void Write(TraceEventType type, string prefix, string message)
		{
			// TraceEventType counts up from Critical (1) to Verbose (16): a larger value is less severe.
			if (type > Level) return;
			var method = new StackFrame(2).GetMethod();
			string where = method == null ? "?" : method.DeclaringType?.Name + "." + method.Name;
			Console.Error.WriteLine("{0:HH:mm:ss.fff} {1} {2}: {3}{4}{5}", DateTime.Now, type, where, prefix,
				prefix.Length > 0 && message.Length > 0 ? " " : "", message);
		}
	}
}

namespace Calbelia
{
	/// <summary>Shows a class in the memory monitor tree as a node.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class MonitorNodeAttribute : Attribute
	{
		public MonitorNodeAttribute(string name) : this(name, 0) { }
		public MonitorNodeAttribute(string name, int imageIndex) { Name = name; ImageIndex = imageIndex; }
		public string Name { get; private set; }
		public int ImageIndex { get; private set; }
	}

	/// <summary>Shows a property in the memory monitor's property grid.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class MonitorPropertyAttribute : Attribute
	{
		public MonitorPropertyAttribute(string category, bool editable) : this(category, null, editable) { }
		public MonitorPropertyAttribute(string category, string name, bool editable) { Category = category; Name = name; Editable = editable; }
		public string Category { get; private set; }
		public string Name { get; private set; }
		public bool Editable { get; private set; }
	}

	/// <summary>Offers a method of the object as a named action in the memory monitor.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class MonitorActionAttribute : Attribute
	{
		public MonitorActionAttribute(string text, string methodName) { Text = text; MethodName = methodName; }
		public string Text { get; private set; }
		public string MethodName { get; private set; }
	}

	/// <summary>Shows the items of a collection property as child nodes in the memory monitor.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class MonitorNodeCollectionAttribute : Attribute
	{
		public MonitorNodeCollectionAttribute(string name) : this(name, null) { }
		public MonitorNodeCollectionAttribute(string name, string color) { Name = name; Color = color; }
		public string Name { get; private set; }
		public string Color { get; private set; }
	}
}
