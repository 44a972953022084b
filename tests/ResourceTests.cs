/*
 * Checks the presentation assembly's embedded resources. Every public static string on
 * Localization.Resources must be non-empty, two bitmaps must load at 32 by 32 pixels, and three
 * tray icons must be readable from the WPF .g.resources and open at 16 by 16.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace Tobii.EyeX.Server.Presentation.Tests
{
	public class ResourceTests
	{
		[Fact]
		public void EveryLocalizedStringHasText()
		{
			var properties = typeof(Localization.Resources).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)).ToList();
			// The count is pinned, so adding or removing a localized string means updating this
			// number. The property name is passed as the assert message to identify the empty
			// string.
			Assert.Equal(99, properties.Count);
			Assert.All(properties, p => Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), p.Name));
		}

		[Fact]
		public void BitmapsLoadAt32Pixels()
		{
			Assert.Equal(new Size(32, 32), Properties.Resources.Dead_eyes_32.Size);
			Assert.Equal(new Size(32, 32), Properties.Resources.eye_32.Size);
		}

		[Fact]
		public void TrayIconsShipAsWpfResources()
		{
			// WPF keeps a Resource item under its lower-cased, escaped path in the .g.resources.
			var assembly = typeof(TrayIconManager).Assembly;
			using (var resources = new ResourceSet(assembly.GetManifestResourceStream("Tobii.EyeX.Server.Presentation.g.resources")))
			{
				foreach (var name in new[] { "et%20off.ico", "eye%20message.ico", "win%20hello.ico" })
				{
					// ResourceSet returns the stored entry as an object, so it is cast to Stream.
					// The Icon constructor is asked for the 16 by 16 image inside the .ico.
					using (var icon = new Icon((Stream)resources.GetObject("media/tray/" + name), new Size(16, 16)))
					{
						Assert.Equal(new Size(16, 16), icon.Size);
					}
				}
			}
		}
	}
}
