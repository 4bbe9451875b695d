// Stands in for the EntityFramework6.Npgsql provider (NuGet EntityFramework6.Npgsql), which is not served here.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using NpgsqlTypes;

namespace Npgsql
{
    /// <summary>
    /// PostgreSQL from Entity Framework's command trees. Each relational expression becomes a
    /// SELECT of its own, nested where another one stands on it.
    /// </summary>
    internal class SqlGenerator
    {
        private readonly NpgsqlCommand command;
        private readonly HashSet<string> joinVariables = new HashSet<string>();
        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
        private int aliasCount;

        /// <summary>
        /// Values that a command writes become its parameters; without a command they are written
        /// into the SQL.
        /// </summary>
        internal SqlGenerator(NpgsqlCommand command)
        {
            this.command = command;
        }

        /// <summary>
        /// Knows seven kinds only: Decimal, Double, Single, Guid, DateTimeOffset and the rest throw
        /// NotSupportedException here, while the real provider maps them to numeric, double
        /// precision, real, uuid and timestamptz.
        /// </summary>
        internal static string StoreTypeName(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Int32: return "integer";
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Byte: return "smallint";
                case PrimitiveTypeKind.Boolean: return "boolean";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.Binary: return "bytea";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                default: throw new NotSupportedException(kind.ToString());
            }
        }

