/*
 * Holds a comma-separated license entry: a name followed by key=value pairs mapped onto Version,
 * Culture and PublicKeyToken. Parse splits the input and fills the properties through their
 * setters. Text builds the string on first read and caches it, and every setter clears that cache
 * so the next read rebuilds it.
 */
using System;
using System.Text;

internal sealed class LicenseEntry
{
    private string _Name;
    private string _Culture;
    private string _Version;
    private string _PublicKeyToken;
    /// <summary>
    /// Cached result of Text; null means it must be rebuilt.
    /// </summary>
    private string _text;

    public string Name
    {
        get { return _Name; }
        set
        {
            _Name = value;
            _text = null;
        }
    }

    public string Culture
    {
        get { return _Culture; }
        set
        {
            _Culture = value;
            _text = null;
        }
    }

    public string Version
    {
        get { return _Version; }
        set
        {
            _Version = value;
            _text = null;
        }
    }

    public string PublicKeyToken
    {
        get { return _PublicKeyToken; }
        set
        {
            _PublicKeyToken = value;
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
            builder.Append(_Name);

            // A null version drops the whole version segment, but the culture and token segments
            // always appear, with StringTable fallbacks when the values are null or empty.
            if (_Version != null)
            {
                builder.Append(StringTable.GetString("", 62239));
                builder.Append(StringTable.GetString("", 60847));
                builder.Append(_Version);
            }

            builder.Append(StringTable.GetString("", 62239));
            builder.Append(StringTable.GetString("", 61981));
            builder.Append(string.IsNullOrEmpty(_Culture) ? StringTable.GetString("", 58468) : _Culture);
            builder.Append(StringTable.GetString("", 62239));
            builder.Append(StringTable.GetString("", 58167));
            builder.Append(string.IsNullOrEmpty(_PublicKeyToken) ? StringTable.GetString("", 58406) : _PublicKeyToken);

            _text = builder.ToString();
            return _text;
        }
    }

    public static LicenseEntry Parse(string value)
    {
        // Null and empty input throw different exceptions, while a string of only spaces passes
        // and yields an entry with an empty Name.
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
                entry.Name = part;
                continue;
            }

            // Each part after the name must hold exactly one '='. "a=b=c" splits into three pieces
            // and an empty part left by a trailing comma gives one piece, so both throw.
            var pair = part.Split('=');
            if (pair.Length != 2)
                throw new ArgumentException(StringTable.GetString("", 63053));

            // Only the key is lowercased, so keys match the StringTable texts without regard to
            // case. Spaces around '=' are not trimmed, so "k = v" keeps a trailing space in the
            // key and misses every match. A key that matches none of the texts is skipped without
            // error.
            var key = pair[0].ToLowerInvariant();
            if (key == StringTable.GetString("", 62172))
                entry.Version = pair[1];
            else if (key == StringTable.GetString("", 61731))
                entry.Culture = pair[1];
            else if (key == StringTable.GetString("", 62107))
                entry.PublicKeyToken = pair[1];
        }
        return entry;
    }

    internal LicenseEntry() { }

    /// <summary>
    /// A name is required, but a null version is allowed and drops the version segment from Text.
    /// </summary>
    public LicenseEntry(string name, string version)
    {
        if (name == null)
            throw new ArgumentNullException(StringTable.GetString("", 58910));

        _Name = name;
        _Version = version;
    }

    public override string ToString()
    {
        return Text;
    }
}
