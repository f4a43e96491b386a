using System;
using System.Xml.Linq;

namespace Torsavex.Licensing
{
    public sealed class Product
    {
        private string _Id;
        private string _Name;
        private string _Version;
        private string _Copyright;
        private string _Url;
        private string _Description;

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public string Copyright
        {
            get { return _Copyright; }
            set { _Copyright = value; }
        }

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Starts every field as an empty string, so readers need no null checks until a setter
        /// assigns null.
        /// </summary>
        public Product()
        {
            _Id = string.Empty;
            _Name = string.Empty;
            _Version = string.Empty;
            _Copyright = string.Empty;
            _Url = string.Empty;
            _Description = string.Empty;
        }

        /// <summary>
        /// Copies each property value from other, which must not be null. Strings are immutable, so
        /// the copy shares no mutable state with its source.
        /// </summary>
        public Product(Product other)
        {
            _Id = other.Id;
            _Name = other.Name;
            _Version = other.Version;
            _Copyright = other.Copyright;
            _Url = other.Url;
            _Description = other.Description;
        }
        
        internal Product(XElement element)
        {
            InitializeFromXml(element);
        }

        /// <summary>
        /// A missing attribute becomes an empty string rather than an error, so an element with no
        /// attributes yields an all-empty Product. Attribute names must match exactly, including
        /// case.
        /// </summary>
        private void InitializeFromXml(XElement element)
        {
            var idAtt = element.Attribute("id");
            _Id = idAtt != null ? idAtt.Value : string.Empty;

            var nameAtt = element.Attribute("name");
            _Name = nameAtt != null ? nameAtt.Value : string.Empty;

            var versionAtt = element.Attribute("version");
            _Version = versionAtt != null ? versionAtt.Value : string.Empty;

            var urlAtt = element.Attribute("url");
            _Url = urlAtt != null ? urlAtt.Value : string.Empty;

            var copyrightAtt = element.Attribute("copyright");
            _Copyright = copyrightAtt != null ? copyrightAtt.Value : string.Empty;
 
            // The description is read from a child element, not from an attribute. XElement.Value
            // joins the text of all its descendants, so any nested markup is flattened to plain
            // text.
            var descEle = element.Element("description");
            _Description = descEle != null ? descEle.Value : string.Empty;
        }
    }
}
