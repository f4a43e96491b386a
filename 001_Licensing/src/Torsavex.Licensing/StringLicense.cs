using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// Serial code information
	/// </summary>
	public sealed class StringLicense : ILicense
	{
		/// <summary>
		/// License Key
		/// </summary>
		public string LicenseKey
		{
			get { return this.key; }
		}

		/// <summary>
		/// The timestamp for generating the serial number. The default vaule is DateTime.Now
		/// </summary>
		public DateTime Timestamp
		{
			get { return this.timestamp; }
		}

		/// <summary>
		/// Is trial software or not
		/// </summary>
		public bool IsTrial
		{
			get { return this.restrictions.Find(typeof(TrialRestriction)) != null; }
		}

		/// <summary>
		/// Is beta software
		/// </summary>
		public bool IsBeta
		{
			get { return this.restrictions.Find(typeof(BetaRestriction)) != null; }
		}

		/// <summary>
		/// User ID
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Serial issue date
		/// </summary>
		public DateTime? IssueDate { get; set; }

		/// <summary>
		/// License expire date
		/// </summary>
		public DateTime? ExpireDate { get; set; }

		/// <summary>
		/// License Type
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Licensee
		/// </summary>
		public Licensee Licensee { get; set; }

		/// <summary>
		/// Product
		/// </summary>
		public Product Product { get; set; }

		/// <summary>
		/// Assemblies to be verified
		/// </summary>
		public ICollection<string> Assemblies { get { return this.assemblies; } }

		/// <summary>
		/// Components to be verified
		/// </summary>
		public ICollection<string> Components { get { return this.components; } }

		/// <summary>
		/// Features
		/// </summary>
		public ICollection<Feature> Features { get { return this.features; } }

		/// <summary>
		/// Fields
		/// </summary>
		public ICollection<Field> Fields { get { return this.fields; } }

		/// <summary>
		/// Instance restrictions
		/// </summary>
		public ICollection<Restriction> Restrictions
		{
			get { return this.restrictions; }
		}

		public StringLicense()
			: this(string.Empty, null, null)
		{
		}


		private readonly DateTime timestamp = DateTime.Now;
		private string key;
		private Type type;
		private object instance;
		private List<string> components;
		private List<string> assemblies;
		private ICollection<Feature> features;
		private ICollection<Field> fields;
		private RestrictionSet restrictions;

		internal StringLicense(string key, Type type, object instance)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			this.InitLicense(key, type, instance);
		}

		~StringLicense()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			this.key = null;
			this.type = null;
			this.instance = null;
		}

		private void InitLicense(string key, Type type, object instance)
		{
			this.key = key;
			this.type = type;
			this.components = new List<string>();
			this.fields = new List<Field>();
			this.features = new List<Feature>();
			this.assemblies = new List<string>();
			this.restrictions = new RestrictionSet();
			this.instance = instance;
		}

		public static int DefaultMaskSize = 1;
	}
}
