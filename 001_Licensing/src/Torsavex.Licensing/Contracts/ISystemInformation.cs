namespace Torsavex.Licensing
{
	/// <summary>
	/// The hardware of this machine, as hardware keys use it.
	/// </summary>
	public interface ISystemInformation
	{
		string ProcessorId { get; }
		string[] EthernetCards { get; }
		string[] DiskSerialNumbers { get; }
		string MotherboardSerialNumber { get; }
		string BiosSerialNumber { get; }
		string SystemName { get; }
	}
}
