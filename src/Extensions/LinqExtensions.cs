using Sellerix.JqGrid.Rcl.Models.Grid;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Sellerix.JqGrid.Rcl.Extensions
{
    /// <summary>
    /// Builds Queryable calls from expression trees, so the query provider receives normal OrderBy
    /// and Where calls.
    /// </summary>
    public static class LinqExtensions
    {
        /// <summary>
        /// Sorting result list for grid
        /// </summary>
        /// <typeparam name="T">Element type of Queryable object</typeparam>
        /// <param name="query">Queryable object</param>
        /// <param name="sortColumn">always Capitalized property of the <c>T</c></param>
        /// <param name="direction">ListSortDirection Enum, nullable</param>
        /// <param name="defaultSortColumn">If <c>sortColumn</c> is null or empty, will be applied this value</param>
        /// <param name="defaultDirection">If <c>direction</c> is null, will be applied this value</param>
        /// <returns>Ordered by sortColumn and direction Queryable object from <paramref name="query" /> </returns>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> query, string sortColumn, string defaultSortColumn, ListSortDirection? direction, ListSortDirection defaultDirection = ListSortDirection.Descending)
        {
            //if column is not set - use DefaultSortColumn
            if (string.IsNullOrEmpty(sortColumn))
            {
                sortColumn = defaultSortColumn;
            }

            // if direction is not set or absent - use default direction
            if (direction == null)
            {
                direction = defaultDirection;
            }

            var typeParams = new ParameterExpression[]
            {
                Expression.Parameter(query.ElementType, "p")
            };

            // A dotted path walks nested members, e.g. "Customer.Name" becomes p.Customer.Name. An
            // unknown segment makes Expression.Property throw ArgumentException.
            var typeProperties = sortColumn.Split('.');

            // For using nested columns (column lay in nested object)
            var body = typeProperties.Aggregate<string, MemberExpression>(null, (current, property) => Expression.Property((Expression)current ?? typeParams[0], property));

            var keySelector = Expression.Lambda(body, typeParams);

            var methodName = "OrderBy";

            // Any direction other than Ascending sorts descending.
            if (direction != ListSortDirection.Ascending)
            {
                methodName = "OrderByDescending";
            }

            // Type arguments are the element type and the key type, so the key is not boxed to
            // object.
            var resultExp = Expression.Call(typeof(Queryable), methodName, new Type[]
            {
                query.ElementType, body.Type
            }, query.Expression, Expression.Quote(keySelector));

            return query.Provider.CreateQuery<T>(resultExp);
        }

        /// <summary>
        /// Filtering result list for grid
        /// </summary>
        /// <typeparam name="T">Element type of Queryable object</typeparam>
        /// <param name="query">Queryable object</param>
        /// <param name="column">always Capitalized property of the <c>T</c></param>
        /// <param name="value">Value for comparison</param>
        /// <param name="operation">Comparison operation</param>
        /// <returns>Filtered by column, value and operation Queryable object from <paramref name="query" /> </returns>
        public static IQueryable<T> Where<T>(this IQueryable<T> query, string column, object value, WhereOperation operation)
        {
            // An empty column means no filter and the query is returned unchanged.
            if (string.IsNullOrEmpty(column))
            {
                return query;
            }

            var typeParams = new ParameterExpression[]
            {
                Expression.Parameter(query.ElementType, "p")
            };

            var typeProperties = column.Split('.');

            // For using nested columns (column lay in nested object)
            var body = typeProperties.Aggregate<string, MemberExpression>(null, (current, property) => Expression.Property((Expression)current ?? typeParams[0], property));

            // The value is converted to the member type, or to the type under a nullable member,
            // before any comparison, so a string like "5" compares with an int or int? member.
            // Enums are parsed by name or number. The null operations take no value; for the
            // others a value that cannot convert throws here, even for string operations.
            var valueType = Nullable.GetUnderlyingType(body.Type) ?? body.Type;
            var constantValue = operation is WhereOperation.IsNull or WhereOperation.IsNotNull ? null : Expression.Constant(valueType.IsEnum ? Enum.Parse(valueType, value.ToString()) : Convert.ChangeType(value, valueType), body.Type);
            Expression condition;

            switch (operation)
            {
                case WhereOperation.Equal:
                    condition = Expression.Equal(body, constantValue);
                    break;
                case WhereOperation.NotEqual:
                    condition = Expression.NotEqual(body, constantValue);
                    break;
                case WhereOperation.Contains:
                    // String operations bind to string.Method(string), so the member must be a
                    // string.
                    condition = GetConditionWithStringMethod(body, "Contains", value);
                    break;
                case WhereOperation.NotContains:
                    condition = Expression.Not(GetConditionWithStringMethod(body, "Contains", value));
                    break;
                case WhereOperation.LessOrEquals:
                    condition = Expression.LessThanOrEqual(body, constantValue);
                    break;
                case WhereOperation.Less:
                    condition = Expression.LessThan(body, constantValue);
                    break;
                case WhereOperation.Greater:
                    condition = Expression.GreaterThan(body, constantValue);
                    break;
                case WhereOperation.GreaterOrEquals:
                    condition = Expression.GreaterThanOrEqual(body, constantValue);
                    break;
                case WhereOperation.BeginWith:
                    condition = GetConditionWithStringMethod(body, "StartsWith", value);
                    break;
                case WhereOperation.DoesNotBeginWith:
                    condition = Expression.Not(GetConditionWithStringMethod(body, "StartsWith", value));
                    break;
                case WhereOperation.EndWith:
                    condition = GetConditionWithStringMethod(body, "EndsWith", value);
                    break;
                case WhereOperation.DoesNotEndWith:
                    condition = Expression.Not(GetConditionWithStringMethod(body, "EndsWith", value));
                    break;
                case WhereOperation.IsNull:
                    condition = Expression.Equal(Expression.Convert(body, typeof(object)), Expression.Constant(null));
                    break;
                case WhereOperation.IsNotNull:
                    condition = Expression.NotEqual(Expression.Convert(body, typeof(object)), Expression.Constant(null));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(operation), operation, null);
            }

            var whereLambda = Expression.Lambda(condition, typeParams);

            // Only the element type is passed because Queryable.Where has a single type parameter.
            var resultExp = Expression.Call(typeof(Queryable), methodName: "Where", new Type[]
            {
                query.ElementType
            }, query.Expression, whereLambda);

            return query.Provider.CreateQuery<T>(resultExp);
        }

        /// <summary>
        /// Apply all grid criteria to list
        /// </summary>
        /// <typeparam name="T">Element type of Queryable object</typeparam>
        /// <param name="query">List&lt;T&gt;.AsQueryable()</param>
        /// <param name="grid">Grid criteria</param>
        /// <param name="defaultSortColumn">if <c>grid.SortColumn</c> is not set, this value will be applied</param>
        /// <param name="defaultDirection">if <c>grid.SortOrder</c> is not set, this value will be applied</param>
        /// <returns></returns>
        public static IQueryable<T> GridQuery<T>(this IQueryable<T> query, GridSettings grid, string defaultSortColumn, ListSortDirection defaultDirection)
        {
            if (grid.IsSearch)
            {
                // Rules are applied in sequence, so AND narrows the query one rule at a time. Any
                // other groupOp takes the OR branch.
                if (grid.Where.groupOp == "AND")
                {
                    query = grid.Where.rules.Aggregate(query, (current, rule) => current.Where(rule.field, rule.data, rule.op));
                }
                else
                {
                    // Each rule filters the original query separately. The results are joined with
                    // Concat, and Distinct removes rows matched by more than one rule. The union
                    // starts from an empty in-memory queryable, which puts the Concat chain on the
                    // in-memory provider.
                    query = grid.Where.rules.Select(rule => query.Where(rule.field, rule.data, rule.op)).Aggregate(new List<T>().AsQueryable(), (current, t) => current.Concat(t)).Distinct();
                }
            }

            // Sorting always runs last, after any filtering, whether a search was made or not.
            query = query.OrderBy(grid.SortColumn, defaultSortColumn, grid.SortOrder, defaultDirection);

            return query;
        }

        /// <summary>
        /// Lookup is by name with a single string parameter. A method without such an overload
        /// makes this throw InvalidOperationException.
        /// </summary>
        private static MethodCallExpression GetConditionWithStringMethod(Expression memberAccess, string methodName, object value)
        {
            var method = typeof(string).GetMethod(methodName, new[]
            {
                typeof(string)
            }) ?? throw new InvalidOperationException();

            // The constant keeps the runtime type of value, so it has to be a string to match the
            // string parameter.
            var conditionValue = Expression.Constant(value);

            return Expression.Call(memberAccess, method, conditionValue);
        }
    }
}
