/*
 * Checks three helpers of the presentation assembly, each test building its own input with no
 * shared state. A firmware update state bag must be read back into a FirmwareUpdateInformation
 * field by field. EyePair equality and hashing must depend on all four constructor values. The
 * assembly's version and company attributes must match the build info constants.
 */
using System.Reflection;
using Tobii.EyeX.Common.FirmwareUpdateContract;
using Tobii.EyeX.Common.PropertyBag;
using Tobii.EyeX.Framework.States;
using Tobii.EyeX.Server.Presentation.TrayEdi;
using Tobii.EyeX.Server.Presentation.Updating;
using Tobii.Internal.BuildInfo;
using Xunit;

namespace Tobii.EyeX.Server.Presentation.Tests
{
	public class HelperTests
	{
		[Fact]
		public void FirmwareUpdateInformationIsReadFromAStateBag()
		{
			// The keys are the FirmwareUpdateInformation property names. The two enum fields get
			// different values (Failed and Succeeded), so reading State and NonTransientState from
			// each other's key would fail.
			var data = new PropertyBagBuilder()
				.Add("State", FirmwareUpdateInformation.UpdateState.Failed)
				.Add("ProcessMessage", "flashing")
				.Add("CurrentVersion", "1.0")
				.Add("UpgradeVersion", "2.0")
				.Add("NonTransientState", FirmwareUpdateInformation.NonTransientUpdateState.Succeeded)
				.Build();

			var info = FirmwareUpdateHelper.FromStateBag(StateBag.CreateForValue("eyetracker.firmwareupdate", data));

			Assert.Equal(FirmwareUpdateInformation.UpdateState.Failed, info.State);
			Assert.Equal("flashing", info.ProcessMessage);
			Assert.Equal("1.0", info.CurrentVersion);
			Assert.Equal("2.0", info.UpgradeVersion);
			Assert.Equal(FirmwareUpdateInformation.NonTransientUpdateState.Succeeded, info.NonTransientState);
		}

		[Fact]
		public void EyePairsCompareByAllFourCoordinates()
		{
			var pair = new EyePair(1, 2, 3, 4);
			var same = new EyePair(1, 2, 3, 4);
			Assert.True(pair == same);
			Assert.True(pair.Equals(same));
			Assert.Equal(pair.GetHashCode(), same.GetHashCode());
			// Each candidate changes exactly one of the four values to 9, so an equality that
			// ignored any one coordinate would call that pair equal and fail here.
			foreach (var other in new[] { new EyePair(9, 2, 3, 4), new EyePair(1, 9, 3, 4), new EyePair(1, 2, 9, 4), new EyePair(1, 2, 3, 9) })
			{
				Assert.True(pair != other);
				Assert.False(pair.Equals(other));
			}
			// The object overload must give false, not throw, for null and for an object of
			// another type, even a string spelling out the same numbers.
			Assert.True(pair.Equals((object)same));
			Assert.False(pair.Equals(null));
			Assert.False(pair.Equals("1,2,3,4"));
		}

		[Fact]
		public void AssemblyIsStampedWithBuildInfo()
		{
			var assembly = typeof(NotificationsRouter).Assembly;
			// The version is compared as the text of Version.ToString(), so the build constant
			// must be in the same dotted form.
			Assert.Equal(VersionInfo.FullBuildNumber, assembly.GetName().Version.ToString());
			Assert.Equal(CompanyInfo.Company, assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company);
		}
	}
}
