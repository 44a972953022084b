/*
 * Stand-in for the host's notification contract (Tobii.EyeX.Common.Notifications): the kinds,
 * identities and response types that the presentation assembly names.
 */
using System;

namespace Tobii.EyeX.Common.Notifications
{
	public enum NotificationKind
	{
		BalloonTip
	}

	public enum NotificationIdentity
	{
		None,
		BlockedApp,
		CorruptLicense,
		ExpiredLicense,
		DemoApp
	}

	/// <summary>
	/// The answers a notification accepts, combined as flags; the user's answer is one of them.
	/// </summary>
	[Flags]
	public enum NotificationResponseType
	{
		None = 0,
		Yes = 1,
		No = 2
	}
}
