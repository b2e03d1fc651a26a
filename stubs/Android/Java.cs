// Stand-in for the Java side of the stand-in phone: the player's activity, its ads (a plain stand-in
// that only prints), share and back calls, and the package manager. The package carries a certificate
// of the stand-in phone's own, so the licence check never matches here.
using System.Text;
using UnityEngine;

namespace Android
{
	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();
	}

	public class Activity
	{
		public void showBanner()
		{
			Host.Out.WriteLine("android showBanner");
		}

		public void showPop()
		{
			Host.Out.WriteLine("android showPop");
		}

		public void shareMsg(byte[] bytes)
		{
			Host.Out.WriteLine("android shareMsg " + Encoding.ASCII.GetString(bytes));
		}

		public void btBack()
		{
			Host.Out.WriteLine("android btBack");
		}

		public PackageManager getPackageManager()
		{
			return new PackageManager();
		}
	}

	public class PackageManager
	{
		public static int GET_SIGNATURES = 64;

		public PackageInfo getPackageInfo(string packageName, int flags)
		{
			PackageInfo info = new PackageInfo();
			if ((flags & GET_SIGNATURES) != 0)
				info.signatures = new Signature[] { new Signature() };
			return info;
		}
	}

	public class PackageInfo
	{
		public Signature[] signatures;
	}

	public class Signature
	{
		public byte[] toByteArray()
		{
			return Encoding.ASCII.GetBytes("stand-in phone certificate");
		}
	}
}
