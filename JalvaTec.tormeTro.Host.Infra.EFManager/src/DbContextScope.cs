using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;

namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    /// <summary>
    /// A scope becomes the ambient scope of the current call flow (it follows async calls) until it
    /// is disposed. A JoinExisting scope opened inside another of the same context factory shares
    /// its contexts, so SaveChanges of either writes the changes made through both; inside a scope
    /// of another factory (another database) it opens its own. Disposing a scope that opened
    /// the contexts disposes them; disposing it also ends any scope opened inside it and left
    /// undisposed, and the ambient scope goes back to the nearest live scope around it.
    /// </summary>
    public class DbContextScope : IDbContextScope
    {
        private static readonly string AmbientDbContextScopeKey = "AmbientDbcontext_" + Guid.NewGuid();
        private static readonly ConditionalWeakTable<InstanceIdentifier, DbContextScope> DbContextScopeInstances = new ConditionalWeakTable<InstanceIdentifier, DbContextScope>();

        private readonly InstanceIdentifier _instanceIdentifier = new InstanceIdentifier();
        private readonly DbContextScope _parentScope;
        private readonly DbContextCollection _dbContexts;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly bool _nested;
        private bool _disposed;

        public DbContextScope(DbContextScopeOption joiningOption, IDbContextFactory dbContextFactory)
        {
            _parentScope = GetAmbientScope();
            _dbContextFactory = dbContextFactory;

            if (_parentScope != null && joiningOption == DbContextScopeOption.JoinExisting && _parentScope._dbContextFactory == dbContextFactory)
            {
                _nested = true;
                _dbContexts = _parentScope._dbContexts;
            }
            else
            {
                _dbContexts = new DbContextCollection(dbContextFactory);
            }

            SetAmbientScope(this);
        }

        internal DbContextCollection DbContexts => _dbContexts;

        /// <summary>
        /// The nearest scope around this one that is not disposed.
        /// </summary>
        internal DbContextScope LiveParentScope => LiveScope(_parentScope);

        public int SaveChanges()
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(DbContextScope));

            return _dbContexts.SaveChanges();
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            if (!_nested)
                _dbContexts.Dispose();

            _disposed = true;

            var ambientScope = GetStoredScope();
            for (var scope = ambientScope; scope != null; scope = scope._parentScope)
            {
                if (scope == this)
                {
                    SetAmbientScope(LiveParentScope);
                    break;
                }
            }
        }

        #region Ambient scope

        /// <summary>
        /// The innermost scope of the current call flow that is not disposed, or null.
        /// </summary>
        internal static DbContextScope GetAmbientScope()
        {
            return LiveScope(GetStoredScope());
        }

        private static DbContextScope LiveScope(DbContextScope scope)
        {
            while (scope != null && scope._disposed)
            {
                scope = scope._parentScope;
            }

            return scope;
        }

        private static DbContextScope GetStoredScope()
        {
            var instanceIdentifier = CallContext.LogicalGetData(AmbientDbContextScopeKey) as InstanceIdentifier;
            if (instanceIdentifier == null)
                return null;

            DbContextScope scope;
            DbContextScopeInstances.TryGetValue(instanceIdentifier, out scope);
            return scope;
        }

        private static void SetAmbientScope(DbContextScope scope)
        {
            if (scope == null)
            {
                CallContext.FreeNamedDataSlot(AmbientDbContextScopeKey);
                return;
            }

            DbContextScopeInstances.Remove(scope._instanceIdentifier);
            DbContextScopeInstances.Add(scope._instanceIdentifier, scope);
            CallContext.LogicalSetData(AmbientDbContextScopeKey, scope._instanceIdentifier);
        }

        #endregion

        /// <summary>
        /// Only this identifier travels in the call context (by reference, never copied); the
        /// scope is found again through it.
        /// </summary>
        private class InstanceIdentifier : MarshalByRefObject
        {
        }
    }
}
