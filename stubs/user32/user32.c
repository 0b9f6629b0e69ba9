/* Stand-in for the one function of Windows' user32.dll that CALMEZO's start calls. Outside
   Windows there is no DPI awareness to set, so it only reports success. CALMEZO's build compiles
   it to libuser32.so beside the program, where its App.config maps user32.dll to it. */
int SetProcessDPIAware(void)
{
    return 1;
}
