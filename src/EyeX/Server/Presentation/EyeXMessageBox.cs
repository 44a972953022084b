/*
 * Shows a modal WPF Yes/No message box and returns true only when the user picks Yes.
 */
using System.Windows;

namespace Tobii.EyeX.Server.Presentation
{
	public static class EyeXMessageBox
	{
		public static bool ShowYesNo(string text, string caption)
		{
			return System.Windows.MessageBox.Show(text, caption, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
		}
	}
}
