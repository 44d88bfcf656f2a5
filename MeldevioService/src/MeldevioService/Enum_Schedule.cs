namespace MeldevioService
{
    /// <summary>
    /// The jobs a schedule can run: the values of RecurringRule.RuleType the service acts on.
    /// </summary>
    public static class Enum_Schedule
    {
        public const int scCustomerImports = 1;
        public const int scITXExport1 = 2;
        public const int scITXExport2 = 3;
    }
}
