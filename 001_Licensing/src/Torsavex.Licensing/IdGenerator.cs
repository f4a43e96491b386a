using System;
using System.Text;

namespace Torsavex.Licensing
{
	/// <summary>
	/// IdGenerator is a unique id generator. IdGenerator returns strings built from random bytes
	/// in hexadecimal, decimal or base32 format.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	public sealed class IdGenerator
	{
		//internal fields

		private string idPrefix;
		private int idLength;

		private RandomSource randomSource;

		private IdFormat idFormat;

		/// <summary>
		/// Gets or sets a string represents the id prefix.
		/// </summary>
		public string Prefix
		{
			get { return this.idPrefix; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(/*NXLocalizer:ignore*/"value");
				}
				this.idPrefix = value;
			}
		}

		/// <summary>
		/// Gets or sets an integer that represents the ID length, including the prefix.
		/// </summary>
		public int Length
		{
			get { return this.idLength; }
			set 
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException(/*NXLocalizer:ignore*/"value", "Only positive IDs supported.");
				}
				this.idLength = value;
			}
		}

		/// <summary>
		/// Gets or sets an IdFormat to be used when generating a string.
		/// </summary>
		public IdFormat Format
		{
			get { return this.idFormat; }
			set { this.idFormat = value; }
		}

		/// <summary>Initializes a new instance of the IdGenerator class.</summary>
		/// <param name="prefix">The prefix of the ID</param>
		/// <param name="length">The length of the ID</param>
		public IdGenerator(string prefix, int length)
		{
			if (prefix == null)
			{
				throw new ArgumentNullException(/*NXLocalizer:ignore*/"prefix");
			}

			if (length <= 0)
			{
				throw new ArgumentOutOfRangeException(/*NXLocalizer:ignore*/"length");
			}

			Prefix = prefix;
			Length = length;
			
			this.randomSource = new RandomSource();

			this.idFormat = IdFormat.Hex;
		}

		/// <summary>Initializes a new instance of the IdGenerator class using the
		/// default length (8 characters) plus prefix.</summary>
		/// <param name="prefix">The prefix of the ID</param>
		public IdGenerator(string prefix)
			: this(prefix, 8)
		{
		}

		/// <summary>
		/// Initializes a new instance of the IdGenerator class using empty prefix and 8 length characters.
		/// </summary>
		public IdGenerator()
			: this(string.Empty)
		{
		}

		/// <summary>
		/// Creates a unique string ID with the given format and length.
		/// </summary>
		/// <param name="prefix">The prefix of the ID</param>
		/// <param name="length">The length of the ID</param>
		/// <returns>A unique string ID preceded by the optional prefix</returns>
		public static string Create(string prefix, int length)
		{
			IdGenerator idGenerator = new IdGenerator(prefix, length);
			return idGenerator.CreateId();
		}

		/// <summary>
		/// Creates a unique string ID of the current format.
		/// </summary>
		/// <returns>A unique string ID preceded by the optional prefix.</returns>
		public string CreateId()
		{
			byte[] newId = new byte[idLength];

			this.randomSource.NextBytes(newId);

			StringBuilder convertedId = new StringBuilder();
			convertedId.Append(this.idPrefix);

			switch (this.idFormat)
			{
				case IdFormat.Hex:
					convertedId.Append(ConvertToHex(newId));
					break;

				case IdFormat.Decimal:
					convertedId.Append(ConvertToDecimal(newId));
					break;

				case IdFormat.Base32:
					Base32Codec encoder = new Base32Codec();
					convertedId.Append(encoder.Encode(newId));
					break;

				default:
					// unknown format
					throw new NotSupportedException("Only hexadecimal, decimal and base32 format id is supported.");
			}

			return convertedId.ToString(0, this.idLength);
		}

		/// <summary>
		/// Converts a ASCII byte array into its hex ASCII string representaion.
		/// </summary>
		/// <param name="desiredByteArray">The byte array to be converted</param>
		/// <returns>The hex ASCII string representaion if the converted array.</returns>
		private static string ConvertToHex(byte[] desiredByteArray)
		{
			StringBuilder sb = new StringBuilder(desiredByteArray.Length * 2);
			for (int index = 0; index < desiredByteArray.Length; index++)
			{
				sb.AppendFormat("{0:x2}", desiredByteArray[index]);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Converts a ASCII byte array into its decimal ASCII string representaion.
		/// </summary>
		/// <param name="desiredByteArray">The byte array to be converted</param>
		/// <returns>The decimal ASCII string representaion if the converted array.</returns>
		private static string ConvertToDecimal(byte[] desiredByteArray)
		{
			StringBuilder sb = new StringBuilder(desiredByteArray.Length * 2);
			for (int index = 0; index < desiredByteArray.Length; index++)
			{
				sb.AppendFormat("{0}", desiredByteArray[index]);
			}

			return sb.ToString();
		}
	}
}
