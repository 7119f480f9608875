/// <summary>
/// A store item sold as a bundle. Not [Serializable], so ManagerBundle.currentBundle stays null
/// until a bundle is put on show.
/// </summary>
public class VirtualBundle : VirtualMarket
{
}
