/*
 * Internal interface: status queries IsTrial and IsFree, plus ShowTrialDialog.
 */
using Microsoft.Xna.Framework;

namespace CarsLibrary.ScreenSystem
{

    interface IVersionCheck
    {
        bool IsTrial();
        bool IsFree();
        void ShowTrialDialog();
    }
}
