/// <summary>
/// Whether a view is a dialog over the screen or a whole screen; only full screens record the
/// game state they were opened in.
/// </summary>
public enum ViewScreenType
{
    Dialog,
    FullScreenMenu
}
