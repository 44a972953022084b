/*
 * Turns licence events into balloon-tip licensing notifications sent through the injected
 * INotifier, each with its own identity and fallback text, plus whatever app, company, URL and
 * expiry details apply.
 */
using System;
using System.ComponentModel.Composition;
using Tobii.EyeX.Common.Notifications;
using Tobii.EyeX.Server.Common;

namespace Tobii.EyeX.Server.Presentation
{
	[Export(typeof(ISecurityNotifier))]
	public class SecurityNotifier : ISecurityNotifier
	{
		private readonly INotifier _notifier;

		[ImportingConstructor]
		public SecurityNotifier([Import]INotifier notifier)
		{
			_notifier = notifier;
		}

		public void ShowApprovedConnect(string company, string app, string url)
		{
			// Approved connections use NotificationIdentity.None, so only the fallback text and
			// the metadata set them apart.
			_notifier.SendLicensingNotification(NotificationKind.BalloonTip, NotificationIdentity.None, "Eye Tracking active", app, company, url);
		}

		public void ShowDisallowedConnect(string company, string app, string url)
		{
			_notifier.SendLicensingNotification(NotificationKind.BalloonTip, NotificationIdentity.BlockedApp, "Eye Tracking blocked", app, company, url);
		}

		public void ShowCorruptLicense(string url)
		{
			// Only the URL is passed, so the notification reports metadata only when the URL is
			// not null.
			_notifier.SendLicensingNotification(NotificationKind.BalloonTip, NotificationIdentity.CorruptLicense, "Eye Tracking blocked", null, null, url);
		}

		public void ShowExpiredLicense(string company, string app, string url, DateTime expiryDate)
		{
			_notifier.SendLicensingNotification(NotificationKind.BalloonTip, NotificationIdentity.ExpiredLicense, "Eye Tracking blocked", app, company, url, expiryDate);
		}


		public void ShowDemoApp(string url, DateTime expiryDate)
		{
			// Demo notices always report metadata, because the expiry date always has a value.
			_notifier.SendLicensingNotification(NotificationKind.BalloonTip, NotificationIdentity.DemoApp, "Demo Eye Tracking active", null, null, url, expiryDate);
		}
	}
}
