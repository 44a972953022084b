/*
 * Turns firmware-update state held in property or state bags into a FirmwareUpdateInformation
 * object. FromStateBag converts the state bag, takes its nested "Data" bag and hands it to
 * FromPropertyBag, which reads five named keys.
 */
using Tobii.EyeX.Common.Extensions;
using Tobii.EyeX.Common.FirmwareUpdateContract;
using Tobii.EyeX.Common.PropertyBag;
using Tobii.EyeX.Framework.States;

namespace Tobii.EyeX.Server.Presentation.Updating {
    public static class FirmwareUpdateHelper {
        /// <summary>
        /// Each key is read with the type of the property it fills, so key names and stored types
        /// must match what the bag's producer wrote.
        /// </summary>
        public static FirmwareUpdateInformation FromPropertyBag(IPropertyBag propertyBag) {
            return new FirmwareUpdateInformation {
                State = propertyBag.GetValue<FirmwareUpdateInformation.UpdateState>("State"),
                ProcessMessage = propertyBag.GetValue<string>("ProcessMessage"),
                CurrentVersion = propertyBag.GetValue<string>("CurrentVersion"),
                UpgradeVersion = propertyBag.GetValue<string>("UpgradeVersion"),
                NonTransientState = propertyBag.GetValue<FirmwareUpdateInformation.NonTransientUpdateState>("NonTransientState")
            };
        }

        public static FirmwareUpdateInformation FromStateBag(IStateBag stateBag) {
            // The update fields sit one level down under "Data", not at the top of the converted
            // bag.
            var propertyBag = stateBag.ToPropertyBag(false, false, false).GetValue<IPropertyBag>("Data");
            return FromPropertyBag(propertyBag);
        }
    }
}
