// Stand-in for the DevExpress filter editor (see README): not the vendor's code, only what this
// project calls. FilterControl applies a filter string written in the criteria syntax
// ("[Col] = 'x'", "Between(a, b)", "Contains([Col], 'x')", "IsNull([Col])" ...) to its source
// DataTable by translating it, token by token, into the DataView.RowFilter syntax.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Filtering;

namespace DevExpress.XtraEditors.Filtering
{
    /// <summary>
    /// The field names a filter may be built from.
    /// </summary>
    public class FilterColumnCollection : Collection<string>
    {
    }
}

namespace DevExpress.XtraEditors
{
    public class FilterControl : Control
    {
        private string mFilterString = "";

        public FilterColumnCollection FilterColumns { get; private set; }

        /// <summary>
        /// The DataTable (or DataView) whose view is filtered.
        /// </summary>
        public object SourceControl { get; set; }

        public string FilterString
        {
            get { return mFilterString; }
            set { mFilterString = value ?? ""; }
        }

        public void SetFilterColumnsCollection(FilterColumnCollection columns)
        {
            FilterColumns = columns;
        }

        /// <summary>
        /// Sets the source's DefaultView.RowFilter from FilterString; an empty filter shows all
        /// rows.
        /// </summary>
        public void ApplyFilter()
        {
            DataView view = SourceControl is DataTable ? ((DataTable)SourceControl).DefaultView : (DataView)SourceControl;
            view.RowFilter = new CriteriaTranslator(mFilterString).Translate();
        }

        private class CriteriaTranslator
        {
            private static readonly string[] mKeywords = { "and", "or", "not", "in", "like", "is", "null" };
            private readonly List<string> mTokens;
            private int mPos;

            public CriteriaTranslator(string criteria)
            {
                mTokens = Tokenize(criteria);
            }

            public string Translate()
            {
                List<string> args = ParseArgs();
                if (mPos < mTokens.Count || args.Count > 1)
                    throw new FormatException("Unexpected '" + (mPos < mTokens.Count ? mTokens[mPos] : ",") + "' in the filter.");
                return args[0];
            }

            /// <summary>
            /// Translates up to a closing parenthesis or the end; commas split the arguments.
            /// </summary>
            private List<string> ParseArgs()
            {
                List<string> args = new List<string>();
                List<string> cur = new List<string>();
                while (mPos < mTokens.Count && mTokens[mPos] != ")")
                {
                    if (mTokens[mPos] == ",")
                    {
                        args.Add(string.Join(" ", cur));
                        cur = new List<string>();
                        mPos++;
                    }
                    else
                        ParseItem(cur);
                }
                args.Add(string.Join(" ", cur));
                return args;
            }

            private List<string> ParseParenthesised()
            {
                if (mPos >= mTokens.Count || mTokens[mPos] != "(")
                    throw new FormatException("'(' expected in the filter.");
                mPos++;
                List<string> args = ParseArgs();
                if (mPos >= mTokens.Count)
                    throw new FormatException("')' expected in the filter.");
                mPos++;
                return args;
            }

            private void ParseItem(List<string> cur)
            {
                string tk = mTokens[mPos];
                string lower = tk.ToLowerInvariant();
                if (tk == "(")
                {
                    cur.Add("(" + string.Join(", ", ParseParenthesised()) + ")");
                    return;
                }
                mPos++;
                if (lower == "between")
                {
                    List<string> range = ParseParenthesised();
                    bool not = cur.Count > 1 && cur[cur.Count - 1].ToLowerInvariant() == "not";
                    if (not)
                        cur.RemoveAt(cur.Count - 1);
                    if (cur.Count == 0 || range.Count != 2)
                        throw new FormatException("Between needs an operand and two values.");
                    string operand = cur[cur.Count - 1];
                    cur[cur.Count - 1] = (not ? "Not " : "") + "(" + operand + " >= " + range[0] + " And " + operand + " <= " + range[1] + ")";
                }
                else if (char.IsLetter(tk[0]) && mPos < mTokens.Count && mTokens[mPos] == "(" && Array.IndexOf(mKeywords, lower) < 0)
                    cur.Add(TranslateFunction(tk, lower, ParseParenthesised()));
                else if (tk == "==")
                    cur.Add("=");
                else if (tk == "!=")
                    cur.Add("<>");
                else if (tk == "!")
                    cur.Add("Not");
                else if (tk == "&&")
                    cur.Add("And");
                else if (tk == "||")
                    cur.Add("Or");
                else
                    cur.Add(tk);
            }

