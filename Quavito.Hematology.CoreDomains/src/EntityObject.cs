using System;

namespace Quavito.Hematology.CoreDomains
{
	/// <summary>
	/// A base class for entities.  Provides the ability to create an object
	/// with an identifier.
	/// </summary>
	/// <typeparam name="T">the identifier type</typeparam>
	internal class EntityObject<T> : IEntityObject<T>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EntityObject"/> class
		/// with a given <paramref name="srcIdentifier">identifier</paramref>.
		/// </summary>
		/// <param name="srcIdentifier">The identifier</param>
		public EntityObject(T srcIdentifier)
		{
			// Only a null reference or an empty nullable is rejected; for a non-nullable value
			// type this test is always false.
			if (srcIdentifier == null)
			{
				throw new ArgumentNullException("srcIdentifier");
			}

			this.identifier = srcIdentifier;
		}

		/// <summary>
		/// Gets the the identifier.
		/// </summary>
		public T Identifier
		{
			get { return identifier; }
		}

		/// <summary>
		/// Set once in the constructor and never changed.
		/// </summary>
		private T identifier;
	}
}
