/// <summary>
/// The additive scenes loaded over a main scene.
/// </summary>
public enum AdvScene
{
    NONE,
    MAP,
    CHALLENGE
}
