/*
 * Stand-in for Windows' dwmapi.dll (the Desktop Window Manager), which Linux has not: there is no
 * desktop composition here. DwmIsCompositionEnabled reports composition off, with S_OK.
 */
int DwmIsCompositionEnabled(int *enabled)
{
    if (enabled == 0)
        return 0x80070057; /* E_INVALIDARG */
    *enabled = 0;
    return 0;
}
