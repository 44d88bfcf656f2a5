// Stand-in for the hotel client bridge (see README): the hotel client that opens a folio or a
// reservation on request is not part of this project, and no channel to it is in the code. A
// request goes to the running client program ("Cashier" for folios, "Reception" for
// reservations) only when it runs; it is written to the trace, and the result says whether a
// client was there to take it. Where none runs, nothing happens.
using System.Diagnostics;

namespace CommonLibrary.Utilities
{
    public static class MeldevioIntfClass
    {
        public static bool OpenFolio(int folioNumber, string user, string pwd)
        {
            return Request("Cashier", string.Format("OpenFolio {0} ({1})", folioNumber, user));
        }

        public static bool OpenReservation(int? referenceNumber, int guestNumber, string user, string pwd)
        {
            return Request("Reception", string.Format("OpenReservation {0}/{1} ({2})", referenceNumber, guestNumber, user));
        }

        private static bool Request(string processName, string request)
        {
            if (Process.GetProcessesByName(processName).Length == 0)
                return false;
            Trace.WriteLine(string.Format("{0}: {1}", processName, request));
            return true;
        }
    }
}
