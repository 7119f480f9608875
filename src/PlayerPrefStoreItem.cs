using System;

/// <summary>
/// One saved key and its value, as kept in a cloud snapshot.
/// </summary>
[Serializable]
public class PlayerPrefStoreItem
{
    public string name;
    public string value;

    public PlayerPrefStoreItem()
    {
    }

    public PlayerPrefStoreItem(string name, string value)
    {
        this.name = name;
        this.value = value;
    }
}
