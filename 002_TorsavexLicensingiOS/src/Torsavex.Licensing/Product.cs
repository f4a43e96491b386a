using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Product description.
	/// </summary>
	public sealed class Product
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		public string Id
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>The version.</value>
		public string Version
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the copyright.
		/// </summary>
		/// <value>The copyright.</value>
		public string Copyright
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the URL.
		/// </summary>
		/// <value>The URL.</value>
		public string Url
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Product"/> class.
		/// </summary>
		public Product()
		{
			Id = string.Empty;
			Name = string.Empty;
			Version = string.Empty;
			Copyright = string.Empty;
			Description = string.Empty;
			Url = string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Product"/> class.
		/// </summary>
		/// <param name="other">Other.</param>
		public Product(Product other)
		{
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			Id = other.Id;
			Name = other.Name;
			Version = other.Version;
			Copyright = other.Copyright;
			Description = other.Description;
			Url = other.Url;
		}
	}
}
