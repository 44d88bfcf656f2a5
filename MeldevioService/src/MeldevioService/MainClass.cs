/*
 * Drives the service's periodic work. The constructor loads data through MeldevioDBClass, records
 * the system date, creates the named refresh event and starts a 30-second timer and a worker
 * thread that waits on that event. Both paths call ScheduleProc, which the static mutex keeps to
 * one pass at a time: it reloads data on an event or every 60th pass, runs due schedule entries
 * unless night audit is running, drops handled entries, then does the web update, the
 * after-night-audit exports and the log cleanup at multiples of the shared pass counter.
 * StopPolling halts both paths; StartPolling restarts them.
 */
using System;
using System.IO;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Security.Principal;

using Meldevio.Utilities;
using Timer = System.Timers.Timer;
using Meldevio.Economy.ExportDLL;
using SystemDateClass = CommonLibrary.Database.Logic.SystemMX.SystemDateClass;
using ConnectionPool = Meldevio.ConnectionPool;
using MeldevioService_Installer;
using System.Diagnostics;


namespace MeldevioService
{
    public class MainClass
    {
        /// <summary>
        /// Static and unnamed, so it serialises ScheduleProc between the timer thread and the event
        /// thread within this process.
        /// </summary>
        private static Mutex mut = new Mutex();

        public static LogClass LogMeldevioService = new LogClass(Path.Combine(InstallInfoClass.ServiceStartPath, "Logs\\MeldevioService"), "MeldevioService");

        private Timer ScheduleTimer = new Timer();
        private MeldevioDBClass mMeldevioDBClass = null;
        private System.Threading.Thread eventThread;
        private bool mThreadEnabled = true;
        /// <summary>
        /// Counts ScheduleProc passes from both the timer and the event thread. At one pass per
        /// 30-second tick, multiples of 4, 40, 60 and 1440 come about every 2 minutes, 20 minutes,
        /// 30 minutes and 12 hours; event passes also advance it, so these spans are approximate.
        /// </summary>
        private int mDBPollCnt = 0;
        /// <summary>
        /// Last system date seen; a different value read later triggers the after-night-audit
        /// exports.
        /// </summary>
        private string mSystemDateStr;
        /// <summary>
        /// True only for the first ScheduleProc pass, so the web update runs at start; cleared in
        /// the finally block even when that pass throws.
        /// </summary>
        private bool mFirstPoll = true;
        private static Named_Event database_RefreshEvent;

        private MeldevioService_Installer.WebUpdaterClass mWebUpdaterClass;

        private void Webupdate(int pollCnt, bool updateNow)
        {
            if (Math.IEEERemainder(pollCnt, 40) == 0 || updateNow)// every 20 minute or updateNow (start)
            {
                WebUpdaterClass.UpdateState updateState = mWebUpdaterClass.PerformWebUpdate();
                     if (updateState == WebUpdaterClass.UpdateState.Updated)  // restart the service if updated;
                     {
                           mWebUpdaterClass.RestartService();
                     }
             
            }
        }

        private void DeleteOldLogFiles(int pollCnt)
        {
            if (Math.IEEERemainder(pollCnt, 1440) == 0)// every 12 hours
            {
                LogMeldevioService.DeleteOldLogFiles(2);
            }
        }

