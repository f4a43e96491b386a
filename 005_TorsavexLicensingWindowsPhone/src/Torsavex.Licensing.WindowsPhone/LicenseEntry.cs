using System;
using System.Text;

internal sealed class LicenseEntry
{
    private string _Header;
    private string _Edition;
    private string _Licensee;
    private string _Signature;
    private string _text;

    public string Header
    {
        get { return _Header; }
        set
        {
            _Header = value;
            _text = null;
        }
    }

    public string Edition
    {
        get { return _Edition; }
        set
        {
            _Edition = value;
            _text = null;
        }
    }

    public string Licensee
    {
        get { return _Licensee; }
        set
        {
            _Licensee = value;
            _text = null;
        }
    }

    public string Signature
    {
        get { return _Signature; }
        set
        {
            _Signature = value;
            _text = null;
        }
    }

    public string Text
    {
        get
        {
            if (_text != null)
                return _text;

            var builder = new StringBuilder();
            builder.Append(_Header);

            if (_Licensee != null)
            {
                builder.Append(StringTable.GetString("", 62239));
                builder.Append(StringTable.GetString("", 60847));
                builder.Append(_Licensee);
            }

            builder.Append(StringTable.GetString("", 62239));
            builder.Append(StringTable.GetString("", 61981));
            builder.Append(string.IsNullOrEmpty(_Edition) ? StringTable.GetString("", 58468) : _Edition);
            builder.Append(StringTable.GetString("", 62239));
            builder.Append(StringTable.GetString("", 58167));
            builder.Append(string.IsNullOrEmpty(_Signature) ? StringTable.GetString("", 58406) : _Signature);

            _text = builder.ToString();
            return _text;
        }
    }

    public static LicenseEntry Parse(string value)
    {
        if (value == null)
            throw new ArgumentNullException(StringTable.GetString("", 62143));

        if (value.Length == 0)
            throw new ArgumentException(StringTable.GetString("", 63044));

        var entry = new LicenseEntry();
        var parts = value.Split(',');

        for (int i = 0; i < parts.Length; i++)
        {
            var part = parts[i].Trim();
            if (i == 0)
            {
                entry.Header = part;
                continue;
            }

            var pair = part.Split('=');
            if (pair.Length != 2)
                throw new ArgumentException(StringTable.GetString("", 63053));

            var key = pair[0].ToLowerInvariant();
            if (key == StringTable.GetString("", 62172))
                entry.Licensee = pair[1];
            else if (key == StringTable.GetString("", 61731))
                entry.Edition = pair[1];
            else if (key == StringTable.GetString("", 62107))
                entry.Signature = pair[1];
        }
        return entry;
    }

    internal LicenseEntry() { }

    public LicenseEntry(string header, string licensee)
    {
        if (header == null)
            throw new ArgumentNullException(StringTable.GetString("", 58910));

        _Header = header;
        _Licensee = licensee;
    }

    public override string ToString()
    {
        return Text;
    }
}
