using System;

/// <summary>
/// Saved state of ManagerBundle.
/// </summary>
[Serializable]
public class _ManagerBundleData
{
    public bool isStarterPack;
}
