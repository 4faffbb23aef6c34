/*
 * Reads Entity Framework's metadata workspace to find where a CLR entity type is stored, so
 * EFBatchOperation can write SQL against it. For turns the CLR type into its conceptual type and
 * finds the one entity set mapping whose element type is that type or one of its bases. It then
 * gathers columns from every fragment of the type mappings that apply, checks that all fragments
 * share one table, and collects fixed-value conditions. GetValue then reads an entity's values
 * along the recorded property paths. Columns are keyed by column name, so a column reached twice
 * is recorded once.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;

namespace ndd.EntityFramework.Extensions
{
    /// <summary>
    /// Where the context's model stores one entity type: its table, the column of each scalar
    /// property (properties of complex types by their path, e.g. Credential.Password), the key
    /// columns and the discriminator values of a type stored in a shared table. One table per type
    /// only; a type split over several tables is refused.
    /// </summary>
    internal class EntityMapping
    {
        /// <summary>
        /// Instances are built only by For.
        /// </summary>
        private EntityMapping()
        {
        }

        public string Schema { get; private set; }

        public string Table { get; private set; }

        public List<ColumnMapping> Columns { get; } = new List<ColumnMapping>();

        /// <summary>
        /// Columns that hold a fixed value for this type, such as a discriminator.
        /// </summary>
        public List<KeyValuePair<string, object>> Conditions { get; } = new List<KeyValuePair<string, object>>();

        public static EntityMapping For(DbContext context, Type clrType)
        {
            var workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
            var entityType = GetConceptualType(workspace, clrType);

            // The model must have exactly one entity container mapping; otherwise Single throws.
            var containerMapping = workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single();
            // The base chain is walked, so a derived type resolves to the entity set of its
            // hierarchy.
            var setMapping = containerMapping.EntitySetMappings.Single(m => IsOfType(entityType, m.EntitySet.ElementType));

            // This keeps the mappings for the type and for its base types, including IsTypeOf
            // mappings of a base, so inherited columns are included.
            var typeMappings = setMapping.EntityTypeMappings
                .Where(m => m.EntityTypes.Concat(m.IsOfEntityTypes).Any(t => IsOfType(entityType, t)))
                .ToList();
            // These are the mappings that name the type itself. They supply the conditions, so a
            // base type's discriminator value does not take the place of the derived type's. When
            // there are none, all applicable mappings are used.
            var ownTypeMappings = typeMappings
                .Where(m => m.EntityTypes.Concat(m.IsOfEntityTypes).Contains(entityType))
                .ToList();

            var mapping = new EntityMapping();
            foreach (var fragment in typeMappings.SelectMany(m => m.Fragments))
            {
                // When the store set gives no Table, the set's Name is used as the table.
                var table = fragment.StoreEntitySet.Table ?? fragment.StoreEntitySet.Name;
                // The first fragment fixes the table and schema. A fragment pointing at another
                // table, as in a table-per-type hierarchy, throws.
                if (mapping.Table == null)
                {
                    mapping.Table = table;
                    mapping.Schema = fragment.StoreEntitySet.Schema;
                }
                else if (mapping.Table != table)
                {
                    throw new NotSupportedException(string.Format("{0} is stored in more than one table.", clrType.Name));
                }

                mapping.AddColumns(fragment.PropertyMappings, new string[0], entityType);
            }

            foreach (var fragment in (ownTypeMappings.Any() ? ownTypeMappings : typeMappings).SelectMany(m => m.Fragments))
            {
                foreach (var condition in fragment.Conditions.OfType<ValueConditionMapping>())
                {
                    // Only the first value condition seen for a column is kept.
                    if (mapping.Conditions.All(c => c.Key != condition.Column.Name))
                        mapping.Conditions.Add(new KeyValuePair<string, object>(condition.Column.Name, condition.Value));
                }
            }

            return mapping;
        }

        /// <summary>
        /// Null when a complex property on the way is null.
        /// </summary>
        public static object GetValue(object entity, IEnumerable<string> propertyPath)
        {
            object value = entity;
            foreach (var propertyName in propertyPath)
            {
                if (value == null)
                    return null;

                // The property is looked up on the runtime type at each step, and non-public
                // instance properties are accepted.
                var property = value.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                value = property.GetValue(value, null);
            }

            // Enums are converted to their underlying integer type, so an int-backed enum with
            // value 2 becomes the int 2.
            if (value is Enum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));

            return value;
        }

        private void AddColumns(IEnumerable<PropertyMapping> propertyMappings, string[] prefix, EntityType entityType)
        {
            foreach (var propertyMapping in propertyMappings)
            {
                // The path is the prefix plus this property, for example [Credential] plus
                // Password.
                var path = prefix.Concat(new[] { propertyMapping.Property.Name }).ToArray();

                var scalarMapping = propertyMapping as ScalarPropertyMapping;
                if (scalarMapping != null)
                {
                    // A column that is already recorded is skipped, so the first mapping that
                    // reaches it wins.
                    if (Columns.Any(c => c.ColumnName == scalarMapping.Column.Name))
                        continue;

                    Columns.Add(new ColumnMapping
                    {
                        PropertyPath = path,
                        ColumnName = scalarMapping.Column.Name,
                        IsStoreGenerated = scalarMapping.Column.StoreGeneratedPattern != StoreGeneratedPattern.None,
                        IsKey = prefix.Length == 0 && entityType.KeyMembers.Any(k => k.Name == propertyMapping.Property.Name)
                    });
                    continue;
                }

                var complexMapping = propertyMapping as ComplexPropertyMapping;
                if (complexMapping != null)
                {
                    foreach (var complexTypeMapping in complexMapping.TypeMappings)
                    {
                        // Nested complex types recurse with the longer path as prefix, so every
                        // scalar column is reached.
                        AddColumns(complexTypeMapping.PropertyMappings, path, entityType);
                    }
                }
            }
        }

        private static EntityType GetConceptualType(MetadataWorkspace workspace, Type clrType)
        {
            ItemCollection itemCollection;
            // When the CLR types are loaded, the object-space type for this exact CLR type is
            // found and turned into its conceptual type.
            if (workspace.TryGetItemCollection(DataSpace.OSpace, out itemCollection))
            {
                var objectItemCollection = (ObjectItemCollection)itemCollection;
                var objectType = objectItemCollection.GetItems<EntityType>()
                    .SingleOrDefault(t => objectItemCollection.GetClrType(t) == clrType);

                if (objectType != null)
                    return (EntityType)workspace.GetEdmSpaceType(objectType);
            }

            // As a fallback the type is matched by simple name only. Single throws if no type or
            // more than one type has that name.
            return workspace.GetItems<EntityType>(DataSpace.CSpace).Single(t => t.Name == clrType.Name);
        }

        private static bool IsOfType(EntityTypeBase type, EntityTypeBase baseType)
        {
            // This checks the type itself and then each base type in turn, comparing by reference.
            for (var current = type; current != null; current = (EntityTypeBase)current.BaseType)
            {
                if (current == baseType)
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Links one store column to the property path that fills it, with its generated and key flags.
    /// </summary>
    internal class ColumnMapping
    {
        public string[] PropertyPath { get; set; }

        public string ColumnName { get; set; }

        public bool IsStoreGenerated { get; set; }

        public bool IsKey { get; set; }
    }
}
