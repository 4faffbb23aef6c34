using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ndd.EntityFramework.Extensions
{
    /// <summary>
    /// The properties UpdateAll writes; a property of a complex type is named through it, as in
    /// user =&gt; user.Credential.Password.
    /// </summary>
    public class UpdateSpecification<T>
    {
        internal List<Expression<Func<T, object>>> Properties { get; } = new List<Expression<Func<T, object>>>();

        public UpdateSpecification<T> ColumnsToUpdate(params Expression<Func<T, object>>[] properties)
        {
            Properties.AddRange(properties);
            return this;
        }
    }
}
