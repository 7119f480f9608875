/// <summary>
/// Raised when a loading screen appears; the flag says whether an autosave must follow.
/// </summary>
public delegate void LoadingSceneCallBack(bool mustLaunchAutoSave);
