/*
 * Drives NotificationsRouter and SecurityNotifier through the MEF container over an in-memory
 * state store. Every bag written to the show path is recorded, and notifications are answered by
 * writing bags to the callback path as the user's side would. xUnit builds a new instance for each
 * test, so every test gets a fresh store, recorder and container. The tests cover how answers are
 * routed to callbacks by ticket, the empty state read from the callback path, licensing metadata,
 * and the identity and text of each licence event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using Tobii.EyeX.Common.Notifications;
using Tobii.EyeX.Common.PropertyBag;
using Tobii.EyeX.Framework.States;
using Tobii.EyeX.Framework.States.Helpers;
using Tobii.EyeX.Server.Common;
using Xunit;

namespace Tobii.EyeX.Server.Presentation.Tests
{
	public class NotificationTests
	{
		private const string ShowPath = "signal.interactionframework.notification.show";
		private const string CallbackPath = "signal.interactionframework.notification.callback";

		private readonly InMemoryStateManager _store = new InMemoryStateManager();
		/// <summary>
		/// Tests index this list in send order, so each send must write its show bag before its
		/// task completes.
		/// </summary>
		private readonly List<IPropertyBag> _shown = new List<IPropertyBag>();
		private readonly CompositionContainer _container;

		public NotificationTests()
		{
			// Composed as the host composes the parts, over the in-memory state store.
			_container = new CompositionContainer(new TypeCatalog(typeof(NotificationsRouter), typeof(SecurityNotifier)));
			_container.ComposeExportedValue<IStateManager>(_store);
			// Registered before any part is resolved, so the first show write is already recorded.
			// The read handler returns null because no test reads the show path.
			new SimpleStateHandler(_store, ShowPath, path => Task.FromResult<IStateBag>(null), bag => _shown.Add((IPropertyBag)bag.Data));
		}

		private INotifier Notifier
		{
			get { return _container.GetExportedValue<INotifier>(); }
		}

		private void Answer(int ticket, NotificationResponseType response)
		{
			// Writes the two keys the router matches on. Wait returns at once because the store's
			// SetState completes synchronously.
			_store.SetState(StateBag.CreateForValue(CallbackPath, new PropertyBagBuilder().Add("ticket", ticket).Add("responseType", response).Build())).Wait();
		}

		[Fact]
		public async Task EachAnswerReachesItsOwnCallbackOnce()
		{
			var answers = new List<string>();
			var both = NotificationResponseType.Yes | NotificationResponseType.No;
			await Notifier.SendNotification(NotificationKind.BalloonTip, NotificationIdentity.None, "first", both, r => answers.Add("first " + r));
			await Notifier.SendNotification(NotificationKind.BalloonTip, NotificationIdentity.None, "second", both, r => answers.Add("second " + r));
			var first = _shown[0].GetValue<int>("ticket");
			var second = _shown[1].GetValue<int>("ticket");
			Assert.True(_shown[1].GetValue<bool>("requireCallback"));
			Assert.Equal(both, _shown[1].GetValue<NotificationResponseType>("acceptableResponses"));

			// Trace: the answers arrive out of order, the second ticket is answered twice, and a
			// ticket is answered that no notification issued. The expected list keeps only "second
			// No" and "first Yes", so answers are matched by ticket, each callback fires once, and
			// unknown tickets are dropped.
			Answer(second, NotificationResponseType.No);
			Answer(first, NotificationResponseType.Yes);
			Answer(second, NotificationResponseType.Yes);
			Answer(second + 100, NotificationResponseType.Yes);

			Assert.Equal(new[] { "second No", "first Yes" }, answers);
		}

		[Fact]
		public async Task ReadOfCallbackPathIsAnsweredWithAnEmptyState()
		{
			// Resolving the notifier composes the parts. Without this, no read handler exists for
			// the callback path, GetState returns a null state, and state.Path would throw.
			var _ = Notifier;
			var state = await _store.GetState(CallbackPath);
			Assert.Equal(CallbackPath, state.Path);
			Assert.Null(state.Data);
		}

		[Fact]
		public async Task LicensingNotificationCarriesItsMetadata()
		{
			var expiry = new DateTime(2026, 12, 31);
			await Notifier.SendLicensingNotification(NotificationKind.BalloonTip, NotificationIdentity.ExpiredLicense, "expired", "App", "Company", "http://localhost/licence", expiry);
			await Notifier.SendLicensingNotification(NotificationKind.BalloonTip, NotificationIdentity.None, "plain");

			var metadata = _shown[0].GetValue<IPropertyBag>("metadata");
			Assert.True(_shown[0].GetValue<bool>("hasMetadata"));
			// The expiry date is stored as culture-dependent short date text, so the expected
			// value is formatted with the same "{0:d}".
			Assert.Equal(new[] { "App", "Company", "http://localhost/licence", string.Format("{0:d}", expiry) },
				new[] { "app", "company", "url", "expiryDate" }.Select(metadata.GetValue<string>));
			// A licensing notification sent without metadata arguments carries hasMetadata false
			// and asks for no callback.
			Assert.False(_shown[1].GetValue<bool>("hasMetadata"));
			Assert.False(_shown[1].GetValue<bool>("requireCallback"));
		}

		[Fact]
		public void EachLicenceEventShowsItsIdentityAndText()
		{
			var security = _container.GetExportedValue<ISecurityNotifier>();
			security.ShowApprovedConnect("Company", "App", "url");
			security.ShowDisallowedConnect("Company", "App", "url");
			security.ShowCorruptLicense("url");
			security.ShowExpiredLicense("Company", "App", "url", DateTime.Today);
			security.ShowDemoApp("url", DateTime.Today);

			// The expected order follows the call order. An approved connect shows identity None,
			// while the disallowed, corrupt and expired events share one message text.
			Assert.Equal(new[]
			{
				"None Eye Tracking active",
				"BlockedApp Eye Tracking blocked",
				"CorruptLicense Eye Tracking blocked",
				"ExpiredLicense Eye Tracking blocked",
				"DemoApp Demo Eye Tracking active"
			}, _shown.Select(bag => bag.GetValue<NotificationIdentity>("id") + " " + bag.GetValue<string>("messageFallback")));
			Assert.All(_shown, bag => Assert.Equal(NotificationKind.BalloonTip, bag.GetValue<NotificationKind>("kind")));
		}
	}
}
