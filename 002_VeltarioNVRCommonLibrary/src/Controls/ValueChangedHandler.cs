/*
 * Declares two event signatures that report a sender and a decimal value.
 */
using System.Windows;
using System.Windows.Controls;
namespace Veltario.NVR.CommonLibrary.Controls
{
    public delegate void ValueChangedHandler(object sender, decimal value);
    public delegate void AfterSetCuePointEventHandler(object sender, decimal value);
}
