using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

/// <summary>
/// Status einer Retoure
/// </summary>
[DataContract]
public enum RetoureStatusTyp
{
	/// <summary>
	/// Die Retoure wurde von dem Kunden angelegt.
	/// In diesem Status können noch Änderungen vorgenommen werden, bzw. die Retoure kann gelöscht werden.
	/// </summary>
	[EnumMember]Angemeldet,

	/// <summary>
	/// Damit zeigt man, dass das Paket eingetroffen ist.
	/// </summary>
	[EnumMember]Eingetroffen,

	/// <summary>
	/// Der Wareneingang wurde für diese Retoure durchgeführt.
	/// </summary>
	[EnumMember]Abgeschlossen
}
