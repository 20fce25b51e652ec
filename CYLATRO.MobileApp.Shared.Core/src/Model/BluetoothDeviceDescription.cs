namespace CYLATRO.MobileApp.Shared.Core.Model;

/// <summary>
/// Address and name of a bonded Bluetooth device, as stored in the settings.
/// </summary>
public class BluetoothDeviceDescription
{
	public BluetoothDeviceDescription(string identifier, string name)
	{
		Identifier = identifier;
		Name = name;
	}

	public string Identifier { get; set; }

	public string Name { get; set; }
}
