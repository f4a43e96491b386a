/*
 * Parses one header column of the form "Name, display-name" into an entry. Text before the first
 * comma becomes the name, and the rest goes to AssemblyDescriptor.ParseDescriptor, whose
 * exceptions pass straight through.
 */
using System;

internal sealed class LicenseEntry
{
    internal LicenseEntry()
    {
    }

    public static LicenseEntry Parse(string column)
    {
        bool flag = column == null;
        if (flag)
        {
            throw new ArgumentNullException("column");
        }
        bool flag2 = column.Length == 0;
        if (flag2)
        {
            throw new ArgumentException("column must not be empty");
        }
        LicenseEntry entry = new LicenseEntry();
        // Only the first comma splits. In "Core, Foo, Version=1.0" the name is "Core" and " Foo,
        // Version=1.0" is parsed as a descriptor named "Foo"; with "Core," the empty rest makes
        // ParseDescriptor throw.
        int num = column.IndexOf(',');
        bool flag3 = num == -1;
        if (flag3)
        {
            throw new ArgumentException("Invalid constraint header column");
        }
        entry.Name = column.Substring(0, num).Trim();
        entry.Descriptor = AssemblyDescriptor.ParseDescriptor(column.Substring(num + 1));
        return entry;
    }

    public AssemblyDescriptor Descriptor
    {
        get
        {
            return descriptor;
        }
        set
        {
            descriptor = value;
            serialized = null;
        }
    }

    public string Name
    {
        set
        {
            name = value;
            serialized = null;
        }
    }

    private string name;

    private AssemblyDescriptor descriptor;

    private string serialized;
}
