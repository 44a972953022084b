/*
 * Switches a tray NotifyIcon between icons for the service states and sets its tooltip. The
 * attentive and greeting icons are loaded from WPF resources in the constructor. The disabled,
 * initializing and red updating icons are made on first use and cached in fields. Each state
 * method returns the manager so a tooltip call can follow, and disposal releases every icon that
 * was created.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using Tobii.EyeX.Common;
using Tobii.EyeX.Framework.States;

namespace Tobii.EyeX.Server.Presentation
{
    public class TrayIconManager : DisposableBase
    {
        private readonly NotifyIcon _notifyIcon;
        private readonly IStateManager _stateManager;

        private readonly Icon _attentiveIcon;
        private readonly Icon _greetingIcon;
        /// <summary>
        /// Made by ToInitializing on first use and reused after that; null until then.
        /// </summary>
        private Icon _initializingIcon;


        /// <summary>
        /// The disabled icon and the red updating icon are likewise made on first use.
        /// </summary>
        private Icon _disabledIcon;
        private Icon _disabledEdiIcon;

        private const string DisabledIconPath = @"/Media/Tray/ET off.ico";
        private const string AttentiveIconPath = @"/Media/Tray/eye message.ico";
        private const string GreetingIconPath = @"/Media/Tray/win hello.ico";
        /// <summary>
        /// Uses the same file as the disabled state, but the two are loaded as separate Icon
        /// objects and disposed separately.
        /// </summary>
        private const string InitializingIconPath = @"/Media/Tray/ET off.ico";

        public TrayIconManager(NotifyIcon notifyIcon, IStateManager stateManager)
        {
            _notifyIcon = notifyIcon;
            _stateManager = stateManager;

            _attentiveIcon = CreateIcon(AttentiveIconPath);
            _greetingIcon = CreateIcon(GreetingIconPath);

            ToInactive();
        }

        /// <summary>
        /// The first call loads the icon through the virtual SetDisabledIcon; later calls reuse the
        /// cached one.
        /// </summary>
        public TrayIconManager ToInactive()
        {
            if (_disabledIcon == null)
            {
                _disabledIcon = SetDisabledIcon();
            }
            _notifyIcon.Icon = _disabledIcon;
            return this;
        }

        public TrayIconManager ToAttentive()
        {
            _notifyIcon.Icon = _attentiveIcon;
            return this;
        }

        public TrayIconManager ToGreeting()
        {
            _notifyIcon.Icon = _greetingIcon;
            return this;
        }

        public TrayIconManager ToInitializing()
        {
            if (_initializingIcon == null)
            {
                _initializingIcon = SetInitializingIcon();
            }

            _notifyIcon.Icon = _initializingIcon;
            return this;
        }

        public TrayIconManager StartUpdating()
        {
            if (_disabledEdiIcon == null)
            {
                _disabledEdiIcon = SetDisabledEdiIcon();
            }

            _notifyIcon.Icon = _disabledEdiIcon;
            return this;
        }

        /// <summary>
        /// NotifyIcon limits tooltip text to 63 characters and throws an exception for longer text.
        /// </summary>
        public void WithTooltip(string tooltipText)
        {
            _notifyIcon.Text = tooltipText;
        }

        /// <summary>
        /// Formats with the current culture, e.g. "{0} ready" with 2 gives "2 ready".
        /// </summary>
        public void WithTooltip(string format, params object[] args)
        {
            _notifyIcon.Text = string.Format(format, args);
        }

        /// <summary>
        /// The Set... methods are virtual factories that a subclass can override to supply other
        /// icons; each is called again only while its cached field is still null.
        /// </summary>
        protected virtual Icon SetDisabledIcon()
        {
            return CreateIcon(DisabledIconPath);
        }

        protected virtual Icon SetInitializingIcon()
        {
            return CreateIcon(InitializingIconPath);
        }

        protected virtual Icon SetDisabledEdiIcon()
        {
            // Fills every pixel of a 16 by 16 bitmap with red, giving a plain red square.
            var ediItemIconBmp = new Bitmap(16, 16);
            for(int x = 0; x < ediItemIconBmp.Width; x++)
            {
                for(int y = 0; y < ediItemIconBmp.Height; y++)
                {
                    ediItemIconBmp.SetPixel(x, y, System.Drawing.Color.Red);
                }
            }

            // The returned Icon is a copy that owns its own handle, so the handle made from the
            // bitmap and the bitmap itself are released here.
            var iconHandle = ediItemIconBmp.GetHicon();
            var icon = (Icon)Icon.FromHandle(iconHandle).Clone();
            NativeMethods.DestroyIcon(iconHandle);
            ediItemIconBmp.Dispose();
            return icon;
        }


        /// <summary>
        /// Icons that are made on first use may still be null, hence each check.
        /// </summary>
        protected override void DisposeManagedResources()
        {
            if (_disabledIcon != null)
            {
                _disabledIcon.Dispose();
            }

            if (_attentiveIcon != null)
            {
                _attentiveIcon.Dispose();
            }

            if (_greetingIcon != null)
            {
                _greetingIcon.Dispose();
            }

            if (_initializingIcon != null)
            {
                _initializingIcon.Dispose();
            }

            if (_disabledEdiIcon != null)
            {
                _disabledEdiIcon.Dispose();
            }
        }

        private Icon CreateIcon(string path)
        {
            // SmallIconSize makes the Icon constructor pick the image in the .ico file closest to
            // the system small icon size.
            using (var stream = GetResourceStream(path).Stream)
            {
                return new Icon(stream, SystemInformation.SmallIconSize);
            }
        }

        private static System.Windows.Resources.StreamResourceInfo GetResourceStream(String resource)
        {
            // Builds a relative component URI into this assembly and loads the resource through
            // WPF.
            return System.Windows.Application.GetResourceStream(new Uri("Tobii.EyeX.Server.Presentation;component/" + resource, UriKind.Relative));
        }
    }
}
