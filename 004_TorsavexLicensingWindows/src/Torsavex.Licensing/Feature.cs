/*
 * Holds one licensed feature's data: an identifier, a name, a description, an optional expiry and
 * two byte arrays. The name constructor builds a fresh instance with empty strings and empty
 * arrays. The copy constructor makes an independent duplicate whose arrays are cloned, so changing
 * one instance's bytes leaves the other unchanged.
 */
namespace Torsavex.Licensing
{
    using System;

    public sealed class Feature
    {
        private String id;
        private String name;
        private String description;
        /// <summary>
        /// Null means no expiry is set; the name constructor leaves it null.
        /// </summary>
        private DateTime? expireDate;
        private Byte[] data;
        private Byte[] key;

        public String Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public String Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public String Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public DateTime? ExpireDate
        {
            get
            {
                return this.expireDate;
            }
            set
            {
                this.expireDate = value;
            }
        }

        /// <summary>
        /// The setter stores whatever reference it is given, including null, so readers cannot
        /// assume the array is non-null or non-empty.
        /// </summary>
        public Byte[] Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        public Byte[] Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        /// <summary>
        /// Only the name is required; Id and Description start as empty strings rather than null.
        /// </summary>
        public Feature(String name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            this.id = String.Empty;
            this.name = name;
            this.description = String.Empty;
            this.data = new Byte[0];
            this.key = new Byte[0];
        }

        public Feature(Feature other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(paramName: nameof(other));
            }

            this.id = other.Id;
            this.name = other.Name;
            this.description = other.Description;
            this.expireDate = other.ExpireDate;
            // A null source array stays null in the copy, so a Feature whose Data or Key was set
            // to null keeps that null.
            if (other.Data != null)
            {
                this.data = (Byte[])other.Data.Clone();
            }

            if (other.Key != null)
            {
                this.key = (Byte[])other.Key.Clone();
            }
        }
    }
}
