/*
 * ScopeTracer writes an indented "Enter:" line to a TraceSource when created and an "EXIT:" line
 * when disposed, so a using block around a method brackets its trace output. Indentation comes
 * from a per-thread nesting level kept in a static dictionary shared by all instances: entering
 * adds one, exiting removes one, and other trace lines use the current level. Every line is
 * prefixed with padding based on the event type name and thread ID, then a timestamp. All public
 * members swallow exceptions, so tracing never throws to the caller; a null TraceSource simply
 * produces no output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Threading;

namespace Ixlabex.DevDrvIF.Diagnostics
{
    public class ScopeTracer : IDisposable
    {
        /// <summary>
        /// One indentation step; cSpaceLen must stay equal to the length of cSpaceStr.
        /// </summary>
        private const string cSpaceStr = "     ";
        private const int cSpaceLen = 5;



        /// <summary>
        /// Event type used for the Enter and EXIT lines, chosen by the constructor.
        /// </summary>
        private TraceEventType m_evtt = TraceEventType.Critical;
        private TraceSource m_tracer;
        private bool m_bDisposed = false;
        private string m_strFunctionInfo;

        /// <summary>
        /// Managed thread ID to nesting level, shared by every instance and guarded by locking the
        /// dictionary itself; entries are replaced but never removed.
        /// </summary>
        private static Dictionary<int, int> m_ThreadLevels = new Dictionary<int, int>();



        #region Constructor and Destructor
        /// <summary>
        /// The overloads without a TraceEventType trace Enter and EXIT at Verbose.
        /// </summary>
        public ScopeTracer(TraceSource tracer, string strFunctionName)
        {
            try
            {
                TraceEnter(tracer, TraceEventType.Verbose, strFunctionName);
            }
            catch (Exception)
            {
            }
        }

        public ScopeTracer(TraceSource tracer, string strFunctionName, params object[] objParams)
        {
            try
            {
                TraceEnter(tracer, TraceEventType.Verbose, strFunctionName, objParams);
            }
            catch (Exception)
            {
            }
        }

        public ScopeTracer(TraceSource tracer, TraceEventType typeTrace, string strFunctionName)
        {
            try
            {
                TraceEnter(tracer, typeTrace, strFunctionName);
            }
            catch (Exception)
            {
            }
        }

        public ScopeTracer(TraceSource tracer, TraceEventType typeTrace, string strFunctionName, params object[] objParams)
        {
            try
            {
                TraceEnter(tracer, typeTrace, strFunctionName, objParams);
            }
            catch (Exception)
            {
            }
        }
        #endregion



        #region Trace

        /// <summary>
        /// Records message, source and target site of the exception and of one inner exception
        /// only, at Critical level.
        /// </summary>
        public void TraceException(Exception ex)
        {
            try
            {
                String strErrorText = "EXCEPTION: " + ex.Message + " (SOURCE: " + ex.Source + "; TARGET: " + ex.TargetSite + ")";
                if (ex.InnerException != null)
                {
                    strErrorText = strErrorText + "==> INNER EXCEPTION: " + ex.InnerException.Message + " (SOURCE: " + ex.InnerException.Source +
                                                                             "; TARGET: " + ex.InnerException.TargetSite + ")";
                }

                // The prefix padding is computed from the Error name even though the event is
                // written as Critical.
                InternalTraceEvent(TraceEventType.Critical, Thread.CurrentThread.ManagedThreadId,
                                   BuildPrefix(0, TraceEventType.Error) + cSpaceStr + strErrorText);
            }
            catch (Exception)
            {
            }
        }

        public void TraceCriticalError(string strErrorText)
        {
            try
            {
                InternalTraceEvent(TraceEventType.Critical, Thread.CurrentThread.ManagedThreadId, 
                                   BuildPrefix(0, TraceEventType.Error) + cSpaceStr + strErrorText);
            }
            catch (Exception)
            {
            }
        }

        public void TraceError(string strErrorText)
        {
            try
            {
                InternalTraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId, 
                                   BuildPrefix(0, TraceEventType.Error) + cSpaceStr + strErrorText);
            }
            catch (Exception)
            {
            }
        }

        public void TraceWarning(string strWarningText)
        {
            try
            {
                InternalTraceEvent(TraceEventType.Warning, Thread.CurrentThread.ManagedThreadId, 
                                   BuildPrefix(0, TraceEventType.Warning) + cSpaceStr + strWarningText);
            }
            catch (Exception)
            {
            }
        }

        public void TraceInfo(string strInfoText)
        {
            try
            {
                InternalTraceEvent(TraceEventType.Information, Thread.CurrentThread.ManagedThreadId, 
                                   BuildPrefix(0, TraceEventType.Information) + cSpaceStr + strInfoText);
            }
            catch (Exception)
            {
            }
        }

        public void TraceCookie(string strCookieName, string strCookie)
        {
            try
            {
                string   strCookieData = "Cookie: " + strCookieName + " = ";
                // Values over 100 characters are shortened to the first 50, "...", and the last
                // 50; a null cookie throws inside and nothing is written.
                if (strCookie.Length > 100)
                {
                    strCookieData = strCookieData + strCookie.Substring(0, 50) + "..." + strCookie.Substring(strCookie.Length - 50);
                }
                else
                {
                    strCookieData = strCookieData + strCookie;
                }


                TraceVerbose(strCookieData);
            }
            catch (Exception)
            {
            }
        }

        public void TraceValue(string strValueName, object objValue)
        {
            try
            {
                string strValue;

                if (objValue == null)
                {
                    strValue = strValueName + " = null";
                }
                else
                {
                    strValue = strValueName + " = " + objValue.ToString();
                }

                TraceVerbose(strValue);
            }
            catch (Exception)
            {
            }
        }

        public void TraceVerbose(string strEvent)
        {
            try
            {
                InternalTraceEvent(TraceEventType.Verbose, Thread.CurrentThread.ManagedThreadId, 
                                   BuildPrefix(0, TraceEventType.Verbose) + cSpaceStr + strEvent);
            }
            catch (Exception)
            {
            }
        }

        public void TraceVerbose(string strEventFmt, params object[] objParams)
        {
            try
            {
                // A format string that does not match objParams throws inside, and the line is
                // dropped.
                string strMessage = string.Format(strEventFmt, objParams);
                InternalTraceEvent(TraceEventType.Verbose, Thread.CurrentThread.ManagedThreadId, 
                                   BuildPrefix(0, TraceEventType.Verbose) + cSpaceStr + strMessage);
            }
            catch (Exception)
            {
            }
        }



        #endregion Trace

        #region Internals
        private void TraceEnter(TraceSource tracer, TraceEventType typeTrace, string strFunctionName)
        {
            m_tracer = tracer;
            m_evtt = typeTrace;
            m_strFunctionInfo = strFunctionName;

            // Level change +1 opens the indentation for this scope.
            InternalTraceEvent(m_evtt, Thread.CurrentThread.ManagedThreadId, BuildPrefix(1, m_evtt) + "Enter: " + strFunctionName);
        }

        private void TraceEnter(TraceSource tracer, TraceEventType typeTrace, string strFunctionName, params object[] objParams)
        {
            m_tracer = tracer;
            m_evtt = typeTrace;

            // When the name holds a format placeholder the parameters are merged into it and the
            // early return skips the separate per-parameter lines.
            if (strFunctionName.Contains("{"))
            {
                m_strFunctionInfo = string.Format(strFunctionName, objParams);
                InternalTraceEvent(m_evtt, Thread.CurrentThread.ManagedThreadId, BuildPrefix(1, m_evtt) + "Enter: " + m_strFunctionInfo);
                return;
            }
            else
            {
                // With no placeholder, Format with no arguments leaves the name unchanged.
                m_strFunctionInfo = string.Format(strFunctionName);
            }

            InternalTraceEvent(m_evtt, Thread.CurrentThread.ManagedThreadId, BuildPrefix(1, m_evtt) + "Enter: " + m_strFunctionInfo);

            // Each parameter goes on its own line, numbered from 1; a null parameter throws in
            // ToString and is written as "#error#" instead.
            for (int i = 0; i < objParams.Length; i++)
            {
                try
                {
                    InternalTraceEvent(m_evtt, Thread.CurrentThread.ManagedThreadId, 
                                       BuildPrefix(0, m_evtt) + cSpaceStr + "Param " + (i+1).ToString() + ": " + objParams[i].ToString());
                }
                catch (Exception)
                {
                    InternalTraceEvent(m_evtt, Thread.CurrentThread.ManagedThreadId,
                                       BuildPrefix(0, m_evtt) + cSpaceStr + "Param " + (i+1).ToString() + ": " + "#error#");
                }
            }
        }

        private void TraceExit()
        {
            // Level change -1 closes the scope; HandleLevel indents this line to match its Enter
            // line.
            InternalTraceEvent(m_evtt, Thread.CurrentThread.ManagedThreadId, BuildPrefix(-1, m_evtt) + "EXIT: " + m_strFunctionInfo);
        }

        private void InternalTraceEvent(TraceEventType eventType, int nID, string strMessage)
        {
            try
            {
                // A null m_tracer throws here and the catch drops the line.
                m_tracer.TraceEvent(eventType, nID, strMessage);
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

        /// <summary>
        /// Builds type-based padding, then timestamp and a step of spaces, then the level
        /// indentation.
        /// </summary>
        private string BuildPrefix(int nLevelAddRemove, TraceEventType evt)
        {
            String strPrefix;
            strPrefix = AdjustSpaces(evt);

            strPrefix = strPrefix + GetTimeStamp() + cSpaceStr;

            strPrefix += HandleLevel(nLevelAddRemove);


            return strPrefix;
        }

        /// <summary>
        /// Returns the indentation for the current thread and adjusts its stored level by
        /// nAddRemove (+1 enter, 0 plain line, -1 exit).
        /// </summary>
        private string HandleLevel(int nAddRemove)
        {
            string strLevelIndent = "";

            try
            {
                lock (m_ThreadLevels)       // provide multithread lock on dictionary 
                {
                    int nStartSpaceCnt = cSpaceLen;
                    int nLevel = 1;
                    StringBuilder strbLevel = new StringBuilder();


                    // lookup thread data in dictionary
                    if (!m_ThreadLevels.TryGetValue(Thread.CurrentThread.ManagedThreadId, out nLevel))
                    {
                        // A thread's first call stores level 1 whatever nAddRemove is, and indents
                        // one step (5 spaces).
                        m_ThreadLevels.Add(Thread.CurrentThread.ManagedThreadId, 1);
                    }
                    else
                    {
                        if (nAddRemove != 0)
                        {
                            nLevel = nLevel + nAddRemove;
                            // Clamped so more exits than enters cannot make the level negative.
                            if (nLevel < 0) nLevel = 0;

                            try
                            {
                                m_ThreadLevels.Remove(Thread.CurrentThread.ManagedThreadId);
                            }
                            catch (Exception)
                            {
                            }

                            // Remove then Add replaces the stored level for this thread.
                            m_ThreadLevels.Add(Thread.CurrentThread.ManagedThreadId, nLevel);
                        }

                        // Example: level 1, enter (+1) stores 2 and indents 10; plain lines at
                        // level 2 indent 10; exit (-1) stores 1 yet indents (1+1)*5 = 10, matching
                        // the Enter line.
                        if (nAddRemove >= 0)
                        {
                            nStartSpaceCnt = nLevel * cSpaceLen;
                        }
                        else
                        {
                            nStartSpaceCnt = (nLevel - nAddRemove) * cSpaceLen;
                        }
                    }

                    strbLevel.Append(' ', nStartSpaceCnt);
                    strLevelIndent = strbLevel.ToString();
                }
            }
            catch (Exception)
            {
                // Returned in place of indentation, so the failure shows in the trace line itself.
                strLevelIndent = "#Error[Exception in ScopeTracer::HandleLevel])#";
            }

            return strLevelIndent;
        }

        private string AdjustSpaces(TraceEventType evt)
        {
            String strPrefix = "";
            // 5 + 11 ("Information") = 16 columns shared by type name and thread ID.
            int nMaxLen = cSpaceLen + TraceEventType.Information.ToString().Length;     // Information is the longest message type
            int nCurLen = evt.ToString().Length;
            int nProcSize = Thread.CurrentThread.ManagedThreadId.ToString().Length;    // thread id used as procesid

            StringBuilder strbSpaces = new StringBuilder();
            // Example: Verbose (7 characters) on thread 12 (2 digits) gives 16 - 7 - 2 = 7 spaces.
            strbSpaces.Append(' ', nMaxLen - nCurLen - nProcSize);

            strPrefix = strPrefix + strbSpaces.ToString();
            return strPrefix;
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
            // Ensures the EXIT line is written at most once per instance.
            if (m_bDisposed) return;

            if (disposing)
            {
                // Free all managed resources.
                TraceExit();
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
