using System;

namespace Torsavex.Licensing
{
	/// <summary>
	/// This class contains the unique product identifier as well
	/// as general descriptive information.
	/// </summary>
	public sealed class Product
	{
		string id, name, version, copyright, url, description;

		/// <summary>
		/// Gets or sets the license product unique identifier.
		/// </summary>
		public string Id{
			get{
				return id;
			}
			set{
				id = value;
			}
		}

		/// <summary>
		/// Gets or sets the license product name.
		/// </summary>
		public string Name{
			get{
				return name;
			}
			set{
				name = value;
			}
		}

		/// <summary>
		/// Gets or sets the product version.
		/// </summary>
		public string Version{
			get{
				return version;
			}
			set{
				version = value;
			}
		}

		/// <summary>
		/// Gets or sets the product copyright notice such as "Copyright 2010 Acme Corp."
		/// </summary>
		public string Copyright {
			get{
				return copyright;
			}
			set{
				copyright = value;
			}
		}

		/// <summary>
		/// Gets or sets the product url.
		/// </summary>
		public string Url {
			get{
				return url;
			}
			set{
				url = value;
			}
		}

		/// <summary>
		/// Gets or sets a general text description of the product.
		/// </summary>
		public string Description {
			get{
				return description;
			}
			set{
				description = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Product"/> class.
		/// </summary>
		public Product ()
		{
			id = string.Empty;
			name = string.Empty;
			version = string.Empty;
			copyright = string.Empty;
			url = string.Empty;
			description = string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Product"/> class.
		/// </summary>
		/// <param name="other">Another product instance to copy values from.</param>
		public Product (Product other)
		{
			if (other == null) {
				throw new ArgumentNullException (StringDecoder.Decode ("", 57554));
			}

			id = other.Id;
			name = other.Name;
			version = other.Version;
			copyright = other.Copyright;
			url = other.Url;
			description = other.Description;
		}
	}
}
