/*
 * Holds the parts of a .NET-style assembly display name (name, version, culture, public key token)
 * and builds the comma-separated string from them on demand. The Serialized getter caches what it
 * builds in a field, and every property setter clears that cache so the next read rebuilds it.
 * ParseDescriptor goes the other way: it splits a token into parts and stores each one through
 * those same setters. ToString simply returns Serialized.
 */
using System;
using System.Text;

internal sealed class AssemblyDescriptor
{
    public string Serialized
    {
        get
        {
            // A null cache means the string was never built or a setter has cleared it since.
            bool flag = serialized == null;
            if (flag)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(name);
                // Only the version part is left out when unset; culture and token are always
                // written. For example, name "Foo" with nothing else set gives "Foo,
                // Culture=neutral, PublicKeyToken=null".
                bool flag2 = version != null;
                if (flag2)
                {
                    stringBuilder.Append(", ");
                    stringBuilder.Append("Version=");
                    stringBuilder.Append(version);
                }
                stringBuilder.Append(", ");
                stringBuilder.Append("Culture=");
                // A null or empty culture is written as "neutral".
                bool flag3 = string.IsNullOrEmpty(culture);
                if (flag3)
                {
                    stringBuilder.Append("neutral");
                }
                else
                {
                    stringBuilder.Append(culture);
                }
                stringBuilder.Append(", ");
                stringBuilder.Append("PublicKeyToken=");
                // A null or empty token is written as the literal "null".
                bool flag4 = string.IsNullOrEmpty(publicKeyToken);
                if (flag4)
                {
                    stringBuilder.Append("null");
                }
                else
                {
                    stringBuilder.Append(publicKeyToken);
                }
                serialized = stringBuilder.ToString();
            }
            return serialized;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
            // Clearing the cache keeps Serialized from returning a string built from the old
            // value.
            serialized = null;
        }
    }

    public string Culture
    {
        get
        {
            return culture;
        }
        set
        {
            culture = value;
            serialized = null;
        }
    }

    public string Version
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
            serialized = null;
        }
    }

    public string PublicKeyToken
    {
        get
        {
            return publicKeyToken;
        }
        set
        {
            publicKeyToken = value;
            serialized = null;
        }
    }

    public static AssemblyDescriptor ParseDescriptor(string token)
    {
        bool flag = token == null;
        if (flag)
        {
            throw new ArgumentNullException("token");
        }
        bool flag2 = token.Length == 0;
        if (flag2)
        {
            throw new ArgumentException("token must not be empty");
        }
        AssemblyDescriptor descriptor = new AssemblyDescriptor();
        string[] array = token.Split(new char[]
        {
            ','
        });
        int i = 0;
        while (i < array.Length)
        {
            // Trimming happens only around the whole segment, so "Version = 1" keeps the spaces
            // and its key "version " matches nothing.
            string text = array[i].Trim();
            bool flag4 = i == 0;
            if (flag4)
            {
                descriptor.Name = text;
            }
            else
            {
                string[] array2 = text.Split(new char[]
                {
                    '='
                });
                // Any segment without exactly one '=' throws, such as "Version=1=2" or the empty
                // segment left by a trailing comma.
                bool flag5 = array2.Length != 2;
                if (flag5)
                {
                    throw new ArgumentException("Invalid token restriction information");
                }
                // The value keeps its case; only the key is lowercased for matching.
                string text2 = array2[0].ToLowerInvariant();
                string text3 = text2;
                bool flag6 = text3 == "version";
                if (flag6)
                {
                    descriptor.Version = array2[1];
                }
                else
                {
                    bool flag7 = text3 == "culture";
                    if (flag7)
                    {
                        descriptor.Culture = array2[1];
                    }
                    else
                    {
                        bool flag8 = text3 == "publickeytoken";
                        if (flag8)
                        {
                            descriptor.PublicKeyToken = array2[1];
                        }
                    }
                }
            }
            i++;
        }
        return descriptor;
    }

    /// <summary>
    /// The name is required and the version may be null; culture and token stay null, so Serialized
    /// writes "neutral" and "null" for them.
    /// </summary>
    public AssemblyDescriptor(string name, string version)
    {
        bool flag = name == null;
        if (flag)
        {
            throw new ArgumentNullException("publicModulus");
        }
        this.name = name;
        this.version = version;
    }

    /// <summary>
    /// Used by ParseDescriptor, which fills the fields through the setters.
    /// </summary>
    internal AssemblyDescriptor()
    {
    }

    public override string ToString()
    {
        return this.Serialized;
    }

    private string name;

    private string culture;

    private string version;

    private string publicKeyToken;

    private string serialized;
}
