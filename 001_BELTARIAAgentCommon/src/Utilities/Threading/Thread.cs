/*
 * Wraps a System.Threading.Thread around a Runnable, in one of two modes: with a task passed in,
 * the inner thread runs that task's Run and the running flag lives on the task; with no task, a
 * subclass overrides Run and the flag is kept here. Stopping is cooperative through that flag.
 */
using System;
using System.Threading;

namespace BELTARIA.Agent.Common.Utilities.Threading
{
    public class Thread : Runnable
    {
        private System.Threading.Thread innerThread;
        private Runnable target;
        private Boolean running = false;

        public Boolean IsRunning
        {
            // Reads and writes go to the task when there is one, so the task's Run sees the same
            // flag.
            get
            {
                if (this.target != null)
                {
                    return this.target.IsRunning;
                }
                else
                {
                    return this.running;
                }
            }
            set
            {
                if (this.target != null)
                {
                    this.target.IsRunning = value;
                }
                else
                {
                    this.running = value;
                }
            }
        }

        public System.Globalization.CultureInfo CurrentCulture
        {
            get { return innerThread.CurrentCulture; }
            set { innerThread.CurrentCulture = value; }
        }

        public System.Globalization.CultureInfo CurrentUICulture
        {
            get { return innerThread.CurrentUICulture; }
            set { innerThread.CurrentUICulture = value; }
        }

        public Thread()
        {
            // Binds to this instance's virtual Run, so a subclass override is what executes.
            this.innerThread = new System.Threading.Thread(new ThreadStart(this.Run));
        }

        public Thread(Runnable task)
        {
            this.innerThread = new System.Threading.Thread(new ThreadStart(task.Run));
            this.target = task;
        }

        public Boolean Start()
        {
            // The flag is set before the thread starts, so Run sees it true from its first check.
            this.IsRunning = true;
            this.innerThread.Start();
            return true;
        }

        public Boolean Stop()
        {
            // Only clears the flag; the work ends once Run checks IsRunning and returns.
            this.IsRunning = false;
            return true;
        }

        public void Abort()
        {
            this.IsRunning = false;
            this.innerThread.Abort();
        }

        public static void Sleep(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }

        public virtual void Run()
        {
            // Without an override the thread fails immediately, so the parameterless constructor
            // needs a subclass.
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
