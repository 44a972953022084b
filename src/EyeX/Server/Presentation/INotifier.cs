/*
 * Declares a disposable, asynchronous notifier contract for general notifications and for
 * licensing notifications that carry optional app, company, link and expiry details.
 */
using System;
using System.Threading.Tasks;
using Tobii.EyeX.Common.Notifications;

namespace Tobii.EyeX.Server.Presentation {
    public interface INotifier : IDisposable {
        /// <summary>
        /// By default no response is accepted and no callback is given.
        /// </summary>
        Task SendNotification(NotificationKind kind, NotificationIdentity id, string messageFallback, NotificationResponseType accepteableResponses = NotificationResponseType.None, Action<NotificationResponseType> callback = null);

        Task SendLicensingNotification(NotificationKind kind, NotificationIdentity id, string messageFallback, string app = null, string company = null, string url = null, DateTime? expiryDate = null);
    }
}
