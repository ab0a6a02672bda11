/*
 * Tests the tracing helpers against a TraceSource whose only listener writes into a StringWriter
 * or throws. ScopeTracer writes an Enter line, one line per parameter and an EXIT line on Dispose,
 * indented by nesting. LockTracer holds a monitor lock from construction until Dispose and traces
 * both steps. The assembly-level attribute turns off xUnit's parallel runs, so no two tests in
 * this assembly run at the same time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Ixlabex.DevDrvIF.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brinonex.Tests
{
    public class TracingTests
    {
        static TraceSource Source(TraceListener listener)
        {
            TraceSource source = new TraceSource("test", SourceLevels.All);
            // Clearing first drops the default listener, so the test's listener receives all
            // output.
            source.Listeners.Clear();
            source.Listeners.Add(listener);
            return source;
        }

        class ThrowingListener : TraceListener
        {
            public override void Write(string message) { throw new InvalidOperationException(); }
            public override void WriteLine(string message) { throw new InvalidOperationException(); }
        }

        [Fact]
        public void ScopeTracerWritesEnterAndExitIndentedByNesting()
        {
            StringWriter text = new StringWriter();
            TraceSource source = Source(new TextWriterTraceListener(text));
            Thread worker = new Thread(() =>
            {
                using (ScopeTracer outer = new ScopeTracer(source, "Outer", 7, null))
                {
                    using (ScopeTracer inner = new ScopeTracer(source, "Inner"))
                        inner.TraceInfo("inside");
                }
            });
            worker.Start();
            worker.Join();
            source.Flush();
            // Splits the output into lines, strips the carriage returns and drops the empty lines.
            string[] lines = text.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray();
            // Counts the spaces just before the given word; for example, "    Enter: Outer" gives
            // 4.
            Func<string, string, int> indent = (line, word) =>
            {
                string head = line.Substring(0, line.IndexOf(word));
                return head.Length - head.TrimEnd(' ').Length;
            };
            Assert.Contains("Enter: Outer", lines[0]);
            Assert.EndsWith("Param 1: 7", lines[1]);
            // A null parameter is traced as "#error#".
            Assert.EndsWith("Param 2: #error#", lines[2]);
            Assert.Contains("Enter: Inner", lines[3]);
            Assert.EndsWith("inside", lines[4]);
            Assert.Contains("EXIT: Inner", lines[5]);
            Assert.Contains("EXIT: Outer", lines[6]);
            Assert.Equal(indent(lines[0], "Enter"), indent(lines[6], "EXIT"));
            Assert.Equal(indent(lines[3], "Enter"), indent(lines[5], "EXIT"));
            // Each nesting level adds 5 spaces, and an EXIT line lines up with its Enter line.
            Assert.Equal(indent(lines[0], "Enter") + 5, indent(lines[3], "Enter"));

            // A listener that throws must not break ScopeTracer; construction, TraceError and
            // Dispose all complete.
            using (ScopeTracer failing = new ScopeTracer(Source(new ThrowingListener()), "Failing"))
                failing.TraceError("swallowed");
        }

        [Fact]
        public void LockTracerHoldsTheLockUntilDisposed()
        {
            object gate = new object();
            StringWriter text = new StringWriter();
            TraceSource source = Source(new TextWriterTraceListener(text));
            // Monitor locks are re-entrant for the owning thread, so the probe has to try from
            // another thread.
            Func<bool> takenElsewhere = () =>
            {
                bool free = false;
                Thread other = new Thread(() => { free = Monitor.TryEnter(gate); if (free) Monitor.Exit(gate); });
                other.Start();
                other.Join();
                return !free;
            };
            LockTracer tracer = new LockTracer(source, "gate", gate);
            Assert.True(takenElsewhere());
            tracer.Dispose();
            Assert.False(takenElsewhere());
            source.Flush();
            Assert.Contains("LOCKED: gate", text.ToString());
            Assert.Contains("UNLOCKED: gate", text.ToString());
        }
    }
}
