/*
 * Lists reservation statuses; members take values from 0 (None) upward in listed order, so
 * reordering changes them.
 */
namespace Meldevio.TypeLibrary
{
    public static class ReservationTL
    {
        public enum ReservationStatus
        {
            None,
            Confirmed,
            Provisional,
            Guaranteed,
            Tentative,
            Inhouse,
            OutOfHouse,
            Cancelled,
            NoShow,
        }
    }
}
