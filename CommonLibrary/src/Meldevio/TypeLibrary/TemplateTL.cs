namespace Meldevio.TypeLibrary
{
    /// <summary>
    /// Holds only the TemplateGroup enum; there are no members to create or call.
    /// </summary>
    public static class TemplateTL
    {
        /// <summary>
        /// Values are implicit and numbered from 0 in declaration order; inserting or reordering
        /// members shifts the number of every later group, so append new groups at the end.
        /// </summary>
        public enum TemplateGroup
        {
            /// <summary>
            /// tgNone is 0, so an unset TemplateGroup field or a default(TemplateGroup) lands here
            /// rather than on a real group.
            /// </summary>
            tgNone,
            /// <summary>
            /// Общие шаблоны для печати всех отчетов
            /// </summary>
            tgReport,
            /// <summary>
            /// Элемент интерфейса 'Печать счета'
            /// </summary>
            tgBill,
            /// <summary>
            /// Шаблоны для печати экрана размещения
            /// </summary>
            tgRes,
            /// <summary>
            /// Шаблоны для экрана печати группы 
            /// </summary>
            tgGroupRes,
            /// <summary>
            /// Шаблон СМС
            /// </summary>
            tgSMSTemplate,
            /// <summary>
            /// Редактор подарочных сертификатов
            /// </summary>
            tgGiftCertificate,
            /// <summary>
            /// Дополнительные статьи расходов на счете
            /// </summary>
            tgBillSpec,
            /// <summary>
            /// Выгрузка проводок
            /// </summary>
            tgEconomyExport,
            /// <summary>
            /// Шаблоны для печати календарного сертификата
            /// </summary>
            tgCourseCertificate,
            /// <summary>
            /// Шаблоны для превью бюджетного МИС-бюджета
            /// </summary>
            tgAnalyticMISBudget
        }
    }
}