        /// <summary>
        /// Covers the same seven kinds as StoreTypeName, so a parameter of any other type throws
        /// here, unlike the real provider.
        /// </summary>
        internal static NpgsqlDbType DbType(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Byte: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                default: throw new NotSupportedException(type.EdmType.Name);
            }
        }

        internal static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        internal static string Literal(object value)
        {
            switch (value)
            {
                case null: return "NULL";
                case bool b: return b ? "TRUE" : "FALSE";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case byte[] bytes: return "'\\x" + Convert.ToHexString(bytes) + "'::bytea";
                case DateTime time: return "'" + time.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'::timestamp";
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        internal string Generate(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return Select(query.Query);
                case DbInsertCommandTree insert:
                    var sets = insert.SetClauses.Cast<DbSetClause>().ToList();
                    return "INSERT INTO " + From(insert.Target) + (sets.Count == 0 ? " DEFAULT VALUES" :
                        " (" + string.Join(", ", sets.Select(set => Column(set.Property))) + ") VALUES ("
                        + string.Join(", ", sets.Select(set => Value(set.Value))) + ")") + Returning(insert.Returning);
                case DbUpdateCommandTree update:
                    return "UPDATE " + From(update.Target) + " SET "
                        + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(set => Column(set.Property) + " = " + Value(set.Value)))
                        + " WHERE " + Scalar(update.Predicate) + Returning(update.Returning);
                case DbDeleteCommandTree delete:
                    return "DELETE FROM " + From(delete.Target) + " WHERE " + Scalar(delete.Predicate);
                default:
                    throw new NotSupportedException(tree.GetType().Name);
            }
        }

        private static string Column(DbExpression property) => Quote(((DbPropertyExpression)property).Property.Name);

        private string Value(DbExpression value)
        {
            if (command == null || !(value is DbConstantExpression constant))
                return Scalar(value);
            var name = "p" + command.Parameters.Count;
            command.Parameters.Add(new NpgsqlParameter(name, DbType(constant.ResultType)) { Value = constant.Value });
            return "@" + name;
        }

        private string Returning(DbExpression returning)
            => returning == null ? "" : " RETURNING " + Columns(returning);

        private static string Table(EntitySetBase set) => Quote(set.Schema) + "." + Quote(set.Table ?? set.Name);

        private string NewAlias() => "N" + ++aliasCount;

        private string Resolve(string variable) => aliases.TryGetValue(variable, out var alias) ? alias : variable;

        private string From(DbExpressionBinding binding) => From(binding.Expression, binding.VariableName);

        /// <summary>
        /// An input of a FROM clause. A join stands in the clause itself, so that its inputs keep
        /// their names; it is written before the expressions that name them.
        /// </summary>
        private string From(DbExpression input, string variable)
        {
            switch (input)
            {
                case DbScanExpression scan:
                    return Table(scan.Target) + " AS " + Quote(variable);
                case DbJoinExpression join:
                    joinVariables.Add(variable);
                    var kind = join.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " INNER JOIN ";
                    return From(join.Left) + kind + From(join.Right) + " ON " + Scalar(join.JoinCondition);
                default:
                    return "(" + Select(input) + ") AS " + Quote(variable);
            }
        }

        /// <summary>
        /// The columns of a row, or one column named X.
        /// </summary>
        private string Columns(DbExpression row)
        {
            if (row is DbNewInstanceExpression instance && instance.ResultType.EdmType is RowType type)
                return string.Join(", ", instance.Arguments.Select((argument, i) => Scalar(argument) + " AS " + Quote(type.Properties[i].Name)));
            return Scalar(row) + " AS \"X\"";
        }

        private string OrderBy(IEnumerable<DbSortClause> keys)
            => " ORDER BY " + string.Join(", ", keys.Select(key => Scalar(key.Expression) + (key.Ascending ? " ASC" : " DESC")));

        private string Select(DbExpression expression)
        {
            switch (expression)
            {
                case DbScanExpression scan:
                    return "SELECT * FROM " + Table(scan.Target);
                case DbFilterExpression filter:
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Scalar(filter.Predicate);
                case DbProjectExpression project when project.Input.Expression is DbSortExpression sort:
                    // The ORDER BY stays outermost: the projection reads the sorted input under the
                    // sort's own name.
                    aliases[project.Input.VariableName] = sort.Input.VariableName;
                    var sorted = From(sort.Input);
                    return "SELECT " + Columns(project.Projection) + " FROM " + sorted + OrderBy(sort.SortOrder);
                case DbProjectExpression project:
                    var input = From(project.Input);
                    return "SELECT " + Columns(project.Projection) + " FROM " + input;
                case DbSortExpression sort:
                    return "SELECT * FROM " + From(sort.Input) + OrderBy(sort.SortOrder);
                case DbLimitExpression limit when limit.Argument is DbSortExpression || limit.Argument is DbProjectExpression { Input: { Expression: DbSortExpression } }:
                    return Select(limit.Argument) + " LIMIT " + Scalar(limit.Limit);
                case DbLimitExpression limit:
                    return "SELECT * FROM (" + Select(limit.Argument) + ") AS " + Quote(NewAlias()) + " LIMIT " + Scalar(limit.Limit);
                case DbDistinctExpression distinct:
                    return "SELECT DISTINCT * FROM (" + Select(distinct.Argument) + ") AS " + Quote(NewAlias());
                case DbGroupByExpression group:
                    var grouped = From(group.Input.Expression, group.Input.VariableName);
                    var names = ((RowType)((CollectionType)group.ResultType.EdmType).TypeUsage.EdmType).Properties;
                    var columns = group.Keys.Select(Scalar).Concat(group.Aggregates.Select(Aggregate)).Select((column, i) => column + " AS " + Quote(names[i].Name));
                    return "SELECT " + string.Join(", ", columns) + " FROM " + grouped
                        + (group.Keys.Count == 0 ? "" : " GROUP BY " + string.Join(", ", group.Keys.Select(Scalar)));
                case DbNewInstanceExpression rows:
                    return string.Join(" UNION ALL ", rows.Arguments.Select(row => "SELECT " + Columns(row)));
                default:
                    // Skip, cross join, UNION, EXCEPT and INTERSECT trees throw here, while the
                    // real provider writes them as OFFSET, joins and set operators.
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var function = (DbFunctionAggregate)aggregate;
            var argument = (function.Distinct ? "DISTINCT " : "") + Scalar(function.Arguments[0]);
            switch (function.Function.Name)
            {
                case "Count": return "CAST(COUNT(" + argument + ") AS integer)";
                case "BigCount": return "COUNT(" + argument + ")";
                default: return function.Function.Name.ToUpperInvariant() + "(" + argument + ")";
            }
        }

        private string Scalar(DbExpression expression)
        {
            switch (expression)
            {
                case DbVariableReferenceExpression variable:
                    return Quote(Resolve(variable.VariableName));
                case DbPropertyExpression property when property.Instance is DbVariableReferenceExpression row && joinVariables.Contains(Resolve(row.VariableName)):
                    // A join's column is one of its inputs, which stands in the FROM clause under its own name.
                    return Quote(property.Property.Name);
                case DbPropertyExpression property:
                    return Scalar(property.Instance) + "." + Quote(property.Property.Name);
                case DbConstantExpression constant:
                    return Literal(constant.Value);
                case DbNullExpression _:
                    return "CAST(NULL AS " + StoreTypeName(((PrimitiveType)expression.ResultType.EdmType).PrimitiveTypeKind) + ")";
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbCastExpression cast:
                    return "CAST(" + Scalar(cast.Argument) + " AS " + StoreTypeName(((PrimitiveType)cast.ResultType.EdmType).PrimitiveTypeKind) + ")";
                case DbCaseExpression @case:
                    return "CASE" + string.Concat(@case.When.Select((when, i) => " WHEN " + Scalar(when) + " THEN " + Scalar(@case.Then[i])))
                        + " ELSE " + Scalar(@case.Else) + " END";
                case DbComparisonExpression comparison:
                    return "(" + Scalar(comparison.Left) + Operator(comparison.ExpressionKind) + Scalar(comparison.Right) + ")";
                case DbAndExpression and:
                    return "(" + Scalar(and.Left) + " AND " + Scalar(and.Right) + ")";
                case DbOrExpression or:
                    return "(" + Scalar(or.Left) + " OR " + Scalar(or.Right) + ")";
                case DbNotExpression not:
                    return "(NOT " + Scalar(not.Argument) + ")";
                case DbIsNullExpression isNull:
                    return "(" + Scalar(isNull.Argument) + " IS NULL)";
                case DbIsEmptyExpression isEmpty:
                    return "(NOT EXISTS (" + Select(isEmpty.Argument) + "))";
                case DbInExpression @in:
                    return "(" + Scalar(@in.Item) + " IN (" + string.Join(", ", @in.List.Select(Scalar)) + "))";
                default:
                    // Canonical function calls, arithmetic, LIKE and other kinds throw
                    // NotSupportedException here, while the real provider translates them to
                    // PostgreSQL.
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private static string Operator(DbExpressionKind kind)
        {
            switch (kind)
            {
                case DbExpressionKind.Equals: return " = ";
                case DbExpressionKind.NotEquals: return " <> ";
                case DbExpressionKind.LessThan: return " < ";
                case DbExpressionKind.LessThanOrEquals: return " <= ";
                case DbExpressionKind.GreaterThan: return " > ";
                case DbExpressionKind.GreaterThanOrEquals: return " >= ";
                default: throw new NotSupportedException(kind.ToString());
            }
        }
    }
}
