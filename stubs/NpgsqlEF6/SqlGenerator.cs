// Stands in for the SQL generator of an Entity Framework 6 provider for PostgreSQL: writes
// PostgreSQL text for the query, insert, update and delete command trees EF hands to the
// provider. Every value goes out as a parameter; identifiers are quoted as the model spells them.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using Npgsql;

namespace NpgsqlEF6
{
    internal sealed class SqlGenerator
    {
        // What a variable or an expression stands for: one SQL value, or a row of them.
        private abstract class Shape
        {
        }

        private sealed class Col : Shape
        {
            public readonly string Sql;
            public Col(string sql) { Sql = sql; }
        }

        private sealed class Row : Shape
        {
            public readonly List<KeyValuePair<string, Shape>> Members = new List<KeyValuePair<string, Shape>>();

            public void Add(string name, Shape shape) { Members.Add(new KeyValuePair<string, Shape>(name, shape)); }

            public Shape Get(string name)
            {
                foreach (var m in Members)
                    if (m.Key == name) return m.Value;
                throw new NotSupportedException("NpgsqlEF6: member " + name + " not found in row.");
            }
        }

        // One SELECT being built up; Elem is the element of the result in terms of the FROM aliases.
        private sealed class Select
        {
            public string From;
            public bool FromIsJoin;
            public string Where;
            public List<string> GroupBy;
            public bool Aggregated;
            public string OrderBy;
            public string Limit;
            public string Offset;
            public bool Distinct;
            public Shape Elem;
        }

        private struct FromItem
        {
            public string Sql;
            public bool IsJoin;
            public Shape Shape;
        }

