using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using static Meldevio.TypeLibrary.EconomyExportTL;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// Builds the SQL of a field collection. Every field that is read (not Grouping, enabled and
    /// not switched off by the user) is a column, in List order, named by its bracketed output
    /// name; a field whose function is System is read as NULL.
    /// </summary>
    public static class SQLComposerClass
    {
        /// <summary>
        /// Normal: PreSQL and the SELECT in one batch, with the UNION of linked groups.
        /// Verify: the SELECT with the UNION, without PreSQL (that is tested on its own).
        /// VerifyAndIgnoreUnionGroups: the SELECT of this group only.
        /// </summary>
        public enum ComposeType
        {
            Normal,
            Verify,
            VerifyAndIgnoreUnionGroups
        }

        private const string NL = "\r\n";
        private static readonly Regex Aggregate = new Regex(@"\b(SUM|COUNT|AVG|MIN|MAX)\s*\(", RegexOptions.IgnoreCase);

        public static bool IsFieldUsedInSQL(FieldClass fc)
        {
            return IsFieldRead(fc) && fc.GetFieldFunctionComputed() != FieldFunction.System;
        }

        private static bool IsFieldRead(FieldClass fc)
        {
            return fc.FieldEnabled && !(fc.IgnoreFieldOnUserDisabled && fc.TempIgnoredByUser);
        }

        private static string GetFieldExpression(FieldClass fc)
        {
            if (fc.FieldFormula != "")
                return fc.FieldFormula;
            if (fc.FieldName == "")
                return "NULL";
            // A plain column of a Sum field is summed; a formula carries its own aggregate.
            if (fc.GetFieldFunctionComputed() == FieldFunction.Sum)
                return "SUM(" + fc.FieldName + ")";
            return fc.FieldName;
        }

        private static string GetAlias(FieldClass fc)
        {
            return "[" + fc.OutputName.Replace("]", "]]") + "]";
        }

        private static void AddDistinct(List<string> list, string item)
        {
            if (item != null && item.Trim() != "" && !list.Any(s => string.Compare(s.Trim(), item.Trim(), true) == 0))
                list.Add(item.Trim());
        }

        private static List<GlobalJoins> GetJoinsOfType(FieldCollectionClass fcc)
        {
            switch (fcc.GlobalSQL.UseGlobalJoinsType)
            {
                case TypeLibLocal.UseJoinsTypes.Bookkeeping: return BookkeepingDefintion.DefaultGlobalSQL.GlobalJoins;
                case TypeLibLocal.UseJoinsTypes.Invoice: return InvoiceDefintion.DefaultGlobalSQL.GlobalJoins;
                default: return fcc.GlobalSQL.GlobalJoins;
            }
        }

        private static string ComposePreSQL(FieldCollectionClass fcc)
        {
            List<string> pre = new List<string>();
            AddDistinct(pre, fcc.GlobalSQL.GlobalPreSQL);
            foreach (FieldClass fc in fcc.List)
                if (IsFieldUsedInSQL(fc))
                    AddDistinct(pre, fc.PreSQL);
            return string.Concat(pre.Select(s => s + NL).ToArray());
        }

        /// <summary>
        /// The SELECT of one group without ORDER BY, or "" when it reads no field.
        /// </summary>
        private static string ComposeSelect(FieldCollectionClass fcc)
        {
            List<string> select = new List<string>();
            List<string> joins = new List<string>();
            List<string> where = new List<string>();
            List<string> groupBy = new List<string>();
            List<string> having = new List<string>();

            foreach (GlobalJoins gj in EconomyExportBase.GetGlobalJoinsComputed(GetJoinsOfType(fcc)))
                AddDistinct(joins, (string)gj.Condition1_Value);
            foreach (string w in fcc.GlobalSQL.GlobalWhereClause)
                AddDistinct(where, w);

            foreach (FieldClass fc in fcc.List)
            {
                if (!IsFieldRead(fc))
                    continue;
                FieldFunction ff = fc.GetFieldFunctionComputed();
                string expression = GetFieldExpression(fc);
                if (ff != FieldFunction.Grouping)
                    select.Add((ff == FieldFunction.System ? "NULL" : expression) + " AS " + GetAlias(fc));
                if (ff == FieldFunction.System)
                    continue;

                foreach (string j in fc.Joins)
                    AddDistinct(joins, j);
                AddDistinct(where, fc.FilterFormula);
                if (fc.Filter != null)
                    AddDistinct(where, fc.Filter.GetWhereSQL());
                // A formula over aggregates (the invoice defaults' Credit note) reads its group: it is not grouped by.
                if ((ff == FieldFunction.GroupBy || ff == FieldFunction.Grouping || ff == FieldFunction.OnlyForHeadlines) && fc.GroupByEnabled)
                    AddDistinct(groupBy, fc.GroupbyFormula != "" ? fc.GroupbyFormula : Aggregate.IsMatch(expression) ? null : expression);
                AddDistinct(having, fc.HavingFormula);
            }
            foreach (string g in fcc.GlobalSQL.GlobalGroupByClause)
                AddDistinct(groupBy, g);

            if (select.Count == 0)
                return "";

            string sql = "SELECT " + string.Join("," + NL + "       ", select.ToArray()) + NL + "FROM " + fcc.GlobalSQL.BaseTable;
            foreach (string j in joins)
                sql += NL + j;
            if (where.Count > 0)
                sql += NL + "WHERE (" + string.Join(")" + NL + "  AND (", where.ToArray()) + ")";
            if (groupBy.Count > 0)
                sql += NL + "GROUP BY " + string.Join(", ", groupBy.ToArray());
            if (having.Count > 0)
                sql += NL + "HAVING (" + string.Join(") AND (", having.ToArray()) + ")";
            return sql;
        }

        private static string ComposeOrderBy(FieldCollectionClass fcc)
        {
            List<string> orderBy = new List<string>();
            foreach (FieldClass fc in SortOrderClass.RecalculateSortOrderItems(fcc.List))
            {
                if (IsFieldUsedInSQL(fc))
                    AddDistinct(orderBy, (fc.SortFormula != "" ? fc.SortFormula : GetAlias(fc)) + (fc.SortDirection == FieldClass.SortDirectionTypes.Descending ? " DESC" : ""));
            }
            foreach (string o in fcc.GlobalSQL.GlobalOrderByClause)
                AddDistinct(orderBy, o);

            if (orderBy.Count == 0)
                return "";
            return NL + "ORDER BY " + string.Join(", ", orderBy.ToArray());
        }

        /// <summary>
        /// Returns "" when the group reads no field. The first group of a union link reads every
        /// group with its UnionLinkNumber, in the template's order, as one UNION ALL sorted by its
        /// own order.
        /// </summary>
        public static string ComposeSQL(FieldCollectionClass fcc, ComposeType composeType)
        {
            List<FieldCollectionClass> groups = new List<FieldCollectionClass>() { fcc };
            if (composeType != ComposeType.VerifyAndIgnoreUnionGroups && fcc.UnionLinkNumber > 0 && fcc.EconomyExportBaseOwner != null)
            {
                List<FieldCollectionClass> linked = fcc.EconomyExportBaseOwner.FieldCollections.Where(g => g.UnionLinkNumber == fcc.UnionLinkNumber).ToList();
                if (linked.Count > 0 && linked[0] == fcc)
                    groups = linked;
            }

            List<string> selects = new List<string>();
            foreach (FieldCollectionClass g in groups)
                AddDistinct(selects, ComposeSelect(g));
            if (selects.Count == 0)
                return "";

            string sql = string.Join(NL + "UNION ALL" + NL, selects.ToArray()) + ComposeOrderBy(fcc);
            if (composeType == ComposeType.Normal)
                sql = string.Concat(groups.Select(g => ComposePreSQL(g)).ToArray()) + sql;
            return sql;
        }

        /// <summary>
        /// The DbType name of a result column, from its SQL Server type, for comparison with
        /// FieldType.ToString().
        /// </summary>
        public static string GetColumnType(int ordinal, SqlDataReader sqlReader)
        {
            switch (sqlReader.GetDataTypeName(ordinal).ToLower())
            {
                case "char":
                case "nchar":
                case "varchar":
                case "nvarchar":
                case "text":
                case "ntext":
                case "xml":
                    return DbType.String.ToString();
                case "money":
                case "smallmoney":
                    return DbType.Currency.ToString();
                case "decimal":
                case "numeric":
                    return DbType.Decimal.ToString();
                case "float":
                    return DbType.Double.ToString();
                case "real":
                    return DbType.Single.ToString();
                case "bigint":
                    return DbType.Int64.ToString();
                case "int":
                    return DbType.Int32.ToString();
                case "smallint":
                    return DbType.Int16.ToString();
                case "tinyint":
                    return DbType.Byte.ToString();
                case "bit":
                    return DbType.Boolean.ToString();
                case "date":
                    return DbType.Date.ToString();
                case "datetime":
                case "smalldatetime":
                case "datetime2":
                    return DbType.DateTime.ToString();
                case "uniqueidentifier":
                    return DbType.Guid.ToString();
                case "binary":
                case "varbinary":
                case "image":
                    return DbType.Binary.ToString();
                default:
                    return DbType.Object.ToString();
            }
        }
    }
}