            private static string TranslateFunction(string name, string lower, List<string> args)
            {
                switch (lower)
                {
                    case "contains":
                        return "(" + args[0] + " Like " + LikePattern(args, "%", "%") + ")";
                    case "startswith":
                        return "(" + args[0] + " Like " + LikePattern(args, "", "%") + ")";
                    case "endswith":
                        return "(" + args[0] + " Like " + LikePattern(args, "%", "") + ")";
                    case "isnull":
                        if (args.Count == 1)
                            return "(" + args[0] + " Is Null)";
                        break;
                    case "isnullorempty":
                        return "(" + args[0] + " Is Null Or Convert(" + args[0] + ", 'System.String') = '')";
                }
                return name + "(" + string.Join(", ", args) + ")";
            }

            /// <summary>
            /// The second argument must be a text literal; its wildcard characters are matched
            /// literally.
            /// </summary>
            private static string LikePattern(List<string> args, string before, string after)
            {
                string s = args.Count == 2 ? args[1] : "";
                if (s.Length < 2 || s[0] != '\'' || s[s.Length - 1] != '\'')
                    throw new FormatException("A text value is expected as the second argument of Contains, StartsWith or EndsWith.");
                StringBuilder sb = new StringBuilder("'" + before);
                foreach (char c in s.Substring(1, s.Length - 2))
                {
                    if (c == '*' || c == '%' || c == '[' || c == ']')
                        sb.Append('[').Append(c).Append(']');
                    else
                        sb.Append(c);
                }
                return sb.Append(after).Append('\'').ToString();
            }

            /// <summary>
            /// Tokens: 'text' (with '' inside), [column], #date#, numbers (a type suffix such as
            /// 1.5m is dropped), words and operators.
            /// </summary>
            private static List<string> Tokenize(string s)
            {
                List<string> tokens = new List<string>();
                int i = 0;
                while (i < s.Length)
                {
                    char c = s[i];
                    int start = i;
                    if (char.IsWhiteSpace(c))
                    {
                        i++;
                        continue;
                    }
                    if (c == '\'')
                    {
                        i++;
                        while (i < s.Length && s[i] != '\'')
                            i++;
                        i++;
                        // '' inside a text is a quote: continue the same token.
                        while (i < s.Length && s[i] == '\'')
                        {
                            i++;
                            while (i < s.Length && s[i] != '\'')
                                i++;
                            i++;
                        }
                    }
                    else if (c == '[' || c == '#')
                    {
                        char end = c == '[' ? ']' : '#';
                        i++;
                        while (i < s.Length && s[i] != end)
                            i += s[i] == '\\' ? 2 : 1;
                        i++;
                    }
                    else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                    {
                        while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
                            i++;
                        tokens.Add(s.Substring(start, i - start));
                        while (i < s.Length && char.IsLetter(s[i]))
                            i++;
                        continue;
                    }
                    else if (char.IsLetter(c) || c == '_')
                    {
                        while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
                            i++;
                    }
                    else if (i + 1 < s.Length && Array.IndexOf(new string[] { "<>", "<=", ">=", "==", "!=", "&&", "||" }, s.Substring(i, 2)) >= 0)
                        i += 2;
                    else if ("=<>!(),+-*/%".IndexOf(c) >= 0)
                        i++;
                    else
                        throw new FormatException("Unexpected '" + c + "' in the filter.");
                    if (i > s.Length)
                        throw new FormatException("Unterminated value in the filter.");
                    tokens.Add(s.Substring(start, i - start));
                }
                return tokens;
            }
        }
    }
}