        private readonly Dictionary<string, Shape> _vars = new Dictionary<string, Shape>();
        private readonly HashSet<string> _aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _constants = new Dictionary<string, string>();
        public readonly List<NpgsqlParameter> Parameters = new List<NpgsqlParameter>();

        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null) return Finalize(Rel(query.Query), null, null);
            var insert = tree as DbInsertCommandTree;
            if (insert != null) return GenerateInsert(insert);
            var update = tree as DbUpdateCommandTree;
            if (update != null) return GenerateUpdate(update);
            var delete = tree as DbDeleteCommandTree;
            if (delete != null) return GenerateDelete(delete);
            throw new NotSupportedException("NpgsqlEF6: command tree " + tree.GetType().Name + " is not supported.");
        }

        // ---------- insert / update / delete ----------

        private string Target(DbExpressionBinding target, out string table)
        {
            var scan = target.Expression as DbScanExpression;
            if (scan == null)
                throw new NotSupportedException("NpgsqlEF6: modification target " + target.Expression.ExpressionKind + " is not supported.");
            var alias = Alias(target.VariableName);
            _vars[target.VariableName] = ScanShape(scan.Target, alias);
            table = TableName(scan.Target) + " AS " + Q(alias);
            return alias;
        }

        private static string SetColumn(DbModificationClause clause, out DbExpression value)
        {
            var set = clause as DbSetClause;
            if (set == null)
                throw new NotSupportedException("NpgsqlEF6: modification clause " + clause.GetType().Name + " is not supported.");
            var property = set.Property as DbPropertyExpression;
            if (property == null)
                throw new NotSupportedException("NpgsqlEF6: set clause target " + set.Property.ExpressionKind + " is not supported.");
            value = set.Value;
            return Q(property.Property.Name);
        }

        private string Returning(DbExpression returning)
        {
            if (returning == null) return "";
            var shape = EvalShape(returning);
            var cols = new List<string>();
            var names = new List<string>();
            Flatten(shape, null, cols, names);
            var sb = new StringBuilder(" RETURNING ");
            for (int i = 0; i < cols.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(cols[i]).Append(" AS ").Append(Q(names[i]));
            }
            return sb.ToString();
        }

        private string GenerateInsert(DbInsertCommandTree tree)
        {
            string table;
            Target(tree.Target, out table);
            var columns = new List<string>();
            var values = new List<string>();
            foreach (var clause in tree.SetClauses)
            {
                DbExpression value;
                columns.Add(SetColumn(clause, out value));
                values.Add(Scalar(value));
            }
            var sb = new StringBuilder("INSERT INTO ").Append(table);
            if (columns.Count == 0)
                sb.Append(" DEFAULT VALUES");
            else
                sb.Append(" (").Append(string.Join(", ", columns)).Append(") VALUES (").Append(string.Join(", ", values)).Append(")");
            sb.Append(Returning(tree.Returning));
            return sb.ToString();
        }

        private string GenerateUpdate(DbUpdateCommandTree tree)
        {
            string table;
            var alias = Target(tree.Target, out table);
            var sets = new List<string>();
            foreach (var clause in tree.SetClauses)
            {
                DbExpression value;
                var column = SetColumn(clause, out value);
                sets.Add(column + " = " + Scalar(value));
            }
            if (sets.Count == 0)
            {
                // Nothing to change (only store-generated values to read back): touch a key column.
                var scan = (DbScanExpression)tree.Target.Expression;
                var key = scan.Target.ElementType.KeyMembers.First().Name;
                sets.Add(Q(key) + " = " + Q(alias) + "." + Q(key));
            }
            var sb = new StringBuilder("UPDATE ").Append(table).Append(" SET ").Append(string.Join(", ", sets));
            if (tree.Predicate != null) sb.Append(" WHERE ").Append(Scalar(tree.Predicate));
            sb.Append(Returning(tree.Returning));
            return sb.ToString();
        }

        private string GenerateDelete(DbDeleteCommandTree tree)
        {
            string table;
            Target(tree.Target, out table);
            var sb = new StringBuilder("DELETE FROM ").Append(table);
            if (tree.Predicate != null) sb.Append(" WHERE ").Append(Scalar(tree.Predicate));
            return sb.ToString();
        }

        // ---------- names ----------

        private static string Q(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private string Alias(string name)
        {
            if (string.IsNullOrEmpty(name)) name = "t";
            if (name.Length > 50) name = name.Substring(0, 50);
            var alias = name;
            int n = 1;
            while (!_aliases.Add(alias))
                alias = name + "_" + (n++).ToString(CultureInfo.InvariantCulture);
            return alias;
        }

        private static string TableName(EntitySetBase set)
        {
            var es = set as EntitySet;
            string schema = null, table = null;
            if (es != null)
            {
                if (!string.IsNullOrEmpty(es.DefiningQuery))
                    return "(" + es.DefiningQuery + ")";
                schema = es.Schema;
                table = es.Table;
            }
            if (string.IsNullOrEmpty(table)) table = set.Name;
            if (string.IsNullOrEmpty(schema)) return Q(table);
            return Q(schema) + "." + Q(table);
        }

        private static Shape ScanShape(EntitySetBase set, string alias)
        {
            var row = new Row();
            foreach (var p in set.ElementType.Members)
            {
                var property = p as EdmProperty;
                if (property == null) continue;
                row.Add(property.Name, new Col(Q(alias) + "." + Q(property.Name)));
            }
            return row;
        }

        // ---------- relational expressions ----------

        private static bool NoPaging(Select s) { return s.Limit == null && s.Offset == null; }
        private static bool CanFilter(Select s) { return NoPaging(s) && !s.Distinct && !s.Aggregated; }
        private static bool CanProject(Select s) { return !s.Distinct && !s.Aggregated; }
        private static bool CanSort(Select s) { return NoPaging(s) && !s.Distinct && !s.Aggregated; }

        private Select Input(DbExpression input, string variable, Func<Select, bool> canMerge)
        {
            Select s;
            if (IsFromItemKind(input))
            {
                var item = From(input, variable);
                s = new Select { From = item.Sql, FromIsJoin = item.IsJoin, Elem = item.Shape };
                _vars[variable] = s.Elem;
                return s;
            }
            s = Rel(input);
            if (!canMerge(s)) s = WrapSelect(s, variable);
            _vars[variable] = s.Elem;
            return s;
        }

        private static bool IsFromItemKind(DbExpression e)
        {
            return e is DbScanExpression || e is DbJoinExpression || e is DbCrossJoinExpression || e is DbApplyExpression;
        }

        private Select WrapSelect(Select s, string name)
        {
            var item = Wrap(s, name);
            return new Select { From = item.Sql, Elem = item.Shape };
        }

        private FromItem Wrap(Select s, string name)
        {
            var alias = Alias(name);
            var names = new List<string>();
            var sql = Finalize(s, null, names);
            int i = 0;
            var shape = Remap(s.Elem, alias, names, ref i);
            return new FromItem { Sql = "(" + sql + ") AS " + Q(alias), Shape = shape };
        }

        private static Shape Remap(Shape shape, string alias, List<string> names, ref int i)
        {
            var row = shape as Row;
            if (row == null) return new Col(Q(alias) + "." + Q(names[i++]));
            var result = new Row();
            foreach (var m in row.Members)
                result.Add(m.Key, Remap(m.Value, alias, names, ref i));
            return result;
        }

        // A FROM-clause item for an input bound to a variable; registers the variable.
        private FromItem From(DbExpression e, string variable)
        {
            FromItem item;
            var scan = e as DbScanExpression;
            if (scan != null)
            {
                var alias = Alias(variable);
                item = new FromItem { Sql = TableName(scan.Target) + " AS " + Q(alias), Shape = ScanShape(scan.Target, alias) };
            }
            else if (e is DbJoinExpression || e is DbCrossJoinExpression || e is DbApplyExpression)
            {
                item = JoinItem(e);
            }
            else
            {
                item = Wrap(Rel(e), variable);
            }
            _vars[variable] = item.Shape;
            return item;
        }

        private static string Paren(FromItem item)
        {
            return item.IsJoin ? "(" + item.Sql + ")" : item.Sql;
        }

        private FromItem JoinItem(DbExpression e)
        {
            var row = new Row();
            var join = e as DbJoinExpression;
            if (join != null)
            {
                var left = From(join.Left.Expression, join.Left.VariableName);
                var right = From(join.Right.Expression, join.Right.VariableName);
                row.Add(join.Left.VariableName, left.Shape);
                row.Add(join.Right.VariableName, right.Shape);
                string kind;
                switch (join.ExpressionKind)
                {
                    case DbExpressionKind.InnerJoin: kind = " INNER JOIN "; break;
                    case DbExpressionKind.LeftOuterJoin: kind = " LEFT OUTER JOIN "; break;
                    case DbExpressionKind.FullOuterJoin: kind = " FULL OUTER JOIN "; break;
                    default: throw new NotSupportedException("NpgsqlEF6: join kind " + join.ExpressionKind + " is not supported.");
                }
                var condition = Scalar(join.JoinCondition);
                return new FromItem { Sql = Paren(left) + kind + Paren(right) + " ON " + condition, IsJoin = true, Shape = row };
            }
            var cross = e as DbCrossJoinExpression;
            if (cross != null)
            {
                var parts = new List<string>();
                foreach (var input in cross.Inputs)
                {
                    var item = From(input.Expression, input.VariableName);
                    row.Add(input.VariableName, item.Shape);
                    parts.Add(Paren(item));
                }
                return new FromItem { Sql = string.Join(" CROSS JOIN ", parts), IsJoin = true, Shape = row };
            }
            var apply = e as DbApplyExpression;
            if (apply != null)
            {
                var left = From(apply.Input.Expression, apply.Input.VariableName);
                row.Add(apply.Input.VariableName, left.Shape);
                bool outer = apply.ExpressionKind == DbExpressionKind.OuterApply;
                FromItem right;
                string kind;
                if (apply.Apply.Expression is DbScanExpression)
                {
                    right = From(apply.Apply.Expression, apply.Apply.VariableName);
                    kind = outer ? " LEFT OUTER JOIN " : " INNER JOIN ";
                }
                else
                {
                    right = Wrap(Rel(apply.Apply.Expression), apply.Apply.VariableName);
                    _vars[apply.Apply.VariableName] = right.Shape;
                    kind = outer ? " LEFT OUTER JOIN LATERAL " : " INNER JOIN LATERAL ";
                }
                row.Add(apply.Apply.VariableName, right.Shape);
                return new FromItem { Sql = Paren(left) + kind + right.Sql + " ON TRUE", IsJoin = true, Shape = row };
            }
            throw new NotSupportedException("NpgsqlEF6: expression " + e.ExpressionKind + " is not supported as a join.");
        }

        private Select Rel(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                case DbExpressionKind.CrossJoin:
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                    {
                        var item = e is DbScanExpression
                            ? From(e, e.ExpressionKind == DbExpressionKind.Scan ? "Extent" : "t")
                            : JoinItem(e);
                        return new Select { From = item.Sql, FromIsJoin = item.IsJoin, Elem = item.Shape };
                    }
                case DbExpressionKind.Filter:
                    {
                        var f = (DbFilterExpression)e;
                        var s = Input(f.Input.Expression, f.Input.VariableName, CanFilter);
                        var predicate = Scalar(f.Predicate);
                        s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
                        return s;
                    }
                case DbExpressionKind.Project:
                    {
                        var p = (DbProjectExpression)e;
                        var s = Input(p.Input.Expression, p.Input.VariableName, CanProject);
                        s.Elem = EvalShape(p.Projection);
                        return s;
                    }
                case DbExpressionKind.Sort:
                    {
                        var sort = (DbSortExpression)e;
                        var s = Input(sort.Input.Expression, sort.Input.VariableName, CanSort);
                        s.OrderBy = SortList(sort.SortOrder);
                        return s;
                    }
                case DbExpressionKind.Skip:
                    {
                        var skip = (DbSkipExpression)e;
                        var s = Input(skip.Input.Expression, skip.Input.VariableName, CanSort);
                        s.OrderBy = SortList(skip.SortOrder);
                        s.Offset = Scalar(skip.Count);
                        return s;
                    }
                case DbExpressionKind.Limit:
                    {
                        var limit = (DbLimitExpression)e;
                        if (limit.WithTies)
                            throw new NotSupportedException("NpgsqlEF6: LIMIT WITH TIES is not supported.");
                        var s = Rel(limit.Argument);
                        if (s.Limit != null) s = WrapSelect(s, "Limit");
                        s.Limit = Scalar(limit.Limit);
                        return s;
                    }
                case DbExpressionKind.Distinct:
                    {
                        var s = Rel(((DbDistinctExpression)e).Argument);
                        if (!NoPaging(s) || s.OrderBy != null) s = WrapSelect(s, "Distinct");
                        s.Distinct = true;
                        return s;
                    }
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                    return SetOperation((DbBinaryExpression)e);
                case DbExpressionKind.NewInstance:
                    return Multiset((DbNewInstanceExpression)e);
                default:
                    throw new NotSupportedException("NpgsqlEF6: expression " + e.ExpressionKind + " is not supported as a collection.");
            }
        }

        private Select GroupBy(DbGroupByExpression g)
        {
            var s = Input(g.Input.Expression, g.Input.VariableName,
                x => NoPaging(x) && !x.Distinct && !x.Aggregated);
            s.OrderBy = null;
            _vars[g.Input.GroupVariableName] = s.Elem;
            var rowType = (RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType;
            var row = new Row();
            var keys = new List<string>();
            int i = 0;
            foreach (var key in g.Keys)
            {
                var sql = Scalar(key);
                keys.Add(sql);
                row.Add(rowType.Properties[i++].Name, new Col(sql));
            }
            foreach (var aggregate in g.Aggregates)
                row.Add(rowType.Properties[i++].Name, new Col(Aggregate(aggregate)));
            s.GroupBy = keys;
            s.Aggregated = true;
            s.Elem = row;
            return s;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var fa = aggregate as DbFunctionAggregate;
            if (fa == null)
                throw new NotSupportedException("NpgsqlEF6: aggregate " + aggregate.GetType().Name + " is not supported.");
            if (fa.Function.NamespaceName != "Edm")
                throw new NotSupportedException("NpgsqlEF6: aggregate " + fa.Function.NamespaceName + "." + fa.Function.Name + " is not supported.");
            var arg = (fa.Distinct ? "DISTINCT " : "") + string.Join(", ", fa.Arguments.Select(Scalar));
            string sql;
            switch (fa.Function.Name)
            {
                case "Count":
                case "BigCount": sql = "COUNT(" + arg + ")"; break;
                case "Sum": sql = "SUM(" + arg + ")"; break;
                case "Avg": sql = "AVG(" + arg + ")"; break;
                case "Max": return "MAX(" + arg + ")";
                case "Min": return "MIN(" + arg + ")";
                case "StDev": sql = "stddev_samp(" + arg + ")"; break;
                case "StDevP": sql = "stddev_pop(" + arg + ")"; break;
                case "Var": sql = "var_samp(" + arg + ")"; break;
                case "VarP": sql = "var_pop(" + arg + ")"; break;
                default:
                    throw new NotSupportedException("NpgsqlEF6: aggregate Edm." + fa.Function.Name + " is not supported.");
            }
            return "CAST(" + sql + " AS " + SqlType(fa.ResultType) + ")";
        }

        private Select SetOperation(DbBinaryExpression e)
        {
            var left = Rel(e.Left);
            var right = Rel(e.Right);
            var names = new List<string>();
            var leftSql = Finalize(left, null, names);
            var rightSql = Finalize(right, null, null);
            string op;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.UnionAll: op = " UNION ALL "; break;
                case DbExpressionKind.Intersect: op = " INTERSECT "; break;
                default: op = " EXCEPT "; break;
            }
            var alias = Alias(e.ExpressionKind.ToString());
            int i = 0;
            var shape = Remap(left.Elem, alias, names, ref i);
            return new Select { From = "((" + leftSql + ")" + op + "(" + rightSql + ")) AS " + Q(alias), Elem = shape };
        }

        private Select Multiset(DbNewInstanceExpression e)
        {
            var collection = e.ResultType.EdmType as CollectionType;
            if (collection == null)
                throw new NotSupportedException("NpgsqlEF6: expression NewInstance of " + e.ResultType.EdmType.Name + " is not supported as a collection.");
            if (!(collection.TypeUsage.EdmType is PrimitiveType))
                throw new NotSupportedException("NpgsqlEF6: collection constructor of " + collection.TypeUsage.EdmType.Name + " is not supported.");
            var parts = new List<string>();
            foreach (var arg in e.Arguments)
                parts.Add("SELECT " + Scalar(arg) + " AS \"X\"");
            if (parts.Count == 0)
                parts.Add("SELECT CAST(NULL AS " + SqlType(collection.TypeUsage) + ") AS \"X\" WHERE FALSE");
            var alias = Alias("Multiset");
            return new Select
            {
                From = "(" + string.Join(" UNION ALL ", parts) + ") AS " + Q(alias),
                Elem = new Col(Q(alias) + ".\"X\"")
            };
        }

        private string SortList(IList<DbSortClause> clauses)
        {
            var parts = new List<string>();
            foreach (var c in clauses)
            {
                var sql = Scalar(c.Expression);
                if (!string.IsNullOrEmpty(c.Collation)) sql += " COLLATE " + Q(c.Collation);
                // NULLs sort as SQL Server sorts them: first when ascending.
                parts.Add(sql + (c.Ascending ? " ASC NULLS FIRST" : " DESC NULLS LAST"));
            }
            return string.Join(", ", parts);
        }

        private static void Flatten(Shape shape, string name, List<string> cols, List<string> names)
        {
            var row = shape as Row;
            if (row == null)
            {
                cols.Add(((Col)shape).Sql);
                var baseName = string.IsNullOrEmpty(name) ? "C1" : name;
                var unique = baseName;
                int n = 1;
                while (names.Contains(unique, StringComparer.OrdinalIgnoreCase))
                    unique = baseName + "_" + (n++).ToString(CultureInfo.InvariantCulture);
                names.Add(unique);
                return;
            }
            foreach (var m in row.Members)
                Flatten(m.Value, m.Key, cols, names);
        }

        // Writes the SELECT; elem overrides the select list, names receives the column names.
        private string Finalize(Select s, Shape elem, List<string> names)
        {
            var cols = new List<string>();
            var colNames = new List<string>();
            Flatten(elem ?? s.Elem, null, cols, colNames);
            var sb = new StringBuilder("SELECT ");
            if (s.Distinct) sb.Append("DISTINCT ");
            if (cols.Count == 0)
                sb.Append("1");
            for (int i = 0; i < cols.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(cols[i]).Append(" AS ").Append(Q(colNames[i]));
            }
            if (s.From != null) sb.Append(" FROM ").Append(s.From);
            if (s.Where != null) sb.Append(" WHERE ").Append(s.Where);
            if (s.GroupBy != null && s.GroupBy.Count > 0) sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupBy));
            if (s.OrderBy != null) sb.Append(" ORDER BY ").Append(s.OrderBy);
            if (s.Limit != null) sb.Append(" LIMIT ").Append(s.Limit);
            if (s.Offset != null) sb.Append(" OFFSET ").Append(s.Offset);
            if (names != null) names.AddRange(colNames);
            return sb.ToString();
        }

        // ---------- structured values ----------

        private Shape EvalShape(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    {
                        var name = ((DbVariableReferenceExpression)e).VariableName;
                        Shape shape;
                        if (!_vars.TryGetValue(name, out shape))
                            throw new NotSupportedException("NpgsqlEF6: variable " + name + " is not in scope.");
                        return shape;
                    }
                case DbExpressionKind.Property:
                    {
                        var p = (DbPropertyExpression)e;
                        var instance = EvalShape(p.Instance) as Row;
                        if (instance == null)
                            throw new NotSupportedException("NpgsqlEF6: property " + p.Property.Name + " of a non-row value is not supported.");
                        return instance.Get(p.Property.Name);
                    }
                case DbExpressionKind.NewInstance:
                    {
                        var ni = (DbNewInstanceExpression)e;
                        var members = StructuralMembers(ni.ResultType.EdmType);
                        if (members == null)
                            throw new NotSupportedException("NpgsqlEF6: expression NewInstance of " + ni.ResultType.EdmType.Name + " is not supported here.");
                        var row = new Row();
                        for (int i = 0; i < ni.Arguments.Count; i++)
                            row.Add(members[i].Name, EvalShape(ni.Arguments[i]));
                        return row;
                    }
                case DbExpressionKind.Element:
                    {
                        var s = Rel(((DbElementExpression)e).Argument);
                        // A single value taken from a one-column row (as EF writes scalar aggregates).
                        if (s.Elem is Col || e.ResultType.EdmType is PrimitiveType)
                            return new Col("(" + Finalize(s, null, null) + ")");
                        return ElementRow(s, s.Elem);
                    }
                default:
                    return new Col(Scalar(e));
            }
        }

        private Shape ElementRow(Select s, Shape shape)
        {
            var row = shape as Row;
            if (row == null) return new Col("(" + Finalize(s, shape, null) + ")");
            var result = new Row();
            foreach (var m in row.Members)
                result.Add(m.Key, ElementRow(s, m.Value));
            return result;
        }

        private static IList<EdmMember> StructuralMembers(EdmType type)
        {
            var rowType = type as RowType;
            if (rowType != null) return rowType.Properties.Cast<EdmMember>().ToList();
            var entityType = type as EntityType;
            if (entityType != null) return entityType.Properties.Cast<EdmMember>().ToList();
            var complexType = type as ComplexType;
            if (complexType != null) return complexType.Properties.Cast<EdmMember>().ToList();
            return null;
        }

        // ---------- scalar expressions ----------

        private string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    {
                        var c = (DbConstantExpression)e;
                        return Constant(c.Value, c.ResultType);
                    }
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + SqlType(e.ResultType) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                case DbExpressionKind.VariableReference:
                case DbExpressionKind.Element:
                    {
                        var col = EvalShape(e) as Col;
                        if (col == null)
                            throw new NotSupportedException("NpgsqlEF6: a row value (" + e.ExpressionKind + ") used as a single value is not supported.");
                        return col.Sql;
                    }
                case DbExpressionKind.Equals: return Compare(e, " = ");
                case DbExpressionKind.NotEquals: return Compare(e, " <> ");
                case DbExpressionKind.GreaterThan: return Compare(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Compare(e, " >= ");
                case DbExpressionKind.LessThan: return Compare(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Compare(e, " <= ");
                case DbExpressionKind.And:
                    {
                        var b = (DbBinaryExpression)e;
                        return "(" + Scalar(b.Left) + " AND " + Scalar(b.Right) + ")";
                    }
                case DbExpressionKind.Or:
                    {
                        var b = (DbBinaryExpression)e;
                        return "(" + Scalar(b.Left) + " OR " + Scalar(b.Right) + ")";
                    }
                case DbExpressionKind.Not:
                    {
                        var arg = ((DbNotExpression)e).Argument;
                        if (arg.ExpressionKind == DbExpressionKind.IsEmpty)
                            return "(EXISTS (" + Finalize(Rel(((DbIsEmptyExpression)arg).Argument), null, null) + "))";
                        if (arg.ExpressionKind == DbExpressionKind.IsNull)
                            return "(" + Scalar(((DbIsNullExpression)arg).Argument) + " IS NOT NULL)";
                        return "(NOT " + Scalar(arg) + ")";
                    }
                case DbExpressionKind.IsNull:
                    return "(" + Scalar(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Finalize(Rel(((DbIsEmptyExpression)e).Argument), null, null) + "))";
                case DbExpressionKind.Plus: return Arithmetic(e, " + ");
                case DbExpressionKind.Minus: return Arithmetic(e, " - ");
                case DbExpressionKind.Multiply: return Arithmetic(e, " * ");
                case DbExpressionKind.Divide: return Arithmetic(e, " / ");
                case DbExpressionKind.Modulo: return Arithmetic(e, " % ");
                case DbExpressionKind.UnaryMinus:
                    return "(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.Like:
                    {
                        var like = (DbLikeExpression)e;
                        return "(" + Scalar(like.Argument) + " LIKE " + Scalar(like.Pattern) + " ESCAPE " + LikeEscape(like.Escape) + ")";
                    }
                case DbExpressionKind.Case:
                    {
                        var c = (DbCaseExpression)e;
                        var sb = new StringBuilder("CASE");
                        for (int i = 0; i < c.When.Count; i++)
                            sb.Append(" WHEN ").Append(Scalar(c.When[i])).Append(" THEN ").Append(Scalar(c.Then[i]));
                        if (c.Else != null) sb.Append(" ELSE ").Append(Scalar(c.Else));
                        return sb.Append(" END").ToString();
                    }
                case DbExpressionKind.Cast:
                    {
                        var c = (DbCastExpression)e;
                        return "CAST(" + Scalar(c.Argument) + " AS " + SqlType(c.ResultType) + ")";
                    }
                case DbExpressionKind.In:
                    {
                        var inExpr = (DbInExpression)e;
                        if (inExpr.List.Count == 0) return "FALSE";
                        return "(" + Scalar(inExpr.Item) + " IN (" + string.Join(", ", inExpr.List.Select(Scalar)) + "))";
                    }
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                default:
                    throw new NotSupportedException("NpgsqlEF6: expression " + e.ExpressionKind + " is not supported.");
            }
        }

        private string Compare(DbExpression e, string op)
        {
            var c = (DbComparisonExpression)e;
            return "(" + Scalar(c.Left) + op + Scalar(c.Right) + ")";
        }

        private string Arithmetic(DbExpression e, string op)
        {
            var a = (DbArithmeticExpression)e;
            return "(" + Scalar(a.Arguments[0]) + op + Scalar(a.Arguments[1]) + ")";
        }

        private string LikeEscape(DbExpression escape)
        {
            if (escape == null || escape.ExpressionKind == DbExpressionKind.Null) return "''";
            var c = escape as DbConstantExpression;
            var text = c == null ? null : c.Value as string;
            if (text != null && text.Length == 1 && text != "'" && text != "\\")
                return "'" + text + "'";
            return Scalar(escape);
        }

        private string Constant(object value, TypeUsage type)
        {
            string key;
            if (value is DateTime) key = ((DateTime)value).Ticks.ToString(CultureInfo.InvariantCulture) + ((DateTime)value).Kind;
            else if (value is DateTimeOffset) key = ((DateTimeOffset)value).UtcTicks.ToString(CultureInfo.InvariantCulture);
            else if (value is byte[]) key = Convert.ToBase64String((byte[])value);
            else key = Convert.ToString(value, CultureInfo.InvariantCulture);
            key = type.EdmType.Name + "|" + (value == null ? "null" : value.GetType().Name) + "|" + key;
            string name;
            if (!_constants.TryGetValue(key, out name))
            {
                // Each distinct constant becomes one parameter named p__c plus its index, and a
                // repeat of the same type and value reuses that name; the EntityFramework6.Npgsql
                // generator instead writes constants into the SQL text as literals.
                name = "p__c" + Parameters.Count.ToString(CultureInfo.InvariantCulture);
                var parameter = new NpgsqlParameter(name, NpgsqlServices.DbTypeFor(type));
                parameter.Value = NpgsqlServices.ToParameterValue(value);
                Parameters.Add(parameter);
                _constants[key] = name;
            }
            return "@" + name;
        }

        private static string SqlType(TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null)
                throw new NotSupportedException("NpgsqlEF6: no SQL type for " + type.EdmType.Name + ".");
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return "boolean";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.DateTime: return primitive.Name == "date" ? "date" : "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "time";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.Binary: return "bytea";
                default:
                    throw new NotSupportedException("NpgsqlEF6: no SQL type for " + primitive.PrimitiveTypeKind + ".");
            }
        }

        private static bool IsKind(DbExpression e, PrimitiveTypeKind kind)
        {
            var primitive = e.ResultType.EdmType as PrimitiveType;
            return primitive != null && primitive.PrimitiveTypeKind == kind;
        }

        // ---------- canonical functions ----------

        private string Function(DbFunctionExpression f)
        {
            var function = f.Function;
            if (function.NamespaceName != "Edm")
                throw new NotSupportedException("NpgsqlEF6: function " + function.NamespaceName + "." + function.Name + " is not supported.");
            var a = f.Arguments.Select(Scalar).ToList();
            switch (function.Name)
            {
                case "ToLower": return "lower(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Length": return "CAST(length(" + a[0] + ") AS int4)";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                case "IndexOf": return "CAST(strpos(" + a[1] + ", " + a[0] + ") AS int4)";
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "(left(" + a[0] + ", length(" + a[1] + ")) = " + a[1] + ")";
                case "EndsWith": return "(right(" + a[0] + ", length(" + a[1] + ")) = " + a[1] + ")";

                case "Year": return DatePart("YEAR", a[0]);
                case "Month": return DatePart("MONTH", a[0]);
                case "Day": return DatePart("DAY", a[0]);
                case "Hour": return DatePart("HOUR", a[0]);
                case "Minute": return DatePart("MINUTE", a[0]);
                case "Second": return "CAST(floor(EXTRACT(SECOND FROM " + a[0] + ")) AS int4)";
                case "Millisecond": return "CAST(floor(EXTRACT(MILLISECONDS FROM " + a[0] + ")) AS int4) % 1000";
                case "DayOfYear": return DatePart("DOY", a[0]);
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "CAST(now() AT TIME ZONE 'UTC' AS timestamp)";
                case "CurrentDateTimeOffset": return "now()";
                case "TruncateTime":
                    if (IsKind(f.Arguments[0], PrimitiveTypeKind.DateTimeOffset))
                        return "date_trunc('day', " + a[0] + ")";
                    return "CAST(CAST(" + a[0] + " AS date) AS timestamp)";
                case "CreateDateTime":
                    return "make_timestamp(" + a[0] + ", " + a[1] + ", " + a[2] + ", " + a[3] + ", " + a[4] + ", CAST(" + a[5] + " AS float8))";
                case "AddYears": return AddInterval(f, a, "years");
                case "AddMonths": return AddInterval(f, a, "months");
                case "AddDays": return AddInterval(f, a, "days");
                case "AddHours": return AddInterval(f, a, "hours");
                case "AddMinutes": return AddInterval(f, a, "mins");
                case "AddSeconds": return AddInterval(f, a, "secs");
                case "AddMilliseconds":
                    return "(" + a[0] + " + make_interval(secs => CAST(" + a[1] + " AS float8) / 1000.0))";
                case "DiffYears":
                    return "CAST(EXTRACT(YEAR FROM " + a[1] + ") - EXTRACT(YEAR FROM " + a[0] + ") AS int4)";
                case "DiffMonths":
                    return "CAST((EXTRACT(YEAR FROM " + a[1] + ") - EXTRACT(YEAR FROM " + a[0] + ")) * 12 + EXTRACT(MONTH FROM " + a[1] + ") - EXTRACT(MONTH FROM " + a[0] + ") AS int4)";
                case "DiffDays":
                    return "(CAST(" + a[1] + " AS date) - CAST(" + a[0] + " AS date))";
                case "DiffHours": return DiffUnits("hour", 3600, a);
                case "DiffMinutes": return DiffUnits("minute", 60, a);
                case "DiffSeconds": return DiffUnits("second", 1, a);

                case "Abs": return "abs(" + a[0] + ")";
                case "Ceiling": return "ceiling(" + a[0] + ")";
                case "Floor": return "floor(" + a[0] + ")";
                case "Power": return "power(" + a[0] + ", " + a[1] + ")";
                case "Round":
                    if (a.Count == 1) return "round(" + a[0] + ")";
                    return "CAST(round(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + SqlType(f.ResultType) + ")";
                case "Truncate":
                    return "CAST(trunc(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + SqlType(f.ResultType) + ")";
                case "NewGuid": return "gen_random_uuid()";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " # " + a[1] + ")";
                case "BitwiseNot": return "(~" + a[0] + ")";
                default:
                    throw new NotSupportedException("NpgsqlEF6: function Edm." + function.Name + " is not supported.");
            }
        }

        private static string DatePart(string part, string arg)
        {
            return "CAST(EXTRACT(" + part + " FROM " + arg + ") AS int4)";
        }

        private static string AddInterval(DbFunctionExpression f, List<string> a, string unit)
        {
            var sum = "(" + a[0] + " + make_interval(" + unit + " => " + a[1] + "))";
            if (IsKind(f.Arguments[0], PrimitiveTypeKind.DateTime))
                return "CAST(" + sum + " AS timestamp)";
            return sum;
        }

        private static string DiffUnits(string unit, int seconds, List<string> a)
        {
            return "CAST(EXTRACT(EPOCH FROM (date_trunc('" + unit + "', " + a[1] + ") - date_trunc('" + unit + "', " + a[0] + "))) / "
                + seconds.ToString(CultureInfo.InvariantCulture) + " AS int4)";
        }
    }
}
