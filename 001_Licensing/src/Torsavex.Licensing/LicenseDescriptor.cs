using System;
using System.Text;

internal sealed class LicenseDescriptor
{
    public string Serialized
    {
        get
        {
            bool flag = serialized == null;
            if (flag)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(restriction);
                bool flag2 = payload != null;
                if (flag2)
                {
                    stringBuilder.Append(", ");
                    stringBuilder.Append("Version=");
                    stringBuilder.Append(payload);
                }
                stringBuilder.Append(", ");
                stringBuilder.Append("Culture=");
                bool flag3 = string.IsNullOrEmpty(alias);
                if (flag3)
                {
                    stringBuilder.Append("neutral");
                }
                else
                {
                    stringBuilder.Append(alias);
                }
                stringBuilder.Append(", ");
                stringBuilder.Append("PublicKeyToken=");
                bool flag4 = string.IsNullOrEmpty(contact);
                if (flag4)
                {
                    stringBuilder.Append("null");
                }
                else
                {
                    stringBuilder.Append(contact);
                }
                serialized = stringBuilder.ToString();
            }
            return serialized;
        }
    }

    public string Restriction
    {
        get
        {
            return restriction;
        }
        set
        {
            restriction = value;
            serialized = null;
        }
    }

    public string Alias
    {
        get
        {
            return alias;
        }
        set
        {
            alias = value;
            serialized = null;
        }
    }

    public string Payload
    {
        get
        {
            return payload;
        }
        set
        {
            payload = value;
            serialized = null;
        }
    }

    public string Contact
    {
        get
        {
            return contact;
        }
        set
        {
            contact = value;
            serialized = null;
        }
    }

    public static LicenseDescriptor ParseDescriptor(string token)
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
        LicenseDescriptor descriptor = new LicenseDescriptor();
        string[] array = token.Split(new char[]
        {
            ','
        });
        int i = 0;
        while (i < array.Length)
        {
            string text = array[i].Trim();
            bool flag4 = i == 0;
            if (flag4)
            {
                descriptor.Restriction = text;
            }
            else
            {
                string[] array2 = text.Split(new char[]
                {
                    '='
                });
                bool flag5 = array2.Length != 2;
                if (flag5)
                {
                    throw new ArgumentException("Invalid token restriction information");
                }
                string text2 = array2[0].ToLowerInvariant();
                string text3 = text2;
                bool flag6 = text3 == "version";
                if (flag6)
                {
                    descriptor.Payload = array2[1];
                }
                else
                {
                    bool flag7 = text3 == "culture";
                    if (flag7)
                    {
                        descriptor.Alias = array2[1];
                    }
                    else
                    {
                        bool flag8 = text3 == "publickeytoken";
                        if (flag8)
                        {
                            descriptor.Contact = array2[1];
                        }
                    }
                }
            }
            i++;
        }
        return descriptor;
    }

    public LicenseDescriptor(string restriction, string payload)
    {
        bool flag = restriction == null;
        if (flag)
        {
            throw new ArgumentNullException("publicModulus");
        }
        this.restriction = restriction;
        this.payload = payload;
    }

    internal LicenseDescriptor()
    {
    }

    public override string ToString()
    {
        return this.Serialized;
    }

    private string restriction;

    private string alias;

    private string payload;

    private string contact;

    private string serialized;
}
