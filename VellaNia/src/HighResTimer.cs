/*
 * Measures elapsed time between a Start call and a Stop call using the Windows performance counter
 * through kernel32. A static constructor reads the counter frequency once, and all instances share
 * it, while each instance keeps its own start and end ticks. Calls must alternate Start then Stop,
 * and Duration may only be read after Stop.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace VellaNia
{  
    internal class HighResTimer
    {
        [DllImport("kernel32.dll")]
        static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        [DllImport("kernel32.dll")]
        static extern bool QueryPerformanceFrequency(out long lpPerformanceFreq);

        /// <summary>
        /// Counter ticks per second. If the frequency query fails, the static constructor throws a
        /// Win32Exception, so the first use of the class fails.
        /// </summary>
        static long freq;       

        static HighResTimer()
        {
            if (!QueryPerformanceFrequency(out freq))
            {
                throw new System.ComponentModel.Win32Exception();
            }
        }

        long startTime, endTime;     
        double duration;
        bool timerStarted = false;

        public void Start()
        {
            if (timerStarted)
            {
                throw new ApplicationException("Cant' start, already started");
            }
            timerStarted = true;      
            QueryPerformanceCounter(out startTime);
        }

        public void Stop()
        {
            QueryPerformanceCounter(out endTime);
            if (!timerStarted)
            {
                throw new ApplicationException("Cant' start, already started");
            }
            // Dividing the tick count by ticks per second gives seconds; for example, 5,000,000
            // ticks at a frequency of 10,000,000 gives 0.5.
            duration = (double)(endTime - startTime) / (double)freq;
            timerStarted = false;
        }

        public double Duration
        {
            get
            {
                // Reading this while the timer is running throws, and before any Start it returns
                // 0.
                if (timerStarted)
                {
                    throw new ApplicationException("Must call Stop() first");
                }
                else
                {
                    return duration;
                }
            }
        }
    }
}
