/*
 * Stand-in for the host's licence-event contract (Tobii.EyeX.Server.Common.ISecurityNotifier),
 * which the presentation assembly's SecurityNotifier implements and exports.
 */
using System;

namespace Tobii.EyeX.Server.Common
{
	public interface ISecurityNotifier
	{
		void ShowApprovedConnect(string company, string app, string url);
		void ShowDisallowedConnect(string company, string app, string url);
		void ShowCorruptLicense(string url);
		void ShowExpiredLicense(string company, string app, string url, DateTime expiryDate);
		void ShowDemoApp(string url, DateTime expiryDate);
	}
}
