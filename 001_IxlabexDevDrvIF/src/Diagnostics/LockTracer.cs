/*
 * LockTracer holds a Monitor lock on a caller-supplied object from construction until Dispose, and
 * writes verbose trace lines around acquiring and releasing it. The lines go either to a
 * TraceSource or through a ScopeTracer, whichever constructor was used. Intended use is a using
 * block: the constructor blocks until the lock is held, and Dispose releases it and clears every
 * reference the instance kept.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Ixlabex.DevDrvIF.Diagnostics
{
    public class LockTracer : IDisposable
    {
        #region Data Members
        private bool m_bDisposed = false;
        private TraceSource m_Tracer;
        private ScopeTracer m_ScopeTracer;
        /// <summary>
        /// Every LockTracer built over the same object contends for the same Monitor lock.
        /// </summary>
        private object m_LockObject;
        private string m_strLockName;
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Returns only once the lock is held; if LockEnter throws, no instance reaches the caller
        /// and no lock is left taken.
        /// </summary>
        public LockTracer(TraceSource tracer, string strLockName, Object objLock)
        {
            try
            {
                m_Tracer = tracer;
                m_strLockName = strLockName;
                m_LockObject = objLock;
                LockEnter();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public LockTracer(ScopeTracer tracer, string strLockName, Object objLock)
        {
            try
            {
                m_ScopeTracer = tracer;
                m_strLockName = strLockName;
                m_LockObject = objLock;
                LockEnter();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion


        #region Internals
        protected void LockEnter()
        {
            try
            {
                // Written before the blocking wait, so a thread stuck on this lock shows this as
                // its last line.
                InternalTraceEvent("TRY LOCK: " + m_strLockName);

                // Monitor.Enter waits without a timeout.
                Monitor.Enter(m_LockObject);

                InternalTraceEvent("LOCKED: " + m_strLockName);
            }
            catch (Exception ex)
            {
                // A failed enter is traced only when the instance was built with a ScopeTracer,
                // and passed on, so the constructor throws and no caller runs unlocked.
                if (m_ScopeTracer != null)
                    InternalTraceEvent("LOCK FAILED: " + m_strLockName + "(Exception=" + ex.Message + ")");
                throw;
            }
        }

        protected void LockExit()
        {
            try
            {
                try
                {
                    // Monitor.Exit throws SynchronizationLockException when called from a thread
                    // that does not own the lock, so Dispose must run on the constructing thread;
                    // that exception is swallowed here.
                    Monitor.Exit(m_LockObject);
                    InternalTraceEvent("UNLOCKED: " + m_strLockName);
                }
                catch (Exception ex)
                {
                    if (m_ScopeTracer != null)
                        InternalTraceEvent("UNLOCK FAILED: " + m_strLockName + "(Exception=" + ex.Message + ")");
                }

            }
            finally
            {
                // Runs even when the release failed, so afterwards the instance references neither
                // a tracer nor the lock object.
                m_Tracer = null;
                m_ScopeTracer = null;
                m_strLockName = null;
                m_LockObject = null;
            }
        }

        private void InternalTraceEvent(string strMessage)
        {
            try
            {
                String strCompleteMessage = GetTimeStamp() + "  => " + strMessage;

                // The TraceSource wins when set; the managed thread ID is used as the event ID.
                if (m_Tracer != null)
                {
                    m_Tracer.TraceEvent(TraceEventType.Verbose, Thread.CurrentThread.ManagedThreadId, strCompleteMessage);
                }
                else if (m_ScopeTracer != null)
                {
                    // Goes through ScopeTracer.TraceVerbose, which adds its own level, timestamp
                    // and indentation prefix.
                    m_ScopeTracer.TraceVerbose(strCompleteMessage);
                }
            }
            catch (ObjectDisposedException)
            {
                // DoNothing    
            }
            catch (Exception)
            {
                // DoNothing    
            }
        }

        private string GetTimeStamp()
        {
            DateTime timeNow = DateTime.Now;
            return timeNow.ToShortDateString() + " " + timeNow.ToLongTimeString();
        }
        #endregion

        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
            // Guards against a second Exit on an already released lock.
            if (m_bDisposed) return;

            if (disposing)
            {
                // Free all managed resources.
                LockExit();
            }

            m_bDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
