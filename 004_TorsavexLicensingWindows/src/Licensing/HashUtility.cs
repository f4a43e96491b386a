using System;
using System.Text;


/// <summary>
/// Helpers for hashing and checking strings.
/// </summary>
internal static class HashUtility
{
	#region public static Guid ComputeHashGuid(string value) /////////////////////////

	/// <summary>
	/// Derives a Guid from the given string.
	/// </summary>
	public static Guid ComputeHashGuid(string value)
		{
		KeyedCipher cipher = new KeyedCipher(value.Length);
		byte[] data = Encoding.UTF8.GetBytes(value);
		cipher.Update(data, 0, data.Length);
		return(cipher.GetGuid());
		}

	#endregion


	#region public static bool IsBlank(string value) /////////////////////////////////

	/// <summary>
	/// Returns true if the string is null, empty or only white space.
	/// </summary>
	public static bool IsBlank(string value)
		{
		if(value == null)
			return(true);

		for(int i = 0; i < value.Length; i++)
			{
			if(!char.IsWhiteSpace(value[i]))
				return(false);
			}

		return(true);
		}

	#endregion
	}
