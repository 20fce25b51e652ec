// Stand-in for the Microsoft App Center SDK: starting it does nothing and sends nothing anywhere.
using System;

namespace Microsoft.AppCenter
{
	public static class AppCenter
	{
		public static void Start(string appSecret, params Type[] services)
		{
		}
	}
}
