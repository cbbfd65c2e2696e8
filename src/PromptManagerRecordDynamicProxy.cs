/*
 * Wraps a prompt manager in a dynamic proxy with recording controls. MUT returns the generated
 * proxy, StartRecording and StopRecording set a flag, and the pre-invoke hook does nothing.
 */
using System.Reflection;
using Calbelia.Runtime;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal sealed class PromptManagerRecordDynamicProxy : DynamicProxy, IRecord
    {
        public PromptManagerRecordDynamicProxy(object objectProxied) : base(objectProxied)
        {
            m_isRecording = false;
        }

        protected override void PreInvoke(object target, MethodInfo methodInfo, object[] args) 
        {
        }

        #region IRecord Members

        public object MUT
        {
            get { return Proxy; }
        }

        public void StartRecording()
        {
            m_isRecording = true;
        }

        public void StopRecording()
        {
            m_isRecording = false;
        }
        #endregion

        private bool m_isRecording = false;
    }
}
