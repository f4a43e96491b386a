/*
 * Holds a named byte value with an optional identifier. Every constructor needs a name, and the
 * copy constructor clones the byte array so the copy owns its own bytes.
 */
namespace Torsavex.Licensing
{
    using System;

    public sealed class Field
    {
        private String id;
        private String name;
        private Byte[] value;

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

        public Byte[] Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// The caller's array is kept by reference, not copied, so later writes to it show up in
        /// Value. Id stays null here and in the name-only constructor.
        /// </summary>
        public Field(String name, Byte[] value)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            this.name = name;
            this.value = value;
        }

        public Field(String name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            this.name = name;
            this.value = new Byte[0];
        }

        /// <summary>
        /// Strings are shared because they are immutable; a null Value in the source stays null
        /// here.
        /// </summary>
        public Field(Field other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            this.id = other.Id;
            this.name = other.Name;
            if (other.Value != null)
            {
                this.value = (Byte[])other.Value.Clone();
            }
        }
    }
}
