/*
 * Loads a table of int, long, float and double constants from a manifest resource of the executing
 * assembly on first use, and serves them by index through the static getters. The resource name
 * comes from GetString through a delegate, the resource stream passes through
 * StreamInflater.Inflate, and DataTables.Load reads four counted sections in a fixed order.
 * DeserializeArray turns a byte array into a typed array using the same inflate step followed by
 * ReadArray. All getters share the single DataTables.Instance, which the static constructor builds
 * the first time DataTables is touched.
 */
using System;
using System.IO;
using System.Reflection;

internal sealed class EmbeddedData
{
    /// <summary>
    /// The first call to any getter runs the DataTables static constructor, which reads the whole
    /// resource. An index outside the loaded section throws IndexOutOfRangeException, and a section
    /// whose count was zero or negative leaves its array null.
    /// </summary>
    public static int GetInt(int index)
    {
        return DataTables.Instance.intValues[index];
    }

    public static long GetLong(int index)
    {
        return DataTables.Instance.longValues[index];
    }

    public static float GetFloat(int index)
    {
        return DataTables.Instance.floatValues[index];
    }

    public static double GetDouble(int index)
    {
        return DataTables.Instance.doubleValues[index];
    }

    /// <summary>
    /// The input is the stored bytes of one array, and the inflated stream is disposed once
    /// ReadArray returns.
    /// </summary>
    public static Array DeserializeArray(byte[] data)
    {
        using (MemoryStream stream = StreamInflater.Inflate(new MemoryStream(data)))
        {
            return DataTables.ReadArray(stream);
        }
    }

    public static string GetString()
    {
        // Each character is XORed with 146 to produce the resource name that DataTables asks for.
        // Changing either the literal or the key changes which resource is opened.
        char[] chars = ("ñáôë").ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ 146);
        }

        return new string(chars);
    }

    private sealed class DataTables
    {
        private static readonly EmbeddedData.ResourceNameGetter resourceNameGetter;

        public static readonly DataTables Instance;

        internal Int32[] intValues;
        internal Int64[] longValues;
        internal Single[] floatValues;
        internal Double[] doubleValues;

        /// <summary>
        /// resourceNameGetter must be assigned before Instance because the private constructor
        /// calls it, and swapping the two lines would invoke a null delegate.
        /// </summary>
        static DataTables()
        {
            resourceNameGetter = new EmbeddedData.ResourceNameGetter(EmbeddedData.GetString);
            Instance = new DataTables();
        }

        private DataTables()
        {
            Stream stream = StreamInflater.Inflate(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceNameGetter()));
            this.Load(stream);
        }

        /// <summary>
        /// Sections come in the order int, long, float, double, and each starts with an Int32 count
        /// XORed with its own constant.
        /// </summary>
        private void Load(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            int count;

            count = reader.ReadInt32() ^ 2089431682;

            if (count > 0)
            {
                this.intValues = new Int32[count];

                // The array fills from the end: with a count of 3 the loop writes indices 2, 1 and
                // 0, so the first value in the stream lands in the last slot.
                while ((count -= 1) >= 0)
                {
                    this.intValues[count] = reader.ReadInt32() ^ 1122159396;
                }
            }

            count = reader.ReadInt32() ^ 2059482206;

            if (count > 0)
            {
                this.longValues = new Int64[count];

                while ((count -= 1) >= 0)
                {
                    // The Int32 constant is widened to Int64 with its upper bits zero, so only the
                    // low 32 bits of each long are flipped.
                    this.longValues[count] = reader.ReadInt64() ^ 2020961461;
                }
            }

            count = reader.ReadInt32() ^ 2128365045;

            if (count > 0)
            {
                this.floatValues = new Single[count];

                while ((count -= 1) >= 0)
                {
                    // Float and double values are taken as raw bytes through BitConverter, with no
                    // XOR applied.
                    this.floatValues[count] = BitConverter.ToSingle(reader.ReadBytes(4), 0);
                }
            }

            count = reader.ReadInt32() ^ 841143370;

            if (count > 0)
            {
                this.doubleValues = new Double[count];

                while ((count -= 1) >= 0)
                {
                    this.doubleValues[count] = BitConverter.ToDouble(reader.ReadBytes(8), 0);
                }
            }
        }

        /// <summary>
        /// The layout is a length-prefixed type name, then an Int32 count XORed with a constant,
        /// then the elements.
        /// </summary>
        internal static Array ReadArray(MemoryStream stream)
        {
            BinaryReader reader = new BinaryReader((Stream)stream);

            string typeName = reader.ReadString();
            Int32 count = reader.ReadInt32() ^ 1904259720;
            Type elementType = Type.GetType(typeName);
            TypeCode typeCode = Type.GetTypeCode(elementType);

            // Byte and Char arrays are read in one call, while other types go element by element
            // through FillArray.
            if (typeCode == TypeCode.Byte)
            {
                Byte[] buffer = new Byte[count];
                reader.Read(buffer, 0, count);

                return buffer;
            }

            if (typeCode == TypeCode.Char)
            {
                return reader.ReadChars(count);
            }

            Array result = Array.CreateInstance(elementType, count);

            FillArray(typeCode, result, count, reader);

            return result;
        }

        /// <summary>
        /// Each element is boxed and stored with SetValue in ascending index order. Any type code
        /// outside the listed primitives, such as Decimal or String, throws
        /// InvalidOperationException.
        /// </summary>
        private static void FillArray(TypeCode typeCode, Array array, Int32 count, BinaryReader reader)
        {
            for (Int32 index = 0; index < count; index += 1)
            {
                Object value;

                switch (typeCode)
                {
                    case TypeCode.Boolean:
                    value = reader.ReadBoolean();
                    break;

                    case TypeCode.Byte:
                    value = reader.ReadByte();
                    break;

                    case TypeCode.Double:
                    value = reader.ReadDouble();
                    break;

                    case TypeCode.Int16:
                    value = reader.ReadInt16();
                    break;

                    case TypeCode.Int32:
                    value = reader.ReadInt32();
                    break;

                    case TypeCode.Int64:
                    value = reader.ReadInt64();
                    break;

                    case TypeCode.SByte:
                    value = reader.ReadSByte();
                    break;

                    case TypeCode.Single:
                    value = reader.ReadSingle();
                    break;

                    case TypeCode.UInt16:
                    value = reader.ReadUInt16();
                    break;

                    case TypeCode.UInt32:
                    value = reader.ReadUInt32();
                    break;

                    case TypeCode.UInt64:
                    value = reader.ReadUInt64();
                    break;

                    default:
                    throw new InvalidOperationException();
                }

                array.SetValue(value, index);
            }
        }
    }

    private delegate String ResourceNameGetter();
}
