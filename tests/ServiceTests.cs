/*
 * Drives the service's MainClass inside its own AppDomain, which reads UserId.Sys from a temp
 * folder and writes its logs there. ServiceProbe is created in that domain and used through a
 * proxy. It sets the private poll counter and calls the private timer handler by reflection, so
 * each test picks which poll number runs. It also reads the pending schedule count and the timer
 * state. Tests seed the hotel database first, because MainClass loads this data when created or
 * reloaded. The seeded data covers system date, HOTELSETUP keys, recurring schedules and
 * terminals. The constructor and Dispose clear those tables.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using MeldevioService;
using MeldevioService_Installer;
using Xunit;

/// <summary>
/// The service's jobs, each run by 009's own MainClass in a domain whose program folder is a temp folder
/// holding UserId.Sys, as the service started from there; the 30 s poll is driven by calling the timer's tick.
/// </summary>
[Collection(SqlServerStandIn.Shared)]
public class ServiceTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder, named by a fresh GUID.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    AppDomain domain;
    ServiceProbe service;

    /// <summary>
    /// MainClass inside the program's domain; Poll(n) runs the timer's tick as poll number n.
    /// </summary>
    public class ServiceProbe : MarshalByRefObject
    {
        /// <summary>
        /// Binding flags for the private instance members of MainClass that the probe reads or
        /// calls.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        MainClass main;

        public void Start() => main = new MainClass();

        public void Poll(int pollNumber)
        {
            // The stored value is pollNumber - 1, so the handler's own count makes this tick poll
            // number pollNumber. For example, Poll(60) stores 59. The handler is then invoked with
            // a null sender and null event arguments.
            typeof(MainClass).GetField("mDBPollCnt", Private).SetValue(main, pollNumber - 1);
            typeof(MainClass).GetMethod("OnElapsedTime", Private).Invoke(main, new object[] { null, null });
        }

        /// <summary>
        /// The number of schedules currently held in the loaded schedule list.
        /// </summary>
        public int Pending => ((MeldevioDBClass)typeof(MainClass).GetField("mMeldevioDBClass", Private).GetValue(main)).reOcurrence.SchedulesList.Count;

        public void RefreshDB() => main.RefreshDB();

        public void Stop() => main?.StopPolling();

        public void StartPolling() => main.StartPolling();

        /// <summary>
        /// True while the service's private timer is enabled.
        /// </summary>
        public bool Polling => ((System.Timers.Timer)typeof(MainClass).GetField("ScheduleTimer", Private).GetValue(main)).Enabled;

        public void ExecuteSelroTorTemplate(string folder, string name)
        {
            SelroTorDLLClass.Initialize(folder);
            SelroTorDLLClass.ExecuteTemplate(name, 2, DateTime.Now);
        }

        public string EngineLog => File.ReadAllText(Meldevio.Economy.ExportDLL.LogClass.CurrentLogFile);

        /// <summary>A user bookkeeping template with its defaults, writing day files to the folder.</summary>
        public void SaveTemplate(string name, string dayFolder)
        {
            var eeb = new Meldevio.Economy.ExportDLL.BookkeepingClass();
            eeb.InitializeToDefault();
            eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("E42CE1B5-6B05-4854-81B5-F2060742C6E1").UserValue = dayFolder;
            Meldevio.Economy.ExportDLL.TemplateDB.SaveTemplateToDB(name, eeb, Meldevio.Economy.ExportDLL.TemplateDB.UserCreated.User);
            // TemplateListInfo is set after the template is saved and before SaveUserInterface.
            // This stores the interface values, including the day folder, under this name and the
            // user creator.
            eeb.TemplateListInfo = new Meldevio.Economy.ExportDLL.TemplateListClass { Name = name, CreatedBy = Meldevio.Economy.ExportDLL.TemplateDB.UserCreated.User };
            Meldevio.Economy.ExportDLL.TemplateDB.SaveUserInterface(eeb);
        }

        /// <summary>
        /// Runs one update against the UpdateLocation from UserId.Sys, logging to
        /// Logs\MeldevioService under the service's start path.
        /// </summary>
        public WebUpdaterClass.UpdateState Update() =>
            new WebUpdaterClass(new LogClass_ServiceInstaller(Path.Combine(InstallInfoClass.ServiceStartPath, "Logs\\MeldevioService"), "MeldevioService")).PerformWebUpdate();
    }

    public ServiceTests()
    {
        Directory.CreateDirectory(folder);
        // Clearing here as well keeps rows left by an earlier failed run out of this test.
        Clear();
    }

    public void Dispose()
    {
        // Not service?.Stop(): Mono 6.8 crashes on ?. through a cross-domain proxy held in a field.
        if (service != null) service.Stop();
        // Polling is stopped before the domain is unloaded. The tables are cleared and the folder
        // deleted only after that.
        if (domain != null) AppDomain.Unload(domain);
        Clear();
        Directory.Delete(folder, true);
    }

    static void Clear()
    {
        // Rule and specified rows refer to a pattern through FK_RecurringPatternId, so they are
        // deleted before the patterns. Only the HOTELSETUP keys these tests set are removed.
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "DELETE FROM dbo.RecurringPatternSpecified; DELETE FROM dbo.RecurringRule; DELETE FROM dbo.RecurringPattern; " +
            "DELETE FROM dbo.HOTELSETUP WHERE SEARCHKEY IN ('ExportTemplateName1', 'ExportTemplateName2', 'ExecuteExportAfterNightAudit1', 'ExecuteExportAfterNightAudit2', 'CustomerImportProfileID', 'LastExportDateOfTemplate1', 'LastExportDateOfTemplate2'); " +
            "DELETE FROM dbo.Templates WHERE Name = @p0; DELETE FROM dbo.Terminal", Template);
    }

    const string Template = "Service test export";

    /// <summary>
    /// dbo.System is reduced to a single row holding the given system date.
    /// </summary>
    static void SystemDate(string date) =>
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "DELETE FROM dbo.System; INSERT INTO dbo.System (SystemDate) VALUES (@p0)", date);

    static void Setup(string key, string value, string textValue = null) =>
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "INSERT INTO dbo.HOTELSETUP (SEARCHKEY, KeyValue, TextValue) VALUES (@p0, @p1, @p2)", key, value, textValue);

    /// <summary>A schedule running the job once, at the given minute, or each day of the period at ruleValue.</summary>
    static void Schedule(int ruleType, DateTime at, DateTime? end = null, string ruleValue = null, bool deleted = false)
    {
        // SCOPE_IDENTITY returns the new pattern's id, which links the rule and the specified row
        // to it.
        int id = Convert.ToInt32(SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "INSERT INTO dbo.RecurringPattern DEFAULT VALUES; SELECT CAST(SCOPE_IDENTITY() AS int)"));
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "INSERT INTO dbo.RecurringRule (FK_RecurringPatternId, RuleType, RuleValue) VALUES (@p0, @p1, @p2)", id, ruleType, ruleValue);
        // A one-off schedule (null ruleValue) ends at its own start time. A daily one runs from at
        // to end.
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "INSERT INTO dbo.RecurringPatternSpecified (FK_RecurringPatternId, StartDateTime, EndDateTime, Deleted) VALUES (@p0, @p1, @p2, @p3)",
            id, at, ruleValue == null ? at : end, deleted);
    }

    static DateTime ThisMinute
    {
        get
        {
            // A schedule due this minute must still be this minute's when the service loads it.
            if (DateTime.Now.Second > 55) Thread.Sleep(5000);
            // Seconds are dropped so the value matches a schedule's minute.
            DateTime now = DateTime.Now;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
        }
    }

    ServiceProbe Start(string updateLocation = "")
    {
        // A new service name is used per start. UpdateLocation is empty unless a test passes one.
        File.WriteAllText(Path.Combine(folder, "UserId.Sys"), "[Database]\r\nServerName=127.0.0.1\r\nDatabaseName=[Meldevio]\r\nUserName=sa\r\nPassword=sa\r\n" +
            "[MeldevioService]\r\nServiceName=ServiceTest" + Guid.NewGuid().ToString("N") + "\r\nUpdateLocation=" + updateLocation + "\r\n");
        domain = AppDomain.CreateDomain("service", null, new AppDomainSetup { ApplicationBase = folder });
        // The probe is created from Tests.dll inside the new domain, and the call returns a proxy.
        // Start then constructs MainClass there, which loads the schedules.
        service = (ServiceProbe)domain.CreateInstanceFromAndUnwrap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.dll"), typeof(ServiceProbe).FullName);
        service.Start();
        return service;
    }

    /// <summary>
    /// The service log for today, in the program folder's Logs\MeldevioService.
    /// </summary>
    string ServiceLog => File.ReadAllText(Path.Combine(folder, "Logs", "MeldevioService", DateTime.Now.ToString("yyyyMMdd") + ".MeldevioService.log"));

    [Fact]
    public void DueExportScheduleWritesTheExportFileAndLeavesTheList()
    {
        SystemDate("20240305");
        Setup("ExportTemplateName2", Template, "2");
        // With system date 20240305 and last export 20240302, the export writes days 03 and 04,
        // the day files asserted below.
        Setup("LastExportDateOfTemplate2", "20240302");
        Schedule(Enum_Schedule.scITXExport2, ThisMinute);

        ServiceProbe service = Start();
        service.SaveTemplate(Template, Path.Combine(folder, "Day"));
        Assert.Equal(1, service.Pending);
        // The schedule is due this minute, so poll 1 runs it and removes it from the list.
        service.Poll(1);

        Assert.Equal(0, service.Pending);
        Assert.Equal(new[] { "BR20240303.dat", "BR20240304.dat" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(folder, "Day")), Path.GetFileName).OrderBy(f => f));
        Assert.Contains("********************* Scheduled export *********************", service.EngineLog);
    }

    [Fact]
    public void ChangedSystemDateRunsTheExportsEnabledAfterNightAudit()
    {
        SystemDate("20240305");
        Setup("ExportTemplateName1", Template, "2");
        // Only template 1 is set to run after the night audit; template 2 is not.
        Setup("ExecuteExportAfterNightAudit1", "1");
        Setup("LastExportDateOfTemplate1", "20240304");
        Setup("ExportTemplateName2", Template, "2");
        Setup("ExecuteExportAfterNightAudit2", "0");
        Setup("LastExportDateOfTemplate2", "20240303");
        ServiceProbe service = Start();
        service.SaveTemplate(Template, Path.Combine(folder, "Day"));

        // Polls 4 and 3 write nothing. Poll 8, after the date change to 20240306, runs template 1
        // for 20240305 and stores that date as its last export date.
        service.Poll(4);
        Assert.False(Directory.Exists(Path.Combine(folder, "Day")));
        SystemDate("20240306");
        service.Poll(3);
        Assert.False(Directory.Exists(Path.Combine(folder, "Day")));
        service.Poll(8);

        Assert.Equal(new[] { "BR20240305.dat" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(folder, "Day")), Path.GetFileName));
        Assert.Contains("********************* After NightAudit export *********************", service.EngineLog);
        Assert.Equal("20240305", SqlServerStandIn.Scalar(SqlServerStandIn.Hotel, "SELECT KeyValue FROM dbo.HOTELSETUP WHERE SEARCHKEY = 'LastExportDateOfTemplate1'"));
    }

    [Fact]
    public void DueCustomerImportScheduleImportsTheProfilesFileAndLeavesTheList()
    {
        // The import needs MeldevioIntf.dll in the program folder.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeldevioIntf.dll"), Path.Combine(folder, "MeldevioIntf.dll"));
        Directory.CreateDirectory(Path.Combine(folder, "CustomerImport"));
        // Profile 7 reads CustomerImport\7.csv. Its single line ends up in Customers.csv, and the
        // log reports one customer added.
        File.WriteAllText(Path.Combine(folder, "CustomerImport", "7.csv"), "4711;Fjord Travel AS;22334455\n");
        Setup("CustomerImportProfileID", "7");
        Schedule(Enum_Schedule.scCustomerImports, ThisMinute);

        ServiceProbe service = Start();
        Assert.Equal(1, service.Pending);
        service.Poll(1);

        Assert.Equal(0, service.Pending);
        Assert.Equal("4711;Fjord Travel AS;22334455", File.ReadAllText(Path.Combine(folder, "CustomerImport", "Customers.csv")).Trim());
        Assert.Contains("customer import done: Customer import profile 7: 1 customers added", ServiceLog);
    }

    [Fact]
    public void EmptyImportProfileRunsTheExportsAndImportsNothing()
    {
        SystemDate("20240305");
        Setup("ExportTemplateName2", Template, "2");
        Setup("LastExportDateOfTemplate2", "20240303");
        // An empty profile id means the due import is not run. It stays in the list, while the
        // export due the same minute still runs.
        Setup("CustomerImportProfileID", "");
        DateTime now = ThisMinute;
        Schedule(Enum_Schedule.scITXExport2, now);
        Schedule(Enum_Schedule.scCustomerImports, now);

        ServiceProbe service = Start();
        service.SaveTemplate(Template, Path.Combine(folder, "Day"));
        service.Poll(1);

        Assert.Equal(new[] { "BR20240304.dat" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(folder, "Day")), Path.GetFileName));
        Assert.Equal(1, service.Pending); // the import, not run
        Assert.DoesNotContain("CustomerImport", ServiceLog);
    }

    [Fact]
    public void DailyRunsWaitForTheNightAuditAndARunIsNotListedAgainOnReload()
    {
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeldevioIntf.dll"), Path.Combine(folder, "MeldevioIntf.dll"));
        Setup("CustomerImportProfileID", "5");
        DateTime now = ThisMinute;
        // A daily import that started three days ago at the current HH:mm. The deleted export
        // schedule is not loaded and so is not counted.
        Schedule(Enum_Schedule.scCustomerImports, now.Date.AddDays(-3), null, now.ToString("HH:mm"));
        Schedule(Enum_Schedule.scITXExport2, now, deleted: true);
        // A terminal with NightAuditRunning = 1 holds back the due run; poll 1 leaves both runs
        // listed.
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "INSERT INTO dbo.Terminal (TerminalNumber, TerminalName, NightAuditRunning) VALUES (1, 'Reception', 1)");

        ServiceProbe service = Start();
        Assert.Equal(2, service.Pending); // today's and tomorrow's
        service.Poll(1);
        Assert.Equal(2, service.Pending);

        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "UPDATE dbo.Terminal SET NightAuditRunning = 0");
        // With the audit finished, today's run executes and only tomorrow's remains. Poll 60
        // reloads the data, and today's run is not listed again.
        service.Poll(2);
        Assert.Equal(1, service.Pending);
        Assert.Contains("Customer import profile 5: nothing to import", ServiceLog);
        service.Poll(60);
        Assert.Equal(1, service.Pending);
    }

    /// <summary>Schedules export 1 in an hour; RefreshDB makes the worker thread load it.</summary>
    void RefreshLoadsANewSchedule(ServiceProbe service)
    {
        Schedule(Enum_Schedule.scITXExport1, ThisMinute.AddHours(1));
        service.RefreshDB();
        // The load happens on a worker thread, so the test waits up to 100 × 100 ms for it to
        // appear.
        for (int i = 0; i < 100 && service.Pending == 0; i++) Thread.Sleep(100);
        Assert.Equal(1, service.Pending);
    }

    [Fact]
    public void DataIsReloadedOnRefreshDBAndEverySixtyPolls()
    {
        ServiceProbe service = Start();
        Assert.Equal(0, service.Pending);

        RefreshLoadsANewSchedule(service);

        Schedule(Enum_Schedule.scITXExport2, ThisMinute.AddHours(2));
        // Poll 59 does not reload, so the new schedule appears only at poll 60.
        service.Poll(59);
        Assert.Equal(1, service.Pending);
        service.Poll(60);
        Assert.Equal(2, service.Pending);
    }

    [Fact]
    public void NewerVersionAtTheUpdateLocationIsInstalledAndAnEqualOneIsNot()
    {
        string location = Path.Combine(folder, "update");
        Directory.CreateDirectory(location);
        // A copy of the running service's own executable has the same version, so nothing is
        // installed.
        File.Copy(typeof(MainClass).Assembly.Location, Path.Combine(location, "MeldevioService.exe"));
        ServiceProbe service = Start(location);

        Assert.Equal(WebUpdaterClass.UpdateState.NoNewVersion, service.Update());
        Assert.False(File.Exists(Path.Combine(folder, "MeldevioService.exe")));

        File.Delete(Path.Combine(location, "MeldevioService.exe"));
        var name = new AssemblyName("MeldevioService") { Version = new Version(99, 0, 0, 0) };
        AssemblyBuilder newer = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, location);
        newer.DefineDynamicModule("MeldevioService.exe", "MeldevioService.exe");
        newer.Save("MeldevioService.exe");
        // The update location's UserId.Sys holds only [Database]. After the update, the program
        // folder's copy must still carry its ServiceName, while Readme.txt is taken over.
        File.WriteAllText(Path.Combine(location, "UserId.Sys"), "[Database]\r\n");
        File.WriteAllText(Path.Combine(location, "Readme.txt"), "new");

        Assert.Equal(WebUpdaterClass.UpdateState.Updated, service.Update());
        Assert.Equal(new Version(99, 0, 0, 0), AssemblyName.GetAssemblyName(Path.Combine(folder, "MeldevioService.exe")).Version);
        Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "Readme.txt")));
        Assert.Contains("ServiceName=ServiceTest", File.ReadAllText(Path.Combine(folder, "UserId.Sys")));
    }

    [Fact]
    public void OldLogFilesAreDeletedEvery1440Polls()
    {
        ServiceProbe service = Start();
        string old = Path.Combine(folder, "Logs", "MeldevioService", "20200101.MeldevioService.log");
        File.WriteAllText(old, "old");
        // The log file is made three days old. It survives poll 1439 and is deleted at poll 1440.
        File.SetLastWriteTime(old, DateTime.Now.AddDays(-3));

        service.Poll(1439);
        Assert.True(File.Exists(old));
        service.Poll(1440);
        Assert.False(File.Exists(old));
        Assert.Contains("log files older than 2 days deleted", ServiceLog);
    }

    [Fact]
    public void PollingStartsAgainAfterStartAndAfterStop()
    {
        ServiceProbe service = Start();
        // Starting, stopping and starting again must leave the timer enabled, and a refresh still
        // loads new schedules.
        service.StartPolling();
        service.Stop();
        Assert.False(service.Polling);
        service.StartPolling();
        Assert.True(service.Polling);

        RefreshLoadsANewSchedule(service);
    }

    [Fact]
    public void AReloadThatFailsIsLoggedAndPollingAndRefreshGoOn()
    {
        Setup("CustomerImportProfileID", "5");
        ServiceProbe service = Start();
        // The value is made unparsable after start, so only the reload at poll 60 and the later
        // refresh meet it.
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "UPDATE dbo.HOTELSETUP SET KeyValue = '5x' WHERE SEARCHKEY = 'CustomerImportProfileID'");

        service.Poll(60);
        Assert.True(service.Polling);
        Assert.Contains("MainClass.OnElapsedTime(), Input string was not in a correct format", ServiceLog);
        service.RefreshDB();
        // The refresh's failure is logged from the worker thread; the loop waits up to 10 s for
        // that line.
        for (int i = 0; i < 100 && !ServiceLog.Contains("MainClass.ThreadProc(), Input string"); i++) Thread.Sleep(100);

        // With the value valid again, a refresh loads schedules normally.
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "UPDATE dbo.HOTELSETUP SET KeyValue = '5' WHERE SEARCHKEY = 'CustomerImportProfileID'");
        RefreshLoadsANewSchedule(service);
    }

    [Fact]
    public void ASelroTorTemplateRunThatFailsIsLoggedAndReported()
    {
        ServiceProbe service = Start();
        // No template with this name is saved in this test, because Clear removed it. The run
        // throws across the domain boundary, and the failure is logged.
        Assert.ThrowsAny<Exception>(() => service.ExecuteSelroTorTemplate(AppDomain.CurrentDomain.BaseDirectory, Template));
        Assert.Contains("MeldevioService.SelroTorDLLClass.ExecuteTemplate(), ", ServiceLog);
    }
}
