namespace Torsavex.Licensing
{
	/// <summary>
	/// This class contains information about the owner of a license.
	/// </summary>
	public sealed class Licensee
	{
		#region Properties

		private string id;
		private string company;
		private string url;
		private string name;
		private string contactInfo;
		private byte[] data;

		/// <summary>
		/// Gets or sets the key for which the license has been issued.
		/// </summary>
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		/// <summary>
		/// Gets or sets the company name of the license owner.
		/// </summary>
		public string Company
		{
			get
			{
				return company;
			}
			set
			{
				company = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL that matches the license owner.
		/// </summary>
		public string Url
		{
			get
			{
				return url;
			}
			set
			{
				url = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the license owner.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Gets or sets the contact info of the license owner.
		/// </summary>
		public string ContactInfo
		{
			get
			{
				return contactInfo;
			}
			set
			{
				contactInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets the license owner's custom data.
		/// </summary>
		public byte[] Data
		{
			get
			{
				return data;
			}
			// Setters store the value as given, including null.
			set
			{
				data = value;
			}
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the Licensee class.
		/// </summary>
		public Licensee()
		{
			// Every field starts empty rather than null, so a new licensee reads as empty text and
			// zero-length data.
			this.id = string.Empty;
			this.company = string.Empty;
			this.url = string.Empty;
			this.name = string.Empty;
			this.contactInfo = string.Empty;
			this.data = new byte[0];
		}

		/// <summary>
		/// Initializes a new instance of the Licensee class using another Licensee instance.
		/// </summary>
		public Licensee(Licensee other)
		{
			// A null other throws NullReferenceException here, before any field is set.
			this.id = other.Id;
			this.company = other.Company;
			this.url = other.Url;
			this.name = other.Name;
			this.contactInfo = other.ContactInfo;
			// Data is assigned by reference, so this instance and the other share one byte array,
			// and changes to its contents show through both.
			this.data = other.Data;
		}
	}
}
