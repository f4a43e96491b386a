using System;
using System.Collections.Generic;

namespace Torsavex.Licensing
{
	/// <summary>
	/// A license carried in a license string (see <see cref="StringLicenseBuilder"/>).
	/// </summary>
	public sealed class StringLicense : ILicense
	{
		/// <summary>
		/// The number of random bytes that mask a new license string.
		/// </summary>
		public static int DefaultMaskSize = 1;

		private readonly List<string> assemblies = new List<string>();
		private readonly List<string> components = new List<string>();
		private readonly List<Feature> features = new List<Feature>();
		private readonly List<Field> fields = new List<Field>();
		private readonly RestrictionCollection restrictions = new RestrictionCollection();

		/// <summary>
		/// The license string this license was read from.
		/// </summary>
		public string LicenseKey { get; internal set; }

		public string Id { get; set; }

		public string Type { get; set; }

		public DateTime? IssueDate { get; set; }

		public DateTime? ExpireDate { get; set; }

		public Licensee Licensee { get; set; }

		public Product Product { get; set; }

		public ICollection<string> Assemblies { get { return assemblies; } }

		public ICollection<string> Components { get { return components; } }

		public ICollection<Feature> Features { get { return features; } }

		public ICollection<Field> Fields { get { return fields; } }

		public ICollection<Restriction> Restrictions { get { return restrictions; } }
	}
}
