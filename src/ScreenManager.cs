namespace Harbor
{
    /// <summary>
    /// Handed to Services.Initialize, which keeps it in Special; the game has one screen, so
    /// nothing calls a member of it yet.
    /// </summary>
    public class ScreenManager
    {
    }
}
