/*
 * Stand-in for the vendor's native lockup.dll (Windows), built as liblockup.so so that Mono finds it
 * for DllImport("lockup.dll"). IftNVRUnLockup lifts the lock-down that an NVR appliance keeps its
 * desktop in; a machine here has none, so there is nothing to lift and it reports success (0).
 */
int IftNVRUnLockup(void)
{
    return 0;
}
