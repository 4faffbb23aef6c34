namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    public enum DbContextScopeOption
    {
        /// <summary>
        /// Shares the contexts of the ambient scope, if there is one of the same context factory;
        /// otherwise starts its own.
        /// </summary>
        JoinExisting,

        /// <summary>
        /// Always starts its own contexts, even inside another scope.
        /// </summary>
        ForceCreateNew
    }
}
