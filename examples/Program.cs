/*
 * Plays the host service's part: creates the in-memory state store, composes NotificationsRouter
 * and SecurityNotifier with MEF, reports a licence event, sends a notification with a callback,
 * answers it on the callback path as the user's side would, and prints what reached the show
 * path and what the callback received.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Threading.Tasks;
using Tobii.EyeX.Common.Notifications;
using Tobii.EyeX.Common.PropertyBag;
using Tobii.EyeX.Framework.States;
using Tobii.EyeX.Framework.States.Helpers;
using Tobii.EyeX.Server.Common;
using Tobii.EyeX.Server.Presentation;

namespace Host
{
	internal static class Program
	{
		private const string ShowPath = "signal.interactionframework.notification.show";
		private const string CallbackPath = "signal.interactionframework.notification.callback";

		private static void Main()
		{
			var store = new InMemoryStateManager();
			var container = new CompositionContainer(new TypeCatalog(typeof(NotificationsRouter), typeof(SecurityNotifier)));
			container.ComposeExportedValue<IStateManager>(store);

			var lastTicket = -1;
			new SimpleStateHandler(store, ShowPath, path => Task.FromResult<IStateBag>(null), bag =>
			{
				var data = (IPropertyBag)bag.Data;
				lastTicket = data.GetValue<int>("ticket");
				Console.WriteLine("shown: ticket {0}, {1} {2}: \"{3}\"", lastTicket, data.GetValue<NotificationKind>("kind"),
					data.GetValue<NotificationIdentity>("id"), data.GetValue<string>("messageFallback"));
				if (bag.GetValueOrFallback(new PropertyPath(new[] { ShowPath, "hasMetadata" }), false))
				{
					var metadata = data.GetValue<IPropertyBag>("metadata");
					Console.WriteLine("  app {0}, company {1}, url {2}, expires {3}", metadata.GetValue<string>("app"),
						metadata.GetValue<string>("company"), metadata.GetValue<string>("url"), metadata.GetValue<string>("expiryDate"));
				}
			});

			container.GetExportedValue<ISecurityNotifier>().ShowExpiredLicense("Example AB", "Example App", "http://localhost/licence", new DateTime(2026, 12, 31));
			container.GetExportedValue<INotifier>().SendNotification(NotificationKind.BalloonTip, NotificationIdentity.None, "Keep eye tracking on?",
				NotificationResponseType.Yes | NotificationResponseType.No, response => Console.WriteLine("callback received: {0}", response)).Wait();

			// The user's side answers the notification just shown, with its ticket.
			store.SetState(StateBag.CreateForValue(CallbackPath, new PropertyBagBuilder()
				.Add("ticket", lastTicket).Add("responseType", NotificationResponseType.Yes).Build())).Wait();
		}
	}
}
