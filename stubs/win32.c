/*
 * Stand-in for the Windows DLL functions that SubstFE calls through DllImport
 * (user32.dll, shell32.dll). Mono maps those DLL names to this library with the
 * dllmap lines in src/App.config. There is no Windows shell here: the system
 * menu is a dummy handle and no shell icon is given.
 */
#include <stddef.h>
#include <stdint.h>

/* user32: GetSystemMenu - a non-zero dummy menu handle */
intptr_t GetSystemMenu(intptr_t hWnd, uint32_t bRevert)
{
  return hWnd != 0 ? hWnd : 1;
}

/* user32: RemoveMenu - reports success */
uint32_t RemoveMenu(intptr_t hMenu, uint32_t nPosition, uint32_t wFlags)
{
  return 1;
}

/* user32: SetForegroundWindow - reports success */
int32_t SetForegroundWindow(intptr_t hWnd)
{
  return 1;
}

/* shell32: SHGetFileInfo - no shell icon (0), so DriveCtrl uses ImageNoIconDrive */
intptr_t SHGetFileInfo(const void *pszPath, uint32_t dwFileAttributes, void *psfi,
                       uint32_t cbSizeFileInfo, uint32_t uFlags)
{
  return 0;
}
