/*
 * Joystick buttons as Flags bits, so that a set of pressed buttons fits in one value: UP | Right
 * is 1 + 8 = 9, and Back is 1 << 16 = 65536.
 */
using System;

namespace Veltario.NVR.CoreType.Enums
{
    [Flags]
    public enum JoystickButtons
    {
        /// <summary>
        /// Zero lets a test such as (state &amp; Down) != 0 work and makes an idle joystick read as
        /// None.
        /// </summary>
        None        = 0,
        UP          = 1 << 0,
        Down        = 1 << 1,
        Left        = 1 << 2,
        Right       = 1 << 3,
        B1          = 1 << 4,
        B2          = 1 << 5,
        B3          = 1 << 6,
        B4          = 1 << 7,
        B5          = 1 << 8,
        B6          = 1 << 9,
        B7          = 1 << 10,
        B8          = 1 << 11,
        B9          = 1 << 12,
        B10         = 1 << 13,
        B11         = 1 << 14,
        B12         = 1 << 15,
        Back        = 1 << 16,
        RotationLeft= 1 << 17,
        RotationRight= 1 << 18        
    }
}
