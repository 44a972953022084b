/*
 * Stand-in for the host's firmware update contract
 * (Tobii.EyeX.Common.FirmwareUpdateContract.FirmwareUpdateInformation): the state of an update
 * and its versions.
 */
namespace Tobii.EyeX.Common.FirmwareUpdateContract
{
	public class FirmwareUpdateInformation
	{
		public enum UpdateState
		{
			InProgress,
			Succeeded,
			Failed
		}

		public enum NonTransientUpdateState
		{
			InProgress,
			Succeeded,
			Failed
		}

		public UpdateState State { get; set; }
		public string ProcessMessage { get; set; }
		public string CurrentVersion { get; set; }
		public string UpgradeVersion { get; set; }
		public NonTransientUpdateState NonTransientState { get; set; }
	}
}
