namespace SYTAREX.UI.OS;

/// <summary>The ShowWindow commands (SW_*, winuser.h), as in WINDOWPLACEMENT.showCmd.</summary>
public enum ShowWindowOptions
{
    Hide, ShowNormal, ShowMinimized, ShowMaximized, ShowNoActivate, Show, Minimize, ShowMinNoActive, ShowNA, Restore, ShowDefault, ForceMinimize
}
