/*
 * Stores one server connection entry: URL, token, last logged-in user details, certificate
 * identifiers and a per-user culture name map. Each new instance gets a fresh GUID as Identifier.
 * Culture names live in a dictionary keyed by the user id written as a string, and it is created
 * on the first Set call. Get therefore returns null both when the map is absent and when the user
 * has no entry.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class MobileServer
	{
		#region Ctor

		public MobileServer()
		{
			Identifier = Guid.NewGuid().ToString();
		}

		#endregion


		#region Properties

		public string Identifier { get; set; }

		public string Name { get; set; }

		public string Url { get; set; }

		public string Token { get; set; }

		public int? LastLoginUserId { get; set; }

		public string LastLoginUserName { get; set; }
		
		public string LastLoginUserDisplayName { get; set; }

		public string LastLoginUserEmail { get; set; }
		public string LastLoginUserFirma { get; set; }
		public string LastLoginUserTelefon { get; set; }
		
		public string LastLoginUserAuthId { get; set; }

		public string Version { get; set; }

		public string CertificateThumbprint { get; set; }

		public string CertificateSerialNumber { get; set; }

		public const string FakeUrl = "Fake";
		public const string FakePacktischUrl = "FakePacktisch";

		[CanBeNull]
		public Dictionary<string, string> UserIdToCultureInfoName { get; set; }

		#endregion


		#region public methods

		/// <summary>
		/// MemberwiseClone is shallow, so the clone shares the same UserIdToCultureInfoName
		/// dictionary, and setting a culture on one changes the other.
		/// </summary>
		public MobileServer Clone()
		{
			return MemberwiseClone() as MobileServer;
		}

		public bool HasCertificateInfo()
		{
			// Thumbprint and serial number must both be non-empty; one alone counts as no
			// certificate info.
			return !string.IsNullOrEmpty(CertificateThumbprint) && !string.IsNullOrEmpty(CertificateSerialNumber);
		}

		public void SetCultureInfoNameForUserId([NotNull] string cultureInfoName, int userId)
		{
			CodeGuard.ArgumentNotNullOrEmpty(cultureInfoName, nameof(cultureInfoName));
			CodeGuard.ArgumentPositive(userId, nameof(userId));

			if(UserIdToCultureInfoName == null)
			{
				UserIdToCultureInfoName = new Dictionary<string, string>();
			}

			// User id 42 becomes key "42"; Get builds its key the same way, so the two must stay
			// in step.
			var key = string.Format($"{userId}");
			UserIdToCultureInfoName[key] = cultureInfoName;
		}

		[CanBeNull]
		public string GetCultureInfoNameForUserId(int userId)
		{
			CodeGuard.ArgumentPositive(userId, nameof(userId));

			if(UserIdToCultureInfoName == null)
			{
				return null;
			}

			var key = string.Format($"{userId}");
			if(UserIdToCultureInfoName.TryGetValue(key, out var value))
			{
				return value;
			}

			return null;
		}

		#endregion
	}
}
