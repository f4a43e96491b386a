using System;
using System.Collections.ObjectModel;

namespace Torsavex.Licensing
{
    /// <summary>
    /// Represents the collection of the restrictions of 
    /// same type.
    /// </summary>
    internal sealed class RestrictionCollection : KeyedCollection<Type, Restriction>
    {
        /// <summary>
        /// Gets a restriction of the specified type.
        /// </summary>
        /// <returns>
        /// <see cref="Restriction"/> if exist, null otherwise.
        /// </returns>
        public Restriction GetByType(Type type)
        {
            if (Dictionary != null)
            {
                Restriction restriction;

                if (Dictionary.TryGetValue(type, out restriction))
                    return restriction;
            }

            return null;
        }

        /// <inheritdoc />
        protected override Type GetKeyForItem(Restriction item)
        {
            return item.GetType();
        }
    }
}
