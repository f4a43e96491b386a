/*
 * Holds one license's data: its identity, dates, licensee, product, and collections of assemblies,
 * components, features, fields and restrictions. The constructor gives every collection a new
 * empty list, so callers fill them through the collection properties. Trial and beta status are
 * not stored but read from the restrictions each time. Disposal clears the key and the stored
 * restriction type and data.
 */
namespace Torsavex.Licensing
{
	using System;
	using System.Collections.Generic;

	public sealed class StringLicense : ILicense
	{
		public bool IsTrial
		{
			get
			{
				// True when FindByType returns an entry for the trial restriction type, so the
				// flag follows the collection's current contents.
				return this.restrictions.FindByType(typeof(Torsavex.Licensing.TrialRestriction)) != null;
			}
		}

		public bool IsBeta
		{
			get
			{
				return this.restrictions.FindByType(typeof(Torsavex.Licensing.BetaRestriction)) != null;
			}
		}

		/// <summary>
		/// Shared by all instances and writable; StringLicenseBuilder reads it to size its random
		/// mask, so a change affects only builders constructed afterwards.
		/// </summary>
		public static int DefaultMaskSize = 1;

		public string LicenseKey
		{
			get
			{
				return this.licenseKeyValue;
			}
		}

		public DateTime Timestamp
		{
			get
			{
				return this.timestamp;
			}
		}

		public string Id
		{
			get;
			set;
		}

		public DateTime? IssueDate
		{
			get;
			set;
		}

		public DateTime? ExpireDate
		{
			get;
			set;
		}

		public string Type
		{
			get;
			set;
		}

		public Licensee Licensee
		{
			get;
			set;
		}

		public Product Product
		{
			get;
			set;
		}

		public ICollection<string> Assemblies
		{
			get
			{
				return this.assembliesValue;
			}
		}

		public ICollection<string> Components
		{
			get
			{
				return this.componentsValue;
			}
		}

		public ICollection<Feature> Features
		{
			get
			{
				return this.featuresValue;
			}
		}

		public ICollection<Field> Fields
		{
			get
			{
				return this.fieldsValue;
			}
		}

		public ICollection<Restriction> Restrictions
		{
			get
			{
				return this.restrictions;
			}
		}

		public StringLicense()
		    : this(string.Empty, null, null)
		{
		}

		/// <summary>
		/// Set once, in local time, when the object is created, because field initializers run
		/// before the constructor body.
		/// </summary>
		private DateTime timestamp = DateTime.Now;

		internal StringLicense(string licenseKey, Type restrictionType, object restrictionData)
		{
		    if (licenseKey == null)
			{
				throw new ArgumentNullException("licenseKey");
			}
			
		    this.licenseKeyValue = licenseKey;
			this.restrictionType = restrictionType;
			this.restrictionData = restrictionData;

			this.featuresValue = new List<Feature>();
			this.fieldsValue = new List<Field>();
			this.assembliesValue = new List<string>();
			this.componentsValue = new List<string>();
			this.restrictions = new RestrictionCollection();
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
		    // Dispose and the finalizer clear the same fields, so LicenseKey returns null
		    // afterwards while the collections are kept.
		    this.licenseKeyValue = null;
			this.restrictionType = null;
			this.restrictionData = null;
		}

		private string licenseKeyValue;

		private System.Type restrictionType;

		private object restrictionData;

		private List<string> componentsValue;

		private List<string> assembliesValue;

		private ICollection<Feature> featuresValue;

		private ICollection<Field> fieldsValue;

		private RestrictionCollection restrictions;
	}
}
