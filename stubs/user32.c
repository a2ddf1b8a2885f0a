/* Stand-in for Windows' global hotkeys in user32.dll, which don't exist off Windows. Built into
   libuser32.so beside TrainingInv2014.exe, where Mono finds it for [DllImport("user32.dll")].
   Both calls answer success; no key is grabbed, so no WM_HOTKEY arrives from the keyboard. */
int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
    return 1;
}
