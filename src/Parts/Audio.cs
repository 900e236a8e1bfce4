namespace Harbor.Parts
{
    /// <summary>
    /// Created by Services.Initialize; the game calls no member of it yet.
    /// </summary>
    public class Audio
    {
    }
}
