/*
 * Defines the AccountType enum with explicit values 0 to 11. NotDefined is 0, which is also the
 * value of an unset AccountType field.
 */
namespace Meldevio.TypeLibrary
{
    public static class AccountTL
    {
        #region Accounttype enum
        public enum AccountType
        {
            NotDefined = 0,
            Stock = 1,
            VAT = 2,
            Ware = 3,
            Payment = 4,
            Debitor = 5,
            PackageDebitor = 6,
            Diff = 7,
            WantedDeposit = 8,
            ReceivedDeposit = 9,
            ForfaitRevenue = 10,
            ForfaitRebooked = 11,
        }
        #endregion Accounttype enum
    }
}
