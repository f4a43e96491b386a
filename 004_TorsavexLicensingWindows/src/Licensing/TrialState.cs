using System;
using System.IO;
using System.Threading;
using Windows.Storage;


/// <summary>
/// Internal implementation of the trial state store to use on the Windows platforms.
/// </summary>
internal sealed class TrialState
{
	// Fields
	private StateData _storeData;
	private bool _dirty;
	private bool _rolledBack;


	#region public bool HasError { get; } ////////////////////////////////////////////

	/// <summary>
	/// Returns true if reading, updating or writing the data file failed.
	/// </summary>
	public bool HasError
		{ get { return(_dirty); } }

	#endregion


	#region public bool IsRolledBack { get; } ////////////////////////////////////////

	/// <summary>
	/// Returns true if the system clock appears to have been rolled back.
	/// </summary>
	public bool IsRolledBack
		{ get { return(_rolledBack); } }

	#endregion


	#region public DateTime LastRunTime { get; } /////////////////////////////////////

	/// <summary>
	/// Gets the run time recorded in the store.
	/// </summary>
	public DateTime LastRunTime
		{
		get { return(_storeData.LastRunTime) ; }
		}

	#endregion


	#region public DateTime MaxSeenTime { get; } /////////////////////////////////////

	/// <summary>
	/// Gets the highest time we used to check licenses against.
	/// </summary>
	public DateTime MaxSeenTime
		{
		get { return(_storeData.MaxSeenTime); }
		}

	#endregion


	#region public int RunCount { get; } /////////////////////////////////////////////

	/// <summary>
	/// Gets the number of times this application has been run.
	/// </summary>
	public int RunCount
		{
		get { return(_storeData.RunCount); }
		}

	#endregion


	#region public TrialState(string whatFor) ////////////////////////////////////////

	/// <summary>
	/// This is the default constructor for the trial state class.
	/// </summary>
	/// <param name="whatFor">String forming the key.</param>
	public TrialState(string whatFor)
		{
		// Presume the default values
		_storeData = new StateData();

		// Now try to load it from disk
		this.Load(whatFor);
		}

	#endregion


	#region private void Load(string whatFor) ////////////////////////////////////////

	/// <summary>
	/// This method is called to load, update and save the stored state.
	/// </summary>
	/// <param name="whatFor">String forming the key.</param>
	private void Load(string whatFor)
		{
		// Compose the file name
		string appDataPath = string.Format(@"Activation_{0}.dat", HashUtility.ComputeHashGuid(whatFor));

		AppFolder folder = new AppStorageProvider().LocalFolder;
		StorageFileReader sf = null;
		bool notFound = false;

		try
			{
			// See if it exists
			sf = folder.GetFileAsync(appDataPath, CancellationToken.None).Result;
			}
		catch(System.AggregateException e)
			{
			foreach(var t in e.Flatten().InnerExceptions)
				{
				if(t is FileNotFoundException)
					{
					notFound = true;
					continue;
					}
				else
					throw;
				}
			}
		catch(FileNotFoundException)
			{
			notFound = true;
			}

		if(notFound)
			sf = folder.CreateFileAsync(appDataPath,
				CreationCollisionOption.OpenIfExists, CancellationToken.None).Result;

		// Now read, update and write the data file
		try
			{
			if(!notFound)
				ReadStore(sf);

			BeginActiveCheck();
			Write(sf);
			}
		catch(Exception)
			{
			// If any exceptions occured, flag the store as failed
			_dirty = true;
			}
		}

	#endregion


	#region private void BeginActiveCheck() //////////////////////////////////////////

	/// <summary>
	/// Updates the run statistics and checks for a rolled back clock.
	/// </summary>
	private void BeginActiveCheck()
		{
		// Update our run stats
		_storeData.RunCount += 1;

		// The stored run time must never be later than the highest time seen
		if(_storeData.LastRunTime.Ticks > _storeData.MaxSeenTime.Ticks)
			{
			_rolledBack = true;
			return;
			}

		// If the current time is now lower than a stored time, it means
		// the time on the computer was probably rolled back.
		DateTime now = DateTime.Now;
		if((_storeData.LastRunTime > now)
			|| (_storeData.MaxSeenTime > now))
			{
			_rolledBack = true;
			return;
			}

		_storeData.MaxSeenTime = now;
		}

	#endregion


	#region private void ReadStore(StorageFileReader sf) /////////////////////////////

	/// <summary>
	/// Reads the data from the licensing store.
	/// </summary>
	private void ReadStore(StorageFileReader sf)
		{
		// Open up the binary stream
		using(Stream fr = sf.OpenStreamAsync(FileAccessMode.Read, CancellationToken.None).Result)
			{
			using(BinaryReader br = new BinaryReader(fr))
				{
				// Read out all our data
				_storeData.LastRunTime = new DateTime(br.ReadInt64());
				_storeData.MaxSeenTime = new DateTime(br.ReadInt64());
				_storeData.RunCount = br.ReadInt32();
				}
			}
		}

	#endregion


	#region private void Write(StorageFileReader file) ///////////////////////////////

	/// <summary>
	/// Writes the stored state to disk.
	/// </summary>
	private void Write(StorageFileReader file)
		{
		// Open the stream
		using(var fs = file.OpenStreamAsync(FileAccessMode.ReadWrite, CancellationToken.None).Result)
			{
			using(BinaryWriter w = new BinaryWriter(fs))
				{
				// Save the data
				w.Write(_storeData.LastRunTime.Ticks);
				w.Write(_storeData.MaxSeenTime.Ticks);
				w.Write(_storeData.RunCount);
				}
			}
		}

	#endregion


	#region private sealed class StateData ///////////////////////////////////////////

	/// <summary>
	/// Holds the values kept in the store.
	/// </summary>
	private sealed class StateData
		{
		public DateTime LastRunTime;
		public DateTime MaxSeenTime;
		public int RunCount;

		public StateData()
			{
			LastRunTime = MaxSeenTime = DateTime.Now;
			}
		}

	#endregion
	}
