namespace Meldevio.TypeLibrary
{
    /// <summary>
    /// Макое описание для экономических приложений
    /// </summary>
    public static class EconomyTL
    {
        /// <summary>
        /// Способы оплаты
        /// </summary>
        public enum PaymentType
        {
            /// <summary>
            /// Не определен
            /// </summary>
            NotDefined,
            /// <summary>
            /// Расчетный счет
            /// </summary>
            Ledger,
            /// <summary>
            /// Ваучер
            /// </summary>
            Voucher,
            /// <summary>
            /// Наличность
            /// </summary>
            Cash,
            /// <summary>
            /// Кредитной картой
            /// </summary>
            CreditCard,
            /// <summary>
            /// Трансфер
            /// </summary>
            Transfer,
            /// <summary>
            /// Валютой
            /// </summary>
            Currency,
            /// <summary>
            /// Другое
            /// </summary>
            Other,
            /// <summary>
            /// СМС
            /// </summary>
            SMS,
            /// <summary>
            /// Чаевые
            /// </summary>
            Tips,
            /// <summary>
            /// Депозит за размещение
            /// </summary>
            CheckInDeposit,
            /// <summary>
            /// Депозит при брони
            /// </summary>
            WantedDeposit,
            /// <summary>
            /// Полученный депозит
            /// </summary>
            ReceivedDeposit,
            /// <summary>
            /// Затраты гостя
            /// </summary>
            Expenses,
            /// <summary>
            /// Кредитор
            /// </summary>
            Creditor,
            /// <summary>
            /// Подарочная карта
            /// </summary>
            GiftCertificate,
            /// <summary>
            /// Подарочная карта аннулирована
            /// </summary>
            GiftCertificateCancel,
            DirectMiscellaneousDebit
        }
    }
}
