namespace JalvaTec.tormeTro.Common.Metadata.AliasesData
{
	/// <summary>
    ///     Holds a collection of alias objects
    /// </summary>
    public class Aliases : System.Collections.CollectionBase
    {
        /// <summary>
        ///     Adds the specified alias object.
        /// </summary>
        /// <param name="_objAlias">The alias.</param>
        public void Add(Alias _objAlias)
        {
            // CollectionBase rejects a null alias with ArgumentNullException.
            List.Add(_objAlias);
        }

        /// <summary>
        ///     Removes the specified alias object.
        /// </summary>
        /// <param name="_objAlias">The alias.</param>
        public void Remove(Alias _objAlias)
        {
            // CollectionBase throws ArgumentException when the alias is not in the collection, so
            // check membership first if absence is expected.
            List.Remove(_objAlias);
        }

        /// <summary>
        ///     Gets or sets the <see cref="Alias" /> at the specified index.
        /// </summary>
        public Alias this[int _indexAlias]
        {
            // The cast fails if a non-Alias entry was added through the untyped IList interface.
            get { return (Alias) List[_indexAlias]; }
            set { List[_indexAlias] = value; }
        }
    }
}