        /// <summary>
        /// Every 4th pass, reads the system date over the shared connection and, when it differs
        /// from the stored one, runs each export template whose after-night-audit flag is set and
        /// whose name is not empty.
        /// </summary>
        private void ExecuteAfterNightAudit(int pollCnt)
        {
            if (Math.IEEERemainder(pollCnt, 4) == 0)// every 2 minute
            {
                ConnectionPool.ConnectionPool.CreateDatabaseConnection();
                string currDateStr = SystemDateClass.GetSystemDateAsString(ConnectionPool.ConnectionPool.dbConnection);
                if (currDateStr != mSystemDateStr)
                {
                    // Stored before the exports run, so an export that throws is logged and not
                    // retried for this date.
                    mSystemDateStr = currDateStr;
                    try
                    {
                        if (mMeldevioDBClass.hotelSetup.ExecuteExportAfterNightAudit1)
                        {
                            if (mMeldevioDBClass.hotelSetup.ExportTemplateName1 != "")
                            {
                                // Passes DateTime.Now and true as the last two arguments, where
                                // scheduled runs in ScheduleProc pass the entry's start time and
                                // false.
                                TemplateExecuterClass.ExecuteTemplate(mMeldevioDBClass.hotelSetup.ExportTemplateName1, TemplateDB.TranslateUserCreatedValue(mMeldevioDBClass.hotelSetup.UserCreated1), 1, DateTime.Now, true);
                            }
                        }

                        if (mMeldevioDBClass.hotelSetup.ExecuteExportAfterNightAudit2)
                        {
                            if (mMeldevioDBClass.hotelSetup.ExportTemplateName2 != "")
                            {
                                TemplateExecuterClass.ExecuteTemplate(mMeldevioDBClass.hotelSetup.ExportTemplateName2, TemplateDB.TranslateUserCreatedValue(mMeldevioDBClass.hotelSetup.UserCreated2), 2, DateTime.Now, true);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogMeldevioService.Write(string.Format("MeldevioService.MainClass.ExecuteAfterNightAudit, Execution of export after end Night Audit failed: {0}.", e.Message), false);
                    }
                }
            }
        }

        private void CreateUniqueEvent()
        {
            // Under a debugger an empty service name is replaced so the event can still be
            // created. Without a debugger an empty name aborts the start.
            if (Debugger.IsAttached)
                if (ConnectionPool.ConnectionPool.connectionData.mServiceName == "")
                    ConnectionPool.ConnectionPool.connectionData.mServiceName = "ServiceNameIsDebug";
            
            if (ConnectionPool.ConnectionPool.connectionData.mServiceName == "")
            {
                LogMeldevioService.Write("MeldevioService.CreateUniqueEvent(), Unable to create unique event. Probably because [MeldevioService] section is not defined in UserId.Sys. MeldevioService application aborted.", false);
                throw new ApplicationException("MeldevioService.CreateUniqueEvent(), no ServiceName in the [MeldevioService] section of UserId.Sys.");
            }

            string eventNameNoServiceName = "Global\\PS_db_event";
            string eventName = "'" + eventNameNoServiceName + ConnectionPool.ConnectionPool.connectionData.mServiceName + "'";
            
            

            // Named Global\PS_db_event plus the service name, e.g. Global\PS_db_eventX for service
            // X, so each service name gets its own event in the global namespace.
            database_RefreshEvent = new Named_Event(eventNameNoServiceName + ConnectionPool.ConnectionPool.connectionData.mServiceName, false);
            LogMeldevioService.Write("MeldevioService.CreateUniqueEvent(), Unique event created from name: " + eventName + ". Handle: " + database_RefreshEvent._Handle, false);
        }

        public MainClass()
        {
            mWebUpdaterClass = new WebUpdaterClass(new LogClass_ServiceInstaller(Path.Combine(InstallInfoClass.ServiceStartPath, "Logs\\MeldevioService"), "MeldevioService"));
            mMeldevioDBClass = new MeldevioDBClass();
            mMeldevioDBClass.GetAllData();

            // Baseline date, so ExecuteAfterNightAudit fires only on a later change of the system
            // date, not at start.
            mSystemDateStr = SystemDateClass.GetSystemDateAsString(ConnectionPool.ConnectionPool.dbConnection);
                        
            // Must precede the thread start below, since ThreadProc waits on the event this
            // creates.
            CreateUniqueEvent();

            ScheduleTimer.Elapsed += new ElapsedEventHandler(OnElapsedTime);
            ScheduleTimer.Enabled = true;
            ScheduleTimer.Interval = 30000;

            // A foreground thread by default, so it keeps the process alive until ThreadProc
            // returns after StopPolling.
            eventThread = new Thread(new ThreadStart(ThreadProc));
            eventThread.Start();
        }

        public void StartPolling()
        {
            ScheduleTimer.Enabled = true;
            // A worker released by StopPolling is waited for and replaced by a new one; a running
            // worker (started by the constructor) is kept.
            if (!mThreadEnabled)
                eventThread.Join();
            mThreadEnabled = true;
            if (!eventThread.IsAlive)
            {
                eventThread = new Thread(new ThreadStart(ThreadProc));
                eventThread.Start();
            }
        }

        public void StopPolling()
        {
            // The flag is cleared before the Set so the woken worker sees it false, skips the pass
            // and leaves its loop; a timer pass already running finishes and leaves the timer off.
            ScheduleTimer.Enabled = false;
            mThreadEnabled = false;
            database_RefreshEvent.Set();
        }
        public void RefreshDB()
        {
            // Wakes the worker for one ScheduleProc pass with a data reload; other processes reach
            // the same path by setting the named event.
            database_RefreshEvent.Set();
        }


        private void ScheduleProc(bool RefreshDatabase)
        {
            mut.WaitOne();
            try
            {
                mDBPollCnt++;
                if (RefreshDatabase || Math.IEEERemainder(mDBPollCnt, 60) == 0)
                {
                        mMeldevioDBClass.GetAllData();
                }

                DateTime currentServerTime;
                currentServerTime = DateTime.Now;
                // Cut to the whole minute, e.g. 14:37:45.3 becomes 14:37:00, so an entry starting
                // at 14:37:00 or earlier is due.
                currentServerTime = new DateTime(currentServerTime.Year, currentServerTime.Month, currentServerTime.Day, currentServerTime.Hour, currentServerTime.Minute, 0, 0);

                foreach (ReOcurrence reOcurrence in mMeldevioDBClass.reOcurrence.SchedulesList)
                {
                    if (reOcurrence.StartDateTime <= currentServerTime)
                    {
                        // While night audit runs, due entries are left in place and tried again on
                        // a later pass.
                        if (!DataClassMeldevioDataContext.TerminalDB.IsNightAuditRunning())
                        {

                            try
                            {
                                switch (reOcurrence.RuleType)
                                {
                                    case Enum_Schedule.scCustomerImports:
                                        // An entry is marked deleted only when its setting is
                                        // present (profile id 0 or above, or a non-empty template
                                        // name); otherwise it stays and is checked again on each
                                        // pass.
                                        if (mMeldevioDBClass.hotelSetup.CustomerImportProfileID >= 0)
                                        {
                                            // Marked before the work, so an entry whose work
                                            // throws is still removed below; the error is logged
                                            // and the loop goes on with the next entry.
                                            reOcurrence.Deleted = true;
                                            CustomerImport currObj  = new CustomerImport();
                                        }
                                        break;
                                    case Enum_Schedule.scITXExport1:
                                        if (mMeldevioDBClass.hotelSetup.ExportTemplateName1 != "")
                                        {
                                            reOcurrence.Deleted = true;
                                            TemplateExecuterClass.ExecuteTemplate(mMeldevioDBClass.hotelSetup.ExportTemplateName1, TemplateDB.TranslateUserCreatedValue(mMeldevioDBClass.hotelSetup.UserCreated1), 1, reOcurrence.StartDateTime, false);
                                        }
                                        break;
                                    case Enum_Schedule.scITXExport2:
                                        if (mMeldevioDBClass.hotelSetup.ExportTemplateName2 != "")
                                        {
                                            reOcurrence.Deleted = true;
                                            TemplateExecuterClass.ExecuteTemplate(mMeldevioDBClass.hotelSetup.ExportTemplateName2, TemplateDB.TranslateUserCreatedValue(mMeldevioDBClass.hotelSetup.UserCreated2), 2, reOcurrence.StartDateTime, false);
                                        }
                                        break;
                                 }
                            }
                            catch (Exception e)
                            {
                                LogMeldevioService.Write("MeldevioService.MainClass.ScheduleProc(), " + e.Message, false);
                            }
                        }
                    }
                }
                // Removal waits until after the foreach, since changing a List while enumerating
                // it throws. Walking backwards keeps unvisited indexes valid: with entries 1 and 2
                // of 3 deleted, index 2 goes first, then 1.
                int cnt = mMeldevioDBClass.reOcurrence.SchedulesList.Count;
                for (int i = cnt - 1; i >= 0; i--)
                {
                    if (mMeldevioDBClass.reOcurrence.SchedulesList[i].Deleted)
                        mMeldevioDBClass.reOcurrence.SchedulesList.RemoveAt(i);
                }
                Webupdate(mDBPollCnt, mFirstPoll);
                ExecuteAfterNightAudit(mDBPollCnt);
                DeleteOldLogFiles(mDBPollCnt);
            }
            finally
            {
                // Released in finally, so a throwing pass does not block later passes.
                mut.ReleaseMutex();
                mFirstPoll = false;
            }
        }


        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            // The timer is disabled during the run so a slow pass cannot overlap the next tick;
            // the next 30 seconds count from the end of the run. A failed run is logged and
            // polling goes on; after StopPolling the timer stays off until StartPolling.
            ScheduleTimer.Enabled = false;
            try
            {
                ScheduleProc(false);
            }
            catch (Exception ex)
            {
                LogMeldevioService.Write("MeldevioService.MainClass.OnElapsedTime(), " + ex.Message, false);
            }
            ScheduleTimer.Enabled = mThreadEnabled;

        }

        /// <summary>
        /// Each wake of the auto-reset event runs one reload pass; Sets that arrive while a pass is
        /// running collapse into a single further wake.
        /// </summary>
        private void ThreadProc()
        {
            LogMeldevioService.Write("MeldevioService.MainClass.ThreadProc(), ThreadProc started", false);
            while (mThreadEnabled)
            {
                database_RefreshEvent.WaitForEvent(Named_Event.INFINITE);
                LogMeldevioService.Write("MeldevioService.MainClass.ThreadProc(), database_RefreshEvent triggered", false);
                // Rechecked after the wait, since StopPolling sets the event only to let the
                // thread leave the loop.
                if (mThreadEnabled)
                {
                    try
                    {
                        ScheduleProc(true);
                    }
                    catch (Exception e)
                    {
                        LogMeldevioService.Write("MeldevioService.MainClass.ThreadProc(), " + e.Message, false);
                    }
                }
            }
        }





    }
}
