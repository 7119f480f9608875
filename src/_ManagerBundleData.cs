using System;

/// <summary>
/// Saved state of ManagerBundle: the id of the bundle on show ("" for none).
/// </summary>
[Serializable]
public class _ManagerBundleData
{
    public string bundleId = string.Empty;
    public bool isStarterPack;
}
