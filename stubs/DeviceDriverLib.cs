// Stand-in for DeviceDriverLib, the maker's device driver library: only the members
// MethodicDescriptionLib uses.
namespace DeviceDriverLib
{
	public enum E_ValueType
	{
		Digital,
		Text,
		Enumerable
	}

	public class DeviceModel
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// A value a device measures, named by Name and Designation, given per point and/or per channel.
	/// </summary>
	public class DeviceMeasuredValueDescription
	{
		public string Name { get; set; }
		public string Designation { get; set; }
		public bool IsForEachPoint { get; set; }
		public bool IsForEachChannel { get; set; }
	}
}
