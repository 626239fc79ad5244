// Stand-in for the EntityFramework6.Npgsql package (not served here), written for this project:
// turns EF6 command trees (query, insert, update, delete) into PostgreSQL SQL.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Npgsql
{
    /// <summary>
    /// Each relational expression is built up as one SELECT (a <see cref="Sel"/>); an operator that cannot be
    /// added to the SELECT being built wraps it as a derived table with a fresh alias. Scalar expressions become
    /// SQL text; structured values (entities, rows) are records of SQL texts, flattened into columns when selected.
    /// </summary>
    internal sealed class SqlGenerator
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly Dictionary<string, Node> _vars = new Dictionary<string, Node>();
        private readonly List<NpgsqlParameter> _parameters = new List<NpgsqlParameter>();
        private bool _constantsAsParameters;
        private int _aliasCount;

        /// <summary>A value: SQL text (<see cref="Sql"/>), or a record of named fields in type order.</summary>
        private sealed class Node
        {
            public string Sql;
            public bool IsColumn;
            public List<KeyValuePair<string, Node>> Fields;

            public Node Field(string name) => Fields.First(f => f.Key == name).Value;
            public IEnumerable<Node> Leaves => Sql != null ? new[] { this } : Fields.SelectMany(f => f.Value.Leaves);
            public Node Map(Func<Node, Node> map) =>
                Sql != null ? map(this) : Rec(Fields.Select(f => Pair(f.Key, f.Value.Map(map))));
        }

        /// <summary>A SELECT being built; Row is the element, in terms of the aliases in From.</summary>
        private sealed class Sel
        {
            public string From, Where, OrderBy, Limit, Offset;
            public bool Distinct, Aggregated, IsJoin;
            public Node Row;

            public bool Bare => Where == null && !Aggregated && OrderBy == null && Limit == null && Offset == null && !Distinct;
            public bool CanFilter => !Aggregated && !Distinct && Limit == null && Offset == null;
            public bool CanSort => !Distinct && Limit == null && Offset == null;
        }

        private static Node Leaf(string sql, bool isColumn = false) => new Node { Sql = sql, IsColumn = isColumn };
        private static Node Rec(IEnumerable<KeyValuePair<string, Node>> fields) => new Node { Fields = fields.ToList() };
        private static KeyValuePair<string, Node> Pair(string name, Node node) => new KeyValuePair<string, Node>(name, node);

        public static string Generate(DbCommandTree tree, out List<NpgsqlParameter> parameters)
        {
            var g = new SqlGenerator();
            parameters = g._parameters;
            switch (tree)
            {
                case DbQueryCommandTree q: return g.Render(g.Rel(q.Query), out _);
                case DbInsertCommandTree i: return g.Insert(i);
                case DbUpdateCommandTree u: return g.Update(u);
                case DbDeleteCommandTree d: return g.Delete(d);
                default: throw new NotSupportedException(tree.GetType().Name + " is not supported by the Npgsql provider stand-in.");
            }
        }

        internal static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        /// <summary>EF's default schema "dbo" (the only one the model has) maps to the search_path (public).</summary>
        internal static string TableName(EntitySetBase set) => Quote(set.Table ?? set.Name);

        private string NextAlias() => "t" + ++_aliasCount;

        // ---------------- relational expressions ----------------

        private Sel Rel(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                {
                    var alias = NextAlias();
                    var row = Rec(((EntitySet)scan.Target).ElementType.Properties.Select(p => Pair(p.Name, Leaf(alias + "." + Quote(p.Name), true))));
                    return new Sel { From = TableName(scan.Target) + " AS " + alias, Row = row };
                }
                case DbFilterExpression filter:
                {
                    var s = Input(filter.Input, x => x.CanFilter);
                    var predicate = Sql(filter.Predicate);
                    s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND " + predicate;
                    return s;
                }
                case DbProjectExpression project:
                {
                    var s = Input(project.Input, x => !x.Distinct);
                    s.Row = Val(project.Projection);
                    return s;
                }
                case DbSortExpression sort:
                {
                    var s = Input(sort.Input, x => x.CanSort);
                    s.OrderBy = OrderBy(sort.SortOrder);
                    return s;
                }
                case DbSkipExpression skip:
                {
                    var s = Input(skip.Input, x => x.CanSort);
                    s.OrderBy = OrderBy(skip.SortOrder);
                    s.Offset = Sql(skip.Count);
                    return s;
                }
                case DbLimitExpression limit:
                {
                    var s = Rel(limit.Argument);
                    if (s.Limit != null) s = Wrap(s);
                    s.Limit = Sql(limit.Limit);
                    return s;
                }
                case DbDistinctExpression distinct:
                {
                    var s = Rel(distinct.Argument);
                    if (s.Limit != null || s.Offset != null) s = Wrap(s);
                    s.OrderBy = null;
                    s.Distinct = true;
                    return s;
                }
                // Grouping with keys falls through to the default case and throws in this stub;
                // only the keyless group that EF builds for Count() is handled, while the real
                // Npgsql generator emits GROUP BY.
                case DbGroupByExpression group when group.Keys.Count == 0: // Count(): a group without keys
                    return GroupBy(group);
                // Full outer joins fall through to the default case and throw in this stub, unlike
                // the real Npgsql generator, which emits FULL OUTER JOIN.
                case DbJoinExpression join when join.ExpressionKind != DbExpressionKind.FullOuterJoin:
                {
                    var (left, leftRow) = FromItem(join.Left);
                    var (right, rightRow) = FromItem(join.Right);
                    var kind = join.ExpressionKind == DbExpressionKind.InnerJoin ? "INNER JOIN" : "LEFT OUTER JOIN";
                    return new Sel
                    {
                        From = left + "\n" + kind + " " + right + " ON " + Sql(join.JoinCondition), IsJoin = true,
                        Row = Rec(new[] { Pair(join.Left.VariableName, leftRow), Pair(join.Right.VariableName, rightRow) }),
                    };
                }
                case DbUnionAllExpression set:
                {
                    var left = Render(Rel(set.Left), out var shape);
                    var right = Render(Rel(set.Right), out _);
                    var alias = NextAlias();
                    return new Sel { From = "((" + left + ")\nUNION ALL\n(" + right + ")) AS " + alias, Row = Qualify(shape, alias) };
                }
                case DbNewInstanceExpression list when list.ResultType.EdmType is CollectionType && list.Arguments.Count == 1:
                    // EF's one-row table; a local list comes as the UNION ALL of such rows.
                    return new Sel { Row = Val(list.Arguments[0]) };
                default:
                    // Sources such as cross joins, EXCEPT and INTERSECT reach this throw in this
                    // stub, while the real Npgsql generator translates them.
                    throw new NotSupportedException(e.ExpressionKind + " is not supported as a query source by the Npgsql provider stand-in.");
            }
        }

        /// <summary>The binding's input, wrapped unless it can take the next operator; binds the variable to its row.</summary>
        private Sel Input(DbExpressionBinding binding, Func<Sel, bool> canTake)
        {
            var s = Rel(binding.Expression);
            if (!canTake(s)) s = Wrap(s);
            _vars[binding.VariableName] = s.Row;
            return s;
        }

        /// <summary>The binding's input as an item of a FROM clause (a table, a join, or a derived table).</summary>
        private (string From, Node Row) FromItem(DbExpressionBinding binding)
        {
            var s = Rel(binding.Expression);
            // A bare SELECT of plain columns can be joined as it is; anything computed must stay inside a derived
            // table so that it turns NULL on the outer side of a join.
            if (!s.Bare || s.From == null || !s.Row.Leaves.All(l => l.IsColumn)) s = Wrap(s);
            _vars[binding.VariableName] = s.Row;
            return (s.IsJoin ? "(" + s.From + ")" : s.From, s.Row);
        }

        private Sel Wrap(Sel s)
        {
            var sql = Render(s, out var shape);
            var alias = NextAlias();
            return new Sel { From = "(" + sql + ") AS " + alias, Row = Qualify(shape, alias) };
        }

        private static Node Qualify(Node shape, string alias) => shape.Map(c => Leaf(alias + "." + Quote(c.Sql), true));

        private Sel GroupBy(DbGroupByExpression group)
        {
            var s = Rel(group.Input.Expression);
            if (!s.CanFilter) s = Wrap(s);
            s.OrderBy = null;
            _vars[group.Input.VariableName] = s.Row;
            _vars[group.Input.GroupVariableName] = s.Row;
            var names = ((RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType).Properties.Select(p => p.Name).ToList();
            var fields = new List<KeyValuePair<string, Node>>();
            foreach (var aggregate in group.Aggregates)
            {
                if (!(aggregate is DbFunctionAggregate f))
                    throw new NotSupportedException("Nested group aggregates are not supported by the Npgsql provider stand-in.");
                var args = (f.Distinct ? "DISTINCT " : "") + string.Join(", ", f.Arguments.Select(Sql));
                fields.Add(Pair(names[fields.Count], Leaf(Aggregate(f.Function.Name, args, aggregate.ResultType))));
            }
            s.Aggregated = true;
            s.Row = Rec(fields);
            return s;
        }

        private string Aggregate(string name, string args, TypeUsage resultType)
        {
            // Count is the only aggregate here; Sum, Min, Max and Average throw in this stub,
            // unlike the real provider.
            if (name != "Count")
                throw new NotSupportedException("Aggregate " + name + " is not supported by the Npgsql provider stand-in.");
            return "CAST(count(" + args + ") AS " + PgType(resultType) + ")";
        }

        /// <summary>Null ordering as SQL Server and LINQ to Objects have it: nulls first ascending, last descending.</summary>
        private string OrderBy(IEnumerable<DbSortClause> keys) => string.Join(", ", keys.Select(k =>
            Sql(k.Expression) + (k.Ascending ? " NULLS FIRST" : " DESC NULLS LAST")));

        /// <summary>The SELECT text; <paramref name="shape"/> is its row with column names as leaves.</summary>
        private string Render(Sel s, out Node shape)
        {
            var columns = new List<string>();
            var used = new HashSet<string>();
            shape = Flatten(s.Row, "C1", columns, used);
            var sql = new StringBuilder("SELECT ");
            if (s.Distinct) sql.Append("DISTINCT ");
            sql.Append(columns.Count > 0 ? string.Join(", ", columns) : "1");
            if (s.From != null) sql.Append("\nFROM ").Append(s.From);
            if (s.Where != null) sql.Append("\nWHERE ").Append(s.Where);
            if (s.OrderBy != null) sql.Append("\nORDER BY ").Append(s.OrderBy);
            if (s.Limit != null) sql.Append("\nLIMIT ").Append(s.Limit);
            if (s.Offset != null) sql.Append("\nOFFSET ").Append(s.Offset);
            return sql.ToString();
        }

        private static Node Flatten(Node node, string name, List<string> columns, HashSet<string> used)
        {
            if (node.Sql == null)
                return Rec(node.Fields.Select(f => Pair(f.Key, Flatten(f.Value, f.Key, columns, used))));
            var baseName = name.Length > 40 ? name.Substring(0, 40) : name;
            var column = baseName;
            for (var i = 1; !used.Add(column); i++) column = baseName + "_" + i;
            columns.Add(node.Sql + " AS " + Quote(column));
            return Leaf(column);
        }

        // ---------------- scalar expressions ----------------

        private string Sql(DbExpression e) =>
            Val(e).Sql ?? throw new NotSupportedException("A structured value is used where the Npgsql provider stand-in needs a scalar: " + e.ExpressionKind);

        private Node Val(DbExpression e)
        {
            switch (e)
            {
                case DbConstantExpression c: return Leaf(Constant(c));
                case DbNullExpression n: return TypedNull(n.ResultType);
                case DbParameterReferenceExpression p: return Leaf("@" + p.ParameterName);
                case DbVariableReferenceExpression v: return _vars[v.VariableName];
                case DbPropertyExpression p: return Val(p.Instance).Field(p.Property.Name);
                case DbNewInstanceExpression n when !(n.ResultType.EdmType is CollectionType):
                    return Rec(Properties(n.ResultType.EdmType).Zip(n.Arguments, (p, a) => Pair(p.Name, Val(a))));
                case DbComparisonExpression c: return Leaf("(" + Sql(c.Left) + " " + Comparison(c.ExpressionKind) + " " + Sql(c.Right) + ")");
                case DbAndExpression a: return Leaf("(" + Sql(a.Left) + " AND " + Sql(a.Right) + ")");
                case DbOrExpression o: return Leaf("(" + Sql(o.Left) + " OR " + Sql(o.Right) + ")");
                case DbNotExpression n: return Leaf("(NOT " + Sql(n.Argument) + ")");
                case DbIsNullExpression n: return Leaf("(" + string.Join(" AND ", Val(n.Argument).Leaves.Select(l => l.Sql + " IS NULL")) + ")");
                case DbLikeExpression l:
                    return Leaf("(" + Sql(l.Argument) + " LIKE " + Sql(l.Pattern)
                        + (l.Escape is DbNullExpression ? "" : " ESCAPE " + Sql(l.Escape)) + ")");
                case DbCaseExpression c: return Case(c.When.Select(Sql).ToList(), c.Then.Select(Val).ToList(), Val(c.Else));
                case DbCastExpression c: return Leaf(Cast(c));
                case DbInExpression i:
                    return Leaf(i.List.Count == 0 ? "FALSE" : "(" + Sql(i.Item) + " IN (" + string.Join(", ", i.List.Select(Sql)) + "))");
                case DbFunctionExpression f: return Leaf(Function(f));
                case DbIsEmptyExpression empty: return Leaf("(NOT EXISTS (" + Render(Rel(empty.Argument), out _) + "))");
                default:
                    // Arithmetic expressions, among others, end here and throw in this stub, while
                    // the real Npgsql generator renders them as SQL operators.
                    throw new NotSupportedException(e.ExpressionKind + " is not supported by the Npgsql provider stand-in.");
            }
        }

        private static Node Case(List<string> whens, List<Node> thens, Node otherwise)
        {
            var sql = new StringBuilder("CASE");
            for (var i = 0; i < whens.Count; i++) sql.Append(" WHEN ").Append(whens[i]).Append(" THEN ").Append(thens[i].Sql);
            return Leaf(sql.Append(" ELSE ").Append(otherwise.Sql).Append(" END").ToString());
        }

        private static IEnumerable<EdmProperty> Properties(EdmType type) =>
            type is RowType row ? row.Properties
            : type is EntityType entity ? entity.Properties
            : type is ComplexType complex ? complex.Properties
            : throw new NotSupportedException("Type " + type.FullName + " is not supported by the Npgsql provider stand-in.");

        private static Node TypedNull(TypeUsage type) => Leaf("CAST(NULL AS " + PgType(type) + ")");

        private static string Comparison(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Equals: return "=";
                case DbExpressionKind.NotEquals: return "<>";
                case DbExpressionKind.LessThan: return "<";
                case DbExpressionKind.LessThanOrEquals: return "<=";
                case DbExpressionKind.GreaterThan: return ">";
                default: return ">=";
            }
        }

        private static PrimitiveTypeKind? Kind(TypeUsage type) =>
            type.EdmType is EnumType e ? e.UnderlyingType.PrimitiveTypeKind : (type.EdmType as PrimitiveType)?.PrimitiveTypeKind;

        /// <summary>The PostgreSQL type for casts, from an EDM or a store type usage.</summary>
        private static string PgType(TypeUsage type)
        {
            switch (Kind(type))
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                // Types outside these six kinds throw in this stub, where the real provider also
                // casts to types such as int8, numeric and uuid.
                default: throw new NotSupportedException("No PostgreSQL type for " + type.EdmType.FullName);
            }
        }

        private string Constant(DbConstantExpression c)
        {
            if (_constantsAsParameters) return AddParameter(c.Value, c.ResultType);
            switch (c.Value)
            {
                case bool b: return b ? "TRUE" : "FALSE";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case int i: return i < 0 ? "(" + i.ToString(Inv) + ")" : i.ToString(Inv);
                // Only bool, string and int constants are written inline in this stub; the real
                // generator also writes constants such as long, decimal, DateTime and Guid.
                default: throw new NotSupportedException("Constant of type " + c.Value.GetType() + " is not supported by the Npgsql provider stand-in.");
            }
        }

        private string Cast(DbCastExpression c) => "CAST(" + Sql(c.Argument) + " AS " + PgType(c.ResultType) + ")";

        private string Function(DbFunctionExpression f)
        {
            var fn = f.Function;
            var args = f.Arguments;
            string A(int i) => Sql(args[i]);
            switch (fn.Name)
            {
                case "ToLower": return "lower(" + A(0) + ")";
                case "Concat": return "(" + A(0) + " || " + A(1) + ")";
                // string.Contains with a computed argument becomes IndexOf(argument, target) > 0.
                case "IndexOf": return "strpos(" + A(1) + ", " + A(0) + ")";
                case "Year": return "CAST(date_part('year', " + A(0) + ") AS int4)";
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                // Only these five canonical functions are translated in this stub; other string,
                // date and math functions throw, unlike the real Npgsql generator.
                default:
                    throw new NotSupportedException("Canonical function Edm." + fn.Name + " is not supported by the Npgsql provider stand-in.");
            }
        }

        // ---------------- insert, update, delete ----------------

        private string AddParameter(object value, TypeUsage type)
        {
            var name = "p" + _parameters.Count.ToString(Inv);
            _parameters.Add(NpgsqlServices.CreateParameter(name, type, value));
            return "@" + name;
        }

        /// <summary>Binds the target to its bare column names and returns the table name.</summary>
        private string Target(DbModificationCommandTree tree)
        {
            _constantsAsParameters = true;
            var set = (EntitySet)((DbScanExpression)tree.Target.Expression).Target;
            _vars[tree.Target.VariableName] = Rec(set.ElementType.Properties.Select(p => Pair(p.Name, Leaf(Quote(p.Name), true))));
            return TableName(set);
        }

        private string Value(DbSetClause clause)
        {
            var property = (EdmProperty)((DbPropertyExpression)clause.Property).Property;
            return clause.Value is DbConstantExpression c ? AddParameter(c.Value, property.TypeUsage) : Sql(clause.Value);
        }

        private static string Column(DbSetClause clause) => Quote(((DbPropertyExpression)clause.Property).Property.Name);

        private string Returning(DbExpression returning) => returning == null ? ""
            : "\nRETURNING " + string.Join(", ", Val(returning).Fields.Select(f => f.Value.Sql + " AS " + Quote(f.Key)));

        private string Insert(DbInsertCommandTree tree)
        {
            var table = Target(tree);
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            var sql = "INSERT INTO " + table
                + " (" + string.Join(", ", clauses.Select(Column)) + ")\nVALUES (" + string.Join(", ", clauses.Select(Value)) + ")";
            return sql + Returning(tree.Returning);
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var table = Target(tree);
            var sets = tree.SetClauses.Cast<DbSetClause>().Select(c => Column(c) + " = " + Value(c)).ToList();
            return "UPDATE " + table + " SET " + string.Join(", ", sets) + "\nWHERE " + Sql(tree.Predicate) + Returning(tree.Returning);
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            var table = Target(tree);
            return "DELETE FROM " + table + "\nWHERE " + Sql(tree.Predicate);
        }
    }
}
