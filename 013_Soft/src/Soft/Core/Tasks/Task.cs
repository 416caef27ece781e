/*
 * Defines a base unit of work whose status moves through a checked lifecycle, from created through
 * queued and running to completed, canceled or faulted. Start hands the task to a scheduler, which
 * is expected to call TryExecute; that runs the subclass's Execute and maps its outcome to a final
 * status. Each status change raises StatusChanged, and any final status wakes threads blocked in
 * Wait through a shared monitor object. Cancellation is cooperative: Cancel tries to pull the task
 * back from the scheduler and then sets a flag that running code checks through
 * CancelIfCancellationRequested.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Threading;

namespace Soft.Core.Tasks
{
  public abstract class Task : IComparable
  {
    /// <summary>
    /// Shared by every task and advanced only through Interlocked in GenerateId, so ids stay
    /// distinct across threads.
    /// </summary>
    internal static int IdCounter;
    private TaskPriority priority;
    private TaskStatus status;
    private int id;
    private bool cancelRequested;
    private TaskScheduler scheduler;
    private CancellationTokenSource cts;
    private bool isBackground;
    private CultureInfo startedCultureInfo;
    /// <summary>
    /// Monitor object that Wait blocks on and that the Status setter pulses when the task reaches a
    /// final status.
    /// </summary>
    private object statusChangedLocker;
    private DateTime createdTime;
    private DateTime startedTime;
    private DateTime completedTime;
    private EventHandler<TaskProgressChangedEventArgs> progressChanged;
    private EventHandler<TaskStatusChangedEventArgs> statusChanged;
    private Exception failedException;
    private object tag;



    protected Task()
    {
      this.priority = TaskPriority.Normal;
      this.status = TaskStatus.Created;
      this.createdTime = DateTime.Now;

      // The creating thread's UI culture is captured here so the executing thread can adopt it
      // when the task starts running.
      this.startedCultureInfo = Thread.CurrentThread.CurrentUICulture;

      statusChangedLocker = new object();
    }


    /// <summary>
    /// Creates the source lazily on first use, so a task that never needs a token never allocates
    /// one.
    /// </summary>
    internal CancellationTokenSource GetCancellationSource()
    {
      if (cts == null)
      {
        this.cts = new CancellationTokenSource();
      }
      return cts;
    }
    internal TaskScheduler GetScheduler()
    {
      return scheduler;
    }

    #region Properties and Events
    public Exception FailedException
    {
      get => failedException;
      protected set => failedException = value;
    }
    /// <summary>
    /// Ids are assigned lazily, with 0 meaning "not yet assigned". If two threads race,
    /// CompareExchange keeps only the first id stored, and both return that same value.
    /// </summary>
    public int Id
    {
      get
      {
        if (id == 0)
        {
          int newId = GenerateId();
          Interlocked.CompareExchange(ref id, newId, 0);
        }
        return id;
      }
    }
    public bool IsBackground
    {
      get { return isBackground; }
      set
      {
        // Changing this is only allowed while the status still has the enum's default value. Once
        // Start has counted the task as foreground or background, that choice must not change.
        if (status != default(TaskStatus))
        {
          throw new InvalidOperationException();
        }
        this.isBackground = value;
      }
    }
    public bool IsCanceled
    {
      get { return status == TaskStatus.Canceled; }
    }
    protected internal bool IsCancellationRequested
    {
      get { return cancelRequested || (cts != null && cts.IsCancellationRequested); }
    }
    public bool IsCompleted
    {
      get { return status == TaskStatus.RanToCompletion || IsCanceled || IsFaulted; }
    }
    public bool IsFaulted
    {
      get { return status == TaskStatus.Faulted; }
    }
    public TaskPriority Priority
    {
      get { return priority; }
      set
      {
        if (value != this.priority)
        {
          this.priority = value;
        }
      }
    }
    /// <summary>
    /// Every change is checked against ValidateStatusTransition before it is stored, so an illegal
    /// change throws and leaves the old status in place.
    /// </summary>
    public TaskStatus Status
    {
      get { return status; }
      internal set
      {
        ValidateStatusTransition(this.status, value);
        TaskStatus oldStatus = status;
        this.status = value;

        switch (value)
        {
          case TaskStatus.Running:
            startedTime = DateTime.Now;
            UpdateCultureInfoIfRequired();
            break;

          case TaskStatus.RanToCompletion:
          case TaskStatus.Canceled:
          case TaskStatus.Faulted:
            this.completedTime = DateTime.Now;
            // The status is already stored before the lock is taken. A waiter that checks
            // IsCompleted under this same lock therefore either sees the final status or is
            // already waiting when PulseAll runs.
            lock (statusChangedLocker)
            {
              Monitor.PulseAll(statusChangedLocker);
            }
            break;
        }
        OnStatusChanged(new TaskStatusChangedEventArgs(this, oldStatus));
      }
    }
    public virtual bool SupportsCancellation
    {
      get { return false; }
    }
    public virtual bool SupportsReportsProgress
    {
      get { return false; }
    }
    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }
    public DateTime CreatedTime
    {
      get { return createdTime; }
    }
    public DateTime StartedTime
    {
      get { return startedTime; }
    }
    public DateTime CompletedTime
    {
      get { return completedTime; }
    }
    /// <summary>
    /// Zero until the task has both started and completed. For example, a task that ran from t to t
    /// + 5 s reports 5 seconds.
    /// </summary>
    public TimeSpan ProcessingTime
    {
      get
      {
        if (IsCompleted && this.StartedTime != default(DateTime))
        {
          return this.CompletedTime - this.StartedTime;
        }
        return TimeSpan.Zero;
      }
    }
    public event EventHandler<TaskProgressChangedEventArgs> ProgressChanged
    {
      add
      {
        EventHandler<TaskProgressChangedEventArgs> comparand, original;
        // Lock-free add. If another thread replaced the delegate between the read and the
        // exchange, CompareExchange returns a different value and the loop retries with the fresh
        // list.
        do
        {
          comparand = this.progressChanged;
          original = System.Threading.Interlocked.CompareExchange<EventHandler<TaskProgressChangedEventArgs>>(
            ref this.progressChanged, (EventHandler<TaskProgressChangedEventArgs>)System.Delegate.Combine(comparand, value), comparand);
        } while ((object)original != (object)comparand);
      }
      remove
      {
        EventHandler<TaskProgressChangedEventArgs> comparand, original;
        // Same retry loop as add, using Delegate.Remove so concurrent subscribers are not lost.
        do
        {
          comparand = this.progressChanged;
          original = System.Threading.Interlocked.CompareExchange<EventHandler<TaskProgressChangedEventArgs>>(
            ref this.progressChanged, (EventHandler<TaskProgressChangedEventArgs>)System.Delegate.Remove(comparand, value), comparand);
        } while ((object)original != (object)comparand);
      }
    }
    public event EventHandler<TaskStatusChangedEventArgs> StatusChanged
    {
      add
      {
        EventHandler<TaskStatusChangedEventArgs> comparand, original;
        do
        {
          comparand = this.statusChanged;
          original = System.Threading.Interlocked.CompareExchange<EventHandler<TaskStatusChangedEventArgs>>(
            ref this.statusChanged, (EventHandler<TaskStatusChangedEventArgs>)System.Delegate.Combine(comparand, value), comparand);
        } while ((object)original != (object)comparand);
      }

      remove
      {
        EventHandler<TaskStatusChangedEventArgs> comparand, original;
        do
        {
          comparand = this.statusChanged;
          original = System.Threading.Interlocked.CompareExchange<EventHandler<TaskStatusChangedEventArgs>>(
            ref this.statusChanged, (EventHandler<TaskStatusChangedEventArgs>)System.Delegate.Remove(comparand, value), comparand);
        } while ((object)original != (object)comparand);
      }
    }
    #endregion

    #region Public methods
    public void Start()
    {
      this.Start(TaskScheduler.Default);
    }
    /// <summary>
    /// Only a task in Created status can start. The scheduler is stored with CompareExchange, so
    /// when two threads call Start at once only one wins and the other gets an exception.
    /// </summary>
    public void Start(TaskScheduler scheduler)
    {
      TaskStatus currentStatus = status;
      if (currentStatus != TaskStatus.Created)
      {
        throw new InvalidOperationException(TaskApplication.SR.GetString("Task_Start_TaskCompleted"));
      }

      if (scheduler == null)
      {
        throw new ArgumentNullException(TaskApplication.SR.GetString("TaskScheduler_QueueTask_Scheduler"));
      }


      if (Interlocked.CompareExchange(ref this.scheduler, scheduler, null) != null)
      {
        throw new InvalidOperationException(TaskApplication.SR.GetString("Task_Start_Running"));
      }

      // Foreground tasks are registered with the application before they are queued, so the count
      // exists by the time the scheduler runs them.
      if (!IsBackground)
      {
        TaskApplication.IncreaseForegroundJobCount(this);
      }
      OnStart();
    }

    public void Restart()
    {
      if (!IsCompleted)
      {
        throw new InvalidOperationException(TaskApplication.SR.GetString("Task_Restart_InvalidOperation"));
      }
      // Writes the field directly rather than the Status property, so no transition check runs and
      // no StatusChanged event is raised. The stored scheduler is reused by OnStart.
      this.status = TaskStatus.Created;
      this.cancelRequested = false;
      OnStart();
    }

    public void Cancel()
    {
      if (!SupportsCancellation)
      {
        throw new InvalidOperationException(TaskApplication.SR.GetString("Task_Cancel_NotCancellable"));
      }
      // Repeated cancels, or a cancel after completion, return quietly instead of throwing.
      if (IsCancellationRequested || IsCompleted)
      {
        return;
      }
      OnCancel();
    }
    /// <summary>
    /// Tasks order by priority difference. When priorities are equal, the earlier-created task
    /// compares greater: a task created before another returns 1 against it.
    /// </summary>
    public virtual int CompareTo(object obj)
    {
      Task task = obj as Task;
      if (task == null)
      {
        throw new ArgumentException(TaskApplication.SR.GetString("CompareTo_ParameterTypeError"));
      }
      if (this.Priority == task.Priority)
      {
        if (this.CreatedTime < task.CreatedTime)
        {
          return 1;
        }
        if (this.CreatedTime > task.CreatedTime)
        {
          return -1;
        }
        if (this.CreatedTime == task.CreatedTime)
        {
          return 0;
        }
      }
      return this.Priority - task.Priority;
    }

    public void Wait()
    {
      // Rejects waiting on a task that was never started, since no one would ever pulse the
      // monitor.
      lock (this)
      {
        if (status == TaskStatus.Created)
        {
          throw new InvalidOperationException(TaskApplication.SR.GetString("Task_Wait_NotStarted"));
        }
        if (IsCompleted)
        {
          return;
        }
      }

      // The re-check under the monitor lock means a completion that happened after the first check
      // is not missed. Monitor.Wait releases the lock while blocked.
      lock (statusChangedLocker)
      {
        if (!IsCompleted)
        {
          Monitor.Wait(statusChangedLocker);
        }
      }
    }

    #endregion
    #region Protected methods
    protected void CancelIfCancellationRequested()
    {
      if (IsCancellationRequested)
      {
        // Uses this task's own token, which is how HandleUnknowException recognises the resulting
        // exception as a cancellation and not a fault.
        throw new OperationCanceledException(this.GetCancellationSource().Token);
      }
    }
    protected void MarkCancellationRequest(bool forceCancel)
    {
      cancelRequested = true;
    }
    protected virtual void OnCancel()
    {
      bool dequeueSuccess = false;

      // A task still in Created status was never queued, so there is nothing to dequeue.
      // Exceptions from TryDequeue are swallowed so the cancellation flag is still set.
      if (status != TaskStatus.Created)
      {
        TaskScheduler scheduler = this.scheduler;
        try
        {
          dequeueSuccess = scheduler != null && scheduler.TryDequeue(this);
        }
        catch (Exception)
        {
        }
      }
      bool forceCancel = !dequeueSuccess;
      // Setting the flag lets TryExecute skip Execute if the task has not begun, and lets running
      // code stop at its next CancelIfCancellationRequested.
      MarkCancellationRequest(forceCancel);
    }
    #region TaskStatus changing
    protected virtual void OnStart()
    {
      // Relies on Start or Restart having stored a scheduler beforehand.
      scheduler.QueueTask(this);
    }
    protected virtual void OnStatusChanged(TaskStatusChangedEventArgs e)
    {
      if (statusChanged != null)
      {
        statusChanged(this, e);
      }
    }

    #endregion
    protected virtual void OnProgressChanged(TaskProgressChangedEventArgs e)
    {
      if (progressChanged != null)
      {
        progressChanged(this, e);
      }
    }
    protected void ReportProgress(int percentProgress)
    {
      if (!SupportsReportsProgress)
      {
        throw new InvalidOperationException(TaskApplication.SR.GetString("Task_ReportProgress_SupportError"));
      }
      // Accepts 0 through 100 inclusive; 101 or -1 throws before any handler runs.
      if (percentProgress < 0 || percentProgress > 100)
      {
        throw new ArgumentOutOfRangeException(TaskApplication.SR.GetString("Task_ReportProgress_ValueError"),
          TaskApplication.SR.GetString("Task_ReportProgress_ValueRange"));
      }
      OnProgressChanged(new TaskProgressChangedEventArgs(this, percentProgress));
    }
    protected abstract void Execute();
    /// <summary>
    /// Allowed moves: Created to WaitingToRun; WaitingToRun to Running or Canceled; Running to
    /// Running, Canceled, RanToCompletion or Faulted; any final status back to Created. Anything
    /// else throws. For example, Created to Running throws because the task must pass through
    /// WaitingToRun first.
    /// </summary>
    protected virtual void ValidateStatusTransition(TaskStatus currentState, TaskStatus nextState)
    {
      switch (currentState)
      {
        case TaskStatus.Created:
          if (nextState == TaskStatus.WaitingToRun) return;
          break;
        case TaskStatus.WaitingToRun:
          if (nextState == TaskStatus.Running || nextState == TaskStatus.Canceled) return;
          break;
        case TaskStatus.Running:
          if (nextState == TaskStatus.Running || nextState == TaskStatus.Canceled ||
            nextState == TaskStatus.RanToCompletion || nextState == TaskStatus.Faulted)
            return;
          break;
        case TaskStatus.RanToCompletion:
        case TaskStatus.Canceled:
        case TaskStatus.Faulted:
          if (nextState == TaskStatus.Created)
            return;
          break;
      }
      throw new InvalidOperationException(
        string.Format(string.Format(CultureInfo.InvariantCulture, TaskApplication.SR.GetString("Task_StatusTransitionError"),
        currentState, nextState), new object[0]));
    }
    #endregion
    private void UpdateCultureInfoIfRequired()
    {
      Thread currentThread = Thread.CurrentThread;
      // Compares by reference, then makes the executing thread use the creator's UI culture.
      if (startedCultureInfo != currentThread.CurrentUICulture)
      {
        currentThread.CurrentUICulture = startedCultureInfo;
      }
    }
    /// <summary>
    /// Returns false only when cancellation was requested before Execute began. Normal completion
    /// and a fault both return true, and a fault is recorded in FailedException.
    /// </summary>
    internal bool TryExecute()
    {
      // Moving to Running first is required, because RanToCompletion, Faulted and Canceled are
      // only legal transitions from Running.
      Status = TaskStatus.Running;
      if (!IsCancellationRequested && !IsCanceled)
      {
        try
        {
          Execute();
          Status = TaskStatus.RanToCompletion;
        }
        catch (Exception e)
        {
          HandleUnknowException(e);
        }
      }
      else if (!IsCanceled)
      {
        MarkCanceled();
        return false;
      }
      return true;
    }
    private void HandleUnknowException(Exception e)
    {
      OperationCanceledException ocex = e as OperationCanceledException;
      // An OperationCanceledException counts as cancellation only when a cancel was requested and
      // its token is this task's own token. Any other exception, including one carrying a foreign
      // token, faults the task.
      if (ocex != null && IsCancellationRequested && cts != null && cts.Token == ocex.CancellationToken)
      {
        MarkCanceled();
      }
      else
      {
        this.FailedException = e;
        Status = TaskStatus.Faulted;
      }
    }

    internal static int GenerateId()
    {
      int newId;
      do
      {
        // Skips 0 after the counter wraps around, because the Id property treats 0 as
        // "unassigned".
        newId = Interlocked.Increment(ref IdCounter);
      } while (newId == 0);
      return newId;
    }

    private void MarkCanceled()
    {
      Status = TaskStatus.Canceled;
    }
  }
}
