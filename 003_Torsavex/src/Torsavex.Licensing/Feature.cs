/*
 * Holds one named license feature: an identifier, a description, an optional expiry and two byte
 * arrays. It is plain mutable data with no validation in its setters.
 */
using System;

namespace Torsavex.Licensing
{
    public sealed class Feature
    {
        private string id;
        private string name;
        private string description;
        /// <summary>
        /// Null means no expiry date; the name constructor leaves it null.
        /// </summary>
        private DateTime? expireDate;
        private byte[] data;
        private byte[] key;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public DateTime? ExpireDate
        {
            get { return expireDate; }
            set { expireDate = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        public byte[] Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Only the name is required. The other strings start empty rather than null, and the
        /// arrays start as zero-length arrays, so a new feature never holds null data or a null
        /// key.
        /// </summary>
        public Feature(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(StringResources.LookupString(13311));
            }
            this.id = string.Empty;
            this.name = name;
            this.description = string.Empty;
            this.data = new byte[0];
            this.key = new byte[0];
        }

        /// <summary>
        /// Gives a deep copy: the byte arrays are cloned, so changing the copy's bytes leaves the
        /// source unchanged. Strings and the nullable date are immutable values, so assigning them
        /// is enough. A null array in the source stays null in the copy rather than becoming empty.
        /// </summary>
        public Feature(Feature other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(StringResources.LookupString(11199));
            }
            this.id = other.Id;
            this.name = other.Name;
            this.description = other.Description;
            this.expireDate = other.ExpireDate;
            if (other.Data != null)
            {
                this.data = (byte[])other.Data.Clone();
            }
            if (other.Key != null)
            {
                this.key = (byte[])other.Key.Clone();
            }
        }
    }
}
