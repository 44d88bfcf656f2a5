/*
 * Data holders for resolving a text: the raw and resolved strings, selection spans within each,
 * the resolved object and function objects.
 */
namespace Meldevio.Economy.ExportDLL
{
    public class SelectionValues
    {
        public int Start;
        public int End;
        public int Length;
        public string Text;
    }

    public class StringFuncResolverResult
    {
        public SelectionValues[] SelectionValuesRawText;
        public SelectionValues[] SelectionValuesResolvedText;
        public string RawText;
        public string ResolvedText;

        public object ResolvedObject;

        public BaseParamFunc[] FunctionObjects;
    }
}
