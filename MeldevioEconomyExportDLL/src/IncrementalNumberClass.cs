/*
 * A plain data holder that pairs a name with an integer number.
 */
using CommonLibrary.Database;

namespace Meldevio.Economy.ExportDLL
{
    public class IncrementalNumberClass
    {
        public string Name { get; set; }
        public int Number { get; set; }
    }
}
