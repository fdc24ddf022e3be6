/*
 * Talks to an attached HASP dongle through the Aladdin.HASP API. HaspLogin opens a session on the
 * default feature; KeyID and MasterKeyAttached use it to read the key-info XML and take its haspid
 * element. KeyHasFeature logs in to a single feature and falls back to the master-key check when
 * that login fails. Every failure becomes "" or false instead of an exception.
 */
using Aladdin.HASP;

using System;
using System.Xml;

namespace HASP
{
	internal static class HASPService
	{
		private const string vendorCodeString = "YOUR_HASP_VENDOR_CODE";

		// get master key attached:
		private static bool MasterKeyAttached
		{
			get
			{
				Hasp hasp;
				string info = "";
				try
				{
					// HaspLogin throws on any non-OK status, so no reachable key counts here as no
					// master key.
					hasp = HaspLogin();
				}
				catch
				{
					return false;
				}

				hasp.GetSessionInfo(Hasp.KeyInfo, ref info);
				hasp.Logout();

				try
				{
					var doc = new XmlDocument();
					doc.LoadXml(info);

					// Returns true only when the haspid text is exactly "0"; a missing node throws
					// and yields false.
					return doc.SelectSingleNode(@"//haspid").InnerText == "0";
				}
				catch
				{
					return false;
				}
			}
		}

		// get attached key id:
		public static string KeyID
		{
			get
			{
				Hasp hasp;
				string info = "";
				try
				{
					hasp = HaspLogin();
				}
				catch
				{
					return "";
				}
				try
				{
					hasp.GetSessionInfo(Hasp.KeyInfo, ref info);
					hasp.Logout();
				}
				catch
				{
					return "";
				}
				try
				{
					var doc = new XmlDocument();
					doc.LoadXml(info);

					return doc.SelectSingleNode(@"//haspid").InnerText;
				}
				catch
				{
					return "";
				}
			}
		}

		// check feature:
		public static bool KeyHasFeature(EclipseFeatures Feature)
		{
			var hasp = new Hasp(HaspFeature.FromFeature((int)Feature));
			// Any non-OK status falls through to the master-key check, which opens a second
			// session.
			if (hasp.Login(vendorCodeString) == HaspStatus.StatusOk)
			{
				hasp.Logout();
				return true;
			}
			// check for master keys
			return MasterKeyAttached;
		}

		//get login to dongle:
		private static Hasp HaspLogin()
		{
			var hasp = new Hasp(HaspFeature.Default);
			HaspStatus status = hasp.Login(vendorCodeString);

			if (status != HaspStatus.StatusOk)
			{
				throw new Exception(status.ToString());
			}

			return hasp;
		}
	}
}
