// Stand-in for the maker's Calbelia.Runtime library: a dynamic proxy that lets a subclass see every call made to an object.
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// A remoting proxy for a MarshalByRefObject or an interface: each call made on the
	/// transparent proxy goes to the before-call hook and then to the target.
	/// </summary>
	public class InterceptingProxy : RealProxy
	{
		private readonly object m_target;
		private readonly Action<object, MethodInfo, object[]> m_preInvoke;

		public InterceptingProxy(object target, Type proxiedType, Action<object, MethodInfo, object[]> preInvoke)
			: base(proxiedType)
		{
			m_target = target;
			m_preInvoke = preInvoke;
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			MethodInfo method = (MethodInfo)call.MethodBase;
			object[] args = call.Args;
			try
			{
				m_preInvoke(m_target, method, args);
				object result = method.Invoke(m_target, args);
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
		}
	}
}

namespace Calbelia.Runtime
{
	using Calbelia.Runtime.Remoting;

	/// <summary>
	/// Wraps an object (a MarshalByRefObject) in a proxy; Proxy is the object to call instead, and
	/// each call on it runs PreInvoke before reaching the wrapped object.
	/// </summary>
	public abstract class DynamicProxy
	{
		private readonly object m_proxy;

		protected DynamicProxy(object objectProxied)
		{
			m_proxy = new InterceptingProxy(objectProxied, objectProxied.GetType(), PreInvoke).GetTransparentProxy();
		}

		/// <summary>The transparent proxy, of the wrapped object's type.</summary>
		public object Proxy { get { return m_proxy; } }

		/// <summary>Called before each call reaches the wrapped object.</summary>
		protected abstract void PreInvoke(object target, MethodInfo methodInfo, object[] args);
	}
}
