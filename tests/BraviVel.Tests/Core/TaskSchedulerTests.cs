/*
 * Checks a scheduler that lets one task run at a time. A gated Job holds the only slot while two
 * more are queued; once the gate opens, the high-priority job must run before the normal one, with
 * never more than one job running at once. The application-wide TaskStatusChanged event must
 * report every transition of the normal job. TaskApplication.Run comes before any start, and the
 * finally block unsubscribes and calls Exit so the shared event and application state do not leak
 * into other tests.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Soft.Core.Tasks;
using Xunit;

namespace BraviVel.Tests.Core
{
    public class TaskSchedulerTests
    {
        /// <summary>
        /// Static, so every Job updates the same counters from whichever thread runs it; maxRunning
        /// is only ever raised, never reset.
        /// </summary>
        private static int running, maxRunning;

        private class Job : Task
        {
            private readonly List<string> order;
            private readonly ManualResetEvent gate;
            public readonly ManualResetEvent Started = new ManualResetEvent(false);
            public Job(List<string> order, ManualResetEvent gate = null) { this.order = order; this.gate = gate; }

            protected override void Execute()
            {
                // The incremented count includes this job, so with a limit of 1 it should never
                // exceed 1.
                int now = Interlocked.Increment(ref running);
                if (now > maxRunning) maxRunning = now;
                // order is also read by the test thread, so adds are taken under its lock.
                lock (order) order.Add((string)Tag);
                // Signals that this job really holds the slot, which the test waits on before
                // queueing others.
                Started.Set();
                // Blocks on the gate for at most 10 s, so a broken test cannot hang the run.
                gate?.WaitOne(10000);
                Interlocked.Decrement(ref running);
            }
        }

        [Fact]
        public void RunsQueuedTasksByPriorityWithinItsLimitAndReportsStatusChanges()
        {
            var order = new List<string>();
            var changes = new List<string>();
            // Each change is recorded as "tag:previous>current", for example
            // "normal:WaitingToRun>Running".
            EventHandler<TaskStatusChangedEventArgs> onChange = (s, e) => { lock (changes) changes.Add(e.Task.Tag + ":" + e.PreviousStatus + ">" + e.Task.Status); };
            var scheduler = new LimitedConcurrencyTaskScheduler(1);
            var gate = new ManualResetEvent(false);
            TaskApplication.Run();
            TaskApplication.TaskStatusChanged += onChange;
            try
            {
                var first = new Job(order, gate) { Tag = "first" };
                first.Start(scheduler);
                // Waiting here guarantees first is Running before normal and high are queued;
                // otherwise normal could take the free slot before high exists.
                Assert.True(first.Started.WaitOne(10000));
                var normal = new Job(order) { Tag = "normal" };
                var high = new Job(order) { Tag = "high", Priority = TaskPriority.High };
                normal.Start(scheduler);
                high.Start(scheduler);
                // The slot is still held by first, so high cannot have started yet.
                Assert.Equal(TaskStatus.WaitingToRun, high.Status);
                gate.Set();
                normal.Wait();
                high.Wait();

                Assert.Equal(new[] { "first", "high", "normal" }, order);
                Assert.Equal(1, maxRunning);
                // The completion event can arrive after Wait returns, so the test spins for up to
                // 5 s until it appears.
                Assert.True(SpinWait.SpinUntil(() => { lock (changes) return changes.Contains("normal:Running>RanToCompletion"); }, 5000));
                Assert.Equal(new[] { "normal:Created>WaitingToRun", "normal:WaitingToRun>Running", "normal:Running>RanToCompletion" },
                    changes.FindAll(c => c.StartsWith("normal:")));
            }
            finally
            {
                TaskApplication.TaskStatusChanged -= onChange;
                TaskApplication.Exit();
            }
        }

        [Fact]
        public void RefusesAConcurrencyLimitBelowOne()
        {
            // A limit of 0 is rejected at construction.
            Assert.Throws<ArgumentOutOfRangeException>(() => new LimitedConcurrencyTaskScheduler(0));
        }
    }
}
