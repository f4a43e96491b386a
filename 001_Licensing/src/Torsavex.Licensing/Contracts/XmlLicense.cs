using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Torsavex.Licensing
{
	/// <summary>
	/// A license read from an XML license document.
	/// </summary>
	public class XmlLicense : ILicense
	{
		private readonly List<string> assemblies = new List<string>();
		private readonly List<string> components = new List<string>();
		private readonly List<Feature> features = new List<Feature>();
		private readonly List<Field> fields = new List<Field>();
		private readonly List<Restriction> restrictions = new List<Restriction>();

		/// <summary>
		/// Creates the license of a License element; the reader fills in its data.
		/// </summary>
		public XmlLicense(XElement element)
		{
			Element = element;
		}

		/// <summary>
		/// The License element this license was read from.
		/// </summary>
		public XElement Element { get; private set; }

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
