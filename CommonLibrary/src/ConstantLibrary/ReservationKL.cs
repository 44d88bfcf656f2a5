/*
 * Holds the default reservation status filter, an array listing nine ReservationStatus values from
 * Confirmed through None.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using Meldevio.TypeLibrary;

namespace CommonLibrary.ConstantLibrary
{
    public static class ReservationKL
    {   
        /// <summary>
        /// The field is neither readonly nor copied on read, so a caller that reassigns it or
        /// overwrites an element changes the default for every later reader in the process. The
        /// array includes None and Cancelled as well as the active states.
        /// </summary>
        public static ReservationTL.ReservationStatus[] RESERVATIONSTATUSFILTER_DEFAULT =  {
                                                                ReservationTL.ReservationStatus.Confirmed,
                                                                ReservationTL.ReservationStatus.Provisional,
                                                                ReservationTL.ReservationStatus.Guaranteed,
                                                                ReservationTL.ReservationStatus.Tentative,
                                                                ReservationTL.ReservationStatus.Inhouse,
                                                                ReservationTL.ReservationStatus.OutOfHouse,
                                                                ReservationTL.ReservationStatus.Cancelled,
                                                                ReservationTL.ReservationStatus.NoShow,
                                                                ReservationTL.ReservationStatus.None
                                                            };
    }
}
