/*
 * A plain data holder that pairs a name with an expression string.
 */
using CommonLibrary.Database;

namespace Meldevio.Economy.ExportDLL
{
    public class ExpressionClass
    {
        public string Name { get; set; }
        public string Expression { get; set; }
    }
}
