/*
 * Holds the data of one license: id, issue and expiry dates, type, licensee, product, and lists of
 * assemblies, components, features, custom fields and restrictions. Every constructor runs
 * Initialize, which creates all the collections empty. The collection properties therefore return
 * live lists that callers fill, and have no setters. IsTrial and IsBeta are not stored but derived
 * from the restriction types present. Dispose and the finalizer clear only the key, type and
 * instance references.
 */
using System;
using System.Collections.Generic;
using Torsavex.Licensing;

namespace Torsavex.Licensing
{
    /// <summary>
    /// A license object model that provides license information including expiration date,
    /// licensee, product, list of features and custom fields.
    /// The instance of this class is returned by calling Validate method in SerialManager class, if 
    /// license key is valid.
    /// </summary>
    public sealed class StringLicense : ILicense
    {
        #region Fields and properties
        /// <summary>
        /// Uses an empty key and no type or instance. For example, SerialBuilder's new
        /// StringLicense { ... } ends up with LicenseKey "" and empty collections.
        /// </summary>
        public StringLicense()
            : this(string.Empty, null, null)
        {
        }

        /// <summary>
        /// A null key throws, but an empty key is accepted.
        /// </summary>
        internal StringLicense(string licenseKey, Type type, object instance)
        {
            if (licenseKey == null)
                throw new ArgumentNullException("licenseKey");

            Initialize(licenseKey, type, instance);
        }

        private string _licenseKey;

        /// <summary>
        /// Static and publicly writable, so a change to it applies to the whole process rather than
        /// to one license.
        /// </summary>
        static public int DefaultMaskSize = 1;

        #region Properties

        /// <summary>
        /// Set when the instance is created, and it has no setter.
        /// </summary>
        private DateTime _timestamp = DateTime.Now;
        private string _id;
        private DateTime? _issueDate;
        private DateTime? _expireDate;
        private string _licenseType;
        private Licensee _licensee;
        private Product _product;
        private List<string> _assemblies;
        private List<string> _components;
        private List<Feature> _features;
        private List<Field> _fields;
        private Type _staticRestrictionType;
        private object _runtimeRestrictionInstance;
        private RestrictionCollection _restrictions;

        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
        }

        public DateTime Timestamp
        {
            get
            {
                return _timestamp;
            }
        }

        /// <summary>
        /// True when the restrictions contain a TrialRestriction. SerialBuilder adds one only when
        /// a day limit or a run limit was given.
        /// </summary>
        public bool IsTrial
        {
            get
            {
                return _restrictions.FindByType(typeof(TrialRestriction)) != null;
            }
        }

        /// <summary>
        /// True when the restrictions contain a BetaRestriction.
        /// </summary>
        public bool IsBeta
        {
            get
            {
                return _restrictions.FindByType(typeof(BetaRestriction)) != null;
            }
        }

        /// <summary>
        /// License identifier.
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public DateTime? IssueDate
        {
            get
            {
                return _issueDate;
            }
            set
            {
                _issueDate = value;
            }
        }

        /// <summary>
        /// Date and time that license expires.
        /// </summary>
        public DateTime? ExpireDate
        {
            get
            {
                return _expireDate;
            }
            // Stored exactly as given, time of day included. SerialManager compares only its Date
            // part.
            set
            {
                _expireDate = value;

            }
        }

        /// <summary>
        /// License type.
        /// </summary>
        public string Type
        {
            get
            {
                return _licenseType;
            }
            set
            {
                _licenseType = value;
            }
        }

        /// <summary>
        /// stores licensee contact info.
        /// </summary>
        public Licensee Licensee
        {
            get
            {
                return _licensee;
            }
            set
            {
                _licensee = value;
            }
        }

        /// <summary>
        /// stores product information.
        /// </summary>
        public Product Product
        {
            get
            {
                return _product;
            }
            set
            {
                _product = value;
            }
        }

        /// <summary>
        /// List of trusted assemblies that are allowed to access to a restricted assembly. 
        /// </summary>
        public ICollection<string> Assemblies
        {
            get
            {
                return _assemblies;
            }
        }

        /// <summary>
        /// List of components whose types are restricted.
        /// </summary>
        public ICollection<string> Components
        {
            get
            {
                return _components;
            }
        }

        /// <summary>
        /// List of features 
        /// </summary>
        public ICollection<Feature> Features
        {
            get
            {
                return _features;
            }
        }

        /// <summary>
        /// List of custom fields
        /// </summary>
        public ICollection<Field> Fields
        {
            get
            {
                return _fields;
            }
        }

        /// <summary>
        /// Returns the live collection. SerialManager may write this license's Id into any
        /// restriction whose own Id is empty.
        /// </summary>
        public ICollection<Restriction> Restrictions
        {
            get
            {
                return _restrictions;
            }
        }

        #endregion

        /// <summary>
        /// Sets the key, every collection and the two restriction references. Id, the dates, Type,
        /// Licensee and Product stay null until assigned.
        /// </summary>
        private void Initialize(string licenseKey, Type type, object instance)
        {
            _licenseKey = licenseKey;
            _restrictions = new RestrictionCollection();
            _components = new List<string>();
            _fields = new List<Field>();
            _assemblies = new List<string>();
            _features = new List<Feature>();
            _staticRestrictionType = type;
            _runtimeRestrictionInstance = instance;
        }

        /// <summary>
        /// The finalizer takes the same path as Dispose, with disposing set to false.
        /// </summary>
        ~StringLicense()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // Clears the references first, then suppresses finalization, so the cleanup does not
            // run again on the finalizer thread.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not read, so both paths clear the same three references. After
        /// this, LicenseKey returns null, while the collections and the other fields are left
        /// unchanged.
        /// </summary>
        private void Dispose(bool disposing)
        {
            _licenseKey = null;
            _staticRestrictionType = null;
            _runtimeRestrictionInstance = null;
        }

        #endregion

    }



}
