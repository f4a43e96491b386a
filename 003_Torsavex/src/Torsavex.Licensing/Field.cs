/*
 * Holds one named license field whose value is raw bytes, with an optional identifier. Instances
 * are mutable and the setters accept null.
 */
using System;

namespace Torsavex.Licensing
{
    public sealed class Field
    {
        private string id;
        private string name;
        /// <summary>
        /// The two-argument constructor stores the caller's array itself, so later changes to that
        /// array show up here.
        /// </summary>
        private byte[] value;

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

        public byte[] Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Both arguments must be non-null; Id stays null, unlike Feature, where it starts empty.
        /// </summary>
        public Field(string name, byte[] value)
        {
            if (name == null)
            {
                throw new ArgumentNullException(StringResources.LookupString(13311));
            }
            if (value == null)
            {
                throw new ArgumentNullException(StringResources.LookupString(15502));
            }
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Starts with a zero-length value rather than null.
        /// </summary>
        public Field(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(StringResources.LookupString(13311));
            }
            this.name = name;
            this.value = new byte[0];
        }

        /// <summary>
        /// Clones the value array so the copy is independent of the source. A null value in the
        /// source stays null in the copy.
        /// </summary>
        public Field(Field other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(StringResources.LookupString(11199));
            }
            this.id = other.Id;
            this.name = other.Name;
            if (other.Value != null)
            {
                this.value = (byte[])other.Value.Clone();
            }
        }
    }
}
