/*
 * Sends notifications by writing a property bag to the shared state store under the notification
 * show path, and routes user responses back to the caller. Every bag takes a ticket number from
 * one counter; when a callback is given, SendNotification stores it under that ticket before the
 * bag is built, so the key and the ticket in the bag match. A SimpleStateHandler watches the
 * callback path, and HandleChangedState looks up the ticket from each change, removes its callback
 * and runs it with the response. Licensing notifications use up ticket numbers too but never
 * register callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Tobii.EyeX.Common.Notifications;
using Tobii.EyeX.Common.PropertyBag;
using Tobii.EyeX.Framework.States;
using Tobii.EyeX.Framework.States.Helpers;

namespace Tobii.EyeX.Server.Presentation
{
	[Export, Export(typeof(INotifier))]
	public class NotificationsRouter : INotifier, IDisposable
	{
		private readonly IStateManager _stateManager;
		/// <summary>
		/// Pending callbacks keyed by the ticket they were sent with; an entry lives only until a
		/// response with that ticket arrives.
		/// </summary>
		private readonly Dictionary<int, Action<NotificationResponseType>> _callbacks;

		/// <summary>
		/// Next ticket to hand out; starts at 0 and every bag built by either builder method
		/// increments it.
		/// </summary>
		private int _currentNotificationTicketNumber;
		private readonly SimpleStateHandler _simpleStateHandler;

		[ImportingConstructor]
		public NotificationsRouter([Import]IStateManager stateManager)
		{
			_stateManager = stateManager;

			// Subscribes to the callback path: reads of it are answered by OnGetState, and each
			// change is passed to HandleChangedState.
			_simpleStateHandler = new SimpleStateHandler(_stateManager, "signal.interactionframework.notification.callback", OnGetState, HandleChangedState);

			_currentNotificationTicketNumber = 0;
			_callbacks = new Dictionary<int, Action<NotificationResponseType>>();

		}

		private async Task<IStateBag> OnGetState(PropertyPath propertyPath)
		{
			return await Task.Run<IStateBag>(() =>
			{
				return StateBag.CreateForValue(propertyPath, null);
			});
		}

		public Task SendNotification(NotificationKind kind, NotificationIdentity id, string messageFallback, NotificationResponseType accepteableResponses = NotificationResponseType.None, Action<NotificationResponseType> callback = null)
		{
			// The key is the counter value before BuildNotificationPropertyBag increments it, so
			// it equals the ticket written into the bag. If that key is already taken, the new
			// callback is not stored, but the notification is still sent.
			if(callback != null && !_callbacks.ContainsKey(_currentNotificationTicketNumber))
			{
				_callbacks.Add(_currentNotificationTicketNumber, callback);
			}

			return _stateManager.SetState(StateBag.CreateForValue("signal.interactionframework.notification.show", BuildNotificationPropertyBag(kind, id, messageFallback, accepteableResponses, callback)));
		}

        /// <summary>
        /// Builds the notification property bag.
        /// </summary>
        public MutablePropertyBag BuildNotificationPropertyBag(NotificationKind kind, NotificationIdentity id, string messageFallback, NotificationResponseType accepteableResponses, Action<NotificationResponseType> callback)
        {
            var propertyBagBuilder = new PropertyBagBuilder();
            propertyBagBuilder.Add("kind", kind);
            // Post-increment: the bag gets the current value and the counter moves on, e.g. ticket
            // 0 is written and the next notification gets 1.
            propertyBagBuilder.Add("ticket", _currentNotificationTicketNumber++);
            propertyBagBuilder.Add("id", id);
            propertyBagBuilder.Add("messageFallback", messageFallback);
            propertyBagBuilder.Add("requireCallback", callback != null);
            propertyBagBuilder.Add("acceptableResponses", accepteableResponses);
            return propertyBagBuilder.Build();
        }

	    public Task SendLicensingNotification(NotificationKind kind, NotificationIdentity id, string messageFallback, string app = null, string company = null, string url = null, DateTime? expiryDate = null)
        {
		    return _stateManager.SetState(StateBag.CreateForValue("signal.interactionframework.notification.show", BuildLicensePropertyBag(kind, id, messageFallback, app, company, url, expiryDate)));
		}

        /// <summary>
        /// Builds the license property bag.
        /// </summary>
        public MutablePropertyBag BuildLicensePropertyBag(NotificationKind kind, NotificationIdentity id, string messageFallback, string app, string company, string url, DateTime? expiryDate)
        {
            var propertyBagBuilder = new PropertyBagBuilder();
            propertyBagBuilder.Add("kind", kind);
            propertyBagBuilder.Add("ticket", _currentNotificationTicketNumber++);
            propertyBagBuilder.Add("id", id);
            propertyBagBuilder.Add("messageFallback", messageFallback);
            propertyBagBuilder.Add("requireCallback", false);
            propertyBagBuilder.Add("acceptableResponses", NotificationResponseType.None);
            // True when any of the four optional details is present; the metadata bag below is
            // added either way, with null entries for missing values.
            propertyBagBuilder.Add("hasMetadata", app != null || company != null || url != null || expiryDate.HasValue);
            // The expiry date is formatted with the current culture's short date pattern, so the
            // text depends on the machine's locale; without a date the entry is null.
            propertyBagBuilder.Add("metadata", new PropertyBagBuilder().Add("app", app).Add("company", company).Add("url", url).Add("expiryDate", expiryDate.HasValue ? string.Format("{0:d}", expiryDate) : null).Build());
            return propertyBagBuilder.Build();
        }

        private void HandleChangedState(IStateBag stateBag)
		{

			// Falls back to -1 when the change carries no ticket; tickets count up from 0, so the
			// fallback finds no callback and the method returns early.
			int ticketCallbackFor = stateBag.GetValueOrFallback(new PropertyPath(new[] { "signal.interactionframework.notification.callback", "ticket" }), -1);
			NotificationResponseType response = stateBag.GetValueOrFallback(new PropertyPath(new[] { "signal.interactionframework.notification.callback", "responseType" }), NotificationResponseType.None);

			if(!_callbacks.ContainsKey(ticketCallbackFor))
			{
				return;
			}

			var callback = _callbacks[ticketCallbackFor];
			// Removing the entry before invoking means each callback runs at most once, even if
			// the same ticket is reported again.
			_callbacks.Remove(ticketCallbackFor);


			callback(response);

		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{

		}
	}
}
